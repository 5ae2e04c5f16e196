/*
 * Runs the store screen: it slides in on enable, opens on the gun panel and lets the player switch
 * between guns, armor and specials, buy locked guns and armor with coins, and upgrade guns and
 * specials. Handlers such as OnGun2, OnArmor3 or OnMedKit record the choice in SelectedGun,
 * SelectedArmor, SelectedValue and toBuy and fill the detail area. The shared OnUpdate and OnBuy
 * buttons act on those fields, so a handler must run first. Ownership, levels, balances and the
 * equipped gun and armor are read from and written to PreferenceManager at once. Static events
 * report taps to listeners while the store tutorial is unshown.
 */
using UnityEngine;
using System;

public class StoreScript : MonoBehaviour {

    /// <summary>
    /// Values for the coinItem flag of setPriceAndImage: COIN (true) shows the coin icon and CASH
    /// (false) shows the cash icon, so purchase code passes these instead of bare booleans.
    /// </summary>
    public const bool CASH = false;
    public const bool COIN = true;

    /// <summary>
    /// Size of the visible window in each scrolling button list; Start copies this many buttons
    /// into the matching active array, and the scroll methods slide a window of this size through
    /// the full list.
    /// </summary>
    public const int GUNS_IN_VIEW = 3;

    public const int POWERS_IN_VIEW = 3;

    public const int ARMOR_IN_VIEW = 3;

    /// <summary>
    /// Sprite ids for the three tab buttons, applied by setBtnStates: the SELECTED id goes on the
    /// tab of currentActivePanel and the NORMAL id on the other two.
    /// </summary>
    protected const int GPS_SELECTED = 30;
    protected const int GPS_NORMAL = 31;

    protected const int ARMOR_SELECTED = 27;
    protected const int ARMOR_NORMAL = 15;

    protected const int SPECIAL_SELECTED = 6;
    protected const int SPECIAL_NORMAL = 29;

    /// <summary>
    /// The section now on screen; setTitleAndDetail uses it to pick which button list gets the
    /// highlight, and setBtnStates uses it to pick which tab is marked.
    /// </summary>
    public enum StorePanels
    {
        Gun,
        Power,
        Armor
    }

    /// <summary>
    /// What OnBuy acts on: the OnGunN handlers set Gun, the OnArmorN handlers set Armor, and None,
    /// the starting value, makes OnBuy do nothing.
    /// </summary>
    public enum ToBuy
    {
        None,
        Gun,
        Armor
    }

    private StorePanels currentActivePanel;

    /// <summary>
    /// Turned on by HudInvoker two seconds after OnBack starts a level.
    /// </summary>
    public GameObject hud;
    /// <summary>
    /// Slide targets moved by OnNext and OnPrevious through MoveToPostion with position indices 0
    /// and 1.
    /// </summary>
    public AnimateTweenUsingPositionArray GunSection;
    public AnimateTweenUsingPositionArray HealthAndPower;
    public AnimateTweenUsingPositionArray SpecialPowerSection;

    public TextMesh Title;

    Vector3 OrignalGunSection;
    Vector3 OrignalHealthSection;
    Vector3 OrignalSpecialPower;

    /// <summary>
    /// Upgrade button; the upgradeable item handlers show it, while locked guns, locked or owned
    /// armor and disableDetails hide it.
    /// </summary>
    public tk2dButton UpdateBtn;

    /// <summary>
    /// Current shows the present level or count and Next the value after one purchase; both hold
    /// "-" when nothing upgradeable is chosen.
    /// </summary>
    public TextMesh Current;
    public TextMesh Next;

    // FOR GUN UPGRADES and POWER UPGRADE SECTIONS ..
    string CurrentGun;
    /// <summary>
    /// Code of the special that OnUpdate upgrades: 2 airstrike, 3 XP booster, 4 cash booster, 5
    /// health, 6 med kit, 7 attack booster, and 1 raises the attack of the gun named in CurrentGun.
    /// disableDetails sets it to -1 so OnUpdate changes no special.
    /// </summary>
    int SelectedValue;

    public TextMesh txtCoin;
    public TextMesh txtCash;

    // GUN BUY......
    int reqValue = 0;
    int reqCoins;
    /// <summary>
    /// Price row; setPriceAndImage shows it with either the coin or the cash icon, and purchases
    /// and disableDetails hide it.
    /// </summary>
    public GameObject ImagePricePanel;
    public GameObject imgCoin;
    public GameObject imgCash;
    public TextMesh txtPrice;
    public GameObject CurrentTitle;
    public GameObject NextTitle;

    public TextMesh txtTitle;
    public TextMesh txtItemDetail;

    public GameObject btnBuy;
    public GameObject BtnPlay1;     // There are two so that button wont move upon selecting...
    public GameObject BtnPlay2;

    public GameObject BtnNext;
    public GameObject BtnPrev;
    public GameObject BtnBack;

    /// <summary>
    /// Gun lock and equipped markers, indexed by gun id minus one; checkGunsUnlocked and
    /// checkGunSelected walk the first 11 entries of each.
    /// </summary>
    public GameObject[] Locks;
    public GameObject[] Selected;

    // TUTORIAL.........
    public GameObject tutorial;
    /// <summary>
    /// Store tutorial controller; OnEnable calls its enableColliders only when the store tutorial
    /// has already been shown.
    /// </summary>
    public StoreTutorial tutScript;

    /// <summary>
    /// Gun list scroll arrows; updateGunSelectPanel hides each one when its end of the list is
    /// reached, and OnEnable starts them pulsing once the tutorial is done.
    /// </summary>
    public GameObject btnRight, btnLeft;

    public GameObject GPanel1, GPanel2;

    /// <summary>
    /// Top bar that shows cash, gems and energy, owns the back button and opens the buy-more
    /// screens through showCashDirect and showGemsDirect when a price cannot be met.
    /// </summary>
    public TopBarScript topBar;

    // ENERGY STUFF..
    public GameObject EnergyWarningDialog;
    /// <summary>
    /// Shown once by oneTimeRoutine, one second after the store opens at level 3 for the first
    /// time.
    /// </summary>
    public GameObject oneTimeDialog;

    /// <summary>
    /// For a store opened from the menu, OnNext calls its OnPlayButtonPressed once CurrentScreen
    /// reaches 4.
    /// </summary>
    public MainMenu menuScript;

    /// <summary>
    /// Step counter for OnNext and OnPrevious, kept between 0 and 4; screens 2 and 3 slide
    /// sections, and reaching 4 sets canSwitch.
    /// </summary>
    private int CurrentScreen = 1;

    //GUN STUFF..
    public GameObject[] GunButtons;
    /// <summary>
    /// One preview panel per gun, indexed by gun id minus one; setTitleAndDetail and setBtnStates
    /// hide them all and show at most one.
    /// </summary>
    public GameObject[] viewPanelGuns;
    /// <summary>
    /// Index in GunButtons of the top button in the visible window; it starts at 0 to match the
    /// window Start builds.
    /// </summary>
    int gunPanelCounter;

    /// <summary>
    /// The GUNS_IN_VIEW buttons now in the visible slots, top to bottom; the scroll code hides the
    /// one leaving the window and refills the array.
    /// </summary>
    GameObject[] activeGunButtons;

    /// <summary>
    /// Section roots toggled by btnShowGuns, btnShowArmor and btnShowSpecial so that only one of
    /// the three is active.
    /// </summary>
    public GameObject gunSection;
    public GameObject armorSection;
    public GameObject specialSection;

    // POWERS STUFF..
    public GameObject[] PowerButtons;
    public GameObject[] viewPanelPowers;
    int powerPanelCounter = 0;
    GameObject[] activePowerButtons;
    /// <summary>
    /// 1-based index of the chosen special in PowerButtons and viewPanelPowers: 1 health, 2 med
    /// kit, 3 airstrike, 4 XP booster, 5 cash booster, 6 attack booster; -1 until one is chosen.
    /// </summary>
    int SelectedPower = -1;

    public GameObject btnPowerLeft, btnPowerRight;

    // ARMOR STUFF..
    public GameObject[] ArmorButtons;
    public GameObject[] viewPanelArmor;
    public GameObject btnArmorLeft, btnArmorRight;
    /// <summary>
    /// Index in ArmorButtons of the top visible armor button; starts at 0 like the gun and power
    /// counters.
    /// </summary>
    int armorPanelCounter = 0;

    GameObject[] activeAmorButtons;

    /// <summary>
    /// Armor lock and equipped markers, indexed by armor id minus one and walked over
    /// STATCONSTANTS.TOTAL_ARMOR entries.
    /// </summary>
    public GameObject[] ArmorLocks;
    public GameObject[] ArmorSelected;

    /// <summary>
    /// 1-based id of the gun in the detail area, or -1; OnUpdate upgrades this gun, and the special
    /// handlers, OnNext, OnPrevious and armorBoughtStuff set -1 so an Update press leaves guns
    /// alone.
    /// </summary>
    private int SelectedGun = -1;
    /// <summary>
    /// 1-based id of the armor in the detail area; OnBuy indexes armorCoinPrice and ArmorLocks with
    /// it minus one.
    /// </summary>
    private int SelectedArmor = -1;

    /// <summary>
    /// Label shown by armorBoughtStuff for owned armor and hidden again by setTitleAndDetail and
    /// btnShowSpecial.
    /// </summary>
    public GameObject txtBought;
    /// <summary>
    /// Counts btnShowGuns calls since the store was last enabled; OnEnable resets it to 0.
    /// </summary>
    private int countGunInfoTapped = 0;

    public AudioSource GunBoughtSound;

    // TO COMPLETE INTRO VIDEO FIRE OF INVOKER....
    public GameObject LevelInvoker;
    /// <summary>
    /// Set when the store opens from the main menu: Start moves the energy dialog right by 250, and
    /// OnEnable skips btnShowGuns.
    /// </summary>
    public bool fromMainMenu = false;

    /// <summary>
    /// Id of the gun button that setTitleAndDetail last gave the highlight sprite, or -1; the next
    /// gun selection and setBtnStates put that button back to sprite 13. The armor and power ids
    /// below work the same way for their lists.
    /// </summary>
    int _lastGunId = -1;
    int _lastArmorId = -1;

    int _lastPowerId = -1;

    /// <summary>
    /// Set by the gun and armor handlers, read by OnBuy to choose between the gun and armor
    /// purchase.
    /// </summary>
    ToBuy toBuy = ToBuy.None;

    /// <summary>
    /// Raised by startLevelCode and by OnBack when returning to the menu; both check for listeners
    /// first.
    /// </summary>
    public static event Action OnStoreClosed;

    /// <summary>
    /// Tutorial hooks: OnGun1, the gun 1 upgrade, OnAirStrike and the airstrike upgrade raise
    /// theirs only while the store tutorial is unshown, and OnSpecialsPressed comes from
    /// btnShowSpecial and from the second OnNext press.
    /// </summary>
    public static event Action OnGun1Pressed;
    public static event Action OnGun1UpgradePressed;
    public static event Action OnSpecialsPressed;
    public static event Action OnAirstrikePressed;
    public static event Action OnAirstrikeUpgraded;

    /// <summary>
    /// Local y of the three visible slots, top to bottom; the gun, power and armor scroll methods
    /// all place buttons with it, so it needs one entry per visible slot.
    /// </summary>
    public static readonly int[] gunPanelY = new int[] { -13, -121, -230 };

