/*
 * Posts game data as form fields to two HTTP endpoints, and a coroutine waits on each request.
 * startFunc sends a player record once, then a score record. If the player post fails, dataSet is
 * cleared, so the next qualifying call rereads and resends the player data. Update counts sendTime
 * down each frame, so for about 100 seconds after a send, further calls are ignored.
 */
using UnityEngine;
using System.Collections;

public class RankS1Write : MonoBehaviour {


	public MainGame mainC;



	//処理の基本を記述する箇所
	//第一引数パース URL
	//第二引数 key系のデータ
	//第三引数 送る値の系
	private WWW POST(string url, string[] key, string[] str, bool player = false)
	{

		WWWForm form = new WWWForm();
		
		// Keys and values are paired by index, so str needs at least as many entries as key.
		for(int i = 0,l=key.Length;i < l;i++)
		{
			form.AddField(key[i], str[i]);
		}

		WWW www = new WWW(url, form);

		if (player) {
			StartCoroutine (WaitForRequestPlayer (www));

		} else {
			StartCoroutine (WaitForRequest (www));

		}



		return www;
	}

	private IEnumerator WaitForRequestPlayer(WWW www)
	{
		yield return www;
		// check for errors
		if (www.error == null)
		{

		}
		else {
			dataSet = false;
		
		}
	}

	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		// check for errors
		if (www.error == null)
		{
		
		}
	}
	public void startFunc(int score)
	{
		//1度方送る
		if (sendTime > 0)
			return;
		// Only scores of 20 or more that divide by 25 are sent: 25 and 50 pass, while 45 and 0 do
		// not.
		if ((score % 25 != 0)||(score < 20))
			return;
		if (!dataSet) {
		id = mainC.mainParaMana.getID();
		lan = L.getContry();

		firstVarInt = mainC.mainParaMana.firstVarInt;
		maxVarInt = mainC.mainParaMana.maxVarInt;
		cuurentVarInt = mainC.mainParaMana.getCurrentVarInt ();

		if (Application.platform == RuntimePlatform.Android) {
			os = 2;
		} else {
			os = 1;
		}
		dataSet = true;
		POST(player, new string[]{"s_key", "s_lan" , "s_id", "s_name" , "s_os" , "s_var" , "s_fvar" , "s_mvar"}, new string[]{"YOUR_PLAYER_KEY", lan+"" , id+"", "none", os+"" , cuurentVarInt+"", firstVarInt+"" , maxVarInt+""}, true);
		}
		POST(score1, new string[]{"s_key", "s_id", "s_nowfloor"}, new string[]{"YOUR_SCORE_KEY", id+"", score+""});
		sendTime = 100;
	}


	private void Update()
	{
		sendTime -= Time.deltaTime;

	}
	private bool dataSet = false;
	private double id = 0;
	private int lan = 0;

	private int os = 0;

	private int firstVarInt=0;
	//変換した真のver
	private int maxVarInt=0;
	private int cuurentVarInt = 0;


	private string player = "http://rank.example/app_game/tower/var104/PlayerWrite.php";
	private string score1 = "http://rank.example/app_game/tower/var104/S1Write.php";

	private float sendTime = -1;
}
