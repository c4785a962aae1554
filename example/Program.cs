// The start: does the host's part, what Unity and the main menu scene would do. It builds the
// scene's objects, sets their fields, steps frames and plays one session as a player would,
// printing what the player sees ("> " lines) among what the scripts log.
using System;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// BuildScene sets this field, and it is kept here because Main drives the character screen
	/// directly once the scene is built.
	/// </summary>
	private static RobotSelectionHandler screen;

	public static void Main()
	{
		// The local ad server answers interstitial bidding requests with ad IDs 0 and 4 and
		// rewarded ones with 1. Disposing it at the end closes its listener.
		using (AdServer adServer = new AdServer(new[] { 0, 4 }, new[] { 1 }))
		{
			ObveRia ads = BuildScene(adServer.Url);
			// Runs eight frames of 0.02 s each. The first frame runs the Start methods queued
			// while the scene was activated, and the rest let coroutines advance before the
			// rewarded video's loaded state is read.
			Frames(8);
			Say("ads ready: rewarded video " + (RewardBasedVideoAd.Instance.IsLoaded() ? "loaded" : "not loaded"));

			// The answer arrives over HTTP on another thread, so only later frames can apply it.
			// The loop below reads the result from ads.scenes[0].
			RTBManager.Instance.fetchAdNetworkFromAPI(0, AdFormat.INTERSTITIAL);
			// Polls for at most 200 frames and stops as soon as the list is no longer the empty
			// array it starts as. With 20 ms sleeps that is about 4 s of real time, after which
			// the line below prints an empty order.
			for (int i = 0; i < 200 && ads.scenes[0].interstitialAndVideoDetails.networkList.Length == 0; i++)
			{
				// Real time has to pass for the HTTP reply, because Engine.Step only advances the
				// engine's clock.
				Thread.Sleep(20);
				Engine.Step(0.02f);
			}
			Say("interstitial order from the ad server: " + string.Join(", ", ads.scenes[0].interstitialAndVideoDetails.networkList));

			// Leaves the main menu for the character screen, whose state is then printed as the
			// player would see it.
			Menus_Script_Handler.msh.main_menu_screen.SetActive(false);
			screen.gameObject.SetActive(true);
			Say("character screen, first visit: buy shows " + screen.buyButton.GetComponent<Image>().sprite + ", arrows usable: " + screen.rightArrow.GetComponent<Button>().interactable);
			screen.BuyClicked();
			Say(screen.ConfirmationText.text);
			screen.YesClicked();
			Say(screen.PurchaseText.text);
			screen.OkButtonClicked(false);
			Say("tutorial over: buy shows " + screen.buyButton.GetComponent<Image>().sprite + ", coins " + screen.totalCoinsText.text);

			RewardBasedVideoAd.Instance.Show();
			Say("rewarded video watched: coins " + screen.totalCoinsText.text);

			screen.ArrowClicked(false);
			Say("character " + screen.currentRobot + " costs " + screen.cost.text);
			screen.BuyClicked();
			screen.YesClicked();
			// Whether the success dialogue is active decides which text is printed, so a purchase
			// that did not go through prints "not bought".
			Say((screen.purchaseSuccessfulDialogue.activeSelf ? screen.PurchaseText.text : "not bought") + " coins " + screen.totalCoinsText.text);
			screen.OkButtonClicked(false);
			screen.ArrowClicked(false);
			Say("character " + screen.currentRobot + " costs " + screen.cost.text);
			screen.BuyClicked();
			screen.YesClicked();
			Say(screen.notEnoughCoinsDialogue.activeSelf ? "not enough coins" : "bought");
			screen.OkButtonClicked(true);

			screen.unlockAllButtonClicked();
			// A missing key reads 0, so this also reports "still locked" when the unlock was never
			// saved.
			Say("unlock all: character 2 " + (PlayerPrefs.GetInt(MyGameConstants.robot2) == 1 ? "unlocked" : "still locked"));

			screen.ArrowClicked(true);
			screen.SelectClicked();
			// GetActiveScene returns the last name given to SceneManager.LoadScene, so this line
			// shows whether selecting loaded another scene.
			Say("selected character " + PlayerPrefs.GetInt(MyGameConstants.characterPrefs) + ", scene " + SceneManager.GetActiveScene().name);
		}
	}

	private static void Say(string seen)
	{
		Console.WriteLine("> " + seen);
	}

	/// <summary>
	/// Steps frames without any real waiting. WaitForSeconds timers move forward, but an HTTP reply
	/// only lands if its own thread finishes in the meantime.
	/// </summary>
	private static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Step(0.02f);
		}
	}

	/// <summary>The main menu scene, each object activated once its fields are set.</summary>
	private static ObveRia BuildScene(string adServerUrl)
	{
		GameObject adsObject = new GameObject("ObveRia");
		// The object is kept inactive while its fields are filled. In this engine AddComponent
		// wakes a behaviour only on an active object, so Awake first runs at the SetActive(true)
		// below and sees every field set.
		adsObject.SetActive(false);
		ObveRia ads = adsObject.AddComponent<ObveRia>();
		ads.bundleIdentifier = "com.example.shooter";
		ads.scenes = new[] { new CAScene { placeholderName = PlaceholderName.MainMenu } };
		ads.admobAppID = "example-app";
		ads.admobInterstitialID = "example-interstitial";
		ads.admobRewardedVideoID = "example-rewarded";
		ads.admobNativeID = "example-native";
		ads.nativeAdImage1 = "NativeIcon";
		ads.nativeAdImage2 = "NativeBanner";
		// These objects carry the names just stored in nativeAdImage1 and nativeAdImage2, and each
		// has a Renderer.
		new GameObject("NativeIcon").AddComponent<Renderer>();
		new GameObject("NativeBanner").AddComponent<Renderer>();
		// NetworkLayer indexes serverURLs by call number, and the bidding call is number 3, so
		// only that slot gets the local server's address.
		adsObject.AddComponent<NetworkLayer>().serverURLs = new[] { "", "", "", adServerUrl };
		adsObject.SetActive(true);

		MainMenuScene.SoundManager();
		// Built before the character screen so that Menus_Script_Handler.msh, set in its Awake,
		// exists when Main hides the main menu.
		MainMenuScene.MenusAndStore();

		GameObject screenObject = new GameObject("CharacterSelection");
		screenObject.SetActive(false);
		screen = screenObject.AddComponent<RobotSelectionHandler>();
		screen.stamina = MainMenuScene.Widget("Stamina", screenObject).GetComponent<Image>();
		screen.health = MainMenuScene.Widget("Health", screenObject).GetComponent<Image>();
		screen.energy = MainMenuScene.Widget("Energy", screenObject).GetComponent<Image>();
		screen.power = MainMenuScene.Widget("Power", screenObject).GetComponent<Image>();
		screen.cost = MainMenuScene.Widget("Cost", screenObject).GetComponent<Text>();
		screen.totalCoinsText = MainMenuScene.Widget("Coins", screenObject).GetComponent<Text>();
		screen.ConfirmationText = MainMenuScene.Widget("ConfirmationText", screenObject).GetComponent<Text>();
		screen.PurchaseText = MainMenuScene.Widget("PurchaseText", screenObject).GetComponent<Text>();
		// Each of these arrays has six entries, the same count as the character widgets built
		// below.
		screen.staminaDetails = new float[] { 0.5f, 0.6f, 0.7f, 0.7f, 0.8f, 0.9f };
		screen.healthDetails = new float[] { 0.5f, 0.5f, 0.6f, 0.8f, 0.8f, 1f };
		screen.energyDetails = new float[] { 0.4f, 0.6f, 0.6f, 0.7f, 0.9f, 0.9f };
		screen.powerDetails = new float[] { 0.3f, 0.5f, 0.6f, 0.7f, 0.8f, 1f };
		screen.costDetails = new int[] { 0, 400, 2200, 3100, 5000, 6200 };
		screen.selectButton = MainMenuScene.Widget("Select", screenObject);
		screen.buyButton = MainMenuScene.Widget("Buy", screenObject);
		screen.unloackAllButton = MainMenuScene.Widget("UnlockAll", screenObject);
		screen.rightArrow = MainMenuScene.Widget("RightArrow", screenObject);
		screen.leftArrow = MainMenuScene.Widget("LeftArrow", screenObject);
		screen.backButton = MainMenuScene.Widget("Back", screenObject);
		screen.yesButton = MainMenuScene.Widget("Yes", screenObject);
		screen.noButton = MainMenuScene.Widget("No", screenObject);
		screen.okButton = MainMenuScene.Widget("Ok", screenObject);
		screen.watchVideoButton = MainMenuScene.Widget("WatchVideo", screenObject);
		screen.selectedImage = MainMenuScene.Widget("Selected", screenObject);
		// The dialogues and the free-cost badge start hidden. Main later reads their activeSelf to
		// tell which outcome the screen chose.
		screen.confirmationDialogue = MainMenuScene.Widget("ConfirmationDialogue", screenObject, false);
		screen.purchaseSuccessfulDialogue = MainMenuScene.Widget("PurchaseSuccessfulDialogue", screenObject, false);
		screen.notEnoughCoinsDialogue = MainMenuScene.Widget("NotEnoughCoinsDialogue", screenObject, false);
		screen.FreeOfCost = MainMenuScene.Widget("FreeOfCost", screenObject, false);
		// Say prints these names, because this engine's Object.ToString returns the name.
		screen.BuySprite = new Sprite { name = "the buy sprite" };
		screen.UnlockSprite = new Sprite { name = "the free unlock sprite" };
		screen.robotSprites = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			screen.robotSprites[i] = MainMenuScene.Widget("Character" + i, screenObject);
		}
		// Activating the object last runs the handler's Awake and OnEnable with every field
		// assigned, and queues its Start for the next Step.
		screenObject.SetActive(true);
		return ads;
	}
}

