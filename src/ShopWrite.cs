/*
 * Posts purchase receipts to a server for checking and reports the result through a callback; it
 * also posts crystal usage figures. checkSend (sent only on iPhone) and checkSendAndroid store the
 * store ID, the order ID or receipt, and the callback in fields before posting. When the reply
 * arrives, WaitForRequest passes those stored values to func along with the server's ch code, or
 * with 1 if the request failed. Because these fields are shared, func always receives the values
 * from the most recent check.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class ShopWrite: MonoBehaviour{

	public MainGame mainC;
	public Text text;
	/// <summary>
	/// Callback arguments are the store ID, the order ID or receipt, and the result code.
	/// </summary>
	public delegate void Func1(string s,string ai,int ch);
	public Func1 func;
	string storeID;
	string androidOrderID_iosReceipt;
	private string buyandNormalURL = "http://api4.example/app_game/tower/var145/BuyCheckMID_android.php";
	private string buyiosNormalURL = "http://api4.example/app_game/tower/var145/BuyCheckMID_ios.php";
	private string infoNormalURL = "http://api4.example/app_game/tower/var145/CrystalInfoMID.php";
	float sendTime = -1;

	public void trace(string str){
	}

// POST
	WWW POST(string url,string[] key,string[] str) {
		WWWForm form = new WWWForm();
		int i = key.Length;
		for(int ii = 0;ii < i;ii++)form.AddField(key[ii], str[ii]);
		WWW www = new WWW(url, form);
		StartCoroutine (WaitForRequest (www));
		return www;
	}

// コールバック
	IEnumerator WaitForRequest(WWW www) {
		yield return www;

		if (www.error == null) {
			string res = www.text;
			string[] g = res.Split(new char[]{'&'}); // &区切りで、変数とその値が入って来るので、分割する
			Dictionary<string, string> data = new Dictionary<string, string>();
			int im = g.Length,i = 0;
			while (i < im) {
				string[] h = g [i].Split (new char[]{ '=' }); // 値と変数名を分ける
				// Every '&' segment needs an '=' and keys must be unique, because Add rejects a
				// repeated key.
				data.Add (h [0], h [1]);
				i++;
			}
			// The key is matched with a leading U+FEFF character; if the reply lacks it, func is
			// not called.
			if(data.ContainsKey("\uFEFFch")){
				func(storeID,androidOrderID_iosReceipt,int.Parse(data["\uFEFFch"]));
			}
		} else {// ))通信失敗
			// A network error reports result 1 with the stored IDs.
			func(storeID,androidOrderID_iosReceipt,1);
		}
	}
// POST
	WWW POSTInfo(string url,string[] key,string[] str) {
		WWWForm form = new WWWForm();
		int i = key.Length;
		for(int ii = 0;ii < i;ii++)form.AddField(key[ii], str[ii]);
		WWW www = new WWW(url, form);
		StartCoroutine (WaitForRequestInfo (www));
		return www;
	}

// コールバック
	IEnumerator WaitForRequestInfo(WWW www) {
		// The info reply is awaited but its content is not read.
		yield return www;
	}

	// iPhone ONLY
	public void checkSend(string storeID,int storeIDNum, string androidOrderID_iosReceipt,Func1 func){
        this.storeID = storeID;
        this.androidOrderID_iosReceipt = androidOrderID_iosReceipt;
		this.func = func;
		double mID = mainC.mainParaMana.getID();
		double mmID = mainC.mainParaMana.getMID();
		int mv = mainC.mainParaMana.getCurrentVarInt();

		// On other platforms nothing is posted, so func is never called.
		if(Application.platform == RuntimePlatform.IPhonePlayer)POST(buyiosNormalURL,
		     new string[]{"s_key",
						"s_mid",
						"s_id",
						"s_var",
						"s_storeID",
						"s_receipt"},
            new string[]{"YOUR_BUY_KEY",
						mmID+string.Empty,
						mID+string.Empty,
						mv+string.Empty,
						storeIDNum+string.Empty,
						androidOrderID_iosReceipt+string.Empty});
	}
	public void checkSendAndroid(string storeID,int storeIDNum, string orderID,string packageName,string productId,string signature,string signatureData,Func1 func){

        this.storeID = storeID;
        this.androidOrderID_iosReceipt = orderID;
        this.func = func;
		double mID = mainC.mainParaMana.getID();
		double mmID = mainC.mainParaMana.getMID();
		int mv = mainC.mainParaMana.getCurrentVarInt();
		POST(buyandNormalURL,
		     new string[]{"s_key",
						"s_mid",
						"s_id",
						"s_var",
						"s_storeID",
						"s_orderID",
						"s_packageName",
						"s_productId",
						"s_signature",
						"s_signatureData"},
            new string[]{"YOUR_BUY_KEY",
						mmID+string.Empty,
						mID+string.Empty,
						mv+string.Empty,
						storeIDNum+string.Empty,
						androidOrderID_iosReceipt+string.Empty,
						packageName,
						productId,
						signature,
						signatureData});
	}
	public void useCrystalInf(int useTimes,int sumBuyTimes){
		double mID = mainC.mainParaMana.getID();
		double mmID = mainC.mainParaMana.getMID();
		// crystalBuyIDTimes needs at least five entries, each sent as its own s_buyID field.
		int[] eee = mainC.mainParaMana.crystalBuyIDTimes;
		string os = "2";
		// The os code is 1 on iPhone and 2 elsewhere, unlike the 0/1/2 scheme used by the startup
		// request.
		if(Application.platform == RuntimePlatform.IPhonePlayer)os = "1";
		POSTInfo(infoNormalURL,
		     new string[]{"s_key",
						"s_os",
						"s_mid",
						"s_id",
						"s_sumBuyTimes",
						"s_useTimes",
						"s_buyZyun",
						"s_buyID1",
						"s_buyID2",
						"s_buyID3",
						"s_buyID4",
						"s_buyID5"},
            new string[]{"YOUR_CRYSTAL_INFO_KEY",
						os,
						mmID+string.Empty,
						mID+string.Empty,
						sumBuyTimes+string.Empty,
						useTimes+string.Empty,
						mainC.mainParaMana.crystalBuyIDZyun,
						eee[0]+string.Empty,
						eee[1]+string.Empty,
						eee[2]+string.Empty,
						eee[3]+string.Empty,
						eee[4]+string.Empty
						});
	}
	// Update is called once per frame
	void Update(){
		sendTime -= Time.deltaTime;
	}

}
