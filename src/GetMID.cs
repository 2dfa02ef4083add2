/*
 * Sends an id to the server as a form POST and, when the reply arrives, parses it as
 * ampersand-separated key=value pairs and passes the number stored under the MID key to a
 * callback. startFunc must be called first, because it stores the callback that the coroutine
 * invokes later. On a network error, only a log line is written.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetMID : MonoBehaviour {

	public delegate void Func1(double a); 
	public Func1 func;
	//すれ違いデータ///
	private string u = "http://game-server.example/app_game/tower/var145/GetMID.php";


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
		// Each key is paired with the string at the same index, so str must be at least as long as
		// key.
		for (int i = key.Length, j = 0; j < i; j++) {
			form.AddField (key [j], str [j]);
		}

		WWW www = new WWW (url, form);
		StartCoroutine (WaitForRequest (www));
		return www;
	}

	private IEnumerator WaitForRequest (WWW www)
	{
		yield return www;
		if (www.error == null) {
			//※UTF-8形式はUniCodeである前提で処理しています
			string str = www.text;
			//keyとvalueを&で分ける
			string[] words = str.Split ('&');

			//辞書型定義
			Dictionary<string, string> data = new Dictionary<string, string> ();

			//辞書型にデータを格納
			for (int i = 0, im = words.Length; i < im; ++i) {
				string[] keyValue;
				//keyとvalueを=で分ける
				keyValue = words [i].Split ('=');
				// Pieces without '=' are skipped. A repeated key keeps its last value, and only
				// the text between the first and second '=' is kept.
				if (keyValue.Length > 1) data [keyValue [0]] = keyValue [1];
			}

			// The lookup key begins with U+FEFF, the byte-order mark, so the reply's MID key must
			// carry that character too. A missing key means the callback is never called.
			if(data.ContainsKey ("\uFEFFMID")){
				func (double.Parse (data ["\uFEFFMID"]));
			}

		} else {
			Debug.Log ("WWW Error: " + www.error);
		}
	}

	//////////////////////////

	//すれ違いIDの獲得
	public void startFunc(Func1 func,double id){
		this.func = func;
		//すれ違いIDを獲得//
		POST (u,new string[]{ "s_key" ,"s_id"},new string[]{ "YOUR_MID_KEY", "" + id +""});
	}


}
