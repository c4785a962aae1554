/*
 * Plays at most one full-screen intro movie, picked by the first true flag in a fixed order, on
 * black with input able to cancel it. It then loads the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashVideo : MonoBehaviour {

    public bool vitalSplash;
    public bool pelderixSplash;
    public bool titanSplash;
    public bool whiplashSplash;
    public bool tFGSplash;

    void Start ()
    {
        if (vitalSplash)
        {
        Handheld.PlayFullScreenMovie("Vital.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if(pelderixSplash)
        {
            Handheld.PlayFullScreenMovie("PELDERIX.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if (titanSplash)
        {
            Handheld.PlayFullScreenMovie("Titan.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if (whiplashSplash)
        {
            Handheld.PlayFullScreenMovie("Whiplash.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else if (tFGSplash)
        {
            Handheld.PlayFullScreenMovie("BRAVAREN.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        // This runs whether or not a movie was chosen. With every flag false, the menu loads
        // straight away.
        SceneManager.LoadScene("MainMenu");

    }
}
