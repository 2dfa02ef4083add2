/*
 * Decides which banner, icon and interstitial ads run and when. Update waits for both
 * setServerInfo and setTablet, or about 10 seconds, before startFunc sets up the icons. Five
 * seconds later oneBanaerActive_AdShow picks one banner network by weighted random and destroys
 * the others. Interstitials go through onInterShow, which enforces a 25 second cooldown via
 * notInterTime, while the public entry points also require 120 seconds of play time and
 * crystalBuyTimes of 0. Japanese players get nend ads on Android and iOS, and other players get
 * googleAdsC.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using UnityEngine.UI;

public class AdsMana : MonoBehaviour {
	public MainParameMana mainParaMana;
	public MainGame mainC;
	public ScreenGALBETIA screenGALBETIA;







	public Text debug;
	public GoogleAdsScript googleAdsC;

	public GameObject appbankaner;
	public NendAdBanner appbankanerC;
	public GameObject nendBaner;
	public NendAdBanner nendBanerC;

	public MovieADManager movieADManaC;




	private bool serverInfoOn = false;
	private int tab1;
	private int tab2;
	private int tab3;

	//動画広告の出やすさ。
	//その他広告数/.
	private int appliPromDougaAd;




	private int si = 1;
	private bool setTabletOn = false;
	private bool banaerGoogleKyousei = false;
	private bool notFinishInterAD = false;
	/// <summary>
	/// Starts at -1 so the first interstitial is not blocked; Update lowers it every frame, and
	/// onInterShow refuses while it is positive.
	/// </summary>
	private float notInterTime = -1;


	private bool notAi;


	private bool startOn = false;
	private bool oneAiShow = false;
	public GameObject nendAi1_appbank;
	public GameObject nendAi2_nend;
	private NendAdIcon nendAi1;
	private NendAdIcon nendAi2;
	private double backTime;
	private bool onInterFromHomeBack;

	private float startTime;
	private float oneStartTime;
	private float loadTime;

	/// <summary>
	/// Counts up from 0, and at 72 seconds loads a Google interstitial for non-Japanese players,
	/// then stays at -1 so this runs only once.
	/// </summary>
	private float kaigaiGoogleInterLoadTime = 0;
	private bool loadOneInter = false;

	public void setServerInfo(int si = 1,int tab1 = 10, int tab2 = 10, int tab3 = 10
		, int appliPromDougaAd = 10, int tab5 = 50
	){
		//siが何でもgoogle。
		//静かにしておきたい人は仕方ない。
		this.si = si;
		this.tab1 = tab1;

		// Non-Japanese players get tab2 and tab3 set to 0, so the banner roll always picks Google;
		// with tab1 = 10 the roll n is 0 to 9, which is always below tab1.
		if (Application.systemLanguage != SystemLanguage.Japanese) {
			tab2 = 0;
			tab3 = 0;
		}


		this.tab2 = tab2;
		this.tab3 = tab3;

		this.appliPromDougaAd = appliPromDougaAd;

		serverInfoOn = true;

	}
	public void setTablet(string s){
		if (s == "tb") {
			// A tablet forces the Google banner no matter what the roll gives.
			banaerGoogleKyousei = true;
		}
		setTabletOn = true;
	}

	public void dougaStart(){
		//アプリプロモーション動画を出すか。
		if (Random.Range (0f, 1000f) < appliPromDougaAd) {
			notInterTime = -0.1f;
			onInterShow (false);
			dougaHousyu ();
		} else {
			movieADManaC.showFunc (false);
		}
	}
	public void dougaHousyu(){
		mainC.windowUIMana.kakutokuWindowStart(1,1);
	}


	private void startFunc(){
		// Destroying the icons and setting notAi makes aiShow and aiHide return early; otherwise
		// the icon components fetched here are the ones those methods use.
		if (si == 1 || Application.systemLanguage != SystemLanguage.Japanese) {
			Destroy (nendAi1_appbank);
			Destroy (nendAi2_nend);
			notAi = true;
		} else {
			nendAi1 = nendAi1_appbank.GetComponent<NendAdIcon> ();
			nendAi2 = nendAi2_nend.GetComponent<NendAdIcon> ();

			nendAi1.setLeft (screenGALBETIA.marginW);
			nendAi2.setLeft (screenGALBETIA.marginW);

			nendAi1.gameObject.SetActive (true);
			nendAi2.gameObject.SetActive (true);
		}

		startOn = true;
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			if (Application.platform == RuntimePlatform.Android) {
				// A launch count of 1 or below, or a multiple of 5 such as 5 or 10, loads the exit
				// interstitial, and notFinishInterAD then makes onFinishInterShow show it instead
				// of quitting.
				if (mainParaMana.getKidouTimes() <= 1 || mainParaMana.getKidouTimes() % 5 == 0) {
					notFinishInterAD = true;
					NendUnityPlugin.AD.NendAdInterstitial.Instance.Load(
						"YOUR_NEND_API_KEY_ANDROID_FINISH",
						"YOUR_NEND_SPOT_ID_ANDROID_FINISH"
					);
				}
			}
		}
	}



	public void oneBanaerActive_AdShow(){
		if (!mainC.mainUIC.mainList.activeInHierarchy) {
			aiShow ();
		}


		int total = tab1 + tab2 + tab3;
		// The integer Random.Range excludes its maximum. With every tab at 10, rolls 0 to 9 pick
		// Google, 10 to 19 pick appbankaner, and 20 to 29 pick nendBaner.
		int n = Random.Range (0, total);

		//googleafsrで控えめに。
		if (n < tab1 || banaerGoogleKyousei) {
			googleAdsC.onBannerStart ();
			// Unchosen banners are destroyed, and a destroyed Unity object compares equal to null,
			// which is how adRerode later finds the surviving banner.
			Destroy (appbankaner);
			Destroy (nendBaner);
		} else if (n < tab1 + tab2) {
			appbankaner.SetActive (true);
			Destroy (nendBaner);
		} else {
			nendBaner.SetActive (true);
			Destroy (appbankaner);
		}

		// Stops Update from running the banner pick again.
		oneAiShow = true;
	}

	public void aiShow(){
		// nendAi1/nendAi2 are found in startFunc.
		if (si == 1 || notAi || !startOn) {
			return;
		}
		if (mainC.mainUIC.mainList.activeInHierarchy || mainC.kuestMana.kuestWindowC.gameObject.activeInHierarchy) {
			return;
		}
		// Icons stay hidden until the player has reached floor 5.
		if (mainC.enemyFloorMana.activeFloorMax < 5) {
			return;
		}


		

		if (Application.systemLanguage == SystemLanguage.Japanese) {
			nendAi1.Show ();
			nendAi2.Show ();
		}

	}
	public void aiHide(){
		if (si == 1 || notAi || !startOn) {
			return;
		}

		if (Application.systemLanguage == SystemLanguage.Japanese) {
			nendAi1.Hide ();
			nendAi2.Hide ();
		}
	}

	public void adRerode(){


		if (Application.systemLanguage == SystemLanguage.Japanese) {
			if (appbankaner != null) {
				appbankanerC.Resume ();
			} else if (nendBanerC != null) {
				nendBanerC.Resume ();
			}
		}


		googleAdsC.onBannerRerode();
	}
	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			backTime = mainParaMana.getNowTime ();

			onInterFromHomeBack = false;
			// Japanese players have a 17 percent chance of an interstitial load on pause; other
			// players also need a 65 percent roll, about 11 percent overall.
			if (Random.Range (0f, 1f) < 0.17f) {
				if (Application.systemLanguage == SystemLanguage.Japanese
					|| Random.Range (0f, 1f) < 0.65f) {
					onInterFromHomeBack = true;
					loadInter ();
				}
			}
		} else {
			adRerode ();

			double now = mainParaMana.getNowTime ();
			double d = now - backTime;
			// The resume interstitial still passes through onInterShowFunc's gates, so in Japanese
			// r = 1 becomes (1 - 0.08) * 0.92 = 0.8464.
			if (d > 5 && onInterFromHomeBack) {
				onInterShowFunc (1f);
			}

		}
	}


	void Update(){

		if (!startOn) {
			float a = Time.deltaTime;
			// A long frame counts for at most 0.2 seconds toward the 10 second startup timeout.
			if (a > 0.2f) {a = 0.2f;}
			loadTime += a;
			if(loadTime > 10 || (serverInfoOn && setTabletOn)){
				startFunc();
			}
		}


		if (startOn) {
			oneStartTime += Time.deltaTime;


			if (!oneAiShow && oneStartTime > 5) {
				oneBanaerActive_AdShow ();
			}
		}

		//海外だけは流石に動画挿したい。
		if (kaigaiGoogleInterLoadTime >= 0) {
			kaigaiGoogleInterLoadTime += Time.deltaTime;
			if (kaigaiGoogleInterLoadTime >= 72) {
				if (Application.systemLanguage != SystemLanguage.Japanese) {
					googleAdsC.onInterLoad();
				}
				kaigaiGoogleInterLoadTime = -1;
			}
		}


		startTime += Time.deltaTime;
		notInterTime -= Time.deltaTime;
	}
	public void setNotInterTime(float time){
		notInterTime = time;
	}

	public void onFinishInterShow(){
		if (notFinishInterAD) {
			if (Application.systemLanguage == SystemLanguage.Japanese && Application.platform == RuntimePlatform.Android) {
				NendUnityPlugin.AD.NendAdInterstitial.Instance.Finish ("YOUR_NEND_SPOT_ID_ANDROID_FINISH");
			}
		} else {
			// Quits directly when no exit interstitial was loaded at startup.
			Application.Quit ();
			//ロード->Destroy->圧死
		}
	}


	private void onInterShow(bool googleOn = false){

		if (notInterTime > 0) {
			return;
		}
		// Every show attempt that passes the cooldown starts a new 25 second block.
		setNotInterTime(25);

		if (Application.systemLanguage == SystemLanguage.Japanese && !googleOn) {
			if (Application.platform == RuntimePlatform.Android) {
				NendUnityPlugin.AD.NendAdInterstitial.Instance.Show ("YOUR_NEND_SPOT_ID_ANDROID");
			} else {
				NendUnityPlugin.AD.NendAdInterstitial.Instance.Show ("YOUR_NEND_SPOT_ID_IOS");
			}
		} else {
			googleAdsC.onInterShow();
		}
	}

	//loadはfalseにして、初期化。
	//showしたらtrue。
	//アクティブがfalseなら再ロード。
	public void loadInter(){
		// loadOneInter is set after the first load and never reset here, so this object loads an
		// interstitial at most once.
		if (mainParaMana.crystalBuyTimes != 0 || loadOneInter) {
			return;
		}
		//奪還の時、物語変更して遊ぶ時のロード。
		if (Application.platform == RuntimePlatform.Android) {
			NendUnityPlugin.AD.NendAdInterstitial.Instance.Load(
				"YOUR_NEND_API_KEY_ANDROID",
				"YOUR_NEND_SPOT_ID_ANDROID"
			);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			NendUnityPlugin.AD.NendAdInterstitial.Instance.Load(
				"YOUR_NEND_API_KEY_IOS",
				"YOUR_NEND_SPOT_ID_IOS"
			);
		}
		loadOneInter = true;
	}
	public void onInterShowFunc(float r){
		//123sec経たないと行かないとは言ってあるので付けた。

		if (mainParaMana == null || mainParaMana.crystalBuyTimes != 0 || startTime < 120) {
			return;
		}

		if (Application.systemLanguage == SystemLanguage.Japanese) {
			// r = 0.5 becomes (0.5 - 0.08) * 0.92 = 0.3864 for Japanese players.
			r -= 0.08f;
			r *= 0.92f;
		}

		if (Random.Range (0f, 1f) < r) {
			onInterShow ();
		}
	}
	public void onInterShowFuncGoogle(float r){
		//123sec経たないと行かないとは言ってあるので付けた。

		if (mainParaMana == null || mainParaMana.crystalBuyTimes != 0 || startTime < 120) {
			return;
		}
		// This entry point checks the cooldown before rolling, so a blocked call spends no random
		// roll.
		if (notInterTime > 0) {
			return;
		}

		if (Application.systemLanguage == SystemLanguage.Japanese) {
			r -= 0.06f;
			r *= 0.94f;
		}

		if (Random.Range (0f, 1f) < r) {
			//ピークタイムは避ける。
			if ((Application.systemLanguage == SystemLanguage.Japanese && Random.Range (0f, 1f) < 0.9f) || startTime < 570) {
				onInterShow (false);
			} else {
				onInterShow (true);
			}
		}

	}
}
