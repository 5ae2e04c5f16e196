/*
 * Builds the store shared by the menu and the levels: an inactive root tagged as the store,
 * holding gun, armor and specials sections, each with item buttons, per-item marks, arrows and
 * view panels, plus sliding sections, an energy dialog and a store tutorial. Every button messages
 * the store root, where StoreScript handles it, except the tutorial's, which message
 * StoreTutorial. Cash and coin texts are borrowed from the top bar. The gun section starts visible
 * and the other two hidden.
 */
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // The store, in the menu and in the levels: the guns, armor and specials tabs with their scrolled lists,
        // the item details, the energy warning and the store tutorial.
        static StoreScript Store(GameObject parent, TopBarScript topBar, MainMenu menu)
        {
            GameObject store = Obj("Store", parent, Constants.T_STORE, false);
            StoreScript script = Add<StoreScript>(store);
            script.topBar = topBar;
            script.menuScript = menu;
            // LevelStore passes null, which makes this false inside levels.
            script.fromMainMenu = menu != null;
            script.txtCash = topBar.txtCash;
            script.txtCoin = topBar.txtCoins;
            Buttons(store, store, "btnShowGuns", "btnShowArmor", "btnShowSpecial", "OnNext", "OnPrevious", "OnUpdate", "OnBuy");
            // Looks the OnUpdate and OnBuy buttons made just above back up by name; FindAny picks
            // the first match, since none is active under the hidden store.
            script.UpdateBtn = FindAny("OnUpdate").GetComponent<tk2dButton>();
            script.btnBuy = FindAny("OnBuy");
            // A separate button from OnNext above, with its own name and message.
            script.BtnNext = Button("OnNextPressed", store, store, "OnNextPressed");
            script.BtnPrev = FindAny("OnPrevious");
            script.BtnPlay2 = Button("OnBack", store, store, "OnBack");
            script.BtnPlay1 = Obj("BtnPlay1", store, null, false);
            // The price panel is assigned in the same expression, and the price text becomes its
            // child.
            script.txtPrice = Text("txtPrice", script.ImagePricePanel = Obj("ImagePricePanel", store));

            script.gunSection = Obj("gunSection", store);
            // Eleven guns, OnGun1 to OnGun11; StoreList shows only the first GUNS_IN_VIEW.
            script.GunButtons = StoreList(script.gunSection, store, "OnGun", 11);
            // Lock1 sits under OnGun1, Selected1 beside it, and so on for each gun.
            script.Locks = StoreMarks("Lock", script.GunButtons, 11);
            script.Selected = StoreMarks("Selected", script.GunButtons, 11);
            // No items are given, so the view panels are children of the store itself.
            script.viewPanelGuns = StoreMarks("GunView", null, 11, store);
            // The left arrow starts hidden and the right shown, since the list opens at its first
            // item.
            script.btnLeft = Button("OnGunsLeft", script.gunSection, store, "OnGunsLeft", false);
            script.btnRight = Button("OnGunsRight", script.gunSection, store, "OnGunsRight");
            script.gunScrollArea = Add<tk2dUIScrollableArea>(Obj("gunScrollArea", script.gunSection));

            // Hidden at start, so the gun tab is the one that opens.
            script.armorSection = Obj("armorSection", store, null, false);
            script.ArmorButtons = StoreList(script.armorSection, store, "OnArmor", 9);
            script.ArmorLocks = StoreMarks("ArmorLock", script.ArmorButtons, 9);
            script.ArmorSelected = StoreMarks("ArmorSelected", script.ArmorButtons, 9);
            script.viewPanelArmor = StoreMarks("ArmorView", null, 9, store);
            script.btnArmorLeft = Button("OnArmorLeft", script.armorSection, store, "OnArmorLeft", false);
            script.btnArmorRight = Button("OnArmorRight", script.armorSection, store, "OnArmorRight");
            script.armorScrollArea = Add<tk2dUIScrollableArea>(Obj("armorScrollArea", script.armorSection));

            // The specials in the order of StoreScript's SelectedPower (1 health .. 6 attack booster).
            script.specialSection = Obj("specialSection", store, null, false);
            string[] powers = { "OnHealth", "OnMedKit", "OnAirStrike", "OnXpBooster", "OnCashBooster", "OnAttackBooster" };
            script.PowerButtons = new GameObject[powers.Length];
            for (int i = 0; i < powers.Length; i++)
                Add<tk2dSprite>(script.PowerButtons[i] = Button(powers[i], script.specialSection, store, powers[i], i < StoreScript.POWERS_IN_VIEW));
            script.viewPanelPowers = StoreMarks("PowerView", null, powers.Length, store);
            script.btnPowerLeft = Button("OnPowerLeft", script.specialSection, store, "OnPowerLeft", false);
            script.btnPowerRight = Button("OnPowerRight", script.specialSection, store, "OnPowerRight");

            // The older Next/Previous sections slide in and out: position 0 in view, 1 aside.
            script.GunSection = StoreSection("GunSection", store, 0f);
            script.HealthAndPower = StoreSection("HealthAndPower", store, 800f);
            script.SpecialPowerSection = StoreSection("SpecialPowerSection", store, 800f);

            script.EnergyWarningDialog = Obj("EnergyWarningDialog", store, null, false);
            Buttons(script.EnergyWarningDialog, store, "EnergyWarningDialogYesButtonCallback", "EnergyWarningDialogCancelButtonCallback");

            GameObject tutorial = script.tutorial = Obj("StoreTutorial", store, null, false);
            StoreTutorial tutScript = script.tutScript = Add<StoreTutorial>(tutorial);
            // Each name must be a public field of StoreTutorial, or GetField returns null and
            // SetValue throws.
            foreach (string hidden in new[] { "bg", "welcomeDialog", "upgradeGunDialog", "upgradeGunClickerPanel", "powerUpgradePanel",
                "powerUpgradePanel_Two", "tutorialCompletePanel", "gun1Arrow", "nextArrow", "selectPowerArrow", "upgradePowerArrow",
                "PlayArrow", "upgradepowerBg2", "upgradepowerBg3" })
                typeof(StoreTutorial).GetField(hidden).SetValue(tutScript, Obj(hidden, tutorial, null, false));
            // These lines must follow the loop, which creates the dialogs the buttons are placed
            // in.
            Buttons(tutScript.welcomeDialog, tutorial, "OnWelcomeContinuePressed");
            Buttons(tutScript.upgradeGunDialog, tutorial, "OnUpgradeGuNContinuePressed");
            Buttons(tutScript.powerUpgradePanel, tutorial, "onPowerUpgradeContinuePressed");
            Buttons(tutScript.tutorialCompletePanel, tutorial, "onCompleteContinue");
            // Both scroll areas are handed to the tutorial.
            tutScript.scrollColliders = new[] { script.gunScrollArea, script.armorScrollArea };
            // The one-time offer is attached to the store and the top bar.
            script.oneTimeDialog = InAppOneTimeOffer(store, topBar);
            return script;
        }

        // Item buttons OnGun1.., each with its sprite; three are in view, the arrows bring the others.
        static GameObject[] StoreList(GameObject section, GameObject store, string handler, int count)
        {
            var buttons = new GameObject[count];
            // With handler OnGun and count 11 this makes OnGun1 to OnGun11, each messaging the
            // store under its own name.
            for (int i = 0; i < count; i++)
                Add<tk2dSprite>(buttons[i] = Button(handler + (i + 1), section, store, handler + (i + 1), i < StoreScript.GUNS_IN_VIEW));
            return buttons;
        }

        // Lock1.., Selected1.. on the item buttons, or view panels on the store.
        static GameObject[] StoreMarks(string name, GameObject[] items, int count, GameObject parent = null)
        {
            var marks = new GameObject[count];
            // Items, when given, must have at least count entries; mark i goes under items[i].
            for (int i = 0; i < count; i++) marks[i] = Obj(name + (i + 1), items != null ? items[i] : parent);
            return marks;
        }

        static AnimateTweenUsingPositionArray StoreSection(string name, GameObject store, float x)
        {
            GameObject section = Obj(name, store);
            // Starts at x, either 0 or 800, matching one of the two tween targets.
            section.transform.localPosition = new Vector3(x, 0, 0);
            AnimateTweenUsingPositionArray tween = Add<AnimateTweenUsingPositionArray>(section);
            tween.positionTarget = new[] { Vector3.zero, new Vector3(800, 0, 0) };
            return tween;
        }

        // The store and its top bar inside a level: above level 3 it opens before play (HudScript.showStore)
        // and its Play wakes the level (LevelInvoker) and walks the player in.
        static void LevelStore(GameObject level, GameObject player, GameObject hud, GameObject prefabs)
        {
            // Precondition: the HUD object already carries a HudScript.
            HudScript hudScript = hud.GetComponent<HudScript>();
            GameObject ui = Obj("StoreUI");
            GameObject topBarObject = Obj("TopBar", ui, null, false);
            TopBarScript topBar = Add<TopBarScript>(topBarObject);
            topBar.txtCash = Text("txtCash", topBarObject);
            topBar.txtCoins = Text("txtCoins", topBarObject);
            topBar.txtEnergy = Text("txtEnergy", topBarObject);
            topBar.btnBack = Obj("btnBack", topBarObject, null, false);
            // In a level, the top bar's levelComplete is the HUD's fail/complete panel.
            topBar.levelComplete = hudScript.levelFailComplete.gameObject;
            // The same cash/coin panel is shared by the HUD and the top bar.
            hudScript.CashCoinPanel = topBar.CashCoinsPanel = CashCoinPanel(ui, topBar);
            // Passing no menu makes this a level store.
            hudScript.store = topBar.storeScript = Store(ui, topBar, null);
            hudScript.TopBar = topBarObject;
            topBar.Store = hudScript.store.gameObject;
            // Inactive child of the level, handed to the store.
            hudScript.store.LevelInvoker = Obj("LevelInvoker", level, null, false);
            hudScript.store.hud = hudScript.hudItems;
            // Levels 1 to 3 keep the HUD shown and do not open the store.
            if (PreferenceManager.getSelectedLevelNumber() <= 3) return;
            hudScript.hudItems.SetActive(false);
            // The HUD items are hidden first; showStore is then called by name through Invoke with
            // no delay.
            hudScript.Invoke("showStore", 0f);
        }
    }
}
