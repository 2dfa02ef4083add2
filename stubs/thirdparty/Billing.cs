// Plain stand-in for the Prime31 Google Play billing plug-in. It answers as a store where nothing is
// paid: every purchase reports failure, unless a test's own call to MarkNextPurchasePaid says the
// next one is paid; no setting or start can do that. Events are raised at once, as the plug-in
// raises them from the store's replies.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string orderId, packageName, productId, signature, originalJson;
	}

	public class GoogleSkuInfo
	{
		public string productId, price;
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;

		internal static void Supported() { billingSupportedEvent?.Invoke(); }
		internal static void Inventory(List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), skus); }
		internal static void Purchased(GooglePurchase p) { purchaseSucceededEvent?.Invoke(p); }
		internal static void Failed(string message, int response) { purchaseFailedEvent?.Invoke(message, response); }
		/// <summary>Drops the listeners of an earlier start in the same process.</summary>
		public static void Clear() { billingSupportedEvent = null; queryInventorySucceededEvent = null; purchaseSucceededEvent = null; purchaseFailedEvent = null; }
	}

	public static class GoogleIAB
	{
		static bool nextPaid;
		static int orders;

		/// <summary>For a test only: the next purchase is reported as paid.</summary>
		public static void MarkNextPurchasePaid() { nextPaid = true; }

		public static void init(string publicKey)
		{
			Debug.Log("[billing] init");
			GoogleIABManager.Supported();
		}

		/// <summary>The stand-in knows no prices: each product is listed with the price "-".</summary>
		public static void queryInventory(string[] skus)
		{
			var list = new List<GoogleSkuInfo>();
			foreach (string s in skus) list.Add(new GoogleSkuInfo { productId = s, price = "-" });
			GoogleIABManager.Inventory(list);
		}

		public static void purchaseProduct(string sku)
		{
			Debug.Log("[billing] purchase " + sku);
			if (!nextPaid)
			{
				// 1: the user cancelled; nothing was paid.
				GoogleIABManager.Failed("not paid", 1);
				return;
			}
			nextPaid = false;
			orders++;
			GoogleIABManager.Purchased(new GooglePurchase { orderId = "order" + orders, packageName = "stand-in", productId = sku, signature = "", originalJson = "{}" });
		}

		public static void consumeProduct(string sku) { Debug.Log("[billing] consume " + sku); }
	}
}
