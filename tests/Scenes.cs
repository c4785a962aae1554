using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scenes hold, built as Unity would load them: fields set, then the objects activated.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The main menu's sound, menus and store, and a character screen whose fields hold children of it:
	/// six characters, costs 0, 400, 2200, 3100, 5000, 6200, dialogues hidden.
	/// </summary>
	public static T CharacterScreen<T>() where T : MonoBehaviour, new()
	{
		MainMenuScene.SoundManager();
		MainMenuScene.MenusAndStore();

		GameObject gameObject = new GameObject(typeof(T).Name);
		gameObject.SetActive(false);
		T screen = gameObject.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(GameObject))
			{
				GameObject child = MainMenuScene.Widget(field.Name, gameObject);
				child.SetActive(!field.Name.Contains("Dialogue") && field.Name != "FreeOfCost");
				field.SetValue(screen, child);
			}
			else if (field.FieldType == typeof(Image) || field.FieldType == typeof(Text))
			{
				GameObject child = MainMenuScene.Widget(field.Name, gameObject);
				field.SetValue(screen, field.FieldType == typeof(Image) ? (object)child.GetComponent<Image>() : child.GetComponent<Text>());
			}
			else if (field.FieldType == typeof(Sprite))
			{
				field.SetValue(screen, new Sprite { name = field.Name });
			}
			else if (field.FieldType == typeof(float[]))
			{
				field.SetValue(screen, new float[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f });
			}
		}
		GameObject[] characters = new GameObject[6];
		for (int i = 0; i < characters.Length; i++)
		{
			characters[i] = MainMenuScene.Widget("Character" + i, gameObject);
		}
		typeof(T).GetField("robotSprites").SetValue(screen, characters);
		typeof(T).GetField("costDetails").SetValue(screen, new int[] { 0, 400, 2200, 3100, 5000, 6200 });
		gameObject.SetActive(true);
		return screen;
	}
}

public static class GameplayScene
{
	/// <summary>
	/// The gameplay scene on the saved level: two levels, each a LevelModel with its player and
	/// what it shows on landing, the gameplay buttons and the level-complete screen.
	/// </summary>
	public static Gameplay_Script_Handler Load(int savedLevel)
	{
		MainMenuScene.SoundManager();
		PlayerPrefs.SetInt(MyGameConstants.currentLevelPref, savedLevel);
		MyGameConstants.HalloweenMode = false;
		GameObject gameObject = new GameObject("GamePlay");
		gameObject.SetActive(false);
		Gameplay_Script_Handler gameplay = gameObject.AddComponent<Gameplay_Script_Handler>();
		gameplay.totalLevels = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			gameplay.totalLevels[i] = new GameObject("Level" + i);
			LevelModel level = gameplay.totalLevels[i].AddComponent<LevelModel>();
			level.player = new GameObject("Player" + i).AddComponent<PlayerModel>();
			level.onGroundObject = new GameObject("OnGround" + i);
			level.onGroundObject.SetActive(false);
		}
		gameplay.game_play_buttons = new GameObject[] { new GameObject("Fire"), new GameObject("Jump") };
		gameplay.levelCompleteScreen = new GameObject("LevelComplete");
		gameplay.levelCompleteScreen.SetActive(false);
		gameObject.SetActive(true);
		return gameplay;
	}

	public static PlayerModel Player(this Gameplay_Script_Handler gameplay)
	{
		return gameplay.totalLevels[gameplay.selectedLevel_Prefs].GetComponent<LevelModel>().player;
	}

	public static bool Won(this Gameplay_Script_Handler gameplay)
	{
		AudioSource levelSound = SoundManager_Script._instance.transform.GetChild(3).GetComponent<AudioSource>();
		return gameplay.levelCompleteScreen.activeSelf && levelSound.isPlaying && levelSound.clip == SoundManager_Script._instance.levelComplete;
	}

	public static Collider Touching(string tag)
	{
		GameObject gameObject = new GameObject(tag);
		gameObject.tag = tag;
		return gameObject.AddComponent<Collider>();
	}
}
