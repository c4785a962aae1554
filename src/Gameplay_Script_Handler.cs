using UnityEngine;

/// <summary>
/// The gameplay scene's handler. totalLevels holds one object a level, each with its LevelModel,
/// indexed by selectedLevel_Prefs.
/// </summary>
public class Gameplay_Script_Handler : MonoBehaviour
{
	public static Gameplay_Script_Handler gsh;
	public GameObject[] totalLevels;
	public int selectedLevel_Prefs;
	public GameObject[] game_play_buttons;
	public GameObject levelCompleteScreen;

	/// <summary>
	/// The level is the one saved for the current mode.
	/// </summary>
	void Awake()
	{
		gsh = this;
		if (MyGameConstants.HalloweenMode)
		{
			selectedLevel_Prefs = PlayerPrefs.GetInt(MyGameConstants.currentLevelPrefHalloween, 0);
		}
		else
		{
			selectedLevel_Prefs = PlayerPrefs.GetInt(MyGameConstants.currentLevelPref, 0);
		}
	}

	public void hide_all_game_play_buttons()
	{
		for (int i = 0; i < game_play_buttons.Length; i++)
		{
			game_play_buttons[i].SetActive(false);
		}
	}

	/// <summary>
	/// The level is won: shows the level-complete screen and plays its sound.
	/// </summary>
	public void AllEnemiesKilled()
	{
		levelCompleteScreen.SetActive(true);
		SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
	}
}
