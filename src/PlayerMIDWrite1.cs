using UnityEngine;
using System.Collections;

/// <summary>
/// Sends the player ID with the MID the server gave it, once the MID is known.
/// </summary>
public class PlayerMIDWrite1 : MonoBehaviour {

	public MainGame mainC;

	private string url = "http://rank.example/app_game/tower/var104/PlayerMIDWrite.php";

	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		if (www.error != null) {
			Debug.Log ("WWW Error: " + www.error);
		}
	}

	public void startFunc()
	{
		WWWForm form = new WWWForm ();
		form.AddField ("s_key", "YOUR_PLAYER_KEY");
		form.AddField ("s_id", mainC.mainParaMana.getID () + "");
		form.AddField ("s_mid", mainC.mainParaMana.getMID () + "");
		StartCoroutine (WaitForRequest (new WWW (url, form)));
	}
}
