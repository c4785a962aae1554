/*
 * Keeps a single audio manager alive across scene loads; a newer one replaces and destroys the
 * older. Playback goes to child AudioSources by position: child 0 plays music, child 2 button
 * clicks, child 3 level fail or complete sounds, and child 4 other effects. Child 1 is never
 * touched. Effects volume (children 2 to 4) and music volume (child 0) come from two sliders and
 * are saved under the fxVolume and musicVolume keys.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundManager_Script : MonoBehaviour
{
    public static SoundManager_Script _instance;
    public Slider volumeSilder;
    public Slider musicSilder;
    public AudioClip mmSound;
    public AudioClip gpSound;
    public AudioClip buttonClick;
    public AudioClip enemyDeath;
    public AudioClip levelFail;
    public AudioClip levelComplete;

    void Awake()
    {
        // The newest instance wins because the old one is destroyed, so the sliders wired in the
        // latest scene belong to the surviving manager.
        if (_instance == null) //if no instance of sound manager
        {
            _instance = this;
        }
        else if (_instance != this) //if instance is not equal to this instance
        {
            Destroy(_instance.gameObject); //destroy previous instance
            _instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
        // Saved volumes are applied before anything plays. Without saved values, effects start at
        // 0.8 and music at 0.4.
        set_AudioListinerVolume(PlayerPrefs.GetFloat(MyGameConstants.fxVolume, 0.8f));
        set_AudioListinerMusic(PlayerPrefs.GetFloat(MyGameConstants.musicVolume, 0.4f));
		
        
    }
    
    /// <summary>
    /// Both the setter here and the one below use the same child indexes, so reordering the
    /// children under this object changes which source each volume controls.
    /// </summary>
    public void changeVolume()
    {
        PlayerPrefs.SetFloat(MyGameConstants.fxVolume, volumeSilder.value);
        transform.GetChild(2).GetComponent<AudioSource>().volume = volumeSilder.value;
        transform.GetChild(4).GetComponent<AudioSource>().volume = volumeSilder.value;
        transform.GetChild(3).GetComponent<AudioSource>().volume = volumeSilder.value;

    }
    public void changeMusic_Vol()
    {
        transform.GetChild(0).GetComponent<AudioSource>().volume = musicSilder.value;
        PlayerPrefs.SetFloat(MyGameConstants.musicVolume, musicSilder.value);
    }
    public void set_AudioListinerVolume(float volume)
    {
        
        volumeSilder.value = volume;
        transform.GetChild(2).GetComponent<AudioSource>().volume = volumeSilder.value;
        transform.GetChild(3).GetComponent<AudioSource>().volume = volumeSilder.value;
        transform.GetChild(4).GetComponent<AudioSource>().volume = volume;
    }
    public void set_AudioListinerMusic(float volume)
    {
        transform.GetChild(0).GetComponent<AudioSource>().volume = volume;
        musicSilder.value = volume;
    }
    /// <summary>
    /// Swapping the clip restarts child 0 from the beginning. gp_Sound_Stop pauses instead of
    /// stopping, so gp_Sound_Resume continues from the same point.
    /// </summary>
    public void playMusic_Sound(AudioClip clip)
    {
        transform.GetChild(0).GetComponent<AudioSource>().clip = clip;
        transform.GetChild(0).GetComponent<AudioSource>().Play();
    }
    public void gp_Sound_Stop()
    {
        transform.GetChild(0).GetComponent<AudioSource>().Pause();
    }
    public void gp_Sound_Resume()
    {
        transform.GetChild(0).GetComponent<AudioSource>().UnPause();
    }
    /// <summary>
    /// Each click restarts child 2, cutting off a click that is still playing.
    /// </summary>
    public void buttonClickSound()
    {
        transform.GetChild(2).GetComponent<AudioSource>().clip = buttonClick;
        transform.GetChild(2).GetComponent<AudioSource>().Play();
    }
    public void levelFail_Or_CompleteSound(AudioClip clip)
    {
        transform.GetChild(3).GetComponent<AudioSource>().clip = clip;
        transform.GetChild(3).GetComponent<AudioSource>().Play();
    }
    public void Stop_levelFail_Or_CompleteSound()
    {
        transform.GetChild(3).GetComponent<AudioSource>().Stop();
    }
    /// <summary>
    /// PlayFX and PlayFX_Death share child 4, so a new effect cuts off the one that is playing.
    /// </summary>
    public void PlayFX(AudioClip clip)
    {
        transform.GetChild(4).GetComponent<AudioSource>().clip = clip;
        transform.GetChild(4).GetComponent<AudioSource>().Play();
    }
    public void PlayFX_Death()
    {
        transform.GetChild(4).GetComponent<AudioSource>().clip = enemyDeath;
        transform.GetChild(4).GetComponent<AudioSource>().Play();
    }
}
