/*
 * Each test starts a Session from a profile with both tutorials marked done, taps menu and store
 * buttons by name, and checks which panels Show reports, what the taps printed, and the coins,
 * cash and unlocks PreferenceManager saved. Purchases print a cancel message while GoogleIAB.paid
 * is false. With it set, the receipt goes to a loopback URL and is refused.
 */
using System.Diagnostics;
using Prime31;
using UnityEngine;
using Xunit;

// Coin and cash packs (billing stand-in unpaid, receipts refused on loopback), the one-time offer and rate us.
public class OfferTests
{
    /// <summary>
    /// Marks both tutorials done, so the start ends on the main menu and the store opens with no
    /// tutorial.
    /// </summary>
    static void Menu()
    {
        PreferenceManager.setGameTutorialShown();
        PreferenceManager.setStoreTutorialShowin();
    }

    /// <summary>
    /// Level 3 is where the store shows the one-time offer in these tests.
    /// </summary>
    static void MenuAtLevel3()
    {
        Menu();
        PreferenceManager.setLevelNumber(3);
    }

    [Fact]
    public void NewPlayerRatesUsThenBuysTheOneTimeOfferAndAPackChangesNothing()
    {
        using (var s = new Session(Menu))
        {
            // Two store visits in a row bring up the rate-us dialog.
            s.Run("wait 1", "tap Skip", "tap btnStore", "tap OnBack", "tap btnStore", "tap OnBack");
            Assert.Contains(": active", s.Show("RateUs"));
            // OnYes opens the market page and adds RATE_US_COINS: 15 + 20 = 35.
            Assert.Contains("OpenURL market://details?id=", s.Run("tap OnYes"));
            Assert.Equal("txtCoins: active \"35\"", s.Show("txtCoins"));
            Assert.Contains("inactive", s.Show("RateUs"));

            PreferenceManager.setLevelNumber(3);    // levels played on to level 3
            s.Run("tap btnStore", "wait 1.5");
            // The offer costs 30 coins, so buying it takes 35 down to 5 and unlocks and selects
            // gun 3.
            Assert.Contains("\"30\"", s.Show("txtDiscountedPrice"));
            Assert.Contains("\"120\"", s.Show("txtOriginalPrice"));
            s.Run("tap OfferBuy", "tap OnContinue");
            Assert.Equal("txtCoins: active \"5\"", s.Show("txtCoins"));
            Assert.True(PreferenceManager.getIsGunUnLocked(3));
            Assert.Equal(3, PreferenceManager.getSelectedGun());
            Assert.Contains("inactive", s.Show("OneTimeOffer"));

            // A coin pack that is not paid for leaves the 5 coins as they were.
            s.Run("tap showGemsDirect", "tap Offer2Selected");
            Assert.Equal(5, PreferenceManager.getPlayerCoins());
        }
    }

    [Fact]
    public void PanelShowsTheAskedPacksAndEveryPackIsCancelledUnpaid()
    {
        using (var s = new Session(Menu))
        {
            s.Run("wait 1", "tap Skip", "tap showCashDirect");
            Assert.Contains(": active", s.Show("CashPanel"));
            Assert.Contains("inactive", s.Show("CoinsPanel"));
            s.Run("tap OnBuyCoinClicked");
            Assert.Contains("inactive", s.Show("CashPanel"));
            // OnBuyCashClicked only switches to the cash packs; the other four taps each start a
            // purchase.
            string taps = s.Run("tap OfferCoin0Selected", "tap OfferCoin5Selected", "tap OnBuyCashClicked", "tap Offer10Selected", "tap removeAdsSelected");
            // Splitting on the cancel message gives one piece more than the number of times it
            // occurs, hence the minus one.
            Assert.Equal(4, taps.Split("purchaseFailedEvent: User canceled").Length - 1);
            Assert.Contains("NewDesignEvent :Fail", taps);
            Assert.Equal(15, PreferenceManager.getPlayerCoins());
            Assert.Equal(PreferenceManager.BASE_CASH, PreferenceManager.getPlayerCash());
            Assert.False(PreferenceManager.AdsRemoved);

            s.Run("key Escape");
            Assert.Contains("inactive", s.Show("CashCoinsPanel"));
            // Escape closes the pack panel without leaving the menu scene.
            Assert.Equal(Constants.Android_Scene.MENU, Constants.Current_Scene);
            s.Run("tap showGemsDirect", "tap OnClosePressed");
            Assert.Contains("inactive", s.Show("CashCoinsPanel"));
        }
    }

