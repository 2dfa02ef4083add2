using UnityEngine;
using Prime31;

/// <summary>
/// Listens to the billing plug-in's answers and hands them to StoreAndroidFunc.
/// </summary>
public class GoogleIABEventListener : MonoBehaviour {

	public StoreAndroidFunc storeAndroidFunc;

	// 1 once billing is ready; StoreAndroidFunc waits for it before asking for the prices.
	public int initLoadOk = 0;

	void OnEnable(){
		GoogleIAB.initLoadOk += billingSupportedEvent;
		GoogleIAB.storeLoadSuccess += storeAndroidFunc.storeLoadSuccess;
		GoogleIAB.buySuccess += storeAndroidFunc.buySuccess;
		GoogleIAB.buyFailed += storeAndroidFunc.buyFailed;
	}

	void OnDisable(){
		GoogleIAB.initLoadOk -= billingSupportedEvent;
		GoogleIAB.storeLoadSuccess -= storeAndroidFunc.storeLoadSuccess;
		GoogleIAB.buySuccess -= storeAndroidFunc.buySuccess;
		GoogleIAB.buyFailed -= storeAndroidFunc.buyFailed;
	}

	void billingSupportedEvent(){
		initLoadOk = 1;
	}
}
