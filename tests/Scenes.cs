using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scenes hold, built as Unity would load them: fields set, then the objects activated.
/// </summary>
public static class Scenes
{
	public static SoundManager_Script SoundManager()
	{
		GameObject gameObject = new GameObject("SoundManager");
		gameObject.SetActive(false);
		for (int i = 0; i < 5; i++)
		{
			new GameObject("Audio" + i).AddComponent<AudioSource>().transform.SetParent(gameObject.transform);
		}
		SoundManager_Script sound = gameObject.AddComponent<SoundManager_Script>();
		sound.volumeSilder = new GameObject("FxSlider").AddComponent<Slider>();
		sound.musicSilder = new GameObject("MusicSlider").AddComponent<Slider>();
		sound.buttonClick = new AudioClip { name = "click" };
		sound.levelComplete = new AudioClip { name = "complete" };
		gameObject.SetActive(true);
		return sound;
	}

	/// <summary>
	/// The main menu with its store, and a character screen whose fields hold children of it:
	/// six characters, costs 0, 400, 2200, 3100, 5000, 6200, dialogues hidden.
	/// </summary>
	public static T CharacterScreen<T>() where T : MonoBehaviour, new()
	{
		SoundManager();
		GameObject menu = new GameObject("Menus");
		menu.SetActive(false);
		menu.AddComponent<Menus_Script_Handler>().main_menu_screen = new GameObject("MainMenuScreen");
		menu.SetActive(true);
		GameObject store = new GameObject("Store");
		store.SetActive(false);
		InAppsPreferencesHandler inApps = store.AddComponent<InAppsPreferencesHandler>();
		inApps.unlockAllCharactersButton = new GameObject("StoreUnlockAll");
		inApps.unlockAllCharactersHalloweenButton = new GameObject("StoreUnlockAllHalloween");
		store.SetActive(true);

		GameObject gameObject = new GameObject(typeof(T).Name);
		gameObject.SetActive(false);
		T screen = gameObject.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(GameObject))
			{
				GameObject child = Child(gameObject, field.Name);
				child.SetActive(!field.Name.Contains("Dialogue") && field.Name != "FreeOfCost");
				field.SetValue(screen, child);
			}
			else if (field.FieldType == typeof(Image) || field.FieldType == typeof(Text))
			{
				GameObject child = Child(gameObject, field.Name);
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
			characters[i] = Child(gameObject, "Character" + i);
		}
		typeof(T).GetField("robotSprites").SetValue(screen, characters);
		typeof(T).GetField("costDetails").SetValue(screen, new int[] { 0, 400, 2200, 3100, 5000, 6200 });
		gameObject.SetActive(true);
		return screen;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.AddComponent<Image>();
		child.AddComponent<Text>();
		child.AddComponent<Button>();
		child.AddComponent<Animation>();
		child.transform.SetParent(parent.transform);
		return child;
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
		Scenes.SoundManager();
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
