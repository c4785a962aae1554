/*
 * When the selected level is 1, turns on the landing model that matches the saved character as the
 * object wakes; LandingCharOn can also be called directly.
 */
using UnityEngine;

public class CutSceneCharacterHandler : MonoBehaviour
{

    public GameObject[] LandingChars;

    private void Awake()
    {
        if (Gameplay_Script_Handler.gsh.selectedLevel_Prefs == 1)
        {
            LandingCharOn();
        }
    }
    public void LandingCharOn()
    {
        LandingChars[PlayerPrefs.GetInt(MyGameConstants.characterPrefs)].SetActive(true);
    }
}
