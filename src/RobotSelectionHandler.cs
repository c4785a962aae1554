/*
 * Runs the character-selection screen. Arrow buttons browse characters 0 to 5, and each one's stat
 * bars and cost come from parallel arrays indexed by currentRobot. Select or Buy is shown
 * depending on PlayerPrefs unlock flags robot1 to robot5, and character 0 is always owned. Buying
 * spends the XP pref, which is shown as coins, while an in-app purchase unlocks every character at
 * once through the IGSSInAppPurchases callbacks. On the first visit, a tutorial walks through a
 * free unlock with the other buttons disabled until OK is pressed. Selecting saves the choice and
 * hands off to Menus_Script_Handler.msh.playButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class RobotSelectionHandler : MonoBehaviour,IGSSInAppPurchases 
{

	/// <summary>
	/// Index into robotSprites and every details array. It stays within 0 to 5 only because
	/// ManageArrowButtons hides the arrow at each end.
	/// </summary>
	public int currentRobot;

	/// <summary>
	/// Cached from the XP pref by SetTotalCoins. OntoSpecificCharacter uses it to choose a starting
	/// character.
	/// </summary>
	private int totalCoins;

	public Image stamina;
	public Image health;
	public Image energy;
	public Image power;

	public Text cost;

	/// <summary>
	/// Parallel per-character arrays read by ShowDetailsofGun. Each needs an entry for every index
	/// up to 5 that the arrows can reach.
	/// </summary>
	public float[] staminaDetails;
	public float[] healthDetails;
	public float[] energyDetails;
	public float[] powerDetails;

	/// <summary>
	/// Shown on the cost label and subtracted from XP by YesClicked when a character is bought.
	/// </summary>
	public int[] costDetails;

	public Text totalCoinsText;


	public GameObject selectButton;
	public GameObject buyButton;
	public GameObject unloackAllButton;
	public GameObject rightArrow;
	public GameObject leftArrow;
	public GameObject backButton;
	public GameObject yesButton;
	public GameObject noButton;
	public GameObject okButton;
	public GameObject watchVideoButton;


	public GameObject[] robotSprites;
	public GameObject confirmationDialogue;
	public GameObject purchaseSuccessfulDialogue;
	public GameObject notEnoughCoinsDialogue;

	public GameObject levelSelection;
	public GameObject levelSelectionCam;

	/// <summary>
	/// True from the first-visit branch of OnEnable until OkButtonClicked. While it is set,
	/// YesClicked grants the unlock without charging XP or writing any flag.
	/// </summary>
	private bool isShowingTutorial;

	public GameObject selectedImage;

	public Sprite BuySprite;
	public Sprite UnlockSprite;
	public Text ConfirmationText;
	public Text PurchaseText;
	public GameObject FreeOfCost;

	/// <summary>
	/// Assigned in Awake, so it refers to whichever instance woke last.
	/// </summary>
	public static RobotSelectionHandler rsh;
	private string unlockAllLRobots = "com.ixvorio.battle.unknown.players.survival.shooting.game.unlock_all_characters";
	public int robot_index;
	public int charnumber;
	public delegate void BackPressed();
	public static event BackPressed OnBackPressed;

	/// <summary>
	/// Deactivating right after registering means the screen starts hidden. OnEnable then runs each
	/// time another script shows it.
	/// </summary>
	void  Awake(){
	  
		rsh = this;
		this.gameObject.SetActive (false);
	}
	/// <summary>
	/// Every opening starts back at character 0 and rebuilds the whole view from the saved prefs.
	/// </summary>
	void OnEnable () 
	{
		currentRobot = 0;
			HideAllRobots ();
			SetTotalCoins ();
			ShowDetailsofGun (currentRobot);
			SwitchButtons (currentRobot);
			HideUnlockAllButton ();
			ManageArrowButtons ();
			// The flag is saved before the tutorial starts, so the tutorial appears once even if
			// it is left unfinished. This branch then forces Buy visible on character 0,
			// overriding the Select that SwitchButtons just chose.
			if (PlayerPrefs.GetInt (MyGameConstants.RobotSelectionFirstTime, 0) == 0) {
				PlayerPrefs.SetInt (MyGameConstants.RobotSelectionFirstTime, 1);
				isShowingTutorial = true;
				buyButton.GetComponent<Image> ().sprite = UnlockSprite;
				ConfirmationText.text = "You want to unlock this character?";
				FreeOfCost.SetActive (true);
				PurchaseText.text = "Character Unlocked!";
				SetButtonInteractAbles (false);
				selectedImage.SetActive (false);
				selectButton.SetActive (false);
				selectedImage.SetActive (false);
				buyButton.SetActive (true);
				buyButton.GetComponent<Animation> ().Play ();
			}
			// Paired with the removal in OnDisable, so the reward handler is attached once per
			// opening and gives no coins while the screen is hidden.
			ObveRia.onRewardedVideoAdShownEvent += AddCoinsForWatchVideo;
	}
	void OnDisable()
	{
		ObveRia.onRewardedVideoAdShownEvent -= AddCoinsForWatchVideo;
	}
	/// <summary>
	/// Buy, Yes and OK are left out of this list, so the tutorial can still move through them while
	/// everything else is locked.
	/// </summary>
	void SetButtonInteractAbles(bool val)
	{
		selectButton.GetComponent<Button>().interactable = val;
		backButton.GetComponent<Button>().interactable = val;
		unloackAllButton.GetComponent<Button>().interactable = val;
		rightArrow.GetComponent<Button>().interactable = val;
		leftArrow.GetComponent<Button>().interactable = val;
		noButton.GetComponent<Button>().interactable = val;
       	 watchVideoButton.GetComponent<Button>().interactable = val;
	}
	
	/// <summary>
	/// This only switches one sprite on. Callers run HideAllRobots first, which leaves exactly one
	/// sprite active; SelectClicked relies on that.
	/// </summary>
	void ShowDetailsofGun(int index)
	{
		robotSprites[index].SetActive(true);
		stamina.fillAmount = staminaDetails[index];
		health.fillAmount = healthDetails[index];
		energy.fillAmount = energyDetails[index];
		power.fillAmount = powerDetails[index];
		cost.text = costDetails[index].ToString();
	}

	public void SetTotalCoins()
	{
		// The shown balance comes from the XP key, which reads as 0 when nothing has been saved.
		totalCoins = PlayerPrefs.GetInt (MyGameConstants.XP);
		totalCoinsText.text = totalCoins.ToString();
	}

	public void SwitchButtons(int index)
	{
		// Index 0 always counts as owned. Indexes 1 to 5 are owned when their flag is 1, and
		// anything else gets the Buy button.
		if(index == 0 || (index == 1 && PlayerPrefs.GetInt(MyGameConstants.robot1, 0)==1) || (index == 2 && PlayerPrefs.GetInt(MyGameConstants.robot2, 0)==1) || (index == 3 && PlayerPrefs.GetInt(MyGameConstants.robot3, 0)==1) || (index == 4 && PlayerPrefs.GetInt(MyGameConstants.robot4, 0)==1) || (index == 5 && PlayerPrefs.GetInt(MyGameConstants.robot5, 0)==1))
		{

			// A missing prev_robot reads as 0, so on a fresh install character 0 shows as
			// selected.
			if (PlayerPrefs.GetInt(MyGameConstants.prev_robot) == index) {
				print ("con--1");
				selectButton.SetActive(true);
				selectedImage.SetActive(true);
				buyButton.SetActive(false);
			} else {
				print ("con--2");
				selectButton.SetActive(true);
				selectedImage.SetActive(false);
				buyButton.SetActive(false);
			}
		}
		else
		{
			selectButton.SetActive(false);
			selectedImage.SetActive(false);
			buyButton.SetActive(true);
		}
	}

	public void SelectClicked()
	{

		SoundManager_Script._instance.buttonClickSound();
		MyGameConstants.currentRobot = currentRobot;
// charnumber ends up as the index of the last active sprite. With one sprite active, that is the
// one on screen.
for (int i = 0; i < robotSprites.Length; i++) {
			if (robotSprites [i].activeInHierarchy) {
				charnumber = i;
				
			}
		}

		// characterPrefs is written only when Buy is hidden, meaning the shown character is owned.
		// prev_robot below is written either way.
		if (!buyButton.activeInHierarchy) {
			
			
			PlayerPrefs.SetInt (MyGameConstants.characterPrefs, charnumber);
			
			
		}
	
	PlayerPrefs.SetInt (MyGameConstants.prev_robot, currentRobot);
		MyGameConstants.PlayLevel = true;
	Resources.UnloadUnusedAssets ();

		// Normal mode is chosen before control passes to the menu handler's play path.
		MyGameConstants.HalloweenMode = false;
		Menus_Script_Handler.msh.playButton();
	}
	
	public void BackClicked()
	{
		SoundManager_Script._instance.buttonClickSound();
		MyGameConstants.isWatchVideoLevel = false;

		MyGameConstants.PlayLevel = false;
		Menus_Script_Handler.msh.main_menu_screen.SetActive(true);
		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// This only ever hides the button. It shows again only through scene or inspector state, not
	/// here.
	/// </summary>
	public void HideUnlockAllButton()
	{
		if(PlayerPrefs.GetInt(MyGameConstants.robot1, 0)==1 && PlayerPrefs.GetInt(MyGameConstants.robot2, 0)==1 && PlayerPrefs.GetInt(MyGameConstants.robot3, 0)==1 && PlayerPrefs.GetInt(MyGameConstants.robot4, 0)==1 && PlayerPrefs.GetInt(MyGameConstants.robot5, 0)==1)
		{
			unloackAllButton.SetActive(false);
		}
	}

	public void unlockAllButtonClicked()
	{
		SoundManager_Script._instance.buttonClickSound();
		string id = unlockAllLRobots;
		Debug.Log("Going to Purchase "+id);
		// Passing this as the listener means the store reports back through PurchaseSuccessful or
		// PurchaseFailed.
		GSSInAppPurchases.PurchaseItem(id,this);
	}

	public void PurchaseSuccessful(string id)
	{
		// Only the unlock-all product id has any effect. It sets all five flags and then redraws
		// the buttons for the current character.
		if (id.Equals (unlockAllLRobots)) {
			PlayerPrefs.SetInt (MyGameConstants.robot1, 1);
			PlayerPrefs.SetInt (MyGameConstants.robot2, 1);
			PlayerPrefs.SetInt (MyGameConstants.robot3, 1);
			PlayerPrefs.SetInt (MyGameConstants.robot4, 1);
			PlayerPrefs.SetInt (MyGameConstants.robot5, 1);

			HideUnlockAllButton ();
			SwitchButtons (currentRobot);
			InAppsPreferencesHandler.InappsInstance.StoreButtonChecker ();
			Debug.Log ("Unlock All Robots Purchased");
		}
	}
	
	public void PurchaseFailed(string id)
	{
		
	}
	/// <summary>
	/// Adds 400 both to XP, which can be spent, and to totalCoinsEarned, which this class only ever
	/// increases. The label is then refreshed.
	/// </summary>
	public void AddCoinsForWatchVideo()
	{
		Debug.Log ("Adding Coins");
		PlayerPrefs.SetInt (MyGameConstants.XP, PlayerPrefs.GetInt (MyGameConstants.XP, 0) + 400);
		PlayerPrefs.SetInt (MyGameConstants.totalCoinsEarned, PlayerPrefs.GetInt (MyGameConstants.totalCoinsEarned, 0) + 400);
		SetTotalCoins ();
	}
	
	private void ManageArrowButtons()
	{
		rightArrow.SetActive(false);
		leftArrow.SetActive(false);
		// The right arrow shows on 0 to 4 and the left arrow on 1 to 5, so repeated clicks cannot
		// step past either end.
		if(currentRobot == 0 || currentRobot == 1 || currentRobot == 2 || currentRobot == 3 || currentRobot == 4)
		{
			rightArrow.SetActive(true);
		}
		if(currentRobot == 1 || currentRobot == 2 || currentRobot == 3 || currentRobot == 4 || currentRobot == 5)
		{
			leftArrow.SetActive(true);
		}
	}
	
	public void ArrowClicked(bool isLeft)
	{
		SoundManager_Script._instance.buttonClickSound();
		if(isLeft)
		{
			currentRobot--;
			Debug.Log(currentRobot);
		}
		else
		{
			currentRobot++;
			Debug.Log(currentRobot);
		}
		// Hiding first and then showing keeps exactly one sprite active. The buttons and arrows
		// are then recomputed for the new index.
		HideAllRobots();
		ShowDetailsofGun(currentRobot);
		SwitchButtons(currentRobot);
		ManageArrowButtons();
	}

	public void OntoSpecificCharacter()
	{
		
		
		int clickTimes = 0;
		
		// Steps right once per band reached. For example, 3500 coins gives clickTimes 2 and lands
		// on character 2. Each step plays a click and redraws.
		if (totalCoins >= 2200 && totalCoins < 3100) {
			clickTimes=1;
			
		}
		else if (totalCoins >= 3100 && totalCoins < 5000) {
			clickTimes=2;
		} 
		else if (totalCoins >= 5000 && totalCoins < 6200) {
			clickTimes=3;
		} 
		else if (totalCoins >= 6200 && totalCoins < 7400) {
			clickTimes=4;
		}
		else if (totalCoins >= 7400) {
			clickTimes=5;
		}

		else {
			clickTimes=0;
		}
		// The steps are taken from the current currentRobot, not from 0. Landing on the band's
		// character therefore assumes the screen is at 0, as OnEnable leaves it. For example, 8000
		// coins from 0 steps five times to character 5.
		for (int i = 0 ; i < clickTimes; i++) {
			ArrowClicked(false);
		}
		

	}
	
	private void HideAllRobots()
	{
		for(int count=0;count<robotSprites.Length;count++)
		{
			robotSprites[count].SetActive(false);
		}
	}
	
	/// <summary>
	/// During the tutorial, the pulsing animation passes from Buy to Yes. YesClicked then passes it
	/// to OK.
	/// </summary>
	public void BuyClicked()
	{
		SoundManager_Script._instance.buttonClickSound();
		confirmationDialogue.SetActive(true);
		if(isShowingTutorial)
		{
			buyButton.GetComponent<Animation>().Stop();
			buyButton.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			yesButton.GetComponent<Animation>().Play();
		}
	}
	
	public void YesClicked()
	{
		SoundManager_Script._instance.buttonClickSound();
		confirmationDialogue.SetActive(false);
		if(isShowingTutorial)
		{
			SetTotalCoins();
			SwitchButtons(currentRobot);
			HideUnlockAllButton();
			purchaseSuccessfulDialogue.SetActive(true);
			
			yesButton.GetComponent<Animation>().Stop();
			yesButton.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			okButton.GetComponent<Animation>().Play();
		}
		else
		{
			// A balance equal to the cost is enough. For example, with 3000 XP and a cost of 2200,
			// the flag is set and 800 remains. With 2000, the not-enough-coins dialogue opens
			// instead.
			if(PlayerPrefs.GetInt(MyGameConstants.XP) >= costDetails[currentRobot])
			{
				if(currentRobot == 1)
				{
					PlayerPrefs.SetInt(MyGameConstants.robot1,1);
				}
				else if(currentRobot == 2)
				{
					PlayerPrefs.SetInt(MyGameConstants.robot2,1);
				}
				else if(currentRobot == 3)
				{
					PlayerPrefs.SetInt(MyGameConstants.robot3,1);
				}
				else if(currentRobot == 4)
				{
					PlayerPrefs.SetInt(MyGameConstants.robot4,1);
				}
				else if(currentRobot == 5)
				{
					PlayerPrefs.SetInt(MyGameConstants.robot5,1);
				}
				// Flags and the balance are written before the redraws, so SwitchButtons sees the
				// character as owned and the label shows the new total.
				PlayerPrefs.SetInt (MyGameConstants.XP, PlayerPrefs.GetInt (MyGameConstants.XP, 0) - costDetails [currentRobot]);
				SetTotalCoins ();			
				SwitchButtons(currentRobot);
				HideUnlockAllButton();
				purchaseSuccessfulDialogue.SetActive(true);
			}
			else
			{
				notEnoughCoinsDialogue.SetActive(true);
			}
		}
	}
	
	public void NoClicked()
	{
		SoundManager_Script._instance.buttonClickSound();
		confirmationDialogue.SetActive(false);
	}
	
	/// <summary>
	/// The argument chooses which dialogue to close. Closing during the tutorial also puts back the
	/// normal buy wording, re-enables the buttons and rebuilds the whole view.
	/// </summary>
	public void OkButtonClicked(bool isNotEnoughCoinsDialogue)
	{
		SoundManager_Script._instance.buttonClickSound();
		if(isNotEnoughCoinsDialogue)
		{
			notEnoughCoinsDialogue.SetActive(false);
		}
		else
		{
			purchaseSuccessfulDialogue.SetActive(false);
		}
		if(isShowingTutorial)
		{
			buyButton.GetComponent<Image>().sprite = BuySprite;
			ConfirmationText.text = "You want to buy this character?";
			FreeOfCost.SetActive(false);
			PurchaseText.text = "Character Purchased!";
			SetButtonInteractAbles(true);
			isShowingTutorial = false;
			okButton.GetComponent<Animation>().Stop();
			okButton.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			
			HideAllRobots();
			SetTotalCoins();
			ShowDetailsofGun(currentRobot);
			SwitchButtons(currentRobot);
			HideUnlockAllButton();
			ManageArrowButtons();
		}
	}

}
