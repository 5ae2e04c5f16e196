/*
 * These xUnit tests check the game's store by driving a Session with scripted commands ("wait",
 * "tap", "key") and reading object state through Show strings and saved PreferenceManager values.
 * Each test passes a profile action that writes preferences; InStore then opens the store from the
 * menu. The small helpers combine, so a profile can set tutorial flags, coins or level and energy
 * together. Preferences and Constants.CashSelected are static, so tests read and change them
 * directly, and one test sets cash in the middle of a session.
 */
using System;
using UnityEngine;
using Xunit;

// The store from the menu and before a level above 3, and its tutorial on the first visit.
public class StoreTests
{
    /// <summary>
    /// Sets both tutorial flags, so the store opens straight to its items with no tutorial overlay.
    /// </summary>
    static void StoreTutorialDone()
    {
        PreferenceManager.setGameTutorialShown();
        PreferenceManager.setStoreTutorialShowin();
    }

    /// <summary>
    /// Returns an action instead of running it, so the Session runs it as the profile. The coins
    /// are set after the tutorial flags.
    /// </summary>
    static Action WithCoins(int coins)
    {
        return () => { StoreTutorialDone(); PreferenceManager.setPlayerCoins(coins); };
    }

    // Level 5 is the furthest unlocked, with energy for no level.
    static void Level5NoEnergy()
    {
        StoreTutorialDone();
        PreferenceManager.setLevelNumber(5);
        PreferenceManager.setEnergy(10);
    }

    /// <summary>
    /// Waits a second, skips, then taps the menu's store button. The caller owns the returned
    /// session and disposes it through using.
    /// </summary>
    static Session InStore(Action profile)
    {
        var s = new Session(profile);
        s.Run("wait 1", "tap Skip", "tap btnStore");
        return s;
    }

    [Fact]
    public void FirstVisitRunsTheStoreTutorialOnceAndItIsSavedDone()
    {
        // Session.TutorialDone is used here instead of StoreTutorialDone, and the assertions show
        // the store's welcome dialog still appears with it.
        using (var s = InStore(Session.TutorialDone))
        {
            Assert.Contains("active", s.Show("welcomeDialog"));
            s.Run("tap OnWelcomeContinuePressed", "tap OnUpgradeGuNContinuePressed");
            Assert.Equal("gun1Arrow: active", s.Show("gun1Arrow"));
            s.Run("tap OnGun1", "tap OnUpdate");
            Assert.Equal("powerUpgradePanel: active", s.Show("powerUpgradePanel"));
            s.Run("tap onPowerUpgradeContinuePressed", "tap OnNextPressed", "tap OnNextPressed");
            Assert.Equal("selectPowerArrow: active", s.Show("selectPowerArrow"));
            s.Run("tap OnAirStrike", "tap OnUpdate");
            Assert.Equal("tutorialCompletePanel: active", s.Show("tutorialCompletePanel"));
            // The store tutorial is saved as done once its complete panel shows, before its
            // continue is tapped.
            Assert.True(PreferenceManager.getStoreTutorialShown());
            s.Run("tap onCompleteContinue");
            Assert.Equal("PlayArrow: active", s.Show("PlayArrow"));
            // These are the values left by the tutorial's gun upgrade and air strike purchase. The
            // gun rate of 71 matches the Current value after one gun 1 upgrade in the next test.
            Assert.Equal(new[] { 1100, 8, 71, 3 }, new[] { PreferenceManager.getPlayerCash(), PreferenceManager.getPlayerCoins(),
                PreferenceManager.getAirGunRate1(), PreferenceManager.GetAirstrikeCount() });

            // Leaves the store and opens it again to check that the saved flag keeps the tutorial
            // and welcome dialog hidden.
            s.Run("key Escape", "tap btnStore");
            Assert.Equal("StoreTutorial: inactive", s.Show("StoreTutorial"));
            Assert.Equal("welcomeDialog: inactive", s.Show("welcomeDialog"));
        }
    }

