/*
 * Runs the Halloween character selection screen: it shows one character at a time with stat bars
 * and price, lets the player browse with arrows, buy with coins, buy all through an in-app
 * purchase, or pick an owned character for play. Ownership, coins and the last chosen character
 * live in PlayerPrefs, and every action re-reads them, then refreshes the view through
 * HideAllRobots, ShowDetailsofGun, SwitchButtons, HideUnlockAllButton and ManageArrowButtons. On
 * the first visit a guided tutorial unlocks the shown character for free by pulsing the buy, yes
 * and ok buttons in turn, with other buttons disabled.
 */
using UnityEngine;
using UnityEngine.UI;




public class CharacterHalloweenSel : MonoBehaviour, IGSSInAppPurchases
{
    /// <summary>
    /// Index into robotSprites and every details array; OnEnable resets it to 0 and only the arrow
    /// buttons move it.
    /// </summary>
    public int currentRobot;
    /// <summary>
    /// Cached copy of the coin balance stored under the XP key, refreshed by SetTotalCoins.
    /// </summary>
    int totalCoins;



    public Image stamina, health, energy, power;
    public Text cost;
    /// <summary>
    /// Parallel arrays indexed by currentRobot; values are used directly as image fill amounts.
    /// </summary>
    public float[] staminaDetails, healthDetails, energyDetails, powerDetails;

    /// <summary>
    /// Price per character, both shown on screen and subtracted from the balance by YesClicked.
    /// </summary>
    public int[] costDetails;
    public Text totalCoinsText;

    public GameObject selectButton, buyButton, unloackAllButton, rightArrow, leftArrow;
    public GameObject backButton, yesButton, noButton, okButton, watchVideoButton;
    public GameObject[] robotSprites;
    public GameObject confirmationDialogue, purchaseSuccessfulDialogue, notEnoughCoinsDialogue, levelSelection, levelSelectionCam;



    /// <summary>
    /// True from the first-visit setup in OnEnable until OkButtonClicked ends the tutorial;
    /// BuyClicked and YesClicked branch on it.
    /// </summary>
    bool isShowingTutorial;
    public GameObject selectedImage;

    public Sprite BuySprite, UnlockSprite;
    public Text ConfirmationText;
    public Text PurchaseText;
    public GameObject FreeOfCost;

    /// <summary>
    /// Static handle to the latest instance, set in Awake.
    /// </summary>
    public static CharacterHalloweenSel chs;

    public int robot_index, charnumber;

    public static event BackPressed OnBackPressed;
    private string unlockAllLRobots = "com.example.shooter.survival.game.unlockallscarychars";


    private void Awake()
    {
        chs = this;
        // The object hides itself at start, so the screen only shows once another script activates
        // it.
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Each opening starts browsing from the first character, which is always owned.
        currentRobot = 0;
        HideAllRobots();
        SetTotalCoins();
        ShowDetailsofGun(currentRobot);
        SwitchButtons(currentRobot);
        HideUnlockAllButton();
        ManageArrowButtons();

        // The first-visit flag is written at once, so the tutorial appears only once even if the
        // screen is left midway.
        if (PlayerPrefs.GetInt(MyGameConstants.RobotSelectionFirstTimeHalloween, 0) == 0)
        {

            PlayerPrefs.SetInt(MyGameConstants.RobotSelectionFirstTimeHalloween, 1);

            isShowingTutorial = true;

            buyButton.GetComponent<Image>().sprite = UnlockSprite;
            ConfirmationText.text = "You want to unlock this character?";
            FreeOfCost.SetActive(true);
            PurchaseText.text = "Character Unlocked!";

            SetButtonInteractAbles(false);
            selectedImage.SetActive(false);
            selectButton.SetActive(false);

            selectedImage.SetActive(false);

            buyButton.SetActive(true);
            buyButton.GetComponent<Animation>().Play();
        }


        // Subscribed on enable and removed in OnDisable, so the reward only credits while this
        // screen is open and is not added twice on reopening.
        ObveRia.onRewardedVideoAdShownEvent += AddCoinsForWatchVideo;

    }

