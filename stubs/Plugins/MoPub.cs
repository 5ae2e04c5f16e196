// Stand-in for the MoPub Android ads plug-in: each call is printed; an ad is never loaded.
using System;
using UnityEngine;

// The MoPub plug-in's events; no ad ever loads here, so onInterstitialLoadedEvent is never raised.
public static class MoPubManager
{
    public static event Action<string> onInterstitialLoadedEvent;
}

public static class MoPubAndroid
{
    public static void reportApplicationOpen()
    {
        Debug.Log("[MoPub] reportApplicationOpen");
    }

    public static void requestInterstitialAd(string adUnitId, string keywords = "")
    {
        Debug.Log("[MoPub] requestInterstitialAd " + adUnitId + " (no ad loaded)");
    }

    public static void showInterstitialAd(string adUnitId)
    {
        Debug.Log("[MoPub] showInterstitialAd " + adUnitId + " (no ad loaded, nothing shown)");
    }
}
