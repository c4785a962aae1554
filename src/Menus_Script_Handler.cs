using UnityEngine;
using UnityEngine.SceneManagement;

public class Menus_Script_Handler : MonoBehaviour
{
	public static Menus_Script_Handler msh;
	public GameObject main_menu_screen;

	void Awake()
	{
		msh = this;
	}

	/// <summary>
	/// Reached once a character is chosen: loads the gameplay scene.
	/// </summary>
	public void playButton()
	{
		SceneManager.LoadScene("GamePlay");
	}
}