    void OnDisable()
    {
        ObveRia.onRewardedVideoAdShownEvent -= AddCoinsForWatchVideo;
    }

    /// <summary>
    /// Buy, yes and ok are left out, so during the tutorial the player can only follow the guided
    /// purchase path.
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
    /// Only turns the chosen sprite on; callers run HideAllRobots first so that exactly one sprite
    /// is active, which SelectClicked relies on.
    /// </summary>
    void ShowDetailsofGun(int index)
    {
        robotSprites[index].SetActive(true);
        stamina.fillAmount = staminaDetails[index];
        health.fillAmount = healthDetails[index];
        energy.fillAmount = energyDetails[index];
        power.fillAmount = powerDetails[index];
        cost.text = costDetails[index] + "";

    }


    public void SetTotalCoins()
    {
        totalCoins = PlayerPrefs.GetInt(MyGameConstants.XP, 0);
        totalCoinsText.text = totalCoins + "";
    }



    /// <summary>
    /// Index 0 counts as owned without a pref; indices 1 to 5 are owned when their unlock pref is
    /// 1. An owned character that matches prev_robothalloween also shows the selected marker; an
    /// unowned one shows only the buy button.
    /// </summary>
    public void SwitchButtons(int index)
    {
        if (index == 0 || (index == 1 && PlayerPrefs.GetInt(MyGameConstants.robot1halloween, 0) == 1) || (index == 2 && PlayerPrefs.GetInt(MyGameConstants.robot2halloween, 0) == 1) || (index == 3 && PlayerPrefs.GetInt(MyGameConstants.robot3halloween, 0) == 1) || (index == 4 && PlayerPrefs.GetInt(MyGameConstants.robot4halloween, 0) == 1) || (index == 5 && PlayerPrefs.GetInt(MyGameConstants.robot5halloween, 0) == 1))
        {




            if (PlayerPrefs.GetInt(MyGameConstants.prev_robothalloween, 0) == index)
            {
                print("con--1");
                selectButton.SetActive(true);
                selectedImage.SetActive(true);
                buyButton.SetActive(false);
            }
            else
            {
                print("con--2");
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



    /// <summary>
    /// Saves the choice and starts play through the menu handler's play button.
    /// </summary>
    public void SelectClicked()
    {
        SoundManager_Script._instance.buttonClickSound();

        MyGameConstants.currentRobotHalloween = currentRobot;


        // Finds the active sprite; with one sprite shown this is the same as currentRobot.
        for (int i = 0; i < robotSprites.Length; ++i)
        {
            if (robotSprites[i].activeInHierarchy)
            {
                charnumber = i;
            }
        }

        // The saved character changes only when the shown one is owned, which the hidden buy
        // button signals.
        if (!buyButton.activeInHierarchy)
        {
            PlayerPrefs.SetInt(MyGameConstants.characterPrefsHalloween, charnumber);
        }

        // Written whether or not the character is owned, so the selected marker follows the last
        // character picked.
        PlayerPrefs.SetInt(MyGameConstants.prev_robothalloween, currentRobot);

        MyGameConstants.PlayLevelHalloween = true;
        Resources.UnloadUnusedAssets();

        MyGameConstants.HalloweenMode = true;

        Menus_Script_Handler.msh.playButton();

    }






    public void BackClicked()
    {
        SoundManager_Script._instance.buttonClickSound();
        MyGameConstants.isWatchVideoLevelHalloween = false;
        MyGameConstants.PlayLevelHalloween  = false;
        Menus_Script_Handler.msh.main_menu_screen.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void HideUnlockAllButton()
    {
        // Hidden only when all five paid characters are owned; the button is never shown again
        // here once hidden.
        if (PlayerPrefs.GetInt(MyGameConstants.robot1halloween, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot2halloween, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot3halloween, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot4halloween, 0) == 1 && PlayerPrefs.GetInt(MyGameConstants.robot5halloween, 0) == 1)
        {
            unloackAllButton.SetActive(false);
        }
    }
    /// <summary>
    /// Starts a store purchase; the result comes back through PurchaseSuccessful or PurchaseFailed
    /// on this object.
    /// </summary>
    public void unlockAllButtonClicked()
    {


        SoundManager_Script._instance.buttonClickSound();

        string ChosenItem = unlockAllLRobots;
        Debug.Log("Going to Purchase " + ChosenItem);

        GSSInAppPurchases.PurchaseItem(ChosenItem, this);
    }

    /// <summary>
    /// Responds only to the unlock-all product identifier; any other id is ignored.
    /// </summary>
    public void PurchaseSuccessful(string id)
    {
        if (id.Equals(unlockAllLRobots))
        {
            PlayerPrefs.SetInt(MyGameConstants.robot1halloween, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot2halloween, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot3halloween, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot4halloween, 1);
            PlayerPrefs.SetInt(MyGameConstants.robot5halloween, 1);
            HideUnlockAllButton();

            SwitchButtons(currentRobot);
            // Lets the shared in-app handler refresh its own store buttons after the new unlocks.
            InAppsPreferencesHandler.InappsInstance.StoreButtonChecker();
        Debug.Log("Unlock All Robots Purchased");
        }
    }

    public void PurchaseFailed(string id)
    {
        //no code here
    }

    /// <summary>
    /// Called when a rewarded video finishes: adds 400 both to the spendable balance and to the
    /// lifetime earned total, then refreshes the display.
    /// </summary>
    public void AddCoinsForWatchVideo()
    {
        Debug.Log("Adding Coins");
        PlayerPrefs.SetInt(MyGameConstants.XP, PlayerPrefs.GetInt(MyGameConstants.XP, 0) + 400);
        PlayerPrefs.SetInt(MyGameConstants.totalCoinsEarned, PlayerPrefs.GetInt(MyGameConstants.totalCoinsEarned, 0) + 400);
        SetTotalCoins();
    }

    /// <summary>
    /// Right arrow appears for indices 0 to 4 and left for 1 to 5, so at 0 only right shows and at
    /// 5 only left shows.
    /// </summary>
    void ManageArrowButtons()
    {
        rightArrow.SetActive(false);
        leftArrow.SetActive(false);

        if (currentRobot == 0 || currentRobot == 1 || currentRobot == 2 || currentRobot == 3 || currentRobot == 4)
        {
            rightArrow.SetActive(true);
        }

        if (currentRobot == 1 || currentRobot == 2 || currentRobot == 3 || currentRobot == 4 || currentRobot == 5)
        {
            leftArrow.SetActive(true);
        }

    }


    /// <summary>
    /// Moves by one and rebuilds the view in the same order as OnEnable.
    /// </summary>
    public void ArrowClicked(bool isLeft)
    {
        SoundManager_Script._instance.buttonClickSound();

        if (isLeft)
        {
            currentRobot--;
            print(currentRobot);

        }

        else
        {
            currentRobot++;
            print(currentRobot);

        }

        HideAllRobots();
        ShowDetailsofGun(currentRobot);
        SwitchButtons(currentRobot);
        ManageArrowButtons();
    }

    /// <summary>
    /// Steps forward from the current character by a count chosen from the balance; for example,
    /// 4000 coins falls in the 3100 to 4999 band, giving two right-arrow clicks and moving from
    /// index 0 to 2. Below 2200 nothing moves.
    /// </summary>
    public void OntoSpecificCharacter()
    {
        int clickTimes = 0;

        if (totalCoins >= 2200 && totalCoins < 3100)
        {
            clickTimes = 1;

        }

        else if (totalCoins >= 3100 && totalCoins < 5000)
        {
            clickTimes = 2;
        }

        else if (totalCoins >= 5000 && totalCoins < 6200)
        {
            clickTimes = 3;
        }

        else if (totalCoins >= 6200 && totalCoins < 7400)
        {
            clickTimes = 4;
        }

        else if (totalCoins >= 7400)
        {
            clickTimes = 5;

        }

        else
        {
            clickTimes = 0;
        }

        for (int i = 0; i < clickTimes; i++)
        {
            ArrowClicked(false);
        }

    }

    void HideAllRobots()
    {
        for (int i = 0; i < robotSprites.Length; i++)
        {
            robotSprites[i].SetActive(false);
        }

    }




    /// <summary>
    /// In the tutorial the pulse moves from the buy button to the yes button, and the buy button's
    /// scale is put back to 0.8.
    /// </summary>
    public void BuyClicked()
    {
        SoundManager_Script._instance.buttonClickSound();
        confirmationDialogue.SetActive(true);

        if (isShowingTutorial)
        {
            buyButton.GetComponent<Animation>().Stop();
            buyButton.transform.localScale = new Vector3(.8f, .8f, .8f);
            yesButton.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// In the tutorial no pref is written and no coins are taken; the view refreshes and the
    /// success dialogue opens with the ok button pulsing.
    /// </summary>
    public void YesClicked()
    {
        SoundManager_Script._instance.buttonClickSound();
        confirmationDialogue.SetActive(false);


        if (isShowingTutorial)
        {

            SetTotalCoins();
            SwitchButtons(currentRobot);
            HideUnlockAllButton();

            purchaseSuccessfulDialogue.SetActive(true);

            yesButton.GetComponent<Animation>().Stop();
            yesButton.transform.localScale = new Vector3(.8f, .8f, .8f);

            okButton.GetComponent<Animation>().Play();



        }


        else if (PlayerPrefs.GetInt(MyGameConstants.XP, 0) >= costDetails[currentRobot])
        {

            if (currentRobot == 1)
            {
                PlayerPrefs.SetInt(MyGameConstants.robot1halloween, 1);

            }
            else if (currentRobot == 2)
            {
                PlayerPrefs.SetInt(MyGameConstants.robot2halloween, 1);
            }
            else if (currentRobot == 3)
            {
                PlayerPrefs.SetInt(MyGameConstants.robot3halloween, 1);
            }
            else if (currentRobot == 4)
            {
                PlayerPrefs.SetInt(MyGameConstants.robot4halloween, 1);
            }
            else if (currentRobot == 5)
            {
                PlayerPrefs.SetInt(MyGameConstants.robot5halloween, 1);
            }

            PlayerPrefs.SetInt(MyGameConstants.XP, PlayerPrefs.GetInt(MyGameConstants.XP, 0) - costDetails[currentRobot]);
            SetTotalCoins();
            SwitchButtons(currentRobot);
            HideUnlockAllButton();

            purchaseSuccessfulDialogue.SetActive(true);



        }

        else
        {
            notEnoughCoinsDialogue.SetActive(true);
        }

    }

  

    /// <summary>
    /// Closes the confirmation without buying anything.
    /// </summary>
    public void NoClicked()
    {
        SoundManager_Script._instance.buttonClickSound();
        confirmationDialogue.SetActive(false);
    }

    /// <summary>
    /// The flag tells which of the two dialogues the ok button belongs to.
    /// </summary>
    public void OkButtonClicked(bool isNotEnoughCoinsDialogue)
    {
        SoundManager_Script._instance.buttonClickSound();
        if (isNotEnoughCoinsDialogue)
            notEnoughCoinsDialogue.SetActive(false);
        else
        {
            purchaseSuccessfulDialogue.SetActive(false);
        }

        // Ending the tutorial restores the normal buy sprite and texts, re-enables the buttons and
        // rebuilds the whole view.
        if (isShowingTutorial)
        {
            buyButton.GetComponent<Image>().sprite = BuySprite;
            ConfirmationText.text = "You want to buy this character?";
            FreeOfCost.SetActive(false);
            PurchaseText.text = "Character Purchased!";

            SetButtonInteractAbles(true);

            isShowingTutorial = false;
            okButton.GetComponent<Animation>().Stop();
            okButton.transform.localScale = new Vector3(.8f, .8f, .8f);
            HideAllRobots();
            SetTotalCoins();
            ShowDetailsofGun(currentRobot);
            SwitchButtons(currentRobot);
            HideUnlockAllButton();
            ManageArrowButtons();


        }

    }

    public delegate void BackPressed();
}
