using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // The cash/coin panel: the packs of the billing stand-in.
        static GameObject CashCoinPanel(GameObject parent, TopBarScript topBar)
        {
            GameObject panel = Obj("CashCoinsPanel", parent, null, false);
            Add<InAppScreenHandler>(panel);
            return panel;
        }
    }
}
