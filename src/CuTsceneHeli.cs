/*
 * Plays a helicopter drop-off cutscene for the saved character. Awake shows that character's
 * seated model and keeps both the seated and the jumping model; enabling shows a dialogue, and
 * OKObjective closes it and starts a timed sequence of about 6.6 seconds that opens the door,
 * swaps seated for jumping, enables the landing object and disables this cutscene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class CuTsceneHeli : MonoBehaviour
{
    public int characternumb;
    public GameObject HelicopterDoor, DummySittingCommando, DummyDroppingCommando, LandingObject;
    public GameObject[] CutsceneSittingHeli, CutsceneJumpingHeli;

    public GameObject SecondaryDialogue;

    private void OnEnable()
    {
        SecondaryDialogue.SetActive(true);
    }

    void Awake()
    {
        // The saved index must be valid in both cutscene arrays.
        characternumb = PlayerPrefs.GetInt(MyGameConstants.characterPrefs);
        CutsceneSittingHeli[characternumb].gameObject.SetActive(true);
        DummySittingCommando = CutsceneSittingHeli[characternumb];
        DummyDroppingCommando = CutsceneJumpingHeli[characternumb];
    }

    public void OKObjective(){
        
        SecondaryDialogue.SetActive(false);
        StartCoroutine(HeliScene());    
    }



    IEnumerator HeliScene()
    {
        yield return new WaitForSeconds(3f);
        HelicopterDoor.GetComponent<Animation>().CrossFade("HeliDOrrANim");
        yield return new WaitForSeconds(2f);
        DummySittingCommando.SetActive(false);
        DummyDroppingCommando.SetActive(true);
        yield return new WaitForSeconds(1.6f);
        LandingObject.SetActive(true);
        // Disabling this object ends the cutscene once the landing object has taken over.
        this.gameObject.SetActive(false);
    }

}
