using UnityEngine;

public static class AdManager
{
	private const string MOPUB_INTERSTITIAL_ID = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	private const string TAPJOY_SDK_KEY = "YOUR_TAPJOY_SDK_KEY";

	// The gameplay tutorial's analytics path, extended step by step by TutorialScript.
	public static string GA_GameplayTutorial_String = string.Empty;

	private static bool mopubAdLoaded;

	static AdManager()
	{
		MoPubManager.onInterstitialLoadedEvent += onMopubAdLoaded;
		MoPubAndroid.requestInterstitialAd(MOPUB_INTERSTITIAL_ID);
	}

	static void onMopubAdLoaded(string adUnitId)
	{
		mopubAdLoaded = true;
	}

	public static void ShowPHContent(string placement)
	{
		if (PreferenceManager.AdsRemoved)
			return;
		Upsight.sendContentRequest(placement, true, true);
	}

	public static void initTapJoy()
	{
		Tapjoy.Connect(TAPJOY_SDK_KEY);
	}

	public static bool isMopubAdLoaded()
	{
		return mopubAdLoaded && !PreferenceManager.AdsRemoved;
	}

	public static void ShowMopUbAd()
	{
		mopubAdLoaded = false;
		MoPubAndroid.showInterstitialAd(MOPUB_INTERSTITIAL_ID);
		MoPubAndroid.requestInterstitialAd(MOPUB_INTERSTITIAL_ID);
	}

	// Shows the coin (isCoin) or cash tab of the open purchase panel and points at the smallest
	// pack that covers amount, or the largest pack when none does.
	public static void showClosestOffer(bool isCoin, int amount)
	{
		int[] packs = isCoin ? InAppHandler.CoinsQuantityArray : InAppHandler.CashQuantityArray;
		int index = packs.Length - 1;
		for (int i = packs.Length - 1; i >= 0; i--)
		{
			if (packs[i] >= amount)
				index = i;
		}

		Constants.CashSelected = !isCoin;
		InAppScreenHandler panel = Object.FindObjectOfType<InAppScreenHandler>();
		if (panel != null)
		{
			panel.CoinsPanel.SetActive(isCoin);
			panel.CashPanel.SetActive(!isCoin);
		}
		Debug.Log("Closest offer for " + amount + ": " + packs[index] + (isCoin ? " coins" : " cash"));
	}
}