    [Fact]
    public void GunOneUpgradesForCashAndAnUnlockedGunIsSelected()
    {
        // Gun 3 is unlocked through preferences, so tapping it selects it instead of offering a
        // purchase.
        using (var s = InStore(() => { StoreTutorialDone(); PreferenceManager.setIsGunUnLocked(3, true); }))
        {
            Assert.Equal("txtTitle: active \"Bazooka\"", s.Show("txtTitle"));
            Assert.Equal("txtPrice: active \"100\"", s.Show("txtPrice"));
            Assert.Equal("imgCash: active", s.Show("imgCash"));
            s.Run("tap OnUpdate");
            Assert.Equal("txtCash: active \"1100\"", s.Show("txtCash"));
            // One upgrade moves the rate from 71 to 72 and doubles the next price, from 100 to
            // 200.
            Assert.Equal(new[] { "Current: active \"71\"", "Next: active \"72\"", "txtPrice: active \"200\"" },
                new[] { s.Show("Current"), s.Show("Next"), s.Show("txtPrice") });

            s.Run("tap OnGun3");
            Assert.Equal(3, PreferenceManager.getSelectedGun());
            Assert.Equal(new[] { "Selected1: inactive", "Selected3: active", "Lock3: inactive" },
                new[] { s.Show("Selected1"), s.Show("Selected3"), s.Show("Lock3") });
        }
    }

    [Fact]
    public void LockedGunShortOfCoinsOpensTheCoinPanelOnTheClosestPack()
    {
        // 15 coins fall short of gun 2's price of 80 by 65. Run returns the output, and that
        // output names the pack closest to the 65 coins that are missing.
        using (var s = InStore(WithCoins(15)))
        {
            s.Run("tap OnGun2");
            Assert.Equal("txtPrice: active \"80\"", s.Show("txtPrice"));
            Assert.Equal("imgCoin: active", s.Show("imgCoin"));
            string shown = s.Run("tap OnBuy");
            Assert.Equal("CashCoinsPanel: active", s.Show("CashCoinsPanel"));
            // False here means the panel opened on coins, not cash. Neither the unlock nor the
            // coin balance changes.
            Assert.False(Constants.CashSelected);
            Assert.Contains("Closest offer for 65: ", shown);
            Assert.False(PreferenceManager.getIsGunUnLocked(2));
            Assert.Equal(15, PreferenceManager.getPlayerCoins());
        }
    }

    [Fact]
    public void LockedArmorBuysWithCoinsAndIsSelected()
    {
        // 100 coins cover armor 2's price of 70 and leave 30. Buying it also selects it and swaps
        // the lock and selection marks.
        using (var s = InStore(WithCoins(100)))
        {
            s.Run("tap btnShowArmor", "tap OnArmor2");
            Assert.Equal("txtPrice: active \"70\"", s.Show("txtPrice"));
            s.Run("tap OnBuy");
            Assert.Equal("txtCoins: active \"30\"", s.Show("txtCoins"));
            Assert.True(PreferenceManager.getIsArmorUnLocked(2));
            Assert.Equal(2, PreferenceManager.getSelectedArmor());
            Assert.Equal(new[] { "ArmorLock2: inactive", "ArmorSelected2: active", "ArmorSelected1: inactive" },
                new[] { s.Show("ArmorLock2"), s.Show("ArmorSelected2"), s.Show("ArmorSelected1") });
        }
    }