    [Fact]
    public void PaidPurchaseIsRefusedByTheLoopbackVerifier()
    {
        using (var s = new Session(Menu))
        {
            s.Run("wait 1", "tap Skip", "tap showGemsDirect");
            Assert.StartsWith("http://127.0.0.1:", Object.FindObjectOfType<InAppHandler>().receiptUrl);
            // The flag is static, so the finally resets it for every test that follows, even if a
            // tap throws.
            GoogleIAB.paid = true;
            try
            {
                s.Run("tap OfferCoin0Selected");
                // Game time advances 0.1 s on each pass until the refusal is printed, bounded by 5
                // s of wall-clock time.
                for (var clock = Stopwatch.StartNew(); !s.Output.Contains("Fake Purchase") && clock.ElapsedMilliseconds < 5000; ) s.Run("wait 0.1");
            }
            finally
            {
                GoogleIAB.paid = false;
            }
            Assert.Contains("Fake Purchase", s.Output);
            Assert.Equal(15, PreferenceManager.getPlayerCoins());
        }
    }

    [Fact]
    public void OneTimeOfferShortOfCoinsOpensTheCoinPanelAndCloseAsksFirst()
    {
        using (var s = new Session(MenuAtLevel3))
        {
            s.Run("wait 1", "tap Skip", "tap btnStore", "wait 1.5");
            // With 15 coins against a price of 30, the buy opens the coin panel and prints the
            // pack closest to the 15 short.
            Assert.Contains("Closest offer for 15: 28 coins", s.Run("tap OfferBuy"));
            Assert.Contains(": active", s.Show("CoinsPanel"));
            Assert.False(PreferenceManager.getIsGunUnLocked(3));
            // The first close shuts the coin panel; the second asks whether to drop the offer.
            s.Run("tap OfferClose", "tap OfferClose");
            Assert.Contains("inactive", s.Show("CashCoinsPanel"));
            Assert.Contains(": active", s.Show("OfferWarningDialog"));
            // OnCloseYes followed by Escape leaves the offer showing; OnCloseNo is what closes it.
            s.Run("tap OnCloseYes", "key Escape");
            Assert.Contains(": active", s.Show("OneTimeOffer"));
            s.Run("tap OfferClose", "tap OnCloseNo");
            Assert.Contains("inactive", s.Show("OneTimeOffer"));
            Assert.Equal(15, PreferenceManager.getPlayerCoins());
        }

        // A profile that has already taken the offer does not see it at level 3.
        using (var s = new Session(() => { MenuAtLevel3(); PreferenceManager.setOTOAvailed(); }))
        {
            s.Run("wait 1", "tap Skip", "tap btnStore", "wait 1.5");
            Assert.Contains("inactive", s.Show("OneTimeOffer"));
        }
    }

    [Fact]
    public void RateUsLaterComesBackAndDontShowEndsIt()
    {
        using (var s = new Session(Menu))
        {
            // OnMayBe hides the dialog; three more store visits bring it back.
            s.Run("wait 1", "tap Skip", "tap btnStore", "tap OnBack", "tap btnStore", "tap OnBack", "tap OnMayBe");
            Assert.Contains("inactive", s.Show("RateUs"));
            s.Run("tap btnStore", "tap OnBack", "tap btnStore", "tap OnBack", "tap btnStore", "tap OnBack");
            Assert.Contains(": active", s.Show("RateUs"));
            // OnDontShow removes the dialog: Show reports none, no coins are given, and three more
            // visits do not restore it.
            s.Run("tap OnDontShow", "wait 0.1");
            Assert.Equal("RateUs: none", s.Show("RateUs"));
            Assert.Equal(15, PreferenceManager.getPlayerCoins());
            for (int i = 0; i < 3; i++) s.Run("tap btnStore", "tap OnBack");
            Assert.Equal("RateUs: none", s.Show("RateUs"));
        }
    }
}
