/*
 * Opens share, message and review links through Application.OpenURL and records the chosen action
 * as a code in sns. On pause the pending code moves to backSns. On resume it goes to
 * mainParaMana.setSNS: always on Android, and elsewhere only after enough play progress. If the
 * app-scheme tweet has not paused the app within three seconds, Update falls back to the web tweet
 * intent.
 */
using UnityEngine;

public class Sns : MonoBehaviour {
	public MainParameMana mainParaMana;
	public GameObject lineButton;
	private int backSns;
	private int sns;
	private float time;

	private string urlAndroid = "https://app.example/tower/android";

	private string urliOS = "https://app.example/tower/ios";

	private string reViewAndroid = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID";

	private string reViewiOS = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APP_ID&mt=8&type=Purple+Software";
	// Use this for initialization
	void Start () {
		// Removes the LINE button when the system language is not Japanese.
		if(Application.systemLanguage != SystemLanguage.Japanese)Destroy(lineButton.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(sns == 1){
			time += Time.deltaTime;
			// Code 1 marks a pending app-scheme tweet. tweet2 changes it to 11, so this fallback
			// fires once.
			if(time > 3f){
				tweet2();
			}
		}
	}
	void OnApplicationPause(bool pauseStatus) {
		// 大雑把

        if (pauseStatus) {
			// A pause during the web fallback (code 11) is recorded as a tweet (code 1).
			if(sns == 11){
				sns = 1;
			}
			backSns = sns;
			sns = 0;
			
        }else if(backSns != 0){
			// On non-Android platforms, the code is reported only after a reset or reaching floor
			// 5, and with a play time of at least 360.
			if(((mainParaMana.mainC.mainParaMana.resetTimes != 0 || mainParaMana.mainC.enemyFloorMana.activeFloorMax >= 5) && mainParaMana.getPlayTime() >= 360) || Application.platform == RuntimePlatform.Android){
				mainParaMana.setSNS(backSns);// ))ポーズ
			}
			backSns = 0;
        }
    }
    void openURL(string s){
    	// With no network, sns is cleared so that no share is reported after the next resume.
    	if(Application.internetReachability == NetworkReachability.NotReachable){
    		sns = 0;
    		return;
    	}
		time = 0f;
    	Application.OpenURL(s);
    }
	public void tweet(){
		sns = 1;
		string q = "twitter://post?message=";

		string w = L.g("勇者の塔") + "\n";
		if(Application.platform == RuntimePlatform.Android){
			// Each platform lists the other platform's link first and its own link last.
			w = w + "[iPhone]\n" + urliOS + "\n";
			w = w + "[Android]\n" + urlAndroid;

			q = q + WWW.EscapeURL(w);
		}else{
			w = w + "[Android]\n" + urlAndroid + "\n";
			w = w + "[iPhone]\n" + urliOS;

			w = WWW.EscapeURL(w);
			// This branch replaces each '+' in the escaped text with %20; the Android branch keeps
			// the '+'.
			w = w.Replace("+","%20");
			q = q + w;
		}
		
		openURL(q);
	}
	void tweet2(){
		sns = 11;
		string q = "https://twitter.com/intent/tweet?";
		q = q + "related=towerdev";
		q = q + "&text=";

		string w = L.g("勇者の塔") + "\n";
		if(Application.platform == RuntimePlatform.Android){
			w = w + "[iPhone]\n" + urliOS + "\n";
			w = w + "[Android]\n" + urlAndroid ;
			q = q + WWW.EscapeURL(w);
		}else{
			w = w + "[Android]\n" + urlAndroid + "\n";
			w = w + "[iPhone]\n" + urliOS;
			q = q + WWW.EscapeURL(w);
		}
		
		openURL(q);
	}
	public void facebook(){
		sns = 2;
		string a = "http://www.facebook.com/sharer.php?u=";
		string u;
		if(Application.platform == RuntimePlatform.Android){
			u = urlAndroid;
		}else{
			u = urliOS;
		}
	    // Shares only the link for the current platform, not the two-link text.
	    a = a + WWW.EscapeURL(u);
		openURL(a);
	}
	void facebook2(){
	}
	public void line(){
		sns = 3;
		string q = "line://msg/text/";

		string w = L.g("勇者の塔") + "\n";
		if(Application.platform == RuntimePlatform.Android){
			w = w + "[iPhone]\n" + urliOS + "\n";
			w = w + "[Android]\n" + urlAndroid ;
			q = q + WWW.EscapeURL(w);
		}else{
			w = w + "[Android]\n" + urlAndroid + "\n";
			w = w + "[iPhone]\n" + urliOS;
			q = q + WWW.EscapeURL(w);

		}
		
		openURL(q);
	}
	void line2(){
	}
	public void rebyu(){
		// Code 4 marks a review visit, which the pause handling reports like a share.
		sns = 4;
		if(Application.platform == RuntimePlatform.Android){
			openURL(reViewAndroid);
		}else{
			openURL(reViewiOS);
		}
	}
}