/// <summary>The main menu scene's sound, menus and store, which the tests load too.</summary>
public static class MainMenuScene
{
	/// <summary>Five audio children in the order the script plays them, and two sliders.</summary>
	public static SoundManager_Script SoundManager()
	{
		GameObject soundObject = new GameObject("SoundManager");
		soundObject.SetActive(false);
		// The children are added in order, so GetChild(i) returns the object named Audio plus i.
		for (int i = 0; i < 5; i++)
		{
			new GameObject("Audio" + i).AddComponent<AudioSource>().transform.SetParent(soundObject.transform);
		}
		SoundManager_Script sound = soundObject.AddComponent<SoundManager_Script>();
		sound.volumeSilder = new GameObject("EffectsSlider").AddComponent<Slider>();
		sound.musicSilder = new GameObject("MusicSlider").AddComponent<Slider>();
		sound.buttonClick = new AudioClip { name = "click" };
		sound.levelComplete = new AudioClip { name = "complete" };
		soundObject.SetActive(true);
		return sound;
	}

	public static void MenusAndStore()
	{
		GameObject menu = new GameObject("Menus");
		menu.SetActive(false);
		// main_menu_screen is assigned while the object is still inactive, so it is already set
		// when Awake runs on the activation in the next line.
		menu.AddComponent<Menus_Script_Handler>().main_menu_screen = new GameObject("MainMenuScreen");
		menu.SetActive(true);
		GameObject store = new GameObject("Store");
		store.SetActive(false);
		InAppsPreferencesHandler inApps = store.AddComponent<InAppsPreferencesHandler>();
		inApps.unlockAllCharactersButton = new GameObject("UnlockAllCharacters");
		inApps.unlockAllCharactersHalloweenButton = new GameObject("UnlockAllScaryCharacters");
		store.SetActive(true);
	}

	/// <summary>A screen's child with what its widgets use: image, text, button, animation.</summary>
	public static GameObject Widget(string name, GameObject parent, bool active = true)
	{
		// Every widget gets all four components, so any GetComponent for Image, Text, Button or
		// Animation on it finds one. Its Text.text starts as null.
		GameObject widget = new GameObject(name);
		widget.AddComponent<Image>();
		widget.AddComponent<Text>();
		widget.AddComponent<Button>();
		widget.AddComponent<Animation>();
		widget.transform.SetParent(parent.transform);
		// Applied after parenting. A child left inactive stays hidden when its parent is
		// activated, because enabling passes only to children whose own flag is on.
		widget.SetActive(active);
		return widget;
	}
}
