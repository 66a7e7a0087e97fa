// Stand-in for Prime31's Google Play billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). The store sells what the host put in GoogleIAB.storeProducts and answers
// unpaid: a purchase fails, and a query owns nothing, unless a test's own call set
// GoogleIAB.willPay or added to GoogleIAB.ownedProducts.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string productId;
		public string price;
	}

	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased = 0 }
		public string productId;
		public GooglePurchaseState purchaseState;
	}

	public static class GoogleIAB
	{
		// The host's side of the store.
		internal static List<GoogleSkuInfo> storeProducts = new List<GoogleSkuInfo>();
		internal static List<string> ownedProducts = new List<string>();
		internal static bool willPay, billingSupported = true, queryFails;
		internal static string publicKey;
		internal static List<string> purchaseRequests = new List<string>();

		internal static void Reset()
		{
			storeProducts.Clear(); ownedProducts.Clear(); purchaseRequests.Clear();
			willPay = false; billingSupported = true; queryFails = false; publicKey = null;
		}

		static GoogleIABManager Manager { get { return AbstractManager.Instance(ref GoogleIABManager.instance); } }

		public static void init(string key)
		{
			publicKey = key;
			bool supported = billingSupported;
			Manager.Answer(() =>
			{
				if (supported) GoogleIABManager.Raise(GoogleIABManager.billingSupportedEvent);
				else if (GoogleIABManager.billingNotSupportedEvent != null) GoogleIABManager.billingNotSupportedEvent("Billing service unavailable on device.");
			});
		}

		public static void queryInventory(string[] skus)
		{
			List<string> asked = new List<string>(skus);
			Manager.Answer(() =>
			{
				if (queryFails)
				{
					if (GoogleIABManager.queryInventoryFailedEvent != null) GoogleIABManager.queryInventoryFailedEvent("query failed");
					return;
				}
				// As Google Play answers: every owned purchase, and the details of the skus asked for.
				List<GooglePurchase> purchases = new List<GooglePurchase>();
				foreach (string id in ownedProducts)
					purchases.Add(new GooglePurchase { productId = id, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
				List<GoogleSkuInfo> products = storeProducts.FindAll(p => asked.Contains(p.productId));
				if (GoogleIABManager.queryInventorySucceededEvent != null) GoogleIABManager.queryInventorySucceededEvent(purchases, products);
			});
		}

		public static void purchaseProduct(string sku)
		{
			purchaseRequests.Add(sku);
			bool pays = willPay;
			Manager.Answer(() =>
			{
				if (!pays)
				{
					if (GoogleIABManager.purchaseFailedEvent != null) GoogleIABManager.purchaseFailedEvent("Purchase not paid", 1);
					return;
				}
				if (!ownedProducts.Contains(sku)) ownedProducts.Add(sku);
				if (GoogleIABManager.purchaseCompleteAwaitingVerificationEvent != null) GoogleIABManager.purchaseCompleteAwaitingVerificationEvent(sku, "");
				if (GoogleIABManager.purchaseSucceededEvent != null)
					GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
			});
		}

		public static void consumeProduct(string sku)
		{
			Manager.Answer(() =>
			{
				if (!ownedProducts.Remove(sku))
				{
					if (GoogleIABManager.consumePurchaseFailedEvent != null) GoogleIABManager.consumePurchaseFailedEvent("Item not owned");
				}
				else if (GoogleIABManager.consumePurchaseSucceededEvent != null)
					GoogleIABManager.consumePurchaseSucceededEvent(new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
			});
		}
	}

	public class GoogleIABManager : AbstractManager
	{
		internal static GoogleIABManager instance;

		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
		public static Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static Action<string> consumePurchaseFailedEvent;

		internal static void Raise(Action e) { if (e != null) e(); }
	}
}
