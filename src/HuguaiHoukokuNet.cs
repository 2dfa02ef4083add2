/*
 * Sends a player's problem report. houkokuOpen resets the dialog. sousin builds a subject and body
 * from platform, language, ids, version and the typed text, zips the files in persistentDataPath,
 * and posts. The coroutine then deletes the zip whether or not the send succeeded and shows a
 * localized result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class HuguaiHoukokuNet : MonoBehaviour {

	public MainGame mainC;
	public Text result;
	public InputField inputField;
	public Button sousinButton;
	/// <summary>
	/// Set by sousin and read by the coroutine, which deletes the archive once the request
	/// completes.
	/// </summary>
	private string filePass;
	// PHPファイルへのパスを入力する変数
	private string u = "http://game-server.example/app_game/tower/var145/sendMail.php";

	//get通信
	private WWW GET (string url)
	{
		WWW www = new WWW (url);
		StartCoroutine (WaitForRequest (www));
		return www;
	}

	// POST通信
	private WWW POST (string url, string[] key, string[] str)
	{
		WWWForm form = new WWWForm ();
		for (int i = key.Length, j = 0; j < i; j++) {
			form.AddField (key [j], str [j]);
		}

		WWW www = new WWW (url, form);
		StartCoroutine (WaitForRequest (www));
		return www;
	}

	private WWW POST (string url, string[] key, string[] str ,string bainariPass,string bainariKey)
	{
		WWWForm form = new WWWForm ();
		for (int i = key.Length, j = 0; j < i; j++) {
			form.AddField (key [j], str [j]);
		}
		// The upload file name is always "a.zip", whatever the local path is.
		form.AddBinaryData (bainariKey, LoadBin(bainariPass), "a.zip");

		WWW www = new WWW (url, form);
		StartCoroutine (WaitForRequest (www));
		return www;
	}

	/// <summary>
	/// バイナリをロードする
	/// </summary>
	/// <param name="path">パス</param>
	private byte[] LoadBin(string path){
		System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open);
		var reader = new System.IO.BinaryReader(fileStream);
		var bin = reader.ReadBytes((int)reader.BaseStream.Length);
		reader.Close();
		return bin;
	}

	private IEnumerator WaitForRequest (WWW www)
	{
		yield return www;
		if (www.error == null) {
			//delete
			ES2Load.Delete (filePass);
			Debug.Log(www.text);
			result.text = L.g("報告あり");
		} else {
			//delete
			ES2Load.Delete(filePass);
			Debug.Log(www.text);
			result.text = L.g("送信エラ");
		}
	}
		
	///不具合報告開く///
	public void houkokuOpen(){
		result.text = string.Empty;
		result.gameObject.SetActive (false);
		inputField.text = string.Empty;
		sousinButton.interactable = true;
	}

	///報告送信///
	public void sousin(){
		int OSNum = 0;
		// Any platform other than iPhone or Android gives 0, which the subject and body label as
		// Android.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			OSNum = 1;
		} else if (Application.platform == RuntimePlatform.Android) {
			OSNum = 2;
		}


		string textM = inputField.text;

		//空送信はやめてもろて///
		if (textM.Length <= 1) {
			return;
		}

		// L.getContry() must be in the range 0 to 6. For example, on iPhone with 1, the subject
		// ends in "I,en".
		string[] SETL = {"ja","en","zh-CN","zh-TW","ko","sp","id"};
		string title = "勇者の塔不具合報告:" + (OSNum ==1 ? "I" : "A") +","+ SETL[L.getContry()];
		string message = string.Empty;

		message += "ID : " + mainC.mainParaMana.getID() +"\n";
		message += "OS : " + OSNum +"," + (OSNum == 1 ? "iOS" : "Android") + "\n";
		message += "L  : " + L.getContry() + "," + SETL[L.getContry()] + "\n";
		message += "RL : " + Application.systemLanguage + "\n";
		message += "V  : " + mainC.mainParaMana.getCurrentVarInt() +"\n";
		message += textM;

		//zip送信
		//pathの取得
		string path = Application.persistentDataPath;
		filePass = Application.persistentDataPath + "/aaa.zip";

		//delete
		ES2Load.Delete(filePass);

		CreateZip.Main(filePass, System.IO.Directory.GetFiles(path));

		// Text of 2 to 6 characters is sent without the attachment. Text of 7 or more also posts
		// the zip under "zip", along with a fixed "zip1" field.
		if (textM.Length <= 6) {
			POST (u,new string[]{ "s_key", "subject" , "message","mid"}, new string[]{ "YOUR_MAIL_KEY", title, message,"" + mainC.mainParaMana.getMID()+""});
		} else {
			POST (u,new string[]{ "s_key", "subject" , "message","zip1","mid"}, new string[]{ "YOUR_MAIL_KEY", title, message,"hoge","" + mainC.mainParaMana.getMID()+""} , filePass , "zip");
		}
		inputField.text = string.Empty;

		result.gameObject.SetActive (true);
		result.text = "...";
		// The button stays disabled until houkokuOpen runs again, which blocks a second send.
		sousinButton.interactable = false;
	}
}
