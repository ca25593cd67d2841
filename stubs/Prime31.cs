// Stand-in for the Google Play billing and AdMob plug-ins (namespace Prime31) that Store calls.
// Billing answers unpaid: an inventory holds no purchase and every purchase fails. Only a test's
// own call (the internal raisers below) may report a purchase as made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
    }

    public class GoogleSkuInfo
    {
    }

    public static class GoogleIAB
    {
        public static void init(string publicKey) => Debug.Log("GoogleIAB: billing started");

        public static void queryInventory(string[] skus) =>
            GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>());

        public static void purchaseProduct(string sku, string developerPayload) =>
            GoogleIABManager.purchaseFailed("unpaid: " + sku, 0);
    }

    public static class GoogleIABManager
    {
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;

        internal static void purchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);

        internal static void purchaseFailed(string error, int response)
        {
            Debug.Log("GoogleIAB: purchase failed, " + error);
            purchaseFailedEvent?.Invoke(error, response);
        }

        internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) =>
            queryInventorySucceededEvent?.Invoke(purchases, skus);

        // a new run of the app: no store listens any more
        internal static void removeAll()
        {
            purchaseSucceededEvent = null; purchaseFailedEvent = null;
            queryInventorySucceededEvent = null; queryInventoryFailedEvent = null;
        }
    }

    public static class AdMobAndroid
    {
        public static void hideBanner(bool shouldHide) => Debug.Log("AdMob: banner hidden " + shouldHide);
    }

    public static class Utils
    {
        public static void logObject(object obj) =>
            Debug.Log(obj is IEnumerable items && !(obj is string) ? "[" + string.Join(", ", items.Cast<object>()) + "]" : obj);
    }
}
