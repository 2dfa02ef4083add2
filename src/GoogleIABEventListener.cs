using UnityEngine;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Listens to the billing plug-in's events and hands them to StoreAndroidFunc.
/// </summary>
public class GoogleIABEventListener : MonoBehaviour {

	public StoreAndroidFunc storeAndroidFunc;

	// 1 once billing is ready; StoreAndroidFunc waits for it before asking for the prices.
	public int initLoadOk = 0;

	void OnEnable(){
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}

	void OnDisable(){
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}

	void billingSupportedEvent(){
		initLoadOk = 1;
	}

	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus){
		string[] cost = new string[skus.Count];
		string[] id = new string[skus.Count];
		for (int i = 0; i < skus.Count; i++) {
			cost [i] = skus [i].price;
			id [i] = skus [i].productId;
		}
		storeAndroidFunc.storeLoadSuccess (cost, id);
	}

	void purchaseSucceededEvent(GooglePurchase p){
		storeAndroidFunc.buySuccess (p.productId, p.orderId, p.packageName, p.productId, p.signature, p.originalJson);
	}

	void purchaseFailedEvent(string error, int response){
		storeAndroidFunc.buyFailed (response);
	}
}