    /// <summary>
    /// Seeds each visible window with the first three buttons of its list, matching the counters
    /// that start at 0; each button array therefore needs at least three entries.
    /// </summary>
    private void Start() {

        // The energy dialog is shifted right by 250 in world x only for a store opened from the
        // main menu.
        if (fromMainMenu) {
            Vector3 pos = EnergyWarningDialog.transform.position;
            EnergyWarningDialog.transform.position = new Vector3(pos.x +250, pos.y, pos.z);
        }

        activeGunButtons = new GameObject[GUNS_IN_VIEW];
        activePowerButtons = new GameObject[POWERS_IN_VIEW];
        activeAmorButtons = new GameObject[ARMOR_IN_VIEW];

        for (int i = 0; i < GUNS_IN_VIEW; i++) {
            activeGunButtons[i] = GunButtons[i];
        }

        for (int i = 0; i < POWERS_IN_VIEW; i++) {
            activePowerButtons[i] = PowerButtons[i];
        }
        for (int i = 0; i < ARMOR_IN_VIEW; i++) {
            activeAmorButtons[i] = ArmorButtons[i];
        }
    }

    void checkForUpgradeTutorial() {
    }

    private void setScrollPositions() {
        // Saved selections are 1-based ids: a saved gun 3 reads Constants.GunScrollPosition[2], so
        // each list scrolls to the equipped item.
        int index = PreferenceManager.getSelectedGun() - 1;
        gunScrollArea.ScrollY = Constants.GunScrollPosition[index];

        int selectedArmor = PreferenceManager.getSelectedArmor() - 1;
        armorScrollArea.ScrollY = Constants.ArmorScrollPosition[selectedArmor];
    }

    /// <summary>
    /// Seconds for the slide-in tween in OnEnable.
    /// </summary>
    const float TWEEN_TIME = 0.5f;

    /// <summary>
    /// Runs each time the store object is activated: it applies the game tutorial gate, slides in,
    /// restores locks, selection and scroll, then handles the store tutorial, analytics and the
    /// one-time offer.
    /// </summary>
    void OnEnable() {

        countGunInfoTapped = 0;

        currentActivePanel = StorePanels.Gun;
        // Until the game tutorial flag is set the store will not open: it deactivates itself and
        // returns before any UI or analytics work.
        if (!PreferenceManager.getGameTutorialShowin()) {
            gameObject.SetActive(false);
            return;
        }

        // The store is placed at local x 403 and tweened to -403 over TWEEN_TIME; estimated time
        // makes LeanTween run the tween on unscaled time, so a zero time scale does not freeze it.
        Vector3 pos = transform.localPosition;
        topBar.btnBack.SetActive(true);
        transform.localPosition = new Vector3(403, pos.y, pos.z);
        LeanTween.moveLocalX(gameObject, -403, TWEEN_TIME).
            setUseEstimatedTime(true);

        // Scroll position and lock markers are restored before any item is selected, so the detail
        // view opens on the saved gun with correct locks.
        setScrollPositions();

        checkGunsUnlocked();

        checkArmorUnlocked();

        // currentActivePanel was set to Gun above, so the store opens on the gun panel: equipped
        // markers, the saved gun's details and, unless opened from the main menu, the full gun tab
        // through btnShowGuns.
        if (currentActivePanel == StorePanels.Gun) {
            checkGunSelected();
            selectedGun(PreferenceManager.getSelectedGun());
            if (!fromMainMenu)
                btnShowGuns();
        } else if (currentActivePanel == StorePanels.Armor) {
            checkArmorSelected();
            selectedArmor(PreferenceManager.getSelectedArmor());
            btnShowArmor();
        } else if (currentActivePanel == StorePanels.Power)
            btnShowSpecial();

        topBar.gameObject.SetActive(true);

        updateBars();

        // Once the tutorial is done: hide it, enable its colliders, record the scene, append
        // ":Store" to the running event string and log it plus a plain "Store" event, and start an
        // endless 1.2x ping-pong scale on all six arrow buttons with 0.25 second legs.
        if (PreferenceManager.getStoreTutorialShown()) {
            tutorial.SetActive(false);
            tutScript.enableColliders();
            Constants.Current_Scene = Constants.Android_Scene.STORE;

            Constants.eventRegistrationString += (":Store");

            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.eventRegistrationString);
            SingeltonBase<GAManager>.Instance.LogDesignEvent("Store");
            LeanTween.scale(btnRight, new Vector3(1.2f, 1.2f, 1.2f), 0.25f).setLoopPingPong();
            LeanTween.scale(btnLeft, new Vector3(1.2f, 1.2f, 1.2f), 0.25f).setLoopPingPong();

            LeanTween.scale(btnPowerLeft, new Vector3(1.2f, 1.2f, 1.2f), 0.25f).setLoopPingPong();
            LeanTween.scale(btnPowerRight, new Vector3(1.2f, 1.2f, 1.2f), 0.25f).setLoopPingPong();

            LeanTween.scale(btnArmorLeft, new Vector3(1.2f, 1.2f, 1.2f), 0.25f).setLoopPingPong();
            LeanTween.scale(btnArmorRight, new Vector3(1.2f, 1.2f, 1.2f), 0.25f).setLoopPingPong();
        } else {
            // Tutorial not yet shown: its overlay stays on and the analytics and arrow pulsing
            // above are skipped.
            tutorial.SetActive(true);
        }

        // Back and Previous are hidden when the store was not opened from the menu.
        if (!Constants.StoreFromMenu) {

            BtnPrev.gameObject.SetActive(false);
            BtnBack.SetActive(false);
        }

        Constants.IsFirstTime = true;
        // Buy stays hidden until a locked item is chosen, and the top bar balances are refreshed.
        btnBuy.SetActive(false);
        updateCashCoin();

        int levelNo = PreferenceManager.getLevelNumber();

        // The one-time dialog is offered at level 3; the offer is saved as used before the
        // one-second delay begins.
        if (!PreferenceManager.getOTOAvailed() && levelNo == 3) {
            PreferenceManager.setOTOAvailed();
            StartCoroutine(oneTimeRoutine());
        }


        // Counts each store opening that gets past the game tutorial gate.
        PreferenceManager.OTOCounter++;

