/*
 * Shows a one-time discounted offer for a single gun and handles buying it or closing it. Enabling
 * the offer marks the current scene as the offer and remembers the previous one, which both
 * closing paths restore. Setup shows gun slot 2 at a quarter of its coin price. Buying with enough
 * coins unlocks and selects gun 3 and updates the top bar; otherwise the coin purchase panel opens
 * for the shortfall. Each step appends a tag to Constants.promoString and logs it, so the logged
 * event names trace the path taken.
 */
using UnityEngine;

public class OneTimeScript : MonoBehaviour
{
	[SerializeField]
	private GameObject[] Guns;
	
	private int discountPrice;
	private const int DISCOUNT_PERCENTAGE = 75;
	private const float tweenScale = 1.2f;
	private const float tweenTime = 0.25f;


	[SerializeField]
	private TextMesh txtDamage;
	[SerializeField]
	private TextMesh txtDiscountPercent;
	[SerializeField]
	private TextMesh txtOriginalPrice;
	[SerializeField]
	private TextMesh txtDiscountedPrice;
	[SerializeField]
	private GameObject boughtDialog;
	[SerializeField]
	private GameObject warningDialog;
	[SerializeField]
	private GameObject CoinBuyPanel;
	public TopBarScript topBar;
	/// <summary>
	/// Holds the scene that was active before the offer opened; OnCloseNo and OnContinue restore
	/// it.
	/// </summary>
	private Constants.Android_Scene Prev_Scene;
	
	void OnEnable()
	{
		Prev_Scene = Constants.Current_Scene;
		Constants.Current_Scene = Constants.Android_Scene.ONETIMEOFFER;
	}
	
	void Start()
	{
		Constants.promoString = "Promo";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.promoString);
		setDetails ();
	}
	
	private void setDetails ()
	{
		// Resets the analytics path that later steps append to, e.g.
		// "BuyDialogue:Buy:Gold250Success".
		Constants.promoString = "BuyDialogue";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.promoString);
		Constants.isOneTimeShowing = true;
		
		// Hides every gun model so that only slot 2 is shown.
		for (int i = 0; i < Guns.Length; i++) {
			Guns [i].SetActive (false);
		}

		Guns [2].SetActive (true);
		// Example: a price of 1001 gives floor(250.25) = 250, which matches the 75% discount
		// shown.
		discountPrice = Mathf.FloorToInt ( STATCONSTANTS.gunCoinPrice[2] * 0.25f );

		txtDamage.text = "HIT POWER : " + STATCONSTANTS.gunAttack[2];
		txtDiscountPercent.text = DISCOUNT_PERCENTAGE+ "% OFF";
		txtOriginalPrice.text = (STATCONSTANTS.gunCoinPrice[2] ).ToString();
		txtDiscountedPrice.text = discountPrice.ToString();
		applyTweens ();
	}

	private void OnBuy()
	{
		Constants.promoString += ":Buy";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.promoString);
		if (PreferenceManager.getPlayerCoins () >= discountPrice) {
		
			// The offer displays slot 2 of the gun tables, but it unlocks and selects gun number 3
			// and clears store lock 2.
			PreferenceManager.setIsGunUnLocked (3, true);
			PreferenceManager.setSelectedGun (3);
			
			PreferenceManager.decrementPlayerCoins (discountPrice);
			PlayServicesManager.AllGunsUnlockedAchievementCheck();
			boughtDialog.SetActive (true);

			topBar.updateCashAndGems();
			topBar.storeScript.selectedGun(3);
			topBar.storeScript.Locks[2].SetActive(false);
			Constants.promoString += ":Gold"+discountPrice.ToString()+"Success";
			SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.promoString);
		} else {
			Constants.CashSelected = false;
			Constants.isoneTimeOffer = true;

			CoinBuyPanel.SetActive(true);
			// Example: a price of 250 with 100 coins passes a shortfall of 150 to the offer
			// lookup.
			int difference = discountPrice - PreferenceManager.getPlayerCoins();
			Constants.promoString += ":IAPDialogue";
			SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.promoString);
			AdManager.showClosestOffer (true, difference);
		}
	}

	private void OnClose()
	{
		// Close first dismisses the coin panel if it is open, without showing the warning.
		if (CoinBuyPanel.activeSelf) {
			CoinBuyPanel.SetActive(false);
			return;
		}

		warningDialog.SetActive (true);
		Constants.promoString += ":CloseConfirmDialogue";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.promoString);
	}
	
	/// <summary>
	/// Only hides the warning, so the offer stays open, and logs the cancel.
	/// </summary>
	private void OnCloseYes()
	{
		warningDialog.SetActive (false);
		Constants.promoString += ":CloseCancel";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.promoString);
	}
	
	/// <summary>
	/// Closes the offer and sets the scene marker back to its earlier value.
	/// </summary>
	private void OnCloseNo()
	{
		Constants.isOneTimeShowing = false;
		warningDialog.SetActive (false);
		gameObject.SetActive (false);
		Constants.Current_Scene = Prev_Scene;
		Constants.promoString += ":CloseConfirm";
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.promoString);
	}

	private void OnContinue()
	{
		Constants.isOneTimeShowing = false;
		warningDialog.SetActive (false);
		gameObject.SetActive (false);
		Constants.Current_Scene = Prev_Scene;
	}

	private void applyTweens() 
	{
		upDownTween ( txtDiscountedPrice.gameObject );
		upDownTween ( txtDiscountPercent.gameObject );
	}

	private void upDownTween(GameObject go)
	{
		// Scales the object back and forth between its starting size and 1.2 every 0.25 seconds,
		// in an endless loop.
		LeanTween.scale (go, new Vector3 (tweenScale, tweenScale, tweenScale), tweenTime).setLoopPingPong ();
	}
}
