// Plain stand-in for the Google Play billing plug-in (namespace Prime31), written from the game's
// calls: GoogleIAB.init, queryInventory, purchaseProduct and consumeProduct. It answers as a store
// where nothing is paid: every purchase fails, unless a test's own call to MarkNextPurchasePaid says
// the next one is paid; no setting can, and a new start (Clear) drops the mark. The answers come on
// the next frame, as a store's replies do, to the game's listener (GoogleIABEventListener) through
// events named for what StoreAndroidFunc receives.
using System;
using UnityEngine;
using UnityStandIn;

namespace Prime31
{
	public static class GoogleIAB
	{
		public static event Action initLoadOk;
		/// <summary>Prices and product ids.</summary>
		public static event Action<string[], string[]> storeLoadSuccess;
		/// <summary>Product, order id, package name, product id, signature, signature data.</summary>
		public static event Action<string, string, string, string, string, string> buySuccess;
		public static event Action<int> buyFailed;

		static bool nextPaid;
		static int orders;

		/// <summary>For a test only: the next purchase is reported as paid.</summary>
		public static void MarkNextPurchasePaid() { nextPaid = true; }

		/// <summary>A new start: the mark and the listeners of the earlier start are gone.</summary>
		public static void Clear()
		{
			nextPaid = false;
			initLoadOk = null; storeLoadSuccess = null; buySuccess = null; buyFailed = null;
		}

		public static void init(string publicKey)
		{
			Debug.Log("[billing] init");
			Engine.Later(() => initLoadOk?.Invoke());
		}

		/// <summary>The stand-in knows no prices: each product is listed with the price "-".</summary>
		public static void queryInventory(string[] skus)
		{
			string[] ids = (string[])skus.Clone();
			Engine.Later(() => storeLoadSuccess?.Invoke(Array.ConvertAll(ids, id => "-"), ids));
		}

		public static void purchaseProduct(string sku)
		{
			Debug.Log("[billing] purchase " + sku);
			bool paid = nextPaid;
			nextPaid = false;
			string order = "order" + ++orders;
			// Unpaid is a plain failure: any answer but 7, the one StoreAndroidFunc.buyFailed singles out.
			Engine.Later(() => { if (paid) buySuccess?.Invoke(sku, order, "stand-in", sku, "", "{}"); else buyFailed?.Invoke(1); });
		}

		public static void consumeProduct(string sku) { Debug.Log("[billing] consume " + sku); }
	}
}
