// Stand-in for the GameAnalytics SDK: each event is printed instead of sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("[GameAnalytics] NewDesignEvent " + eventName);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Debug.Log(string.Format("[GameAnalytics] NewBusinessEvent {0} {1} {2} {3} {4}", currency, amount, itemType, itemId, cartType));
        }
    }
}
