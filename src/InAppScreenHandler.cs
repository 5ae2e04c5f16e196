/*
 * Shows the store panel, switching between its coin and cash sub-panels, and turns button choices
 * into InAppHandler purchase calls, each logged as a GAManager design event. OnEnable picks the
 * sub-panel from Constants.CashSelected, slides the panel into view with LeanTween and subscribes
 * to InAppHandler's AdStatusRecieved and CashPurchased events. OnDisable removes both handlers and
 * slides the panel away, so results reach this screen only while it is active.
 */
using UnityEngine;
using System;

public class InAppScreenHandler : MonoBehaviour
{

    public TextMesh coinCurrency;
    public TextMesh cashCurrency;
    /// <summary>
    /// Only one of the two sub-panels is active at a time; OnEnable and the two Buy*Clicked methods
    /// always switch both.
    /// </summary>
    public GameObject CoinsPanel;
    public GameObject CashPanel;

    void Start()
    {
        // Repeated calls are ignored after the first, so this call is harmless when
        // InAppHandler.Start already initialized billing.
        InAppHandler.initialize();
        reloadCash(); 
    }
    void OnEnable()
    {
        Debug.Log(Constants.CashSelected);
        if (Constants.CashSelected)
        {
            CashPanel.SetActive(true);
            CoinsPanel.SetActive(false);
        }
        else
        {
            CoinsPanel.SetActive(true);
            CashPanel.SetActive(false);
        }
        if (Constants.isoneTimeOffer)
        {
            // One-time offers slide to local Y 0 and normal openings to -215, over one second;
            // setUseEstimatedTime makes the slide run independent of Time.timeScale.
            LeanTween.moveLocalY(gameObject, 0, 1f).setEase(LeanTweenType.easeInOutExpo).setUseEstimatedTime(true);
        }
        else
        {
            LeanTween.moveLocalY(gameObject, -215, 1f).setEase(LeanTweenType.easeInOutExpo).setUseEstimatedTime(true);
        }
		// Removal in OnDisable works with a freshly created delegate because delegates compare
		// equal when target and method match.
		InAppHandler.AdStatusRecieved += new Action<bool> (AdStatus);
        InAppHandler.CashPurchased += new Action<int> (updateCash);
    }
    void OnDisable()
    {
        // Clears the one-time-offer flag so the next opening uses the normal -215 position unless
        // the flag is set again.
        Constants.isoneTimeOffer = false;
        LeanTween.moveLocalY(gameObject, 202, 1f).setEase(LeanTweenType.easeInOutExpo);
		InAppHandler.AdStatusRecieved -= new Action<bool> (AdStatus);
        InAppHandler.CashPurchased -= new Action<int>(updateCash);
    }
    void updateCash (int c)
    {
        MonoBehaviour.print("Coins bought"+ c);
        reloadCash();
    }
    void reloadCash()
    {
    }
    private void AdStatus (bool status)
    {
        MonoBehaviour.print("Ad Status = "+status);
        // Only a true status is stored; false leaves PreferenceManager.AdsRemoved as it was.
        if (status)
        {
            PreferenceManager.AdsRemoved = true;
        }
    }
    
    /// <summary>
    /// Each offer handler starts a purchase and logs "IAPScreen:AddGold:BuyCoins" plus the pack
    /// amount, e.g. Offer3Selected logs "IAPScreen:AddGold:BuyCoins175".
    /// </summary>
    private void OfferCoin0Selected()
    {
        Debug.Log("Offer Coin 0");
        InAppHandler.Purchase_Coin0();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins0);
    }

    private void Offer1Selected()
    {			        
        InAppHandler.Purchase_Coins1();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins1);
    }

    private void Offer2Selected()
    {			
        InAppHandler.Purchase_Coins2();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins2);
    }
    
    private void Offer3Selected()
    {		
        InAppHandler.Purchase_Coins3();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins3);
    }

    private void Offer4Selected()
    {				
        InAppHandler.Purchase_Coins4();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins4);
    }

    private void OfferCoin5Selected()
    {
        Debug.Log("Offer Coin 5");
        InAppHandler.Purchase_Coins5();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold:BuyCoins" + InAppHandler.Coins5);
    }
    
    /// <summary>
    /// Offer5Selected to Offer10Selected buy Cash1 to Cash6, so each offer number is the cash pack
    /// number plus four.
    /// </summary>
    private void Offer5Selected()
    {				
        InAppHandler.Purchase_Cash1();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash1);
    }
    
    private void Offer6Selected()
    {         
        InAppHandler.Purchase_Cash2();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash2);
    }

    private void Offer7Selected()
    {			
        InAppHandler.Purchase_Cash3();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash3);
    }
    
    private void Offer8Selected()
    {			
        InAppHandler.Purchase_Cash4();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash4);
    }

    private void Offer9Selected()
    {				
        InAppHandler.Purchase_Cash5();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash5);
    }
    
    private void Offer10Selected()
    {				
        InAppHandler.Purchase_Cash6();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash:BuyCash" + InAppHandler.Cash6);
    }


    private void removeAdsSelected()
    {				
        InAppHandler.Purchase_AdRemoval();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:RemoveAds");
    }    

    
    /// <summary>
    /// Deactivating the object runs OnDisable, which starts its own slide to Y 202 after this one
    /// has started.
    /// </summary>
    public void OnClosePressed()
    {
        LeanTween.moveLocalY(gameObject, 500, 1f).setEase(LeanTweenType.easeSpring);
        gameObject.SetActive(false);
    }
    public void OnBuyCashClicked()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddCash");
        Constants.Current_Scene = Constants.Android_Scene.CASHCOINPANEL;
        CoinsPanel.SetActive(false);
        CashPanel.SetActive(true);
    }
    public void OnBuyCoinClicked()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:AddGold");
        Constants.Current_Scene = Constants.Android_Scene.CASHCOINPANEL;
        CoinsPanel.SetActive(true);
        CashPanel.SetActive(false);
    }
    /// <summary>
    /// Hides the panel without the close slide; OnDisable still runs and unsubscribes.
    /// </summary>
    private void btnClose()
    {
        gameObject.SetActive(false);
    }
    
}
