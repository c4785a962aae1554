/*
 * Runs pickup logic when the Player collider enters this trigger. A Health pickup adds 20 hit
 * points, but only if that stays within the maximum. Otherwise a warning shows for three seconds
 * and the pickup stays in the world. An EnergyDrink adds 5 hit points, capped at the maximum. Both
 * kinds then hide their map marker, redraw the health bar, play a sound and deactivate. On level
 * index 1, each pickup also checks whether health has reached 80, which ends the level through
 * AllEnemiesKilled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PickupScript : MonoBehaviour {
	public GameObject WarningTextBox;
	public string[] WarningTexts;
	 public bool Once ;
	public GameObject SoundManager;
	public Image HealthTextUI;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player") && gameObject.CompareTag("Health")){
			// Accepting only when hitPoints is at most maximum minus 20 means the +20 can never
			// overshoot. With a maximum of 100, 80 is accepted and becomes 100, while 85 is
			// refused.
			if (Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().player.hitPoints <= Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().player.maximumHitPoints - 20){
				gameObject.GetComponent<MapMarker>().hide();
				Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().player.hitPoints += 20;
				// The bar is set to current divided by maximum after the heal, so it shows the new
				// value.
				HealthTextUI.fillAmount = Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().player.hitPoints/Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().player.maximumHitPoints;	
				SoundManager.GetComponent<AudioSource>().Play();
				if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 1)
				{
					CheckHealthNPotion();
				}
				gameObject.SetActive(false);

			}
			else {
				StartCoroutine(HealthText());
			}

		}
		 else if (other.CompareTag("Player") && gameObject.CompareTag("EnergyDrink"))
		{
			gameObject.GetComponent<MapMarker>().hide();
			// Mathf.Min caps the sum at the maximum. With 98 of 100, the result is 100 rather than
			// 103.
			Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().player.hitPoints = Mathf.Min(Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().player.hitPoints + 5, Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().player.maximumHitPoints);
			HealthTextUI.fillAmount = Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().player.hitPoints / Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().player.maximumHitPoints;
			SoundManager.GetComponent<AudioSource>().Play();

			// The health check runs before the object deactivates, so the level can end on this
			// same pickup.
			if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 1)
			{
				CheckHealthNPotion();
			}
			gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Shows only WarningTexts[0], so that array needs at least one entry. The box hides itself
	/// after three seconds.
	/// </summary>
	public IEnumerator HealthText(){
		WarningTextBox.GetComponent<Text>().text = WarningTexts [0];
		WarningTextBox.SetActive (true);
		yield return new WaitForSeconds(3f);
		WarningTextBox.SetActive (false);
	}
	/// <summary>
	/// This is called only on level index 1. Reaching 80 hit points or more counts as finishing the
	/// level there.
	/// </summary>
	public void CheckHealthNPotion()
	{
		if (Gameplay_Script_Handler.gsh.totalLevels[Gameplay_Script_Handler.gsh.selectedLevel_Prefs].GetComponent<LevelModel>().player.hitPoints >= 80)
		{
			Gameplay_Script_Handler.gsh.AllEnemiesKilled();
		}
	}
}
