/*
 * Tests gameplay components by building their objects by hand or loading GameplayScene levels.
 * Collisions are fed through SendMessage("OnTriggerEnter") with colliders from
 * GameplayScene.Touching, and frames are stepped to walk through timed sequences. Pickup assembles
 * a tagged PickupScript with a map marker, a warning text, a sound and a health bar. The tests
 * cover health and energy pickups, the helicopter and bomb cutscenes that follow the saved
 * character, the landing character and trigger, SoundManager_Script volumes and its instance
 * across scenes, and SplashVideo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Pickups, the helicopter and bomb cutscenes, landing characters, the landing trigger, sound and
/// the splash.
/// </summary>
public class GameplayTests : TestBase
{
	private static PickupScript Pickup(string tag)
	{
		PickupScript pickup = Make<PickupScript>(tag);
		// The object's tag, such as Health or EnergyDrink, is the kind of pickup asserted on.
		pickup.gameObject.tag = tag;
		pickup.gameObject.AddComponent<MapMarker>().marker = new GameObject("Marker");
		pickup.WarningTextBox = new GameObject("Warning");
		pickup.WarningTextBox.AddComponent<Text>();
		pickup.WarningTextBox.SetActive(false);
		// The first warning text is the one shown when health is too high to heal.
		pickup.WarningTexts = new string[] { "Health is full enough", "unused" };
		pickup.SoundManager = new GameObject("PickupSound");
		pickup.SoundManager.AddComponent<AudioSource>();
		pickup.HealthTextUI = new GameObject("HealthBar").AddComponent<Image>();
		pickup.gameObject.SetActive(true);
		return pickup;
	}

	[Fact]
	public void HealthPickupHealsOnlyTwentyBelowMaximum()
	{
		Gameplay_Script_Handler gameplay = GameplayScene.Load(0);
		PickupScript pickup = Pickup("Health");
		// Healing needs hit points at or below 80, the maximum less 20. At 81 the player is
		// refused and warned; at 80 health goes to 100.
		gameplay.Player().hitPoints = 81;

		// A collider tagged Enemy is ignored.
		pickup.gameObject.SendMessage("OnTriggerEnter", GameplayScene.Touching("Enemy"));
		Assert.False(pickup.WarningTextBox.activeSelf);
		pickup.gameObject.SendMessage("OnTriggerEnter", GameplayScene.Touching("Player"));
		Assert.Equal(81, gameplay.Player().hitPoints);
		Assert.Equal("Health is full enough", pickup.WarningTextBox.GetComponent<Text>().text);
		Assert.True(pickup.WarningTextBox.activeSelf);
		// The warning is still shown after 29 frames and hidden after 31.
		Frames(29);
		Assert.True(pickup.WarningTextBox.activeSelf);
		Frames(2);
		Assert.False(pickup.WarningTextBox.activeSelf);
		Assert.True(pickup.gameObject.activeSelf);

		gameplay.Player().hitPoints = 80;
		pickup.gameObject.SendMessage("OnTriggerEnter", GameplayScene.Touching("Player"));
		Assert.Equal(100, gameplay.Player().hitPoints);
		// The bar fills to 1 at 100 hit points, the marker hides, the sound plays and the pickup
		// deactivates; healing does not win level 0.
		Assert.Equal(1f, pickup.HealthTextUI.fillAmount);
		Assert.False(pickup.GetComponent<MapMarker>().marker.activeSelf);
		Assert.True(pickup.SoundManager.GetComponent<AudioSource>().isPlaying);
		Assert.False(pickup.gameObject.activeSelf);
		Assert.False(gameplay.Won());
	}

	[Fact]
	public void PickupsOnLevelOneWinAtEighty()
	{
		Gameplay_Script_Handler gameplay = GameplayScene.Load(1);
		gameplay.Player().hitPoints = 70;

		Pickup("EnergyDrink").gameObject.SendMessage("OnTriggerEnter", GameplayScene.Touching("Player"));
		// On level 1 each energy drink adds 5, so 70 becomes 75 and the second drink reaches the
		// 80 that wins.
		Assert.Equal(75, gameplay.Player().hitPoints);
		Assert.False(gameplay.Won());

		Pickup("EnergyDrink").gameObject.SendMessage("OnTriggerEnter", GameplayScene.Touching("Player"));
		Assert.True(gameplay.Won());
	}

	[Fact]
	public void HelicopterCutsceneLandsTheSavedCharacter()
	{
		// characterPrefs 1 picks index 1 in each character array of the cutscene.
		PlayerPrefs.SetInt(MyGameConstants.characterPrefs, 1);
		CuTsceneHeli cutscene = Make<CuTsceneHeli>();
		cutscene.HelicopterDoor = new GameObject("Door");
		cutscene.HelicopterDoor.AddComponent<Animation>();
		cutscene.CutsceneSittingHeli = new GameObject[] { new GameObject("Sitting0"), new GameObject("Sitting1") };
		cutscene.CutsceneJumpingHeli = new GameObject[] { new GameObject("Jumping0"), new GameObject("Jumping1") };
		foreach (GameObject character in cutscene.CutsceneSittingHeli)
		{
			character.SetActive(false);
		}
		cutscene.CutsceneJumpingHeli[1].SetActive(false);
		cutscene.LandingObject = new GameObject("Landing");
		cutscene.LandingObject.SetActive(false);
		cutscene.SecondaryDialogue = new GameObject("Objective");
		cutscene.SecondaryDialogue.SetActive(false);
		cutscene.gameObject.SetActive(true);
		Assert.True(cutscene.CutsceneSittingHeli[1].activeSelf);
		Assert.True(cutscene.SecondaryDialogue.activeSelf);

		// Dismissing the objective starts the sequence: the door clip plays by frame 31, the
		// jumper replaces the sitter by frame 51, and by frame 68 the landing object is shown and
		// the cutscene deactivated.
		cutscene.OKObjective();
		Assert.False(cutscene.SecondaryDialogue.activeSelf);
		Frames(31);
		Assert.Equal("HeliDOrrANim", cutscene.HelicopterDoor.GetComponent<Animation>().clip);
		Assert.True(cutscene.CutsceneSittingHeli[1].activeSelf);
		Frames(20);
		Assert.False(cutscene.CutsceneSittingHeli[1].activeSelf);
		Assert.True(cutscene.CutsceneJumpingHeli[1].activeSelf);
		Assert.False(cutscene.LandingObject.activeSelf);
		Frames(17);
		Assert.True(cutscene.LandingObject.activeSelf);
		Assert.False(cutscene.gameObject.activeSelf);
	}

	[Fact]
	public void BombIsPlantedThenTheLevelIsWon()
	{
		Gameplay_Script_Handler gameplay = GameplayScene.Load(0);
		PlayerPrefs.SetInt(MyGameConstants.characterPrefs, 1);
		CutSceneBombHandler bomb = Make<CutSceneBombHandler>();
		bomb.gameObject.AddComponent<MeshRenderer>();
		bomb.gameObject.AddComponent<BoxCollider>();
		new GameObject("Glow").transform.SetParent(bomb.transform);
		bomb.Level4Chars = new GameObject[] { new GameObject("Char0"), new GameObject("Char1") };
		foreach (GameObject character in bomb.Level4Chars)
		{
			character.AddComponent<Animation>();
			character.SetActive(false);
		}
		bomb.DummyPosition = new GameObject("Dummy");
		bomb.DummyPosition.transform.position = new Vector3(4f, 0f, 2f);
		bomb.MainCamBlast = new GameObject("BlastCamera");
		bomb.MainCamBlast.SetActive(false);
		bomb.ParticlesBlast = new GameObject("Blast");
		bomb.ParticlesBlast.SetActive(false);
		bomb.gameObject.SetActive(true);

		// Touching the bomb hides its mesh, collider, glow child and the first gameplay button,
		// and starts character 1 planting.
		bomb.gameObject.SendMessage("OnTriggerEnter", GameplayScene.Touching("Player"));
		GameObject planter = bomb.Level4Chars[1];
		Assert.False(bomb.GetComponent<MeshRenderer>().enabled);
		Assert.False(bomb.GetComponent<BoxCollider>().enabled);
		Assert.False(bomb.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(gameplay.game_play_buttons[0].activeSelf);
		Assert.True(planter.activeSelf);
		Assert.Equal("Planting Bomb", planter.GetComponent<Animation>().clip);
		// After 33 frames the planter stands at the dummy's x of 4 and uses the device; after 36
		// more it is hidden, the blast camera and particles show, and the level is won.
		Frames(33);
		Assert.Equal(4f, planter.transform.position.x);
		Assert.Equal("Using Device", planter.GetComponent<Animation>().clip);
		Assert.False(gameplay.Won());
		Frames(36);
		Assert.False(planter.activeSelf);
		Assert.True(bomb.MainCamBlast.activeSelf);
		Assert.True(bomb.ParticlesBlast.activeSelf);
		Assert.True(gameplay.Won());
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void LandingCharacterShowsOnLevelOneOnly(int level, bool shown)
	{
		GameplayScene.Load(level);
		PlayerPrefs.SetInt(MyGameConstants.characterPrefs, 1);
		CutSceneCharacterHandler handler = Make<CutSceneCharacterHandler>();
		handler.LandingChars = new GameObject[] { new GameObject("Lander0"), new GameObject("Lander1") };
		handler.LandingChars[1].SetActive(false);
		handler.gameObject.SetActive(true);

		// Level index 1 shows the saved lander, while level 0 leaves it hidden.
		Assert.Equal(shown, handler.LandingChars[1].activeSelf);
	}

	[Fact]
	public void OnlyTheHelicopterTriggersTheLanding()
	{
		Gameplay_Script_Handler gameplay = GameplayScene.Load(0);
		LevelModel level = gameplay.totalLevels[0].GetComponent<LevelModel>();
		DestinationTriggered trigger = new GameObject("Destination").AddComponent<DestinationTriggered>();
		// The trigger is parented under the level so that it reaches that level's onGroundObject.
		trigger.transform.SetParent(level.transform);

		// Only a collider tagged Heli turns the ground object on; the player does not.
		trigger.gameObject.SendMessage("OnTriggerEnter", GameplayScene.Touching("Player"));
		Assert.False(level.onGroundObject.activeSelf);
		trigger.gameObject.SendMessage("OnTriggerEnter", GameplayScene.Touching("Heli"));
		Assert.True(level.onGroundObject.activeSelf);
	}

	[Fact]
	public void SoundSettingsAreSavedAndEachSoundPlaysOnItsChild()
	{
		SoundManager_Script first = MainMenuScene.SoundManager();
		AudioSource[] sources = new AudioSource[5];
		for (int i = 0; i < 5; i++)
		{
			sources[i] = first.transform.GetChild(i).GetComponent<AudioSource>();
		}
		// The defaults are 0.8 for effects and 0.4 for music. Child 0 carries music, child 1 stays
		// at 1 and is untouched by either slider, and children 2 to 4 carry effects.
		Assert.Equal(0.8f, first.volumeSilder.value);
		Assert.Equal(0.4f, first.musicSilder.value);
		Assert.Equal(new[] { 0.4f, 1f, 0.8f, 0.8f, 0.8f }, new[] { sources[0].volume, sources[1].volume, sources[2].volume, sources[3].volume, sources[4].volume });

		first.volumeSilder.value = 0.3f;
		first.changeVolume();
		first.musicSilder.value = 0.6f;
		first.changeMusic_Vol();
		// Both volumes are saved to PlayerPrefs and then read by the second manager below.
		Assert.Equal(0.3f, PlayerPrefs.GetFloat(MyGameConstants.fxVolume));
		Assert.Equal(0.6f, PlayerPrefs.GetFloat(MyGameConstants.musicVolume));
		Assert.Equal(new[] { 0.6f, 0.3f, 0.3f, 0.3f }, new[] { sources[0].volume, sources[2].volume, sources[3].volume, sources[4].volume });

		AudioClip music = new AudioClip();
		// Music plays on child 0, button clicks on child 2 and the death sound on child 4;
		// gp_Sound_Stop stops the music.
		first.playMusic_Sound(music);
		first.buttonClickSound();
		first.PlayFX_Death();
		Assert.Same(music, sources[0].clip);
		Assert.Same(first.buttonClick, sources[2].clip);
		Assert.True(sources[2].isPlaying && sources[4].isPlaying);
		first.gp_Sound_Stop();
		Assert.False(sources[0].isPlaying);

		// A second menu load makes the new manager the instance and deactivates the first; the new
		// one then stays active when GamePlay loads.
		SoundManager_Script second = MainMenuScene.SoundManager();
		Assert.Same(second, SoundManager_Script._instance);
		Assert.Equal(0.3f, second.volumeSilder.value);
		Assert.False(first.gameObject.activeInHierarchy);
		SceneManager.LoadScene("GamePlay");
		Assert.True(second.gameObject.activeInHierarchy);
	}

	[Theory]
	[InlineData(true, "Playing movie Titan.mp4")]
	[InlineData(false, "")]
	public void SplashPlaysItsMovieThenLoadsTheMainMenu(bool titan, string movie)
	{
		SplashVideo splash = Make<SplashVideo>();
		// Both splash flags follow titan. After one frame a movie is logged only when they are
		// set, and the main menu loads either way.
		splash.titanSplash = titan;
		splash.whiplashSplash = titan;
		splash.gameObject.SetActive(true);

		Frames(1);

		Assert.Equal(titan ? 1 : 0, Count(Log, "Playing movie"));
		Assert.Contains(movie, Log);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}
}
