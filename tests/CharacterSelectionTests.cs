/*
 * Runs the same theories against both character screens, RobotSelectionHandler and
 * CharacterHalloweenSel, reaching their members through dynamic so that one test body serves both
 * types. Open loads a screen through Scenes.CharacterScreen, checks that the screen starts hidden,
 * and activates it. Key rewrites a PlayerPrefs key into the Halloween screen's own variant. The
 * tests cover the first-visit tutorial, buying with XP as coins, selecting, the coin band,
 * unlock-all through the store, rewarded-video coins, and MyGameConstants cash.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Both character screens (the Halloween one on its own keys), unlock-all through the store, the
/// rewarded video's coins, and cash.
/// </summary>
public class CharacterSelectionTests : TestBase
{
	public static TheoryData<Type> Screens = new TheoryData<Type> { typeof(RobotSelectionHandler), typeof(CharacterHalloweenSel) };

	/// <summary>The scene loads with the screen hidden by its Awake; the menu then opens it.</summary>
	private static dynamic Open(Type type)
	{
		// The screen type is a runtime value, so the generic method is bound by reflection.
		MonoBehaviour screen = (MonoBehaviour)typeof(Scenes).GetMethod("CharacterScreen").MakeGenericMethod(type).Invoke(null, null);
		Assert.False(screen.gameObject.activeSelf);
		screen.gameObject.SetActive(true);
		return screen;
	}

	/// <summary>The screen's saved key: the Halloween screen has its own.</summary>
	private static string Key(Type type, string key)
	{
		// For the Halloween screen, "robot1" becomes "robot1halloween" and
		// "RobotSelectionFirstTime" becomes "RobotSelectionFirstTimeHalloween". StartsWith is
		// case-sensitive, so only keys in lower case get the lower-case suffix.
		return type == typeof(CharacterHalloweenSel) ? key + (key.StartsWith("robot") ? "halloween" : "Halloween") : key;
	}

	[Theory, MemberData(nameof(Screens))]
	public void FirstVisitTutorialEndsWithBuyYesOk(Type type)
	{
		dynamic screen = Open(type);

		// On the first visit the tutorial shows robot 0 at cost 0, with the unlock sprite, the
		// free-of-cost badge, the right arrow disabled and the select button hidden.
		Assert.True(((GameObject)screen.robotSprites[0]).activeSelf);
		Assert.Equal("0", ((Text)screen.cost).text);
		Assert.Equal(0.1f, ((Image)screen.stamina).fillAmount);
		Assert.Same(screen.UnlockSprite, ((GameObject)screen.buyButton).GetComponent<Image>().sprite);
		Assert.True(((GameObject)screen.FreeOfCost).activeSelf);
		Assert.False(((GameObject)screen.rightArrow).GetComponent<Button>().interactable);
		Assert.False(((GameObject)screen.selectButton).activeSelf);

		screen.BuyClicked();
		screen.YesClicked();
		Assert.True(((GameObject)screen.purchaseSuccessfulDialogue).activeSelf);
		// Finishing buy, yes and ok puts the normal buy state back, but saves no robot as bought.
		screen.OkButtonClicked(false);

		Assert.Same(screen.BuySprite, ((GameObject)screen.buyButton).GetComponent<Image>().sprite);
		Assert.Equal("You want to buy this character?", ((Text)screen.ConfirmationText).text);
		Assert.Equal("Character Purchased!", ((Text)screen.PurchaseText).text);
		Assert.False(((GameObject)screen.FreeOfCost).activeSelf);
		Assert.True(((GameObject)screen.rightArrow).GetComponent<Button>().interactable);
		Assert.True(((GameObject)screen.selectButton).activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt(Key(type, "robot1")));
	}

	[Theory, MemberData(nameof(Screens))]
	public void BuyingTakesCoinsOnlyWhenEnough(Type type)
	{
		// Setting the first-time key skips the tutorial; XP is the coin balance shown in
		// totalCoinsText.
		PlayerPrefs.SetInt(Key(type, "RobotSelectionFirstTime"), 1);
		PlayerPrefs.SetInt("XP", 400);
		dynamic screen = Open(type);
		Assert.False(((GameObject)screen.leftArrow).activeSelf);

		screen.ArrowClicked(false);
		Assert.True(((GameObject)screen.leftArrow).activeSelf);
		screen.BuyClicked();
		screen.YesClicked();
		Assert.Equal(1, PlayerPrefs.GetInt(Key(type, "robot1")));
		// Robot 1 costs all 400 coins, so 400 goes to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("XP"));
		Assert.Equal("0", ((Text)screen.totalCoinsText).text);
		Assert.True(((GameObject)screen.purchaseSuccessfulDialogue).activeSelf);
		Assert.True(((GameObject)screen.selectButton).activeSelf);

		screen.ArrowClicked(false);
		screen.BuyClicked();
		screen.YesClicked();
		// With no coins left, robot 2's purchase shows the not-enough dialogue and saves nothing.
		Assert.True(((GameObject)screen.notEnoughCoinsDialogue).activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt(Key(type, "robot2")));

		for (int i = 0; i < 3; i++)
		{
			screen.ArrowClicked(false);
		}
		// Three more steps reach index 5, the last, where the right arrow hides, just as the left
		// arrow hides at index 0.
		Assert.False(((GameObject)screen.rightArrow).activeSelf);
		Assert.True(((GameObject)screen.robotSprites[5]).activeSelf);
		Assert.False(((GameObject)screen.robotSprites[4]).activeSelf);
	}

	[Theory, MemberData(nameof(Screens))]
	public void SelectSavesAndLoadsGameplayAndBackShowsMenu(Type type)
	{
		PlayerPrefs.SetInt(Key(type, "robot1"), 1);
		dynamic screen = Open(type);
		// Back returns to the main menu and hides the screen; the test then reopens it before
		// selecting.
		screen.OkButtonClicked(false);
		screen.BackClicked();
		Assert.True(Menus_Script_Handler.msh.main_menu_screen.activeSelf);
		Assert.False(((MonoBehaviour)screen).gameObject.activeSelf);

		((MonoBehaviour)screen).gameObject.SetActive(true);
		screen.ArrowClicked(false);
		screen.SelectClicked();

		// Selecting saves the shown index under both characterPrefs and robot, sets HalloweenMode
		// and the play flag that match the screen, and loads GamePlay, which leaves no object
		// named after the screen.
		Assert.Equal(1, PlayerPrefs.GetInt(Key(type, "characterPrefs")));
		Assert.Equal(1, PlayerPrefs.GetInt(Key(type, "robot")));
		Assert.Equal(type == typeof(CharacterHalloweenSel), MyGameConstants.HalloweenMode);
		Assert.True(type == typeof(RobotSelectionHandler) ? MyGameConstants.PlayLevel : MyGameConstants.PlayLevelHalloween);
		Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
		Assert.Null(GameObject.Find(type.Name));
	}

	[Theory, MemberData(nameof(Screens))]
	public void CoinBandPicksTheCharacter(Type type)
	{
		// With 3500 coins, OntoSpecificCharacter moves straight to character 2.
		PlayerPrefs.SetInt("XP", 3500);
		dynamic screen = Open(type);

		screen.OntoSpecificCharacter();

		Assert.Equal(2, screen.currentRobot);
		Assert.True(((GameObject)screen.robotSprites[2]).activeSelf);
	}

	[Theory, MemberData(nameof(Screens))]
	public void UnlockAllIsUnpaidUntilTheStoreSaysSuccessful(Type type)
	{
		dynamic screen = Open(type);

		// Without a store success, unlock-all only logs "not paid" and keeps its button.
		screen.unlockAllButtonClicked();
		Assert.Contains("not paid", Log);
		Assert.Equal(0, PlayerPrefs.GetInt(Key(type, "robot1")));
		Assert.True(((GameObject)screen.unloackAllButton).activeSelf);

		// Any other product ID is ignored; the expected ID is read from the screen's private field
		// unlockAllLRobots.
		screen.PurchaseSuccessful("another.product");
		Assert.Equal(0, PlayerPrefs.GetInt(Key(type, "robot1")));

		screen.PurchaseSuccessful((string)type.GetField("unlockAllLRobots", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(screen));
		for (int i = 1; i <= 5; i++)
		{
			Assert.Equal(1, PlayerPrefs.GetInt(Key(type, "robot" + i)));
		}
		Assert.False(((GameObject)screen.unloackAllButton).activeSelf);
		InAppsPreferencesHandler store = InAppsPreferencesHandler.InappsInstance;
		// Only the store button that matches this screen is hidden.
		Assert.Equal(type == typeof(RobotSelectionHandler), !store.unlockAllCharactersButton.activeSelf);
		Assert.Equal(type == typeof(CharacterHalloweenSel), !store.unlockAllCharactersHalloweenButton.activeSelf);
	}

	[Theory, MemberData(nameof(Screens))]
	public void RewardedVideoPaysAnOpenScreenOnly(Type type)
	{
		GameObject ads = new GameObject("ObveRia");
		ObveRia obveRia = ads.AddComponent<ObveRia>();
		dynamic screen = Open(type);

		// An interstitial show pays nothing, while a rewarded one adds 400 to both XP and
		// totalCoinsEarned and refreshes the open screen.
		obveRia.onAdShowSuccess(AdNetworkName.ADMOBINTERSTITIAL, AdFormat.INTERSTITIAL);
		obveRia.onAdShowSuccess(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
		Assert.Equal(400, PlayerPrefs.GetInt("XP"));
		Assert.Equal(400, PlayerPrefs.GetInt("totalCoinsEarned"));
		Assert.Equal("400", ((Text)screen.totalCoinsText).text);

		((MonoBehaviour)screen).gameObject.SetActive(false);
		// Once the screen is inactive, a rewarded video pays nothing.
		obveRia.onAdShowSuccess(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
		Assert.Equal(400, PlayerPrefs.GetInt("XP"));
	}

	[Fact]
	public void CashIsSeededWithTenThenAdded()
	{
		// getCash starts at 10 and reads the saved pref, while SetCash leaves the static cash
		// field at 10.
		Assert.Equal(10, MyGameConstants.getCash());
		MyGameConstants.AddCash(5);
		Assert.Equal(15, PlayerPrefs.GetInt(MyGameConstants.cashPref));

		MyGameConstants.SetCash(40);
		Assert.Equal(10, MyGameConstants.cash);
		Assert.Equal(40, MyGameConstants.getCash());
	}
}