    [Fact]
    public void SpecialsUpgradeForTheirCurrencyAndShortOfCashOpenTheCashPanel()
    {
        using (var s = InStore(WithCoins(15)))
        {
            // The two special upgrades take the coins from 15 down to 3.
            s.Run("tap btnShowSpecial", "tap OnAirStrike", "tap OnUpdate", "tap OnMedKit", "tap OnUpdate");
            Assert.Equal(new[] { 3, 3, 3 }, new[] { PreferenceManager.GetAirstrikeCount(), PreferenceManager.GetMedKitCount(),
                PreferenceManager.getPlayerCoins() });
            s.Run("tap OnHealth", "tap OnUpdate");
            // The health upgrade spends cash, not coins.
            Assert.Equal(new[] { 110, 1150 }, new[] { PreferenceManager.getPlayeHealth(), PreferenceManager.getPlayerCash() });
            s.Run("tap OnPowerRight", "tap OnXpBooster");
            Assert.Equal(new[] { "Current: active \"1\"", "Next: active \"2\"", "txtPrice: active \"3\"" },
                new[] { s.Show("Current"), s.Show("Next"), s.Show("txtPrice") });

            // Cash is set straight in preferences in the middle of the session so that it falls
            // below the health price. The update then opens the panel on cash (CashSelected is
            // true), and health stays at 110.
            PreferenceManager.setPlayerCash(40);
            s.Run("tap OnPowerLeft", "tap OnHealth", "tap OnUpdate");
            Assert.Equal("CashCoinsPanel: active", s.Show("CashCoinsPanel"));
            Assert.True(Constants.CashSelected);
            Assert.Equal(110, PreferenceManager.getPlayeHealth());
        }
    }

    [Fact]
    public void MenuStoreBacksToTheMenuAndItsLastNextPlays()
    {
        using (var s = InStore(StoreTutorialDone))
        {
            // Paging right hides gun 1, shows gun 4 and shows the left arrow.
            s.Run("tap OnGunsRight");
            Assert.Equal(new[] { "OnGun1: inactive", "OnGun4: active", "OnGunsLeft: active" },
                new[] { s.Show("OnGun1"), s.Show("OnGun4"), s.Show("OnGunsLeft") });
            s.Run("tap OnBack");
            Assert.Equal("MainMenu: active", s.Show("MainMenu"));
            Assert.Equal("Store: inactive", s.Show("Store"));

            // From the menu's store, three taps on Next and a 3-second wait load Level1.
            s.Run("tap btnStore", "tap OnNext", "tap OnNext", "tap OnNext", "wait 3");
            Assert.Equal("Level1", Application.loadedLevelName);
        }
    }

    [Fact]
    public void LevelStorePlayWithoutEnergyWarnsThenRefillsForTenCoins()
    {
        // Not InStore: this path plays Level 5 from the menu, and its store opens before play with
        // energy at 10.
        using (var s = new Session(Level5NoEnergy))
        {
            s.Run("wait 1", "tap Skip", "tap Play", "wait 1");
            Assert.Equal("Level5", Application.loadedLevelName);
            Assert.Equal("HUDItems: inactive", s.Show("HUDItems"));
            s.Run("tap OnBack");
            Assert.Equal("EnergyWarningDialog: active", s.Show("EnergyWarningDialog"));
            // Accepting the warning refills energy in the store. The coins shown drop to 5, and
            // energy reads 85 after going back.
            s.Run("tap EnergyWarningDialogYesButtonCallback");
            Assert.Equal("txtCoins: active \"5\"", s.Show("txtCoins"));
            s.Run("tap OnBack", "wait 1.5");
            // The HUD is still hidden 1.5 seconds after going back, and it shows one second later.
            Assert.Equal(new[] { "Store: inactive", "LevelInvoker: active", "HUDItems: inactive" },
                new[] { s.Show("Store"), s.Show("LevelInvoker"), s.Show("HUDItems") });
            Assert.Equal(85f, PreferenceManager.getEnergy());
            s.Run("wait 1");
            Assert.Equal("HUDItems: active", s.Show("HUDItems"));
        }
    }

    [Fact]
    public void LevelStoreEnergyWarningShortOfCoinsOpensThePanelOrGoesBackToMenus()
    {
        // With 4 coins the refill can't be paid, so accepting opens the coin panel, and cancelling
        // returns to Menus.
        using (var s = new Session(() => { Level5NoEnergy(); PreferenceManager.setPlayerCoins(4); }))
        {
            s.Run("wait 1", "tap Skip", "tap Play", "wait 1", "tap OnBack", "tap EnergyWarningDialogYesButtonCallback");
            Assert.Equal("CashCoinsPanel: active", s.Show("CashCoinsPanel"));
            s.Run("key Escape", "tap OnBack", "tap EnergyWarningDialogCancelButtonCallback", "wait 1");
            Assert.Equal("Menus", Application.loadedLevelName);
        }
    }
}
