// Stand-in for the Tapjoy offers plug-in: the connect call is printed; no offer ever comes.
using UnityEngine;

public static class Tapjoy
{
    public static void Connect(string sdkKey)
    {
        Debug.Log("[Tapjoy] Connect " + sdkKey);
    }
}
