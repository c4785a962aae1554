/*
 * Holds game-wide static state and the PlayerPrefs key names that the other scripts use, plus a
 * few helpers for the saved cash balance. The first time getCash runs, it seeds the balance at 10
 * and writes the defaultCash flag. After that it reads the stored value. AddCash reads through
 * getCash, so that seeding happens before any amount is added. Flags such as PlayLevel and
 * HalloweenMode are plain statics, so they reset when the app restarts.
 */
using UnityEngine;

public class MyGameConstants{
	
	/// <summary>
	/// Mirrors the last value that getCash read or seeded. SetCash and AddCash write only the pref
	/// and leave this field as it was.
	/// </summary>
	public static int cash;
	/// <summary>
	/// RobotSelectionHandler.SelectClicked sets this to the character index being browsed.
	/// </summary>
	public static int currentRobot;
	public static int currentRobotHalloween;
	public static  bool isWatchVideoLevel;
	public static  bool isWatchVideoLevelHalloween;
	public static bool PlayLevel;
	public static bool PlayLevelHalloween;
	public static  bool addCoins;
	public static  bool addCoinsHalloween;
	public static bool HalloweenMode;

	/// <summary>
	/// These strings are save keys. Changing a value leaves any data saved under the old key
	/// unreachable.
	/// </summary>
	public static string weaponsPref = "Weapons";
	public static string currentLevelPref = "SelectedLevelPrefs";
	public static string currentLevelPrefHalloween = "SelectedLevelPrefsHalloween";
	public static string unlockedLevelPref = "UnlockedLevelsPrefs";
	public static string unlockedLevelPrefHalloween = "UnlockedLevelsPrefsHalloween";
	public static string fxVolume = "savedVolume";
	public static string musicVolume = "savedMusicVolume";
	public static string healthFactor = "HealthmultiplyFactor";
	public static string gernadesQuantity = "GernadesGiven";
	public static string cashPref = "cashEarned";
	public static string defaultCash = "DefaultCash";
	public static string equippedWeapon = "equippedWeapon";
	public static string textureNo = "textureNo";
	public static string isFirstTime = "isFirstTime";
	public static string isFirstTimeHorror = "isFirstTimeHorror";
	public static string ratePref = "rateDialoug_show";
	public static string GodMode = "GodMode";
	public static string coins = "coins";
	public static string EnergyBars = "EnergyBars";
	public static string FirstTimeMM = "FirstTimeMM";
	public static string XP = "XP";
	public static string totalCoinsEarned = "totalCoinsEarned";
	public static string RobotSelectionFirstTime = "RobotSelectionFirstTime";
	public static string RobotSelectionFirstTimeHalloween = "RobotSelectionFirstTimeHalloween";
	public static string robot1 = "robot1";
	public static string robot2 = "robot2";
	public static string robot3 = "robot3";
	public static string robot4 = "robot4";
	public static string robot5 = "robot5";
	public static string robot1halloween = "robot1halloween";
	public static string robot2halloween = "robot2halloween";
	public static string robot3halloween = "robot3halloween";
	public static string robot4halloween = "robot4halloween";
	public static string robot5halloween = "robot5halloween";

	public static string characterSelection = "characterSelection";
	public static string characterSelectionHalloween = "characterSelectionHalloween";
	/// <summary>
	/// RobotSelectionHandler stores the last chosen character index under this key, and
	/// SwitchButtons compares it to decide whether to show the "selected" mark.
	/// </summary>
	public static string prev_robot = "robot";
	public static string prev_robothalloween = "robothalloween";
	public static string IsfirsttimeReward = "IsfirsttimeReward";
	public static string DoubleDamage = "DoubleDamage";
	public static string characterPrefs = "characterPrefs";
	public static string characterPrefsHalloween = "characterPrefsHalloween";
	public static string EnergyGetter = "EnergyGetter";

	/// <summary>
	/// The defaultCash flag makes seeding happen once per install. A missing flag reads as 0, so
	/// the first call stores 10 and sets the flag, and later calls return whatever was last saved
	/// under cashPref.
	/// </summary>
	public static int getCash()
	{
		if(PlayerPrefs.GetInt(defaultCash, 0) == 1)
		{
			cash = PlayerPrefs.GetInt(cashPref);
			return cash;
		}
		else
		{
			PlayerPrefs.SetInt(defaultCash, 1);
			cash = 10;
			PlayerPrefs.SetInt(cashPref, cash);    
			return cash;
		}
	}

	public static void SetCash(int cashParam)
	{
		PlayerPrefs.SetInt(cashPref, cashParam);
	}

	public static void AddCash(int cashParam)
	{
		// On a fresh install, AddCash(5) first seeds 10 through getCash and then stores 15. The
		// static cash field stays at 10.
		PlayerPrefs.SetInt(cashPref, getCash() + cashParam);
	}


}
