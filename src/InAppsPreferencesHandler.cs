/*
 * Stores the store handler in a static field during Awake, with any later instance overwriting it.
 * On request, it checks ten PlayerPrefs flags, five per mode, against 1 and hides the matching
 * mode's button.
 */
using UnityEngine;

/// <summary>
/// The store screen's purchases. Its unlock-all-characters buttons go once a mode's five
/// characters are all unlocked.
/// </summary>
public class InAppsPreferencesHandler : MonoBehaviour
{
	public static InAppsPreferencesHandler InappsInstance;
	public GameObject unlockAllCharactersButton;
	public GameObject unlockAllCharactersHalloweenButton;

	void Awake()
	{
		InappsInstance = this;
	}

	public void StoreButtonChecker()
	{
		// Every flag must read exactly 1. A missing key gives the default 0, so a single locked or
		// never-saved character keeps the button showing. The two mode checks run independently of
		// each other.
		if (PlayerPrefs.GetInt(MyGameConstants.robot1, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot2, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot3, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot4, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot5, 0) == 1)
		{
			unlockAllCharactersButton.SetActive(false);
		}
		if (PlayerPrefs.GetInt(MyGameConstants.robot1halloween, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot2halloween, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot3halloween, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot4halloween, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot5halloween, 0) == 1)
		{
			unlockAllCharactersHalloweenButton.SetActive(false);
		}
	}
}
