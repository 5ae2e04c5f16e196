using System.Reflection;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // The cash/coin panel: the coin or the cash packs of the billing stand-in, remove ads, and the top bar's
        // buttons that open it on the smallest pack.
        static GameObject CashCoinPanel(GameObject parent, TopBarScript topBar)
        {
            GameObject panel = Obj("CashCoinsPanel", parent, null, false);
            InAppScreenHandler handler = Add<InAppScreenHandler>(panel);
            handler.CoinsPanel = Obj("CoinsPanel", panel);
            handler.CashPanel = Obj("CashPanel", panel);
            Buttons(handler.CoinsPanel, panel, "OfferCoin0Selected", "Offer1Selected", "Offer2Selected", "Offer3Selected", "Offer4Selected", "OfferCoin5Selected");
            Buttons(handler.CashPanel, panel, "Offer5Selected", "Offer6Selected", "Offer7Selected", "Offer8Selected", "Offer9Selected", "Offer10Selected");
            Buttons(panel, panel, "removeAdsSelected", "OnBuyCashClicked", "OnBuyCoinClicked", "OnClosePressed", "btnClose");
            Buttons(topBar.gameObject, topBar.gameObject, "showCashDirect", "showGemsDirect");
            return panel;
        }

        // The store's one-time offer: gun 3 at 75% off; short of coins it opens the top bar's coin panel.
        static GameObject InAppOneTimeOffer(GameObject parent, TopBarScript topBar)
        {
            GameObject offer = Obj("OneTimeOffer", parent, null, false);
            OneTimeScript script = Add<OneTimeScript>(offer);
            script.topBar = topBar;
            GameObject warning = Obj("OfferWarningDialog", offer, null, false);
            GameObject bought = Obj("OfferBoughtDialog", offer, null, false);
            Button("OfferBuy", offer, offer, "OnBuy");
            Button("OfferClose", offer, offer, "OnClose");
            Buttons(warning, offer, "OnCloseYes", "OnCloseNo");
            Buttons(bought, offer, "OnContinue");
            InAppSet(script, "Guns", new[] { Obj("OfferGun1", offer), Obj("OfferGun2", offer), Obj("OfferGun3", offer) });
            InAppSet(script, "warningDialog", warning);
            InAppSet(script, "boughtDialog", bought);
            InAppSet(script, "CoinBuyPanel", topBar.CashCoinsPanel);
            return offer;
        }

        // Rate us, over the main menu.
        static GameObject InAppRateUs(GameObject menu)
        {
            GameObject dialog = Obj("RateUs", menu, null, false);
            Add<RateUsScript>(dialog);
            Buttons(dialog, dialog, "OnYes", "OnMayBe", "OnDontShow");
            return dialog;
        }

        // An inspector slot that the script keeps private.
        static void InAppSet(Component script, string field, object value)
        {
            script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
        }
    }
}
