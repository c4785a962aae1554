/*
 * Runs a bomb-planting cutscene when the player walks into this trigger. The trigger hides its own
 * mesh, collider and first child so it fires once, while the coroutine shows the saved character's
 * level model planting a bomb, moves it to a fixed pose to use a device, then hides it, turns on
 * the blast camera and particles and reports every enemy killed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneBombHandler : MonoBehaviour
{
    public GameObject Character;
    public GameObject ParticlesBlast;
    public GameObject MainCamBlast;
    public GameObject DummyPosition;
    public GameObject[] Level4Chars;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The coroutine keeps running after the collider is disabled because this object stays
            // active.
            StartCoroutine(BombHandler());
            GetComponent<MeshRenderer>().enabled = false;
            GetComponent<BoxCollider>().enabled = false;
            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }

    }

    IEnumerator BombHandler()
    {
        Gameplay_Script_Handler.gsh.hide_all_game_play_buttons();
        // The saved character index selects which of the level's models acts out the scene.
        Character = Level4Chars[PlayerPrefs.GetInt(MyGameConstants.characterPrefs)];
        Character.SetActive(true);
        Character.GetComponent<Animation>().CrossFade("Planting Bomb");
        yield return new WaitForSeconds(3.2f);
        // The model is snapped to the marker's position and rotation before the second animation.
        Character.transform.position = DummyPosition.transform.position;
        Character.transform.rotation = DummyPosition.transform.rotation;
        Character.GetComponent<Animation>().CrossFade("Using Device");
        yield return new WaitForSeconds(3.4f);
        Character.SetActive(false);
        // A very short wait between hiding the character and turning on the blast camera.
        yield return new WaitForSeconds(.01f);
        MainCamBlast.SetActive(true);
        ParticlesBlast.SetActive(true);
        Gameplay_Script_Handler.gsh.AllEnemiesKilled();
    }
}
