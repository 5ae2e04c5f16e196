// Stand-in for the Upsight ads/analytics plug-in: each call is printed; no content ever arrives.
using UnityEngine;

public static class Upsight
{
    public static void init(string appToken, string appSecret, string gcmProjectNumber)
    {
        Debug.Log("[Upsight] init " + appToken);
    }

    public static void requestAppOpen()
    {
        Debug.Log("[Upsight] requestAppOpen");
    }

    public static void sendContentRequest(string placementID, bool showsOverlayImmediately, bool shouldAnimate)
    {
        Debug.Log("[Upsight] sendContentRequest " + placementID + " (no content)");
    }
}
