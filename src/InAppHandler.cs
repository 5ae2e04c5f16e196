/*
 * Runs Google Play in-app billing through the Prime31 GoogleIAB plugin and grants coins, cash or
 * ad removal once a server check passes. A static Purchase_* method starts a purchase and records
 * its product id in the static packageId. The plugin then raises
 * purchaseCompleteAwaitingVerificationEvent, and the handler posts an MD5 hash, the signature and
 * the escaped purchase data as JSON to receiptUrl. WaitForRequest reads the reply and, on status
 * code "001", passes packageId to updateDataOnInAppSuccess, which consumes the product, adds
 * currency, logs GAManager events and raises CashPurchased. Plugin events reach this component
 * only while it is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Most members are static, so other scripts can start purchases and subscribe to results without a
/// reference to the instance, while the verification coroutine and receiptUrl need the scene
/// instance.
/// </summary>
public class InAppHandler : MonoBehaviour
{
    /// <summary>
    /// Store product ids; every branch of updateDataOnInAppSuccess and every Purchase_* method
    /// matches on these exact strings.
    /// </summary>
    public const string InAppID_AdRemoval = "rl.noads";
    public const string InAppID_Coins0 = "rl00011";
    public const string InAppID_Coins1 = "rl0001";
    public const string InAppID_Coins2 = "rl0002";
    public const string InAppID_Coins3 = "rl0003";
    public const string InAppID_Coins4 = "rl0004";
    public const string InAppID_Coins5 = "rl0005";
    public const string InAppID_Cash1 = "rl00012";
    public const string InAppID_Cash2 = "rl0006";
    public const string InAppID_Cash3 = "rl0007";
    public const string InAppID_Cash4 = "rl0008";
    public const string InAppID_Cash5 = "rl0009";
    public const string InAppID_Cash6 = "rl00010";
    /// <summary>
    /// Amount granted per pack; Coins* values go to player coins and Cash* values to player cash,
    /// and each is also the int passed to CashPurchased.
    /// </summary>
    public const int Coins0 = 14;
    public const int Coins1 = 28;
    public const int Coins2 = 75;
    public const int Coins3 = 175;
    public const int Coins4 = 395;
    public const int Coins5 = 890;
    public const int Cash1 = 20000;
    public const int Cash2 = 40000;
    public const int Cash3 = 120000;
    public const int Cash4 = 280000;
    public const int Cash5 = 632000;
    public const int Cash6 = 1264000;
    /// <summary>
    /// Amounts sent to LogBusinessEvent with currency "USD"; each pairs with the product of the
    /// same name, e.g. Coins3Price (999) is logged when InAppID_Coins3 is granted.
    /// </summary>
    private int Cash1Price = 99;
    private int Cash2Price = 199;
    private int Cash3Price = 499;
    private int Cash4Price = 999;
    private int Cash5Price = 1499;
    private int Cash6Price = 2999;
    private int Coins0Price = 99;
    private int Coins1Price = 199;
    private int Coins2Price = 499;
    private int Coins3Price = 999;
    private int Coins4Price = 1499;
    private int Coins5Price = 2999;

    /// <summary>
    /// Id of the pending purchase, set by each Purchase_* method and read when verification
    /// succeeds; a second purchase started before the first is verified overwrites it, and a
    /// verified grant resets it to empty.
    /// </summary>
    public static string packageId;
    public string receiptUrl;    // the receipt-verification address (an inspector setting)
    bool doneInit = false;
    bool shownOnce = false;

    /// <summary>
    /// Parallel arrays: index i of an id array pairs with index i of the quantity array, e.g. index
    /// 2 gives "rl0002" and 75 coins.
    /// </summary>
    public static readonly string[] CoinsInAppIDArray = new string[] { InAppID_Coins0, InAppID_Coins1, InAppID_Coins2, InAppID_Coins3, InAppID_Coins4, InAppID_Coins5 };
    public static readonly string[] CashInAppIDArray = new string[] { InAppID_Cash1, InAppID_Cash2, InAppID_Cash3, InAppID_Cash4, InAppID_Cash5, InAppID_Cash6 };
    
    public static readonly int[] CoinsQuantityArray = new int[] { Coins0, Coins1, Coins2, Coins3, Coins4, Coins5 };
    public static readonly int[] CashQuantityArray = new int[] { Cash1, Cash2, Cash3, Cash4, Cash5, Cash6 };

    /// <summary>
    /// Starts as an empty delegate, so it can be invoked with no subscribers; purchaseFailedEvent
    /// resets it the same way after each cancel, so subscribers hear about one failure only.
    /// </summary>
    public static event Action InAppCanceled = delegate { };
    /// <summary>
    /// Set true when ad removal is granted; while true, a failed inventory query no longer reports
    /// ads as enabled.
    /// </summary>
    public static bool areAdsDisabled = false;
    /// <summary>
    /// Starts with no handler; InAppScreenHandler adds one in OnEnable and removes it in OnDisable.
    /// </summary>
    public static event Action<bool> AdStatusRecieved;
    /// <summary>
    /// Carries the granted amount for coin and cash packs alike.
    /// </summary>
    public static event Action<int> CashPurchased;
    public static event Action ContinuePurchased;
    public static event Action AirstrikePurchased;
    /// <summary>
    /// Guards initialize so GoogleIAB.init runs once per app run, whichever script calls first.
    /// </summary>
    private static bool initialized=false;

    void Start()
    {
        // Keeps this object across scene loads so plugin callbacks and the verification coroutine
        // continue after a scene change.
        DontDestroyOnLoad(this);
        initialize();
        // Consumes the two cheapest packs at startup so they can be bought again even if an
        // earlier grant did not consume them.
        GoogleIAB.consumeProduct(InAppID_Coins0);
        GoogleIAB.consumeProduct(InAppID_Cash1);
    }

    /// <summary>
    /// Safe to call repeatedly; InAppScreenHandler.Start also calls it, and only the first call
    /// initializes the plugin.
    /// </summary>
    public static void initialize()
    {
        if (!initialized)
        {
			string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			GoogleIAB.init(base64EncodedPublicKey);
			Debug.Log("after init");
			
			initialized = true;
        }
        else
        {
            Debug.Log("InApp Already initialized.");
        }
        
    }

    /// <summary>
    /// Both tagged objects must exist and show whole numbers, because the current text is parsed
    /// with Convert.ToInt32 as the animation's start value and the stored totals are its end value,
    /// over one second.
    /// </summary>
    public void updateCashAndGems()
    {
        TextMesh cashText = GameObject.FindGameObjectWithTag("Cash").GetComponent<TextMesh>();
        TextMesh coinsText = GameObject.FindGameObjectWithTag("Coin").GetComponent<TextMesh>();
        Methods.AnimateText(this, cashText, Convert.ToInt32(cashText.text), PreferenceManager.getPlayerCash(), 1f);
        Methods.AnimateText(this, coinsText, Convert.ToInt32(coinsText.text), PreferenceManager.getPlayerCoins(), 1f);
        // The text is also set straight to the final totals.
        cashText.text = PreferenceManager.getPlayerCash().ToString();
        coinsText.text = PreferenceManager.getPlayerCoins().ToString();
    }


    #region googleIAB
    
    /// <summary>
    /// Subscribes nine plugin handlers; OnDisable removes the same nine, so a disabled handler
    /// misses every callback, including purchase verification.
    /// </summary>
    void OnEnable()
    {
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    
        
    }
    
    private void AdStatus (bool status)
    {
        print("Ad Status = "+status);
    }
    
    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    void OnDestroy()
    {
        print("Script was destroyed");
    }
#region GoogleIAB

    void itemDataRequestFailedEvent()
    {
        Debug.Log("itemDataRequestFailedEvent");
    }
    
    
    void purchaseUpdatesRequestFailedEvent()
    {
        Debug.Log("purchaseUpdatesRequestFailedEvent");
    }


    void onSdkAvailableEvent(bool isTestMode)
    {
        Debug.Log("onSdkAvailableEvent. isTestMode: " + isTestMode);
    }


    void onGetUserIdResponseEvent(string userId)
    {
        Debug.Log("onGetUserIdResponseEvent: " + userId);
    }


    /// <summary>
    /// Once billing is available, asks for ownership of the ad-removal product only; the answer
    /// goes to the two queryInventory handlers below.
    /// </summary>
    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
        string[] skus = new string[]
        {
            InAppID_AdRemoval
        };
        GoogleIAB.queryInventory(skus);
        
    }


    void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }


    /// <summary>
    /// Only logs the result; no purchase found here is verified or granted.
    /// </summary>
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Utils.logObject(purchases);
        Utils.logObject(skus);
    }


    /// <summary>
    /// On failure listeners are told ads are still enabled, unless ad removal was already granted
    /// during this run.
    /// </summary>
    void queryInventoryFailedEvent(string error)
    { 
        Debug.Log("queryInventoryFailedEvent: " + error);
        if (!areAdsDisabled)
        {
            AdStatusRecieved(false);
        }
    }

    /// <summary>
    /// Start of verification: nothing is granted here, only after the server replies in
    /// WaitForRequest.
    /// </summary>
    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
        this.verifyReceiptForAndroid(purchaseData, signature);
    }
    
    /// <summary>
    /// Builds the JSON body by string formatting: hash is the uppercase hex MD5 of the raw
    /// purchaseData, signed_data is purchaseData URL-escaped, and signature is inserted unchanged.
    /// </summary>
    public WWW verifyReceiptForAndroid( string purchaseData,  string signature)
    {  
        string md5 = CalculateMD5Hash(purchaseData);
        string signedData = WWW.EscapeURL(purchaseData);

        string postData = string.Format("\"api_key\" : {0}, \"game_package\" : {1} , \"hash\" : {2} , \"signature\" : {3} , \"signed_data\" : {4}", "\"YOUR_API_KEY\"", "\"com.norrelia.rocket.launcher3d\"", "\"" + md5 + "\"", "\"" + signature + "\"", "\"" + signedData + "\"");
        // In string.Format "{{" and "}}" are literal braces, so this wraps the key/value list into
        // one JSON object: {"api_key" : ..., "signed_data" : ...}.
        postData = string.Format("{{{0}}}", postData);
        Debug.LogError("verifyReceipt: hash " + md5 + " end of json string");
        
        Hashtable headers = new Hashtable();			
		headers.Add("Content-Type", "application/json");

        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();        
        // Passing a body makes WWW send a POST to receiptUrl with the JSON content type.
        WWW www = new WWW(receiptUrl, encoding.GetBytes(postData), headers);        

        // The coroutine waits for the reply; the same WWW object is returned so a caller can also
        // inspect it.
        StartCoroutine(WaitForRequest(www));		
        return www;
    }  
    
    /// <summary>
    /// Encodes the input as ASCII (characters outside ASCII become '?'), hashes it to 16 bytes and
    /// writes each byte as two uppercase hex digits, giving 32 characters; e.g. byte 0x0A becomes
    /// "0A".
    /// </summary>
    public string CalculateMD5Hash(string input)
    {
        // step 1, calculate MD5 hash from input
        MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);

        // step 2, convert byte array to hex string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            sb.Append(hash[i].ToString("X2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// On a transport error only the error is logged and nothing is granted or cleared, so
    /// packageId keeps the pending id.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        Debug.Log("++++++++***********++    "+ www.error);

        // check for errors
        if (www.error == null)
        {
            string response = www.text;
            Debug.Log("+++++++++++++++++++++++++++    " + response);                        
         
            IDictionary search = MiniJSON_InAPP.jsonDecode(response) as IDictionary;
            Debug.Log("Debugging for dictionary    " + search["status_code"]);
            // status_code must be a JSON string for this cast to work; only "001" grants the
            // product, and any other code is just logged.
            string statusCode = (string)search["status_code"];
            if (statusCode.Equals("001"))
            {
                Debug.Log("Purchase successful with Product_id: "+packageId);
                // The grant follows packageId, the id recorded by the last Purchase_* call, not a
                // product id read from the server reply.
                updateDataOnInAppSuccess(packageId);
                // The analytics name is prefixed with Constants.EventStringStore, which
                // purchaseFailedEvent clears after a cancel.
                SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringStore + "Success");
                packageId = string.Empty;
            }
            else
            {
                Debug.Log("Fake Purchase");
            }
        }
    }
    
    /// <summary>
    /// Ad removal is granted without consuming, so it stays owned; every other pack is consumed
    /// before granting so it can be bought again. E.g. "rl0003" consumes that product, adds 175
    /// coins, logs "IAPScreen:AddGold:BuyGold175:Success" and business amount 999, then raises
    /// CashPurchased(175). An id matching no branch only refreshes the displayed totals.
    /// </summary>
    private void updateDataOnInAppSuccess(string productId)
    {
        if (productId.Equals(InAppID_AdRemoval))
        {
            AdStatusRecieved(true);
            areAdsDisabled = true;
            SingeltonBase<GAManager>.Instance.LogDesignEvent("IAPScreen:RemoveAds:Success");
            // Logs a fixed 99 rather than a price field.
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", 99);
    
        }
        else if (productId.Equals(InAppID_Coins0))
        {
            GoogleIAB.consumeProduct(InAppID_Coins0);
            PreferenceManager.incrementPlayerCoins(Coins0);
            // The shared Constants.EventStringIAPStore keeps this name, and purchaseFailedEvent
            // appends ":Fail" to its latest value.
            Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins0.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Coins0Price);
            CashPurchased(Coins0);
        }
        else if (productId.Equals(InAppID_Coins1))
        {
            GoogleIAB.consumeProduct(InAppID_Coins1);
            PreferenceManager.incrementPlayerCoins(Coins1);
            Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins1.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Coins1Price);
    
            CashPurchased(Coins1);
        }
        else if (productId.Equals(InAppID_Coins2))
        {
            GoogleIAB.consumeProduct(InAppID_Coins2);
            PreferenceManager.incrementPlayerCoins(Coins2);
            Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins2.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Coins2Price);
    
            CashPurchased(Coins2);
        }
        else if (productId.Equals(InAppID_Coins3))
        {
            GoogleIAB.consumeProduct(InAppID_Coins3);
            PreferenceManager.incrementPlayerCoins(Coins3);
            Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins3.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Coins3Price);
    
            CashPurchased(Coins3);
        }
        else if (productId.Equals(InAppID_Coins4))
        {
            GoogleIAB.consumeProduct(InAppID_Coins4);
            PreferenceManager.incrementPlayerCoins(Coins4);
            Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins4.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Coins4Price);
    
            CashPurchased(Coins4);
        }
        else if (productId.Equals(InAppID_Coins5))
        {
            GoogleIAB.consumeProduct(InAppID_Coins5);
            PreferenceManager.incrementPlayerCoins(Coins5);
            Constants.EventStringIAPStore = "IAPScreen:AddGold:BuyGold" + Coins5.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Coins5Price);
    
            CashPurchased(Coins5);
        }
        else if (productId.Equals(InAppID_Cash1))
        {
            GoogleIAB.consumeProduct(InAppID_Cash1);
            PreferenceManager.incrementPlayerCash(Cash1);
            Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash" + Cash1.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Cash1Price);
    
            CashPurchased(Cash1);
        }
        else if (productId.Equals(InAppID_Cash2))
        {
            GoogleIAB.consumeProduct(InAppID_Cash2);
            PreferenceManager.incrementPlayerCash(Cash2);
            Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash" + Cash2.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Cash2Price);
            CashPurchased(Cash2);
        }
        else if (productId.Equals(InAppID_Cash3))
        {
            GoogleIAB.consumeProduct(InAppID_Cash3);
            PreferenceManager.incrementPlayerCash(Cash3);
            Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash" + Cash3.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Cash3Price);
    
            CashPurchased(Cash3);
        }
        else if (productId.Equals(InAppID_Cash4))
        {
            GoogleIAB.consumeProduct(InAppID_Cash4);
            PreferenceManager.incrementPlayerCash(Cash4);
            Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash" + Cash4.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Cash4Price);
    
            CashPurchased(Cash4);
        }
        else if (productId.Equals(InAppID_Cash5))
        {
            GoogleIAB.consumeProduct(InAppID_Cash5);
            PreferenceManager.incrementPlayerCash(Cash5);
            Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash" + Cash5.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Cash5Price);
    
            CashPurchased(Cash5);
        }
        else if (productId.Equals(InAppID_Cash6))
        {
            GoogleIAB.consumeProduct(InAppID_Cash6);
            PreferenceManager.incrementPlayerCash(Cash6);
            Constants.EventStringIAPStore = "IAPScreen:AddCash:BuyCash" + Cash6.ToString() + ":Success";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore);
            SingeltonBase<GAManager>.Instance.LogBusinessEvent("Store:IAP:Success:", "USD", Cash6Price);
    
            CashPurchased(Cash6);
        }
        // Runs after any branch, including an unknown id, so the tagged totals are always
        // refreshed.
        updateCashAndGems();
    }

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);        
    }


    /// <summary>
    /// Consumes the cheapest coin pack on every failure. An error containing "Item Already Owned"
    /// triggers an inventory query over every other product id instead of a cancel. Any other error
    /// notifies InAppCanceled and logs the last store event name with ":Fail".
    /// </summary>
    void purchaseFailedEvent(string error, int errorCode)
    {
        Debug.Log("purchaseFailedEvent: " + error);
        GoogleIAB.consumeProduct(InAppID_Coins0);
        if (error.Contains("Item Already Owned"))
        {
            Debug.Log("Item Already Owned, now querying");
            // query for products such that previous failed one will be seen and along with verification
            string[] skus = new string[]
        {
            InAppID_AdRemoval, InAppID_Coins1, InAppID_Coins2, InAppID_Coins3, InAppID_Coins4, InAppID_Coins5,
            InAppID_Cash1, InAppID_Cash2, InAppID_Cash3, InAppID_Cash4, InAppID_Cash5, InAppID_Cash6
        };
            // The query result only reaches queryInventorySucceededEvent, which logs it.
            GoogleIAB.queryInventory(skus);
        }
        else
        {
            InAppCanceled();
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventStringIAPStore+":Fail");
            Constants.EventStringStore = string.Empty;
            // Drops every subscriber, so a caller must subscribe again before the next purchase to
            // hear about its cancel.
            InAppCanceled = delegate { };
        }
    }


    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);        
    }


    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }
#endregion
    #endregion googleIAB

    #region InAppIDs

    // purchases ad
    public static void Purchase_AdRemoval()
    {
        Debug.Log("Purchasing ad removal");
        GoogleIAB.purchaseProduct(InAppID_AdRemoval);
        packageId = InAppID_AdRemoval;
    }
    
    /// <summary>
    /// Each Purchase_* method sends the request and then records the id; the outcome arrives later
    /// through the plugin events above, which read packageId.
    /// </summary>
    public static void Purchase_Coin0()
    {
        GoogleIAB.purchaseProduct(InAppID_Coins0);
        packageId = InAppID_Coins0;
    }

    public static void Purchase_Coins1()
    {       
        GoogleIAB.purchaseProduct(InAppID_Coins1);
        packageId = InAppID_Coins1;
    }
    
    public static void Purchase_Coins2()
    {
        GoogleIAB.purchaseProduct(InAppID_Coins2);
        packageId = InAppID_Coins2;
    }
    
    public static void Purchase_Coins3()
    {
        GoogleIAB.purchaseProduct(InAppID_Coins3);
        packageId = InAppID_Coins3;
    }

    public static void Purchase_Coins4()
    {
        GoogleIAB.purchaseProduct(InAppID_Coins4);
        packageId = InAppID_Coins4;
    }

    public static void Purchase_Coins5()
    {
        GoogleIAB.purchaseProduct(InAppID_Coins5);
        packageId = InAppID_Coins5;
    }
   
    public static void Purchase_Cash1()
    {        
        GoogleIAB.purchaseProduct(InAppID_Cash1);
        packageId = InAppID_Cash1;
    }

    public static void Purchase_Cash2()
    {
        GoogleIAB.purchaseProduct(InAppID_Cash2);
        packageId = InAppID_Cash2;
    }

    public static void Purchase_Cash3()
    {
        GoogleIAB.purchaseProduct(InAppID_Cash3);
        packageId = InAppID_Cash3;
    }

    public static void Purchase_Cash4()
    {
        GoogleIAB.purchaseProduct(InAppID_Cash4);
        packageId = InAppID_Cash4;
    }

    public static void Purchase_Cash5()
    {
        GoogleIAB.purchaseProduct(InAppID_Cash5);
        packageId = InAppID_Cash5;
    }

    public static void Purchase_Cash6()
    {
        GoogleIAB.purchaseProduct(InAppID_Cash6);
        packageId = InAppID_Cash6;
    }

    public static void RestorePurchases()
    {
    }    

    #endregion

    #region iOS_purchaseEvents
    void purchaseSuccessfulEvent_iOS(string productID)
	{
	}

    void purchaseFailureEvent_iOS(string productID)
    {
        Debug.Log("IOS: ******Store purchase fail");
    }
    #endregion

	/// <summary>
	/// Sends the same ad-removal-only inventory query as billingSupportedEvent; its result goes to
	/// queryInventorySucceededEvent or queryInventoryFailedEvent.
	/// </summary>
	public void restorePurchase(){
        string[] skus = new string[]
        {
            InAppID_AdRemoval
        };
        GoogleIAB.queryInventory(skus);
	}

    #region InAppController functions
    /// <summary>
    /// Starts a purchase for any id but leaves packageId unchanged, so a later successful
    /// verification grants whatever packageId already holds.
    /// </summary>
    public static void showCustomInApp(string pInAppId)
    {
        Debug.Log("********************* PURCHASE INAPP CALL ***********" + pInAppId);
        GoogleIAB.purchaseProduct(pInAppId);
    }
    #endregion
}
