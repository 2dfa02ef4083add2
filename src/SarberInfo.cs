/*
 * Sends a startup POST with language, id, platform code and version, then parses the reply as
 * key=value pairs joined by '&'. The parsed values set the ad cycle numbers and a store
 * server-check flag, record a network start time, and open either an update notice or a server
 * message window. If the request fails, fixed defaults go to adsMana.setServerInfo instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SarberInfo : MonoBehaviour {

	public MainGame mainC;
	public AdsMana adsMana;
		private string NormalURL = "http://api1.example/app_game/tower/var145/Info.php";

// GET
	WWW GET(string url) {
		WWW www = new WWW(url);
		StartCoroutine (WaitForRequest (www));
		return www;
	}

// POST
	WWW POST(string url,string[] key,string[] str) {
		WWWForm form = new WWWForm();
		int i = key.Length;
		// key[i] is paired with str[i], so str must be at least as long as key.
		for(int ii = 0;ii < i;ii++)form.AddField(key[ii], str[ii]);
		WWW www = new WWW(url, form);
		StartCoroutine (WaitForRequest (www));
		return www;
	}

// コールバック
	IEnumerator WaitForRequest(WWW www) {
		yield return www;

		if (www.error == null) {
			string g = www.text;

			string[] allKeyValue = g.Split(new char[]{'&'}); // &区切りで、変数とその値が入って来るので、分割する
			Dictionary<string, string> data = new Dictionary<string, string>();
			int im = allKeyValue.Length,i = 0;
			while (i < im) {
				string[] KeyValue = allKeyValue [i].Split (new char[]{ '=' }); // 値と変数名を分ける
				// A segment without '=' is skipped, and a repeated key keeps its last value. A
				// value that contains '=' keeps only the part before the second '=', so "a=1=2"
				// stores "1".
				if (KeyValue.Length > 1) data [KeyValue [0]] = KeyValue [1];
				i++;
			}
			// si, tpb1, tpb2 and tpb3 are read with no ContainsKey check, so the reply must carry
			// them as integers.
			int si = int.Parse(data["si"]);
			// On Android, si is forced to 0 whatever the server sent.
			if(Application.platform == RuntimePlatform.Android) si = 0;
			int tab1 = int.Parse(data["tpb1"]);// ))広告回数周期
			int tab2 = int.Parse(data["tpb2"]);// ))広告回数周期
			int tab3 = int.Parse(data["tpb3"]);// ))広告回数周期
			int tpb4 = 10;//未来ガチャで使用
			if(data.ContainsKey("tpb4"))tpb4 = int.Parse(data["tpb4"]);// ))広告回数周期
			int tpb5 = 50;//強化祭
			if(data.ContainsKey("chKak"))mainC.zikkouSkillManeC.listShopContentManeC.storeAndroidFunc.checkServer = mainC.zikkouSkillManeC.listShopContentManeC.storeIOSFunc.checkServer = int.Parse(data["chKak"]);// ))アイテム課金をサーバーに確認
			if(data.ContainsKey("time"))mainC.mainParaMana.netStartTime = double.Parse(data["time"]);

			int usedNeMe = 0;
			if(data.ContainsKey("kupdtime") && data.ContainsKey("kupdvar")){
				double kupdtime = double.Parse(data["kupdtime"]);
				int kupdvar = int.Parse(data["kupdvar"]);
				// The update notice appears only when both values are non-zero. It then sets
				// usedNeMe, which suppresses the general message below.
				if(kupdtime != 0 && kupdvar != 0){
					mainC.windowUIMana.onMessegeWindowUpd(kupdtime,kupdvar);
					usedNeMe = 1;
				}
			}
			if(usedNeMe == 0){
				if(data.ContainsKey("massage")){
					string massage = data["massage"];
					// A value of "0" or an empty value means no message. When absent, the button
					// text defaults to "0", the ID to 0 and the display count to 1.
					if( massage!="0" && massage!=string.Empty){
						string massageButton = "0";
						if(data.ContainsKey("massageButton"))massageButton = data["massageButton"];// ))ボタンのテキスト
						int massageID = 0;if(data.ContainsKey("messageID")) massageID = int.Parse(data["messageID"]);// ))メッセージID
						int massageHyouziTImes = 1;
						if(data.ContainsKey("messageHyouziTImes")) massageHyouziTImes = int.Parse(data["messageHyouziTImes"]);// ))表示回数
						mainC.windowUIMana.onMessegeWindow(massageID,massageHyouziTImes,massage,massageButton,null);
					}
				}
			}
			adsMana.setServerInfo(si,tab1,tab2,tab3,tpb4,tpb5);
			if(data.ContainsKey("movieMode"))adsMana.movieADManaC.setInitMode(int.Parse(data["movieMode"]));

		} else {// ))通信失敗
			Debug.Log("WWW Error: "+ www.error);
			adsMana.setServerInfo(1,10,10,10,10,50);
		}
	}

	public void startFunc(int lan,double id,int v){
		// Platform code: 1 on iPhone, 2 on Android, 0 elsewhere.
		int os = 0;if(Application.platform == RuntimePlatform.IPhonePlayer)os = 1;if(Application.platform == RuntimePlatform.Android)os = 2;
		POST(NormalURL,
		     new string[]{"s_key",
						"s_lan","s_id","s_os","s_var"},
            new string[]{"YOUR_INFO_KEY",
							lan+"",id+"",os+"",v+""});
	}
	

}