        AdManager.ShowPHContent("store_open");
    }

    /// <summary>
    /// Waits one second, then shows the one-time dialog; WaitForSeconds uses scaled time, so a zero
    /// time scale holds the dialog back.
    /// </summary>
    System.Collections.IEnumerator oneTimeRoutine() {
        yield return new WaitForSeconds(1.0f);
        oneTimeDialog.SetActive(true);
    }


    void reset() {
        // Setting screen 2 and then calling OnPrevious lands on screen 1 with details cleared;
        // with the tutorial done, the saved gun is reselected to refill them.
        CurrentScreen = 2;
        NextTitle.gameObject.SetActive(false);
        CurrentTitle.gameObject.SetActive(false);
        OnPrevious();
        if (PreferenceManager.getStoreTutorialShown()) {
            selectedGun(PreferenceManager.getSelectedGun());
        }
    }

    public void updateBars() {
        topBar.updateBars();
    }

    void UpdateEnergy() {
        topBar.UpdateEnergy();
    }

    /// <summary>
    /// Leaves the store for gameplay without the energy check and player move done in OnBack: it
    /// turns off the UI camera if one is set, hides the store and top bar, clears the details,
    /// raises OnStoreClosed and marks the scene as gameplay.
    /// </summary>
    public void startLevelCode() {

        Constants.isEnergyBarTweening = false;
        if (topBar.UICamera != null) {
            topBar.UICamera.SetActive(false);
        }

        gameObject.SetActive(false);
        topBar.gameObject.SetActive(false);
        disableDetails();
        if (OnStoreClosed != null)
            OnStoreClosed();
        Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
    }

    /// <summary>
    /// Back or play: from the menu it returns to the menu; otherwise it starts the level only when
    /// energy is available, and otherwise shows the energy warning and stops.
    /// </summary>
    public void OnBack() {

        if (Constants.StoreFromMenu) {
            gameObject.SetActive(false);
            topBar.MainMenu.SetActive(true);
            topBar.btnBack.SetActive(false);
            disableDetails();
            if (OnStoreClosed != null)
                OnStoreClosed();
            Constants.Current_Scene = Constants.Android_Scene.MENU;
            return;
        } else {

            // ":Play" is appended to the running event string and logged only after the game
            // tutorial flag is set.
            if (PreferenceManager.getGameTutorialShowin()) {
                Constants.eventRegistrationString += (":Play");

                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.eventRegistrationString);
            }

            // With energy, the top bar's play tween starts unless one is already running; without
            // it, the warning opens and the method returns before the level starts.
            if (EnergyHandler.Instance.isEnergyAvailable()) {
                if (!Constants.isEnergyBarTweening) {
                    topBar.tweenPlay();
                }
            } else {
                Debug.Log("EnergyNotAvailable");
                EnergyWarningDialog.SetActive(true);
                return;
            }
        }

        // The HUD appears two seconds later. The camera and player are looked up by object name,
        // and GameObject.Find returns null when no active object named "Main Camera" or
        // "FirstPersonController" exists.
        Invoke("HudInvoker", 2f);
        GameObject.Find("Main Camera").GetComponent<MouseLook>().updateGun();
        LevelInvoker.SetActive(true);
        GameObject.Find("FirstPersonController").GetComponent<PlayerScript>().MovePlayertoFinalPosition();
    }

    /// <summary>
    /// Called by name through Invoke from OnBack, so renaming it stops the delayed HUD.
    /// </summary>
    void HudInvoker() {
        hud.SetActive(true);
    }

    // ENERGY DIALOGS..
    void EnergyWarningDialogYesButtonCallback() {

        // The refill is paid in gems, which PreferenceManager keeps as player coins: with enough,
        // energy is filled and the cost deducted; otherwise the top bar asks for the shortfall,
        // e.g. a refill cost of 10 with 4 gems asks for 6.
        int gems = PreferenceManager.getPlayerCoins();

        if (gems >= Constants.REFILL_COST_GEM) {
            EnergyHandler.Instance.fillFullEnergy();
            PreferenceManager.decrementPlayerCoins(Constants.REFILL_COST_GEM);
            UpdateEnergy();
            updateCashCoin();
        } else {
            // CashSelected false tells the top bar's purchase screen to sell gems rather than
            // cash.
            Constants.CashSelected = false;
            int gemsToPurchase = Constants.REFILL_COST_GEM - PreferenceManager.getPlayerCoins();
            topBar.showGemsDirect(gemsToPurchase);
        }

        EnergyWarningDialog.SetActive(false);

        // If EnableEnergyRelatedGO marked this visit as an energy refill, the flag is cleared and
        // the store closes along with the dialog.
        if (isEnergyRefillChked) {
            isEnergyRefillChked = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Declining the refill returns to the menu by loading the "Menus" scene.
    /// </summary>
    void EnergyWarningDialogCancelButtonCallback() {
        EnergyWarningDialog.SetActive(false);

        Constants.Current_Scene = Constants.Android_Scene.MENU;
        Methods.LoadScene("Menus");
    }

    /// <summary>
    /// Applies one upgrade step to the last chosen item: first the special coded by SelectedValue,
    /// then the gun in SelectedGun. Special handlers set SelectedGun to -1, so after a special only
    /// its branch runs, and disableDetails, called by every tab switch, clears SelectedValue. Each
    /// paid branch checks the balance; on success it raises the level, deducts, and redraws price,
    /// balances and values from the new level; on failure it records the currency and event name
    /// and asks the top bar for the difference.
    /// </summary>
    public void OnUpdate() {

        // Code 1 adds 10 attack to the gun named in CurrentGun and shows the new value and that
        // value plus 10; it reads and spends no currency.
        if (SelectedValue == 1)
        {
            PreferenceManager.upgradeAirGunAttack(CurrentGun, 10);
            Current.text = PreferenceManager.getAirGunAttack(CurrentGun).ToString();
            Next.text = (PreferenceManager.getAirGunAttack(CurrentGun) + 10).ToString();

            if (PreferenceManager.getStoreTutorialShown()) {
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.eventRegistrationString);
            }
        } else if (SelectedValue == 2) // airstrike
        {

            // Airstrike costs a fixed 7 coins; each purchase adds one, and the count-based display
            // shows only the new count.
            reqValue = getAirstrikeCost();

            if (PreferenceManager.getPlayerCoins() >= reqValue) {
                if (PreferenceManager.getStoreTutorialShown()) {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special3:Upgrade");
                }

                PreferenceManager.increaseAirstrike();
                PreferenceManager.decrementPlayerCoins(reqValue);

                setPriceAndImage(COIN, getAirstrikeCost());
                updateCashCoin();

                setCurrentAndNext(PreferenceManager.GetAirstrikeCount(), 1, true);

                // OnAirstrikeUpgraded fires only during the store tutorial, so the tutorial can
                // advance after the first airstrike purchase.
                if (!PreferenceManager.getStoreTutorialShown()) {
                    if (OnAirstrikeUpgraded != null)
                        OnAirstrikeUpgraded();
                }
            } else {
                // Short of coins: with 7 needed and 3 held the top bar asks for 4 gems, and
                // Constants.EventStringStore keeps the upgrade's event name.
                Constants.CashSelected = false;
                Constants.EventStringStore = "Store:Special:Special3:Upgrade";
                int gems = reqValue - PreferenceManager.getPlayerCoins();
                topBar.showGemsDirect(gems);
            }

        } else if (SelectedValue == 3) {//xp booster
            // XP booster cost 1 + 2 × level is read before the level rises, so at level 2 the
            // player pays 5, reaches level 3, and the price then shows 7.
            reqValue = getXpBoosterCost();

            if (PreferenceManager.getPlayerCoins() >= reqValue) {
                PreferenceManager.upgradeXpBoosterLevel(1);
                PreferenceManager.decrementPlayerCoins(reqValue);

                setPriceAndImage(COIN, getXpBoosterCost());
                updateCashCoin();

                setCurrentAndNext(PreferenceManager.getXpBoosterLevel(), 1, false);
                if (PreferenceManager.getStoreTutorialShown()) {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special4:Upgrade");
                }
            } else {
                Constants.CashSelected = false;
                Constants.EventStringStore = "Store:Special:Special4:Upgrade";
                int gems = reqValue - PreferenceManager.getPlayerCoins();
                topBar.showGemsDirect(gems);
            }

        } else if (SelectedValue == 4) {//cash booster
            // Cash booster cost 2 + 2 × level: from level 1 the player pays 4, reaches level 2,
            // and the price then shows 6.
            reqValue = getCashBoosterCost();

            if (PreferenceManager.getPlayerCoins() >= reqValue) {
                if (PreferenceManager.getStoreTutorialShown()) {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special5:Upgrade");
                }

                PreferenceManager.upgradeCashBoosterLevel(1);
                PreferenceManager.decrementPlayerCoins(reqValue);

                setPriceAndImage(COIN, getCashBoosterCost());
                updateCashCoin();

                setCurrentAndNext(PreferenceManager.getCashBoosterLevel(), 1, false);
            } else {
                Constants.CashSelected = false;
                Constants.EventStringStore = "Store:Special:Special5:Upgrade";
                int gems = reqValue - PreferenceManager.getPlayerCoins();
                topBar.showGemsDirect(gems);
            }

        } else if (SelectedValue == 5)// Healthstuff..
        {
            // Health is the only special paid in cash: each step adds 10 health, so a player at
            // 100 health pays 50 and the price then shows 100.
            reqValue = getHealthCost();

            if (PreferenceManager.getPlayerCash() >= reqValue) {

                if (PreferenceManager.getStoreTutorialShown()) {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special1:Upgrade");
                }

                PreferenceManager.UpdatePlayerHealth(10);
                PreferenceManager.decrementPlayerCash(reqValue);

                setPriceAndImage(CASH, getHealthCost());
                updateCashCoin();

                setCurrentAndNext(PreferenceManager.getPlayeHealth(), 10, false);
            } else {
                // CashSelected true sends the shortfall to the cash purchase screen instead of
                // gems.
                Constants.CashSelected = true;
                Constants.EventStringStore = "Store:Special:Special1:Upgrade";
                int cash = reqValue - PreferenceManager.getPlayerCash();
                topBar.showCashDirect(cash);
            }

        } else if (SelectedValue == 6)// MEDKIT STUFF
        {

            // Med kits cost a fixed 5 coins; one is added per purchase, and the count-based
            // display shows only the new count.
            reqValue = getMedKitCost();

            if (PreferenceManager.getPlayerCoins() >= reqValue) {
                if (PreferenceManager.getStoreTutorialShown()) {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special2:Upgrade");
                }

                PreferenceManager.increaseMedKits();
                PreferenceManager.decrementPlayerCoins(reqValue);

                setPriceAndImage(COIN, getMedKitCost());
                updateCashCoin();

                setCurrentAndNext(PreferenceManager.GetMedKitCount(), 2, true);
            } else {
                Constants.CashSelected = false;
                Constants.EventStringStore = "Store:Special:Special2:Upgrade";
                int gems = reqValue - PreferenceManager.getPlayerCoins();
                topBar.showGemsDirect(gems);
            }

        } else if (SelectedValue == 7) {//attack boost
            // Attack booster adds 2 levels per purchase, so its cost 1 + 2 × level rises by 4 each
            // time: level 0 pays 1 and the price then shows 5.
            reqValue = getAttackBoosterCost();

            if (PreferenceManager.getPlayerCoins() >= reqValue) {
                PreferenceManager.upgradeAttackBoosterLevel(2);
                PreferenceManager.decrementPlayerCoins(reqValue);

                if (PreferenceManager.getStoreTutorialShown()) {
                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special6:Upgrade");
                }

                setPriceAndImage(COIN, getAttackBoosterCost());
                updateCashCoin();

                setCurrentAndNext(PreferenceManager.getAttackBoosterLevel(), 2, false);
            } else {
                Constants.CashSelected = false;
                Constants.EventStringStore = "Store:Special:Special6:Upgrade";
                int gems = reqValue - PreferenceManager.getPlayerCoins();
                topBar.showGemsDirect(gems);
            }
        }

        // Gun upgrades: the price comes from getGunUpgradePrice at the current rate, the rate
        // grows by the gun's STATCONSTANTS.GunLevelStep entry, and the new price is computed from
        // the raised rate; Current/Next show the rate and rate + 1.
        if (SelectedGun != -1) {
            int gunPrice = 0;

            // Gun 1 has no lock check, so it can be upgraded whenever it is selected; Buy is
            // hidden before the balance is checked.
            if (SelectedGun == 1) {
                btnBuy.SetActive(false);

                gunPrice = getGunUpgradePrice(SelectedGun);
                if (PreferenceManager.getPlayerCash() >= gunPrice) {
                    PreferenceManager.decrementPlayerCash(gunPrice);
                    PreferenceManager.upgradeAirGunRate1(STATCONSTANTS.GunLevelStep[SelectedGun - 1]);

                    if (PreferenceManager.getStoreTutorialShown()) {
                        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun1:Upgrade");
                    }

                    setCurrentAndNext(PreferenceManager.getAirGunRate1(), 1, false);
                    updateCashCoin();

                    setPriceAndImage(CASH, getGunUpgradePrice(SelectedGun));

                    // During the tutorial the first gun 1 upgrade raises OnGun1UpgradePressed and
                    // clears SelectedGun, so later Update presses skip the gun block until a gun
                    // is chosen again.
                    if (!PreferenceManager.getStoreTutorialShown() && OnGun1UpgradePressed != null) {
                        OnGun1UpgradePressed();
                        SelectedGun = -1;
                    }
                } else {
                    Constants.CashSelected = true;
                    Constants.EventStringStore = "Store:Guns:Gun1:Upgrade";
                    int cash = gunPrice - PreferenceManager.getPlayerCash();
                    topBar.showCashDirect(cash);


                }
            } else if (SelectedGun == 2) {
                // Guns 2 to 11 repeat the gun 1 steps only when unlocked, each with its own
                // upgradeAirGunRate and getAirGunRate pair; a locked gun does nothing here and is
                // bought through OnBuy.
                if (PreferenceManager.getIsGunUnLocked(SelectedGun)) {
                    gunPrice = getGunUpgradePrice(SelectedGun);
                    if (PreferenceManager.getPlayerCash() >= gunPrice) {
                        btnBuy.SetActive(false);
                        PreferenceManager.decrementPlayerCash(gunPrice);
                        PreferenceManager.upgradeAirGunRate2(STATCONSTANTS.GunLevelStep[SelectedGun - 1]);

                        if (PreferenceManager.getStoreTutorialShown()) {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun2:Upgrade");
                        }

                        setCurrentAndNext(PreferenceManager.getAirGunRate2(), 1, false);
                        updateCashCoin();

                        setPriceAndImage(CASH, getGunUpgradePrice(SelectedGun));
                    } else {
                        Constants.CashSelected = true;
                        Constants.EventStringStore = "Store:Guns:Gun2:Upgrade";
                        int cash = gunPrice - PreferenceManager.getPlayerCash();
                        topBar.showCashDirect(cash);


                    }
                }
            } else if (SelectedGun == 3)//airGunRate3
            {
                // Same steps for gun 3, with Buy hidden only after the balance check passes.
                if (PreferenceManager.getIsGunUnLocked(SelectedGun)) {
                    gunPrice = getGunUpgradePrice(SelectedGun);
                    if (PreferenceManager.getPlayerCash() >= gunPrice) {
                        btnBuy.SetActive(false);
                        PreferenceManager.decrementPlayerCash(gunPrice);
                        PreferenceManager.upgradeAirGunRate3(STATCONSTANTS.GunLevelStep[SelectedGun - 1]);

                        if (PreferenceManager.getStoreTutorialShown()) {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun3:Upgrade");
                        }

                        setCurrentAndNext(PreferenceManager.getAirGunRate3(), 1, false);
                        updateCashCoin();

                        setPriceAndImage(CASH, getGunUpgradePrice(SelectedGun));
                    } else {
                        Constants.CashSelected = true;
                        Constants.EventStringStore = "Store:Guns:Gun3:Upgrade";
                        int cash = gunPrice - PreferenceManager.getPlayerCash();
                        topBar.showCashDirect(cash);


                    }
                }
            } else if (SelectedGun == 4)//airGunRate4
            {
                if (PreferenceManager.getIsGunUnLocked(SelectedGun)) {
                    gunPrice = getGunUpgradePrice(SelectedGun);
                    if (PreferenceManager.getPlayerCash() >= gunPrice) {
                        btnBuy.SetActive(false);
                        PreferenceManager.decrementPlayerCash(gunPrice);
                        PreferenceManager.upgradeAirGunRate4(STATCONSTANTS.GunLevelStep[SelectedGun - 1]);

                        if (PreferenceManager.getStoreTutorialShown()) {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun4:Upgrade");
                        }

                        setCurrentAndNext(PreferenceManager.getAirGunRate4(), 1, false);
                        updateCashCoin();

                        setPriceAndImage(CASH, getGunUpgradePrice(SelectedGun));
                    } else {
                        Constants.CashSelected = true;
                        Constants.EventStringStore = "Store:Guns:Gun4:Upgrade";
                        int cash = gunPrice - PreferenceManager.getPlayerCash();
                        topBar.showCashDirect(cash);


                    }
                }
            } else if (SelectedGun == 5) {
                if (PreferenceManager.getIsGunUnLocked(SelectedGun)) {
                    gunPrice = getGunUpgradePrice(SelectedGun);
                    if (PreferenceManager.getPlayerCash() >= gunPrice) {
                        btnBuy.SetActive(false);
                        PreferenceManager.decrementPlayerCash(gunPrice);
                        PreferenceManager.upgradeAirGunRate5(STATCONSTANTS.GunLevelStep[SelectedGun - 1]);

                        if (PreferenceManager.getStoreTutorialShown()) {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun5:Upgrade");
                        }

                        setCurrentAndNext(PreferenceManager.getAirGunRate5(), 1, false);
                        updateCashCoin();

                        setPriceAndImage(CASH, getGunUpgradePrice(SelectedGun));
                    } else {
                        Constants.CashSelected = true;
                        Constants.EventStringStore = "Store:Guns:Gun5:Upgrade";
                        int cash = gunPrice - PreferenceManager.getPlayerCash();
                        topBar.showCashDirect(cash);


                    }
                }
            } else if (SelectedGun == 6) {
                if (PreferenceManager.getIsGunUnLocked(SelectedGun)) {
                    gunPrice = getGunUpgradePrice(SelectedGun);
                    if (PreferenceManager.getPlayerCash() >= gunPrice) {
                        btnBuy.SetActive(false);
                        PreferenceManager.decrementPlayerCash(gunPrice);
                        PreferenceManager.upgradeAirGunRate6(STATCONSTANTS.GunLevelStep[SelectedGun - 1]);

                        if (PreferenceManager.getStoreTutorialShown()) {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun6:Upgrade");
                        }

                        setCurrentAndNext(PreferenceManager.getAirGunRate6(), 1, false);
                        updateCashCoin();

                        setPriceAndImage(CASH, getGunUpgradePrice(SelectedGun));
                    } else {
                        Constants.CashSelected = true;
                        Constants.EventStringStore = "Store:Guns:Gun6:Upgrade";
                        int cash = gunPrice - PreferenceManager.getPlayerCash();
                        topBar.showCashDirect(cash);


                    }
                }
            } else if (SelectedGun == 7) {
                if (PreferenceManager.getIsGunUnLocked(SelectedGun)) {
                    gunPrice = getGunUpgradePrice(SelectedGun);
                    if (PreferenceManager.getPlayerCash() >= gunPrice) {
                        btnBuy.SetActive(false);
                        PreferenceManager.decrementPlayerCash(gunPrice);
                        PreferenceManager.upgradeAirGunRate7(STATCONSTANTS.GunLevelStep[SelectedGun - 1]);

                        if (PreferenceManager.getStoreTutorialShown()) {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun7:Upgrade");
                        }

                        setCurrentAndNext(PreferenceManager.getAirGunRate7(), 1, false);
                        updateCashCoin();

                        setPriceAndImage(CASH, getGunUpgradePrice(SelectedGun));
                    } else {
                        Constants.CashSelected = true;
                        Constants.EventStringStore = "Store:Guns:Gun7:Upgrade";
                        int cash = gunPrice - PreferenceManager.getPlayerCash();
                        topBar.showCashDirect(cash);


                    }
                }
            } else if (SelectedGun == 8) {
                if (PreferenceManager.getIsGunUnLocked(SelectedGun)) {
                    gunPrice = getGunUpgradePrice(SelectedGun);
                    if (PreferenceManager.getPlayerCash() >= gunPrice) {
                        btnBuy.SetActive(false);
                        PreferenceManager.decrementPlayerCash(gunPrice);
                        PreferenceManager.upgradeAirGunRate8(STATCONSTANTS.GunLevelStep[SelectedGun - 1]);

                        if (PreferenceManager.getStoreTutorialShown()) {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun8:Upgrade");
                        }

                        setCurrentAndNext(PreferenceManager.getAirGunRate8(), 1, false);
                        updateCashCoin();

                        setPriceAndImage(CASH, getGunUpgradePrice(SelectedGun));
                    } else {
                        Constants.CashSelected = true;
                        Constants.EventStringStore = "Store:Guns:Gun8:Upgrade";
                        int cash = gunPrice - PreferenceManager.getPlayerCash();
                        topBar.showCashDirect(cash);


                    }
                }
            } else if (SelectedGun == 9) {
                if (PreferenceManager.getIsGunUnLocked(SelectedGun)) {
                    gunPrice = getGunUpgradePrice(SelectedGun);
                    if (PreferenceManager.getPlayerCash() >= gunPrice) {
                        btnBuy.SetActive(false);
                        PreferenceManager.decrementPlayerCash(gunPrice);
                        PreferenceManager.upgradeAirGunRate9(STATCONSTANTS.GunLevelStep[SelectedGun - 1]);

                        if (PreferenceManager.getStoreTutorialShown()) {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun9:Upgrade");
                        }

                        setCurrentAndNext(PreferenceManager.getAirGunRate9(), 1, false);
                        updateCashCoin();

                        setPriceAndImage(CASH, getGunUpgradePrice(SelectedGun));
                    } else {
                        Constants.CashSelected = true;
                        Constants.EventStringStore = "Store:Guns:Gun9:Upgrade";
                        int cash = gunPrice - PreferenceManager.getPlayerCash();
                        topBar.showCashDirect(cash);


                    }
                }
            } else if (SelectedGun == 10) {
                if (PreferenceManager.getIsGunUnLocked(SelectedGun)) {
                    gunPrice = getGunUpgradePrice(SelectedGun);
                    if (PreferenceManager.getPlayerCash() >= gunPrice) {
                        btnBuy.SetActive(false);
                        PreferenceManager.decrementPlayerCash(gunPrice);
                        PreferenceManager.upgradeAirGunRate10(STATCONSTANTS.GunLevelStep[SelectedGun - 1]);

                        if (PreferenceManager.getStoreTutorialShown()) {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun10:Upgrade");
                        }

                        setCurrentAndNext(PreferenceManager.getAirGunRate10(), 1, false);
                        updateCashCoin();

                        setPriceAndImage(CASH, getGunUpgradePrice(SelectedGun));
                    } else {
                        Constants.CashSelected = true;
                        Constants.EventStringStore = "Store:Guns:Gun10:Upgrade";
                        int cash = gunPrice - PreferenceManager.getPlayerCash();
                        topBar.showCashDirect(cash);


                    }
                }
            } else if (SelectedGun == 11) {
                // Gun 11 follows the same pattern with its own rate methods and event name.
                if (PreferenceManager.getIsGunUnLocked(SelectedGun)) {
                    gunPrice = getGunUpgradePrice(SelectedGun);
                    if (PreferenceManager.getPlayerCash() >= gunPrice) {
                        btnBuy.SetActive(false);
                        PreferenceManager.decrementPlayerCash(gunPrice);
                        PreferenceManager.upgradeAirGunRate11(STATCONSTANTS.GunLevelStep[SelectedGun - 1]);

                        if (PreferenceManager.getStoreTutorialShown()) {
                            SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun11:Upgrade");
                        }

                        setCurrentAndNext(PreferenceManager.getAirGunRate11(), 1, false);
                        updateCashCoin();

                        setPriceAndImage(CASH, getGunUpgradePrice(SelectedGun));
                    } else {
                        Constants.CashSelected = true;
                        Constants.EventStringStore = "Store:Guns:Gun11:Upgrade";
                        int cash = gunPrice - PreferenceManager.getPlayerCash();
                        topBar.showCashDirect(cash);


                    }
                }
            }
        }
    }

    /// <summary>
    /// Buys the item named by toBuy with coins, and only while it is still locked; choosing an
    /// owned item and pressing Buy does nothing.
    /// </summary>
    public void OnBuy() {
        if (toBuy == ToBuy.Gun) {
            if (!PreferenceManager.getIsGunUnLocked(SelectedGun)) {
                if (PreferenceManager.getPlayerCoins() >= STATCONSTANTS.gunCoinPrice[SelectedGun - 1]) {
                    // Unlocking and hiding the lock come first so onGunBoughtUIChanges reselects
                    // the gun through its unlocked branch, which equips it and shows the cash
                    // upgrade price; the coin price is then read again and deducted.
                    btnBuy.SetActive(false);

                    Methods.playSound(GunBoughtSound);
                    PreferenceManager.setIsGunUnLocked(SelectedGun, true);
                    Locks[SelectedGun - 1].SetActive(false);
                    onGunBoughtUIChanges();
                    PreferenceManager.decrementPlayerCoins(STATCONSTANTS.gunCoinPrice[SelectedGun - 1]);

                    Debug.Log("&&&& SELECTED GUN ID : " + (SelectedGun - 1));

                    SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun" + SelectedGun.ToString() + ":Buy:Success");
                    updateCashCoin();

                    // The achievement unlocks when guns 2 through 10 are all owned; the check runs
                    // after each successful gun purchase.
                    if (PreferenceManager.getIsGunUnLocked(2) &&
                        PreferenceManager.getIsGunUnLocked(3) &&
                        PreferenceManager.getIsGunUnLocked(4) &&
                        PreferenceManager.getIsGunUnLocked(5) &&
                        PreferenceManager.getIsGunUnLocked(6) &&
                        PreferenceManager.getIsGunUnLocked(7) &&
                        PreferenceManager.getIsGunUnLocked(8) &&
                        PreferenceManager.getIsGunUnLocked(9) &&
                        PreferenceManager.getIsGunUnLocked(10)) {
                        PlayServicesManager.UnlockAchievement("YOUR_COLLECTOR_ACHIEVEMENT_ID");
                    }

                } else {
                    // Not enough coins: the gem screen opens for the difference, e.g. a 40-coin
                    // gun with 25 held asks for 15.
                    Constants.CashSelected = false;
                    Constants.EventStringStore = "Store:Guns:Gun" + SelectedGun.ToString() + ":Buy";
                    int gems = STATCONSTANTS.gunCoinPrice[SelectedGun - 1] - PreferenceManager.getPlayerCoins();
                    topBar.showGemsDirect(gems);


                }
            }
        } else if (toBuy == ToBuy.Armor) {
            if (!PreferenceManager.getIsArmorUnLocked(SelectedArmor)) {
                if (PreferenceManager.getPlayerCoins() >= STATCONSTANTS.armorCoinPrice[SelectedArmor - 1]) {
                    btnBuy.SetActive(false);

                    // Armor uses the same order as guns: unlock and hide the lock, reselect
                    // through onArmorBoughtUIChanges, then deduct.
                    PreferenceManager.setIsArmorUnLocked(SelectedArmor, true);
                    ArmorLocks[SelectedArmor - 1].SetActive(false);
                    onArmorBoughtUIChanges();
                    PreferenceManager.decrementPlayerCoins(STATCONSTANTS.armorCoinPrice[SelectedArmor - 1]);

                    // Unlike the gun purchase, the armor success event is logged only after the
                    // store tutorial.
                    if (PreferenceManager.getStoreTutorialShown()) {
                        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Armor:Armor" + SelectedArmor.ToString() + ":Buy:Success");
                    }

                    updateCashCoin();

                } else {
                    Constants.CashSelected = false;
                    Constants.EventStringStore = "Store:Armor:Armor" + SelectedArmor.ToString() + ":Buy";
                    int gems = STATCONSTANTS.armorCoinPrice[SelectedArmor - 1] - PreferenceManager.getPlayerCoins();
                    topBar.showGemsDirect(gems);


                }
            }
        }
    }

    /// <summary>
    /// Counts OnNext presses while the store tutorial is unshown; the second press raises
    /// OnSpecialsPressed.
    /// </summary>
    private int nextPressCount = 0;

    public void OnNext() {

        if (!PreferenceManager.getStoreTutorialShown()) {
            nextPressCount++;
            if (nextPressCount == 2 && OnSpecialsPressed != null)
                OnSpecialsPressed();
        }

        // Leaving the current screen drops the chosen gun so Update cannot upgrade it from another
        // screen.
        SelectedGun = -1;

        // CurrentScreen stops at 4; reaching 4 sets canSwitch, which lets a menu-opened store hand
        // over to play.
        if (CurrentScreen < 4) {
            CurrentScreen++;
        }

        if (CurrentScreen == 4) {
            canSwitch = true;
        }

        if (!Constants.StoreFromMenu) {
            switch (CurrentScreen) {
                case 1:
                    break;

                case 2:
                    break;

                case 3:
                    break;
            }
        } else {
            // Checked after the increment, so the press that reaches 4 already runs the menu's
            // play action and hides the store, provided a menu script is linked.
            if (canSwitch && menuScript != null) {
                menuScript.OnPlayButtonPressed();
                gameObject.SetActive(false);
            }
        }

        // Screen 2 slides the gun section to position 1 and health/power to 0; screen 3 slides
        // health/power to 1 and specials to 0; both clear the details. Other screens move nothing.
        switch (CurrentScreen) {
            case 2:
                GunSection.MoveToPostion(1, false, 0f);  
                HealthAndPower.MoveToPostion(0, false, 0f);

                disableDetails();
                btnBuy.SetActive(false);

                break;

            case 3:
                HealthAndPower.MoveToPostion(1, false, 0f);
                SpecialPowerSection.MoveToPostion(0, false, 0f);

                disableDetails();
                btnBuy.SetActive(false);

                break;
        }
    }

    /// <summary>
    /// Clears canSwitch so OnNext must reach 4 again, stops at 0, and on screen 2 slides
    /// health/power back to 0 and specials to 1.
    /// </summary>
    public void OnPrevious() {
        canSwitch = false;

        SelectedGun = -1;

        if (CurrentScreen > 0) {
            CurrentScreen--;
        }

        if (!Constants.StoreFromMenu) {
            switch (CurrentScreen) {
                case 1:
                    break;

                case 2:
                    break;

                case 3:
                    break;
            }
        }

        switch (CurrentScreen) {
            case 1:
                disableDetails();
                break;

            case 2:
                HealthAndPower.MoveToPostion(0, false, 0f);
                SpecialPowerSection.MoveToPostion(1, false, 0f);

                disableDetails();
                break;
        }
    }

    /// <summary>
    /// Gun 1 has no locked state here: it always shows the upgrade view, equips gun 1 at once
    /// through setGunSelected, and raises OnGun1Pressed during the tutorial.
    /// </summary>
    public void OnGun1() {
        toBuy = ToBuy.Gun;

        if (!PreferenceManager.getStoreTutorialShown() &&
             OnGun1Pressed != null)
            OnGun1Pressed();

        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun1");
        SelectedGun = 1;
        // setTitleAndDetail runs after SelectedGun is set because it highlights the button and
        // preview panel for that id.
        setTitleAndDetail("Bazooka", "Upgrade Gun!", false);
        setGunSelected(SelectedGun);
        btnBuy.SetActive(false);
        setPriceAndImage(CASH, getGunUpgradePrice(1));
        setCurrentAndNext(PreferenceManager.getAirGunRate1(), 1, false);
        UpdateBtn.gameObject.SetActive(true);

        btnBuy.SetActive(false);
    }

    /// <summary>
    /// Shows gun 2: a locked gun gets Buy, its coin price and dashes and stays unequipped; an owned
    /// gun is equipped at once and shows its rate, rate + 1 and the cash upgrade price. OnGun3 to
    /// OnGun11 follow the same steps with their own rate getter.
    /// </summary>
    public void OnGun2() {
        toBuy = ToBuy.Gun;

        SelectedGun = 2;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun2");
        // This first title is replaced in both branches; the call still matters because it moves
        // the highlight to gun 2.
        setTitleAndDetail("Gun 2", "Upgrade Gun!", false);

        if (!PreferenceManager.getIsGunUnLocked(SelectedGun)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("HYDRA 70", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);

            setPriceAndImage(COIN, STATCONSTANTS.gunCoinPrice[SelectedGun - 1]);
            // Dashes stand in for levels because a locked gun has nothing to upgrade yet.
            Current.text = Next.text = "-";
        }
        else
        {
            setCurrentAndNext(PreferenceManager.getAirGunRate2(), 1, false);

            // Selecting an owned gun equips it: setGunSelected saves the id and refreshes the
            // equipped markers.
            setGunSelected(SelectedGun);
            UpdateBtn.gameObject.SetActive(true);
            btnBuy.SetActive(false);

            setTitleAndDetail("HYDRA 70", "Upgrade Gun!", false);
            setPriceAndImage(CASH, getGunUpgradePrice(2));
        }
    }

    public void OnGun3() {
        toBuy = ToBuy.Gun;

        SelectedGun = 3;
        setTitleAndDetail("GUN 3", string.Empty, false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun3");

        // Locked gun 3 is priced from gunCoinPrice[2] in coins; owned, it shows the cash upgrade
        // price from its rate.
        if (!PreferenceManager.getIsGunUnLocked(SelectedGun)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("AT4", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);
            setPriceAndImage(COIN, STATCONSTANTS.gunCoinPrice[SelectedGun - 1]);
            Current.text = Next.text = "-";
        }
        else
        {
            setCurrentAndNext(PreferenceManager.getAirGunRate3(), 1, false);

            setGunSelected(SelectedGun);
            UpdateBtn.gameObject.SetActive(true);
            btnBuy.SetActive(false);

            setTitleAndDetail("AT4", "Upgrade Gun!", false);
            setPriceAndImage(CASH, getGunUpgradePrice(3));
        }
    }

    public void OnGun4() {
        toBuy = ToBuy.Gun;

        SelectedGun = 4;
        setTitleAndDetail("GUN 4", string.Empty, false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun4");

        if (!PreferenceManager.getIsGunUnLocked(SelectedGun)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("MK32", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);
            setPriceAndImage(COIN, STATCONSTANTS.gunCoinPrice[SelectedGun - 1]);
            Current.text = Next.text = "-";
        }
        else
        {
            setCurrentAndNext(PreferenceManager.getAirGunRate4(), 1, false);

            setGunSelected(SelectedGun);
            setTitleAndDetail("MK32", "Upgrade Gun!", false);
            UpdateBtn.gameObject.SetActive(true);
            btnBuy.SetActive(false);
            setPriceAndImage(CASH, getGunUpgradePrice(4));
        }
    }

    public void OnGun5() {
        toBuy = ToBuy.Gun;

        SelectedGun = 5;
        setTitleAndDetail("GUN 5", string.Empty, false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun5");

        // Locked guns keep their previous equipped gun, since setGunSelected runs only in the
        // owned branch.
        if (!PreferenceManager.getIsGunUnLocked(SelectedGun)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Rail Gun", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);
            setPriceAndImage(COIN, STATCONSTANTS.gunCoinPrice[SelectedGun - 1]);
            Current.text = Next.text = "-";
        }
        else
        {
            setCurrentAndNext(PreferenceManager.getAirGunRate5(), 1, false);

            setGunSelected(SelectedGun);
            setTitleAndDetail("Rail Gun", "Upgrade Gun!", false);
            UpdateBtn.gameObject.SetActive(true);
            btnBuy.SetActive(false);
            setPriceAndImage(CASH, getGunUpgradePrice(5));
        }
    }

    public void OnGun6() {
        toBuy = ToBuy.Gun;

        SelectedGun = 6;
        setTitleAndDetail("GUN 6", string.Empty, false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun6");

        if (!PreferenceManager.getIsGunUnLocked(SelectedGun)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Sniper", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);
            setPriceAndImage(COIN, STATCONSTANTS.gunCoinPrice[SelectedGun - 1]);
            Current.text = Next.text = "-";
        }
        else
        {
            setCurrentAndNext(PreferenceManager.getAirGunRate6(), 1, false);

            setGunSelected(SelectedGun);
            setTitleAndDetail("Sniper", "Upgrade Gun!", false);
            UpdateBtn.gameObject.SetActive(true);
            btnBuy.SetActive(false);
            setPriceAndImage(CASH, getGunUpgradePrice(6));
        }
    }

    public void OnGun7() {
        toBuy = ToBuy.Gun;

        SelectedGun = 7;
        setTitleAndDetail("GUN 7", string.Empty, false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun7");

        if (!PreferenceManager.getIsGunUnLocked(SelectedGun)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Ultra Gun", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);
            setPriceAndImage(COIN, STATCONSTANTS.gunCoinPrice[SelectedGun - 1]);
            Current.text = Next.text = "-";
        }
        else
        {
            setCurrentAndNext(PreferenceManager.getAirGunRate7(), 1, false);
            setGunSelected(SelectedGun);
            setTitleAndDetail("Ultra Gun", "Upgrade Gun!", false);
            UpdateBtn.gameObject.SetActive(true);
            btnBuy.SetActive(false);
            setPriceAndImage(CASH, getGunUpgradePrice(7));
        }
    }

    public void OnGun8() {
        toBuy = ToBuy.Gun;

        SelectedGun = 8;
        setTitleAndDetail("GUN 8", string.Empty, false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun8");

        if (!PreferenceManager.getIsGunUnLocked(SelectedGun)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Howitzer", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);
            setPriceAndImage(COIN, STATCONSTANTS.gunCoinPrice[SelectedGun - 1]);
            Current.text = Next.text = "-";
        }
        else
        {
            setCurrentAndNext(PreferenceManager.getAirGunRate8(), 1, false);

            setGunSelected(SelectedGun);
            setTitleAndDetail("Howitzer", "Upgrade Gun!", false);
            UpdateBtn.gameObject.SetActive(true);
            btnBuy.SetActive(false);
            setPriceAndImage(CASH, getGunUpgradePrice(8));
        }
    }

    public void OnGun9() {
        toBuy = ToBuy.Gun;

        SelectedGun = 9;
        setTitleAndDetail("GUN 9", string.Empty, false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun9");

        if (!PreferenceManager.getIsGunUnLocked(SelectedGun)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Machine Gun", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);
            setPriceAndImage(COIN, STATCONSTANTS.gunCoinPrice[SelectedGun - 1]);
            Current.text = Next.text = "-";
        }
        else
        {
            setCurrentAndNext(PreferenceManager.getAirGunRate9(), 1, false);

            setGunSelected(SelectedGun);
            setTitleAndDetail("Machine Gun", "Upgrade Gun!", false);
            UpdateBtn.gameObject.SetActive(true);
            btnBuy.SetActive(false);
            setPriceAndImage(CASH, getGunUpgradePrice(9));
        }
    }


    public void OnGun10() {
        toBuy = ToBuy.Gun;

        SelectedGun = 10;
        setTitleAndDetail("GUN 10", string.Empty, false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun10");

        if (!PreferenceManager.getIsGunUnLocked(SelectedGun)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Mini Gun", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);
            setPriceAndImage(COIN, STATCONSTANTS.gunCoinPrice[SelectedGun - 1]);
            Current.text = Next.text = "-";
        }
        else
        {
            setCurrentAndNext(PreferenceManager.getAirGunRate10(), 1, false);

            setGunSelected(SelectedGun);
            setTitleAndDetail("Mini Gun", "Upgrade Gun!", false);
            UpdateBtn.gameObject.SetActive(true);
            btnBuy.SetActive(false);
            setPriceAndImage(CASH, getGunUpgradePrice(10));
        }
    }

    public void OnGun11() {
        toBuy = ToBuy.Gun;

        SelectedGun = 11;
        setTitleAndDetail("GUN 11", string.Empty, false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns:Gun11");

        // Gun 11 reads gunCoinPrice[10], so the coin price table needs 11 entries.
        if (!PreferenceManager.getIsGunUnLocked(SelectedGun)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Modern MG", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);
            setPriceAndImage(COIN, STATCONSTANTS.gunCoinPrice[SelectedGun - 1]);
            Current.text = Next.text = "-";
        }
        else
        {
            setCurrentAndNext(PreferenceManager.getAirGunRate11(), 1, false);
            setGunSelected(SelectedGun);
            setTitleAndDetail("Modern MG", "Upgrade Gun!", false);
            UpdateBtn.gameObject.SetActive(true);
            btnBuy.SetActive(false);
            setPriceAndImage(CASH, getGunUpgradePrice(11));
        }
    }

    // for powers fire event
    public void OnAirStrike() {
        SelectedGun = -1;
        SelectedPower = 3;

        setPriceAndImage(COIN, getAirstrikeCost());
        setTitleAndDetail("Grenade", "Damages Zombies", true);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special3");

        UpdateBtn.gameObject.SetActive(true);
        btnBuy.SetActive(false);
        // Count-based: setTitleAndDetail hid Current, and this call shows it again with only the
        // airstrike count and hides Next.
        setCurrentAndNext(PreferenceManager.GetAirstrikeCount(), 1, true);

        SelectedValue = 2;

        if (!PreferenceManager.getStoreTutorialShown() && OnAirstrikePressed != null)
            OnAirstrikePressed();

    }

    /// <summary>
    /// XP booster, OnUpdate code 3, paid in coins; shows the level and level + 1.
    /// </summary>
    public void OnXpBooster(){
        SelectedGun = -1;
        SelectedPower = 4;

        setPriceAndImage(COIN, getXpBoosterCost());
        setTitleAndDetail("Xp Boost", "Increases Xp", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special4");

        UpdateBtn.gameObject.SetActive(true);
        btnBuy.SetActive(false);
        setCurrentAndNext(PreferenceManager.getXpBoosterLevel(), 1, false);

        SelectedValue = 3;
    }

    /// <summary>
    /// Cash booster, OnUpdate code 4, paid in coins; shows the level and level + 1.
    /// </summary>
    public void OnCashBooster(){
        SelectedGun = -1;
        SelectedPower = 5;

        setPriceAndImage(COIN, getCashBoosterCost());
        setTitleAndDetail("Cash Boost", "Increases cash", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special5");
        UpdateBtn.gameObject.SetActive(true);
        btnBuy.SetActive(false);
        setCurrentAndNext(PreferenceManager.getCashBoosterLevel(), 1, false);

        SelectedValue = 4;
    }

    public void OnAttackBooster() {
        SelectedGun = -1;
        SelectedPower = 6;

        setPriceAndImage(COIN, getAttackBoosterCost());
        setTitleAndDetail("Attack Boost", "Boosts fire", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special6");
        UpdateBtn.gameObject.SetActive(true);
        btnBuy.SetActive(false);
        // Next shows level + 2 because each attack booster purchase adds two levels.
        setCurrentAndNext(PreferenceManager.getAttackBoosterLevel(), 2, false);
        SelectedValue = 7;
    }

    /// <summary>
    /// Health, OnUpdate code 5, is priced in cash and shows health and health + 10, matching the
    /// +10 step in OnUpdate.
    /// </summary>
    public void OnHealth() {
        SelectedPower = 1;
        SelectedGun = -1;

        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special1");

        setPriceAndImage(CASH, getHealthCost());
        setTitleAndDetail("Player Health", "Increase health", false);
        UpdateBtn.gameObject.SetActive(true);
        btnBuy.SetActive(false);
        setCurrentAndNext(PreferenceManager.getPlayeHealth(), 10, false);

        SelectedValue = 5;
    }

    public void OnMedKit() {

        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special:Special2");
        SelectedGun = -1;
        SelectedPower = 2;

        setPriceAndImage(COIN, getMedKitCost());
        setTitleAndDetail("Med Kit", "Refill's Health!!", true);
        UpdateBtn.gameObject.SetActive(true);
        btnBuy.SetActive(false);
        // Count-based like the airstrike: Next is hidden, so only the med kit count shows.
        setCurrentAndNext(PreferenceManager.GetMedKitCount(), 2, true);

        SelectedValue = 6;
    }

    public void updateCashCoin() {
        topBar.updateCashAndGems();
    }

    // from here prices begin.........
    public void setPriceAndImage(bool coinItem, int price) {
        ImagePricePanel.SetActive(true);
        imgCoin.SetActive(coinItem);
        imgCash.SetActive(!coinItem);

        txtPrice.text = "" + price;
    }

    /// <summary>
    /// After a gun purchase: buy and price hide, then the gun is reselected; now unlocked, its
    /// handler shows the price row again with the cash icon and the upgrade price.
    /// </summary>
    public void onGunBoughtUIChanges() {

        btnBuy.SetActive(false);
        ImagePricePanel.SetActive(false);
        imgCoin.SetActive(false);

        selectedGun(SelectedGun);
    }

    /// <summary>
    /// After an armor purchase: buy and price hide, then the armor is reselected, and its unlocked
    /// branch equips it and shows the bought label.
    /// </summary>
    public void onArmorBoughtUIChanges() {

        btnBuy.SetActive(false);
        ImagePricePanel.SetActive(false);
        imgCoin.SetActive(false);
        Debug.Log("############ SelectedArmor ############## : " + SelectedArmor);
        selectedArmor(SelectedArmor);
    }

    /// <summary>
    /// Routes a 1-based gun id to its handler; ids outside 1 to 11 leave the detail area unchanged.
    /// </summary>
    public void selectedGun(int gun) {

        switch (gun) {
            case 1:
                OnGun1();
                break;
            case 2:
                OnGun2();
                break;
            case 3:
                OnGun3();
                break;
            case 4:
                OnGun4();
                break;
            case 5:
                OnGun5();
                break;
            case 6:
                OnGun6();
                break;
            case 7:
                OnGun7();
                break;
            case 8:
                OnGun8();
                break;
            case 9:
                OnGun9();
                break;
            case 10:
                OnGun10();
                break;
            case 11:
                OnGun11();
                break;
        }
    }

    /// <summary>
    /// Routes a 1-based armor id to its handler; ids outside 1 to 9 leave the detail area
    /// unchanged.
    /// </summary>
    public void selectedArmor(int armorId) {

        switch (armorId) {
            case 1:
                OnArmor1();
                break;
            case 2:
                OnArmor2();
                break;
            case 3:
                OnArmor3();
                break;
            case 4:
                OnArmor4();
                break;
            case 5:
                OnArmor5();
                break;
            case 6:
                OnArmor6();
                break;
            case 7:
                OnArmor7();
                break;
            case 8:
                OnArmor8();
                break;
            case 9:
                OnArmor9();
                break;
        }
    }

    public int getHealthCost() {
        // 50 cash plus 50 per 10 health above 100, with integer division dropping partial steps:
        // 100 costs 50, 115 costs 100, 130 costs 200.
        return 50 + ((PreferenceManager.getPlayeHealth() - 100) / 10 * 50);

    }

    //COINS AS OF NOW..
    public int getMedKitCost() {

        // Fixed price, the same however many med kits are owned.
        return 5;
    }

    //COINS AS OF NOW..
    public int getAirstrikeCost() {

        // Fixed price, the same however many airstrikes are owned.
        return 7;
    }

    public int getCashBoosterCost() {
        // Grows by 2 coins per level: level 0 costs 2 and level 3 costs 8.
        return 2 + (PreferenceManager.getCashBoosterLevel() * 2);
    }

    public int getAttackBoosterCost() {
        // 1 + 2 × level, so level 4 costs 9; each purchase adds 2 levels, raising the price by 4.
        return 1 + (PreferenceManager.getAttackBoosterLevel() * 2);
    }

    public int getXpBoosterCost() {
        // 1 + 2 × level, so level 0 costs 1 and level 2 costs 5.
        return 1 + (PreferenceManager.getXpBoosterLevel() * 2);
    }

    /// <summary>
    /// Fills the title and detail text and moves the highlight in the list of currentActivePanel.
    /// countBased hides the current value and its title; setCurrentAndNext called afterwards can
    /// show them again.
    /// </summary>
    public void setTitleAndDetail(string title, string detail, bool countBased) {
        txtTitle.gameObject.SetActive(true);
        txtItemDetail.gameObject.SetActive(true);
        txtTitle.text = title;
        txtItemDetail.text = detail;
        CurrentTitle.gameObject.SetActive(!countBased);
        Current.gameObject.SetActive(!countBased);
        txtBought.SetActive(false);
        switch (currentActivePanel) {
            case StorePanels.Gun:
                // Highlight swap: the previous button goes back to sprite 13, every preview panel
                // hides, then the chosen id's panel shows and its button gets sprite 44. Ids are
                // 1-based; 0 or -1 leaves nothing highlighted.
                if (_lastGunId > 0) {
                    GunButtons[_lastGunId - 1].GetComponent<tk2dSprite>().spriteId = 13;
                }
                setAllActive(viewPanelGuns, false);
                if (SelectedGun > 0) {
                    viewPanelGuns[SelectedGun - 1].SetActive(true);
                    GunButtons[SelectedGun - 1].GetComponent<tk2dSprite>().spriteId = 44;
                    _lastGunId = SelectedGun;
                }
                break;
            case StorePanels.Power:
                if (_lastPowerId > 0) {
                    Debug.Log("Last Pid" + _lastPowerId);
                    PowerButtons[_lastPowerId - 1].GetComponent<tk2dSprite>().spriteId = 13;
                }
                setAllActive(viewPanelPowers, false);
                if (SelectedPower > 0) {
                    Debug.Log("SP" + SelectedPower);
                    viewPanelPowers[SelectedPower - 1].SetActive(true);
                    PowerButtons[SelectedPower - 1].GetComponent<tk2dSprite>().spriteId = 44;
                    _lastPowerId = SelectedPower;
                }
                break;
            case StorePanels.Armor:
                if (_lastArmorId > 0) {
                    ArmorButtons[_lastArmorId - 1].GetComponent<tk2dSprite>().spriteId = 13;
                }

                setAllActive(viewPanelArmor, false);
                if (SelectedArmor > 0) {
                    viewPanelArmor[SelectedArmor - 1].SetActive(true);
                    ArmorButtons[SelectedArmor - 1].GetComponent<tk2dSprite>().spriteId = 44;
                    _lastArmorId = SelectedArmor;
                }
                break;
        }
    }

    void setAllActive(GameObject[] objects, bool active) {
        for (int i = 0; i < objects.Length; i++) {
            objects[i].SetActive(active);
        }
    }

    /// <summary>
    /// Empties the detail area and sets SelectedValue to -1 so Update cannot apply a special until
    /// one is chosen again; SelectedGun and toBuy keep their values.
    /// </summary>
    void disableDetails() {
        UpdateBtn.gameObject.SetActive(false);
        btnBuy.gameObject.SetActive(false);
        ImagePricePanel.SetActive(false);

        SelectedValue = -1;

        Current.text = Next.text = "-";

        Current.gameObject.SetActive(false);
        Next.gameObject.SetActive(false);

        txtTitle.gameObject.SetActive(false);
        txtItemDetail.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows current and current + next, e.g. (3, 1) gives 3 and 4; with isCountable only the
    /// current value and its title show, and Next and NextTitle are hidden.
    /// </summary>
    void setCurrentAndNext(int current, int next, bool isCountable)
    {
        NextTitle.gameObject.SetActive(!isCountable);
        CurrentTitle.gameObject.SetActive(true);
        Current.gameObject.SetActive(true);
        Next.gameObject.SetActive(!isCountable);

        Current.text = current.ToString();
        Next.text = (current + next).ToString();
    }

    /// <summary>
    /// Maps a level to a step: at or above LV_POWER_ADVANCED gives 4, at or above
    /// LV_POWER_INTERMEDIATE gives 3, else 2; the advanced check comes first, so a level meeting
    /// both gets 4.
    /// </summary>
    int getPowerCoinStep(int powerLevel) {
        if (powerLevel >= STATCONSTANTS.LV_POWER_ADVANCED) {
            return 4;
        } else if (powerLevel >= STATCONSTANTS.LV_POWER_INTERMEDIATE) {
            return 3;
        } else {
            return 2;
        }
    }

    /// <summary>
    /// Shows the lock on each of the 11 guns that is not unlocked; Locks needs at least 11 entries.
    /// </summary>
    public void checkGunsUnlocked() {
        for (int i = 0; i < 11; i++) {
            Locks[i].SetActive(!PreferenceManager.getIsGunUnLocked(i + 1));
        }
    }

    /// <summary>
    /// Turns on only the marker for the saved gun id; an id outside 1 to 11 leaves every marker
    /// off.
    /// </summary>
    public void checkGunSelected() {

        bool set = false;
        for (int i = 0; i < 11; i++) {
            if (PreferenceManager.getSelectedGun() == i + 1) {
                Selected[i].SetActive(true);
                set = true;
            } else {
                Selected[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Saves the equipped gun before redrawing markers, because checkGunSelected reads the id back
    /// from PreferenceManager.
    /// </summary>
    public void setGunSelected(int id) {
        PreferenceManager.setSelectedGun(id);
        checkGunSelected();
    }

    /// <summary>
    /// Same as setGunSelected for armor: save first, then redraw from the saved id.
    /// </summary>
    public void setArmorSelected(int id) {
        PreferenceManager.setSelectedArmor(id);
        checkArmorSelected();
    }

    /// <summary>
    /// Price grows linearly with the rate bought above the gun's base rate: base price + (int)(step
    /// × (rate − base rate)). With base rate 10, rate 12, base price 100 and step 25 the price is
    /// 100 + 50 = 150; at the base rate it equals the base price.
    /// </summary>
    public int getGunUpgradePrice(int id) {
        int cost =
            getAirgunRate(id) -
            (int) STATCONSTANTS.GunBaseRate[id - 1];
        int price = (int) STATCONSTANTS.GunRateBasePrice[id - 1] +
                    (int) (cost * STATCONSTANTS.GunRatePriceStep[id - 1]);

        return price;
    }

    /// <summary>
    /// Maps a 1-based gun id to its saved rate getter; other ids return -1.
    /// </summary>
    public int getAirgunRate(int id) {
        switch (id) {
            case 1:
                return PreferenceManager.getAirGunRate1();

            case 2:
                return PreferenceManager.getAirGunRate2();

            case 3:
                return PreferenceManager.getAirGunRate3();

            case 4:
                return PreferenceManager.getAirGunRate4();

            case 5:
                return PreferenceManager.getAirGunRate5();

            case 6:
                return PreferenceManager.getAirGunRate6();

            case 7:
                return PreferenceManager.getAirGunRate7();

            case 8:
                return PreferenceManager.getAirGunRate8();

            case 9:
                return PreferenceManager.getAirGunRate9();

            case 10:
                return PreferenceManager.getAirGunRate10();

            case 11:
                return PreferenceManager.getAirGunRate11();
        }

        return -1;
    }


    /// <summary>
    /// Arrow handlers: Right and the power and armor right arrows move their window one button down
    /// the list (isDown true), the left arrows one button back.
    /// </summary>
    void OnGunsRight() {
        updateGunSelectPanel(true);
    }

    void OnGunsLeft() {
        updateGunSelectPanel(false);
    }

    void OnPowerLeft() {
        updatePowerPanel(false);
    }

    void OnPowerRight() {
        updatePowerPanel(true);
    }

    void OnArmorLeft() {
        updateArmorPanel(false);
    }

    void OnArmorRight() {
        updateArmorPanel(true);
    }

    /// <summary>
    /// Scroll areas set by setScrollPositions to the entries for the saved gun and armor.
    /// </summary>
    public tk2dUIScrollableArea gunScrollArea;
    public tk2dUIScrollableArea armorScrollArea;

    /// <summary>
    /// Set when OnNext reaches screen 4 and cleared by OnPrevious; a menu-opened store switches to
    /// play only while it is true.
    /// </summary>
    bool canSwitch = false;

    public tk2dSprite gunPanelSelectSprite;
    public tk2dSprite armorPanelSelectSprite;
    public tk2dSprite specialsPanelSelectSprite;

    /// <summary>
    /// Marks the tab of currentActivePanel, takes the highlight off the last chosen gun, armor and
    /// power buttons, re-applies the saved gun and armor markers, and shows their preview panels.
    /// The saved ids index viewPanelGuns and viewPanelArmor directly, so they must be 1-based and
    /// in range.
    /// </summary>
    void setBtnStates() {
        switch (currentActivePanel) {
            case StorePanels.Gun:
                gunPanelSelectSprite.spriteId = GPS_SELECTED;
                armorPanelSelectSprite.spriteId = ARMOR_NORMAL;
                specialsPanelSelectSprite.spriteId = SPECIAL_NORMAL;
                break;
            case StorePanels.Armor:
                gunPanelSelectSprite.spriteId = GPS_NORMAL;
                armorPanelSelectSprite.spriteId = ARMOR_SELECTED;
                specialsPanelSelectSprite.spriteId = SPECIAL_NORMAL;
                break;
            case StorePanels.Power:
                gunPanelSelectSprite.spriteId = GPS_NORMAL;
                armorPanelSelectSprite.spriteId = ARMOR_NORMAL;
                specialsPanelSelectSprite.spriteId = SPECIAL_SELECTED;
                break;
        }


        if (_lastGunId != -1) {
            GunButtons[_lastGunId - 1].GetComponent<tk2dSprite>().spriteId = 13;
        }
        if (_lastArmorId != -1) {
            ArmorButtons[_lastArmorId - 1].GetComponent<tk2dSprite>().spriteId = 13;

        }

        if (_lastPowerId != -1) {
            PowerButtons[_lastPowerId - 1].GetComponent<tk2dSprite>().spriteId = 13;

        }

        setGunSelected(PreferenceManager.getSelectedGun());
        setArmorSelected(PreferenceManager.getSelectedArmor());


        setAllActive(viewPanelGuns, false);
        setAllActive(viewPanelArmor, false);

        viewPanelGuns[PreferenceManager.getSelectedGun() - 1].SetActive(true);
        viewPanelArmor[PreferenceManager.getSelectedArmor() - 1].SetActive(true);
    }

    /// <summary>
    /// The gun is selected twice: arriving from another tab, the first call highlights in that
    /// tab's list, and disableDetails and setBtnStates then clear details and highlights, so the
    /// second call after the panel switch draws the final gun view.
    /// </summary>
    void btnShowGuns() {
        BtnNext.SetActive(true);
        BtnPlay1.SetActive(false);
        countGunInfoTapped++;

        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Guns");
        gunSection.SetActive(true);
        armorSection.SetActive(false);
        specialSection.SetActive(false);
        selectedGun(PreferenceManager.getSelectedGun());

        disableDetails();
        currentActivePanel = StorePanels.Gun;

        setBtnStates();

        selectedGun(PreferenceManager.getSelectedGun());
    }

    /// <summary>
    /// The panel is set before selectedArmor so setTitleAndDetail highlights in the armor list.
    /// </summary>
    void btnShowArmor() {
        BtnNext.SetActive(true);
        BtnPlay1.SetActive(false);
        armorSection.SetActive(true);
        specialSection.SetActive(false);
        gunSection.SetActive(false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Armor");
        disableDetails();
        currentActivePanel = StorePanels.Armor;
        setBtnStates();
        selectedArmor(PreferenceManager.getSelectedArmor());
    }

    /// <summary>
    /// Specials is the last tab, so Next is swapped for Play; no special is preselected, so the
    /// detail area stays empty until one is tapped.
    /// </summary>
    void btnShowSpecial() {
        BtnNext.SetActive(false);
        BtnPlay1.SetActive(true);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Special");
        specialSection.SetActive(true);
        armorSection.SetActive(false);
        gunSection.SetActive(false);
        disableDetails();
        currentActivePanel = StorePanels.Power;

        if (!PreferenceManager.getStoreTutorialShown() && OnSpecialsPressed != null)
            OnSpecialsPressed();

        txtBought.SetActive(false);
        setBtnStates();
    }

    /// <summary>
    /// Slides the three-button window one step. Down hides the top visible button, advances
    /// gunPanelCounter and places buttons counter to counter + 2 in slots 0 to 2; up hides the
    /// bottom one, steps back and fills slots 2 to 0. With 11 buttons, eight Right presses leave
    /// the counter at 8 with buttons 8 to 10 shown.
    /// </summary>
    void updateGunSelectPanel(bool isDown) {
        int counter = 0;
        if (isDown) {
            activeGunButtons[0].SetActive(false);
            gunPanelCounter++;
            for (int i = gunPanelCounter; i < gunPanelCounter + GUNS_IN_VIEW; i++) {
                GunButtons[i].SetActive(true);
                activeGunButtons[counter] = GunButtons[i];
                Vector3 localPos = GunButtons[i].transform.localPosition;
                GunButtons[i].transform.localPosition = new Vector3(localPos.x, gunPanelY[counter++], localPos.z);
            }

            // The right arrow hides once the last button is active, and the left arrow shows
            // because a step back is now possible.
            if (GunButtons[GunButtons.Length - 1].activeSelf) {
                btnRight.SetActive(false);
            }
            btnLeft.SetActive(true);
        } else {
            counter = 2;
            activeGunButtons[2].SetActive(false);
            gunPanelCounter--;
            for (int i = gunPanelCounter + GUNS_IN_VIEW - 1; i >= gunPanelCounter; i--) {
                GunButtons[i].SetActive(true);
                activeGunButtons[counter] = GunButtons[i];
                Vector3 localPos = GunButtons[i].transform.localPosition;
                GunButtons[i].transform.localPosition = new Vector3(localPos.x, gunPanelY[counter--], localPos.z);
            }

            // The left arrow hides once the first button is active again, and the right arrow
            // shows.
            if (GunButtons[0].activeSelf) {
                btnLeft.SetActive(false);
            }
            btnRight.SetActive(true);
        }
    }

    /// <summary>
    /// Same window logic for PowerButtons with powerPanelCounter, reusing the gun slot heights in
    /// gunPanelY.
    /// </summary>
    void updatePowerPanel(bool isDown) {
        int counter = 0;
        if (isDown) {
            activePowerButtons[0].SetActive(false);
            powerPanelCounter++;
            for (int i = powerPanelCounter; i < powerPanelCounter + POWERS_IN_VIEW; i++) {
                PowerButtons[i].SetActive(true);
                activePowerButtons[counter] = PowerButtons[i];
                Vector3 localPos = PowerButtons[i].transform.localPosition;
                PowerButtons[i].transform.localPosition = new Vector3(localPos.x, gunPanelY[counter++], localPos.z);
            }

            if (PowerButtons[PowerButtons.Length - 1].activeSelf) {
                btnPowerRight.SetActive(false);
            }
            btnPowerLeft.SetActive(true);
        } else {
            counter = 2;
            activePowerButtons[2].SetActive(false);
            powerPanelCounter--;
            for (int i = powerPanelCounter + POWERS_IN_VIEW - 1; i >= powerPanelCounter; i--) {
                PowerButtons[i].SetActive(true);
                activePowerButtons[counter] = PowerButtons[i];
                Vector3 localPos = PowerButtons[i].transform.localPosition;
                PowerButtons[i].transform.localPosition = new Vector3(localPos.x, gunPanelY[counter--], localPos.z);
            }

            if (PowerButtons[0].activeSelf) {
                btnPowerLeft.SetActive(false);
            }
            btnPowerRight.SetActive(true);
        }
    }

    /// <summary>
    /// Same window logic for ArmorButtons with armorPanelCounter and the armor arrows, again placed
    /// with gunPanelY.
    /// </summary>
    void updateArmorPanel(bool isDown) {
        int counter = 0;
        if (isDown) {
            activeAmorButtons[0].SetActive(false);
            armorPanelCounter++;
            for (int i = armorPanelCounter; i < armorPanelCounter + ARMOR_IN_VIEW; i++) {
                ArmorButtons[i].SetActive(true);
                activeAmorButtons[counter] = ArmorButtons[i];
                Vector3 localPos = ArmorButtons[i].transform.localPosition;
                ArmorButtons[i].transform.localPosition = new Vector3(localPos.x, gunPanelY[counter++], localPos.z);
            }

            if (ArmorButtons[ArmorButtons.Length - 1].activeSelf) {
                btnArmorRight.SetActive(false);
            }
            btnArmorLeft.SetActive(true);
        } else {
            counter = 2;
            activeAmorButtons[2].SetActive(false);
            armorPanelCounter--;
            for (int i = armorPanelCounter + ARMOR_IN_VIEW - 1; i >= armorPanelCounter; i--) {
                ArmorButtons[i].SetActive(true);
                activeAmorButtons[counter] = ArmorButtons[i];
                Vector3 localPos = ArmorButtons[i].transform.localPosition;
                ArmorButtons[i].transform.localPosition = new Vector3(localPos.x, gunPanelY[counter--], localPos.z);
            }

            if (ArmorButtons[0].activeSelf) {
                btnArmorLeft.SetActive(false);
            }
            btnArmorRight.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the lock on each armor that is not unlocked, over STATCONSTANTS.TOTAL_ARMOR entries.
    /// </summary>
    public void checkArmorUnlocked() {
        for (int i = 0; i < STATCONSTANTS.TOTAL_ARMOR; i++) {
            ArmorLocks[i].SetActive(!PreferenceManager.getIsArmorUnLocked(i + 1));
        }
    }

    /// <summary>
    /// Turns on only the marker for the saved armor id; an id outside the armor range leaves every
    /// marker off.
    /// </summary>
    public void checkArmorSelected() {
        bool set = false;
        for (int i = 0; i < STATCONSTANTS.TOTAL_ARMOR; i++) {
            if (PreferenceManager.getSelectedArmor() == i + 1) {
                ArmorSelected[i].SetActive(true);
                set = true;
            } else {
                ArmorSelected[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Owned armor has no upgrade: buy, price, titles and Update hide, SelectedGun becomes -1 so
    /// Update touches no gun, and the bought label shows.
    /// </summary>
    private void armorBoughtStuff() {
        btnBuy.SetActive(false);
        ImagePricePanel.SetActive(false);
        CurrentTitle.SetActive(false);
        NextTitle.SetActive(false);
        UpdateBtn.gameObject.SetActive(false);
        SelectedGun = -1;
        txtBought.SetActive(true);
    }

    /// <summary>
    /// Armor flow: a locked armor shows Buy with its coin price and hides the current-level title;
    /// an owned armor is equipped at once and shows the bought label. OnArmor2 to OnArmor9 repeat
    /// this with their own id and text.
    /// </summary>
    public void OnArmor1() {
        toBuy = ToBuy.Armor;

        SelectedArmor = 1;
        setTitleAndDetail("Armor 1", "Basic Armor", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Armor:Armor1");

        if (!PreferenceManager.getIsArmorUnLocked(SelectedArmor)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Armor 1", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);

            setPriceAndImage(COIN, STATCONSTANTS.armorCoinPrice[SelectedArmor - 1]);
            Current.text = Next.text = "-";
            CurrentTitle.SetActive(false);
        } else {
            // setTitleAndDetail hides the bought label, so armorBoughtStuff has to run after it
            // for the label to stay visible.
            setArmorSelected(SelectedArmor);
            setTitleAndDetail("Armor 1", "Basic Armor", false);
            armorBoughtStuff();
        }
    }

    public void OnArmor2() {
        toBuy = ToBuy.Armor;

        SelectedArmor = 2;
        setTitleAndDetail("Armor 2", "Light Armor", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Armor:Armor2");

        if (!PreferenceManager.getIsArmorUnLocked(SelectedArmor)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Armor 2", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);

            setPriceAndImage(COIN, STATCONSTANTS.armorCoinPrice[SelectedArmor - 1]);
            Current.text = Next.text = "-";
            CurrentTitle.SetActive(false);
        } else {
            setArmorSelected(SelectedArmor);
            setTitleAndDetail("Armor 2", "Light Armor", false);
            armorBoughtStuff();
        }
    }

    public void OnArmor3() {
        toBuy = ToBuy.Armor;

        SelectedArmor = 3;
        setTitleAndDetail("Armor 3", "Medium Armor", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Armor:Armor3");

        if (!PreferenceManager.getIsArmorUnLocked(SelectedArmor)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Armor 3", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);

            setPriceAndImage(COIN, STATCONSTANTS.armorCoinPrice[SelectedArmor - 1]);
            Current.text = Next.text = "-";
            CurrentTitle.SetActive(false);
        } else {
            setArmorSelected(SelectedArmor);
            setTitleAndDetail("Armor 3", "Medium Armor", false);
            armorBoughtStuff();
        }
    }

    public void OnArmor4() {
        toBuy = ToBuy.Armor;

        SelectedArmor = 4;
        setTitleAndDetail("Armor 4", "Heavy Armor", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Armor:Armor4");

        if (!PreferenceManager.getIsArmorUnLocked(SelectedArmor)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Armor 4", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);

            setPriceAndImage(COIN, STATCONSTANTS.armorCoinPrice[SelectedArmor - 1]);
            Current.text = Next.text = "-";
            CurrentTitle.SetActive(false);
        } else {
            setArmorSelected(SelectedArmor);
            setTitleAndDetail("Armor 4", "Heavy Armor", false);
            armorBoughtStuff();
        }
    }

    public void OnArmor5() {
        toBuy = ToBuy.Armor;

        SelectedArmor = 5;
        setTitleAndDetail("Armor 5", "Ultra-Heavy Armor", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Armor:Armor5");

        // Locked armor 5 is priced from armorCoinPrice[4] in coins; owned, it is equipped on
        // selection.
        if (!PreferenceManager.getIsArmorUnLocked(SelectedArmor)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Armor 5", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);

            setPriceAndImage(COIN, STATCONSTANTS.armorCoinPrice[SelectedArmor - 1]);
            Current.text = Next.text = "-";
            CurrentTitle.SetActive(false);
        } else {
            setArmorSelected(SelectedArmor);
            setTitleAndDetail("Armor 5", "Heavy Armor", false);
            armorBoughtStuff();
        }
    }

    public void OnArmor6() {
        toBuy = ToBuy.Armor;

        SelectedArmor = 6;
        setTitleAndDetail("Armor 6", "Armor King", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Armor:Armor6");

        if (!PreferenceManager.getIsArmorUnLocked(SelectedArmor)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Armor 6", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);

            setPriceAndImage(COIN, STATCONSTANTS.armorCoinPrice[SelectedArmor - 1]);
            Current.text = Next.text = "-";
            CurrentTitle.SetActive(false);
        } else {
            setArmorSelected(SelectedArmor);
            setTitleAndDetail("Armor 6", "Armor King", false);
            armorBoughtStuff();
        }
    }

    public void OnArmor7() {
        toBuy = ToBuy.Armor;

        SelectedArmor = 7;
        setTitleAndDetail("Armor 7", "Armor Ace", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Armor:Armor7");

        if (!PreferenceManager.getIsArmorUnLocked(SelectedArmor)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Armor 7", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);

            setPriceAndImage(COIN, STATCONSTANTS.armorCoinPrice[SelectedArmor - 1]);
            Current.text = Next.text = "-";
            CurrentTitle.SetActive(false);
        } else {
            setArmorSelected(SelectedArmor);
            setTitleAndDetail("Armor 7", "Armor Ace", false);
            armorBoughtStuff();
        }
    }

    public void OnArmor8() {
        toBuy = ToBuy.Armor;

        SelectedArmor = 8;
        setTitleAndDetail("Armor 8", "Beast Armor", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Armor:Armor8");

        if (!PreferenceManager.getIsArmorUnLocked(SelectedArmor)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Armor 8", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);

            setPriceAndImage(COIN, STATCONSTANTS.armorCoinPrice[SelectedArmor - 1]);
            Current.text = Next.text = "-";
            CurrentTitle.SetActive(false);
        } else {
            setArmorSelected(SelectedArmor);
            setTitleAndDetail("Armor 8", "Beast Armor", false);
            armorBoughtStuff();
        }
    }


    public void OnArmor9() {
        toBuy = ToBuy.Armor;

        SelectedArmor = 9;
        setTitleAndDetail("Armor 9", "Legendary Armor", false);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:Armor:Armor9");

        // Armor 9 reads armorCoinPrice[8], so the armor price table needs nine entries.
        if (!PreferenceManager.getIsArmorUnLocked(SelectedArmor)) {
            btnBuy.SetActive(true);
            setTitleAndDetail("Armor 9", "Buy to Use", false);
            UpdateBtn.gameObject.SetActive(false);

            setPriceAndImage(COIN, STATCONSTANTS.armorCoinPrice[SelectedArmor - 1]);
            Current.text = Next.text = "-";
            CurrentTitle.SetActive(false);
        } else {
            setArmorSelected(SelectedArmor);
            setTitleAndDetail("Armor 9", "Legendary Armor", false);
            armorBoughtStuff();
        }
    }

    /// <summary>
    /// Steps through the tabs Gun, Armor, Specials; on Specials it does nothing, since that tab
    /// shows Play in place of Next.
    /// </summary>
    void OnNextPressed() {
        switch (currentActivePanel) {
            case StorePanels.Gun:
                btnShowArmor();
                break;
            case StorePanels.Armor:
                btnShowSpecial();
                break;
            case StorePanels.Power:
                
                break;
        }    
    }

    #region Energy Refill....

    /// <summary>
    /// Shows or hides the store parts around the energy dialog and marks the visit as an energy
    /// refill whatever the argument, so the next Yes in the energy dialog also closes the store.
    /// </summary>
    public void EnableEnergyRelatedGO(bool enable) {
        BtnNext.SetActive(enable);
        gunSection.SetActive(enable);
        DetailBg.SetActive(enable);
        Buttons.SetActive(enable);
        Test.SetActive(enable);
        Overlay.SetActive(enable);

        isEnergyRefillChked = true;

    }

    /// <summary>
    /// Store parts toggled together by EnableEnergyRelatedGO.
    /// </summary>
    public GameObject DetailBg;
    public GameObject Buttons;
    public GameObject Test;
    public GameObject Overlay;

    /// <summary>
    /// Set by EnableEnergyRelatedGO and cleared by the energy Yes callback when it closes the
    /// store.
    /// </summary>
    public bool isEnergyRefillChked;


    #endregion
}
