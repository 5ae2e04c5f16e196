// Stand-in for the Prime31 Google In-App Billing plug-in: a billing service that answers every purchase unpaid (only a test may switch it to paid), and its event manager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

namespace Prime31
{
    /// <summary>
    /// Only five of the plug-in's purchase fields are kept here. Purchase time, purchase state,
    /// package name and developer payload are absent.
    /// </summary>
    public class GooglePurchase
    {
        public string productId;
        public string orderId;
        public string purchaseToken;
        public string originalJson;
        public string signature;

        public override string ToString()
        {
            return string.Format("<GooglePurchase> productId: {0}, orderId: {1}, purchaseToken: {2}", productId, orderId, purchaseToken);
        }
    }

    /// <summary>
    /// Only productId is kept here. The plug-in's sku info also carries the title, description and
    /// price, so nothing here can show a store price.
    /// </summary>
    public class GoogleSkuInfo
    {
        public string productId;

        public override string ToString()
        {
            return "<GoogleSkuInfo> productId: " + productId;
        }
    }

    // The events through which the billing service answers.
    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void RaiseBillingSupported()
        {
            billingSupportedEvent?.Invoke();
        }

        internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            queryInventorySucceededEvent?.Invoke(purchases, skus);
        }

        internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
        {
            purchaseCompleteAwaitingVerificationEvent?.Invoke(purchase.originalJson, purchase.signature);
            purchaseSucceededEvent?.Invoke(purchase);
        }

        internal static void RaisePurchaseFailed(string error, int response)
        {
            purchaseFailedEvent?.Invoke(error, response);
        }

        internal static void RaiseConsumeSucceeded(GooglePurchase purchase)
        {
            consumePurchaseSucceededEvent?.Invoke(purchase);
        }

        internal static void RaiseConsumeFailed(string error)
        {
            consumePurchaseFailedEvent?.Invoke(error);
        }
    }

    // The billing service. Nothing is ever paid here: every purchase is cancelled by the user.
    public static class GoogleIAB
    {
        // Only a test may switch this on; then every purchase goes through (with a made-up receipt).
        internal static bool paid;

        // purchases made and not yet consumed (only ever filled while paid)
        static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();

        public static void init(string publicKey)
        {
            Debug.Log("[GoogleIAB] init");
            // This is raised before init returns. The plug-in raises it later, once the Play
            // billing service has answered.
            GoogleIABManager.RaiseBillingSupported();
        }

        public static void queryInventory(string[] skus)
        {
            Debug.Log("[GoogleIAB] queryInventory " + string.Join(", ", skus));
            List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
            foreach (string sku in skus)
            {
                infos.Add(new GoogleSkuInfo { productId = sku });
            }
            List<GooglePurchase> purchases = new List<GooglePurchase>();
            foreach (string sku in skus)
            {
                if (owned.ContainsKey(sku))
                {
                    purchases.Add(owned[sku]);
                }
            }
            // Every requested sku is reported as existing, even one the store would not know. The
            // answer arrives before queryInventory returns, whereas the plug-in answers
            // asynchronously.
            GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos);
        }

        public static void purchaseProduct(string sku)
        {
            Debug.Log("[GoogleIAB] purchaseProduct " + sku + (paid ? " (paid)" : " (unpaid)"));
            if (!paid)
            {
                GoogleIABManager.RaisePurchaseFailed("User canceled. (response: -1005:User cancelled)", -1005);
                return;
            }
            if (owned.ContainsKey(sku))
            {
                GoogleIABManager.RaisePurchaseFailed("Unable to buy item (response: 7:Item Already Owned)", 7);
                return;
            }
            string token = "token." + sku;
            Hashtable receipt = new Hashtable { { "productId", sku }, { "orderId", "order." + sku }, { "purchaseToken", token } };
            GooglePurchase purchase = new GooglePurchase
            {
                productId = sku,
                orderId = "order." + sku,
                purchaseToken = token,
                originalJson = MiniJSON_InAPP.jsonEncode(receipt),
                signature = "unsigned." + sku
            };
            owned[sku] = purchase;
            // Success arrives before purchaseProduct returns, with no store dialog, whereas the
            // plug-in reports only after the Play purchase flow ends.
            GoogleIABManager.RaisePurchaseSucceeded(purchase);
        }

        public static void consumeProduct(string sku)
        {
            Debug.Log("[GoogleIAB] consumeProduct " + sku);
            GooglePurchase purchase;
            // Consumption here is settled at once from the local table, not by asking the billing
            // service.
            if (owned.TryGetValue(sku, out purchase))
            {
                owned.Remove(sku);
                GoogleIABManager.RaiseConsumeSucceeded(purchase);
            }
            else
            {
                GoogleIABManager.RaiseConsumeFailed("Item not owned: " + sku);
            }
        }
    }

    public static class Utils
    {
        // Logs an object; a list is logged item by item.
        public static void logObject(object obj)
        {
            if (obj is IEnumerable list && !(obj is string))
            {
                foreach (object item in list)
                {
                    Debug.Log(item);
                }
            }
            else
            {
                Debug.Log(obj);
            }
        }
    }
}

namespace P31RestKit
{
    // The game only names this namespace (`using P31RestKit;` in AsLevelManager); nothing in it is called.
    internal static class NamespaceMarker
    {
    }
}
