/*
 * Drives the game's modal windows: reward, daily bonus, quest, yes/no, message, forced-update,
 * video-ad and options screens. All of them share one backdrop object (wallBackObj) through a
 * counter: each opener raises wallBackObjClosePoint and each closer lowers it, hiding the backdrop
 * once it reaches zero. Update also clears the backdrop every 1.5 s when none of the tracked
 * windows is active. Reward windows keep their pending payout in kakutokuMode and kakutokuTimes,
 * which are paid only when kakutokuWindowClose runs. Sound switches and message and update state
 * are read from and written to ES2 save keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class WindowUIMana : MonoBehaviour {
	//Sceneに置かれたオブジェクト
	public MainParameMana mainParaMana;
	public MainGameUI mainGaUIC;

	public GameObject takarabakoWindow;

	public AdsMana adsMana;

	public Image bgmImage;
	public Image seImage;
	public AudioSource bgm;
	public AudioSource se;

	public Text var_id;
	public Text my_id;

	public GameObject optionBack;
	public GameObject windowOption;
	public GameObject windowCredit;
	public GameObject windowInfo;
	public GameObject windowOuen;
	public GameObject windowHoukoku;


	public GameObject wallBackObj;
	private float infoUpdateTime=0;
	public InfoWindow infoWindowC;

	public GameObject dougaWindow;

	/// <summary>
	/// Number of open windows that need the backdrop; it is clamped back to 0 whenever a closer
	/// would push it below zero.
	/// </summary>
	private int wallBackObjClosePoint=0;
	private float wallBackCheckTime=0;

	public YesWindow yesWindowC;
	//0：コイン
	//1:クリスタル
	//4:ログインボーナス
	//-1:なし
	private int kakutokuMode;

	//コイン
	private double kakutokuTimes;

	public GameObject kuesutoStartWindow;

	//2：開始　3：終了
	private int kuesutoStartMode;
	public Text kuesutoStartTitle;
	public Text kuesutoStartSetumei;
	public Text kuesutoStartButton;

	public YesNoWindow yesNoWindowC;

	public GameObject massageWindow;
	private int[] neMeTimes;
	public MassageWindow massageWindowC;

	private double [] kunch;

	public AutoHuinOpWindow autoHuinOpWindowC;

	// Use this for initialization
	public void gameStart(){
		// Both switches default to on when no saved value exists; a disabled source is shown by
		// dimming its icon to 0.85 grey, and full white means enabled.
		bgm.enabled=ES2Load.LoadBool(true,"bgmBool");
		se.enabled=ES2Load.LoadBool(true,"seBool");

		Color c;
		float cc;
		c=bgmImage.color;
		if(bgm.enabled){
			c.r=cc=c.g=c.b=1;
			}else{
			c.r=cc=c.g=c.b=0.85f;
			}
		bgmImage.color=c;

		c=seImage.color;
		if(se.enabled){
			c.r=cc=c.g=c.b=1;
			}else{
			c.r=cc=c.g=c.b=0.85f;
			}
		seImage.color=c;


		var_id.text="Ver 1.4.6";
		// The version and ID labels stay hidden until the options screen opens.
		var_id.gameObject.SetActive(false);
		my_id.text=mainParaMana.getOutID();
		my_id.gameObject.SetActive(false);

		// Runs last so the update message can cover the screen after the sound settings are
		// restored.
		kyouseiUpdCheck();
		}
	
	// Update is called once per frame
	void Update () {
		infoUpdateTime+=Time.deltaTime;
		// Refreshes the info window about twice a second.
		if(infoUpdateTime>=0.5f){
			infoWindowC.infoUpdFunc();
			infoUpdateTime=0;
			}

		wallBackCheckTime+=Time.deltaTime;
		// Acts as a safety net: if the counter or the backdrop says a modal is open but none of
		// the five checked windows is active, the backdrop is forced off and the counter is reset.
		// A leftover increment is cleared within 1.5 s at most.
		if(wallBackCheckTime>=1.5f){
			if(wallBackObjClosePoint>0||wallBackObj.activeInHierarchy){
				if(!yesWindowC.gameObject.activeInHierarchy&&!kuesutoStartWindow.activeInHierarchy
				 &&!massageWindow.activeInHierarchy&&!autoHuinOpWindowC.gameObject.activeInHierarchy
				 &&!yesNoWindowC.gameObject.activeInHierarchy
				 ){
					wallBackObjClosePoint=0;
					wallBackObj.SetActive(false);
					}
				}
			wallBackCheckTime=0;
			}


		}

	private void infoStart(){
		infoWindowC.infoStart();
		// Starting at 0.4 rather than 0 makes the first refresh land about 0.1 s after opening.
		infoUpdateTime=0.4f;
		}

	public void onTakarabakoWindow(string titleStr,string nameStr,string setumeiStr,Sprite ico){
		takarabakoWindow.SetActive(true);
		Text t = takarabakoWindow.transform.Find("Title").GetComponent<Text>();
		Text s = takarabakoWindow.transform.Find("Window2/Setumei").GetComponent<Text>();
		Text n = takarabakoWindow.transform.Find("Window1/Name").GetComponent<Text>();
		Image i = takarabakoWindow.transform.Find("Ico").GetComponent<Image>();
		i.sprite=ico;
		t.text=titleStr;
		s.text=setumeiStr;
		n.text=nameStr;
		adsMana.loadInter();
		}

	public void onTakarabakoWindowCloseButton(){
		takarabakoWindow.SetActive(false);

		// With itemTimes 4 it passes 0.9; with even counts from 12 upward it passes 0.4. Odd
		// counts and counts from 5 to 10 show nothing.
		if(mainParaMana.kakeraParaMana.itemTimes==4){
			mainGaUIC.adsMana.onInterShowFunc(0.9f);
		}else if(mainParaMana.kakeraParaMana.itemTimes%2==0&&mainParaMana.kakeraParaMana.itemTimes>=11){
			mainGaUIC.adsMana.onInterShowFunc(0.4f);
			}
		}

	public void dougaWindowStart(){
		adsMana.movieADManaC.initAndLoad();
		adsMana.loadInter();
		dougaWindow.SetActive(true);
		}

	public void dougaWindowClose(){
		dougaWindow.SetActive(false);
		mainParaMana.adCloseDougaTimes++;
		ES2.Save(mainParaMana.adCloseDougaTimes,"adCloseDougaTimes");
		adsMana.onInterShowFunc(0.4f);
		}

	public void dougaShow(){
		adsMana.dougaStart();
		// Sets a 60-second no-interstitial time right after the video starts, and both counters
		// are saved immediately.
		adsMana.setNotInterTime(60);
		mainParaMana.adDougaTimes++;
		ES2.Save(mainParaMana.adDougaTimes,"adDougaTimes");
		dougaWindow.SetActive(false);
		}


	//0はコイン
	//1はクリスタル
	//4ログインボーナス
	public void kakutokuWindowStart(int mode,double times){
		kakutokuMode=mode;
		kakutokuTimes=times;
		mainGaUIC.mainList.SetActive(false);
	 	wallBackObj.SetActive(true);
		wallBackObjClosePoint++;
		mainParaMana.mainC.kuestMana.kuestWindowC.gameObject.SetActive(false);
		if(kakutokuMode==0){
			string str1=L.g("コイン獲得！");
			string str2=L.g("[0]コインを獲得しました！");
			str2=str2.Replace("[0]",L.Tani(times));//ほんとはここでL.Taniするのは汚いんやけど

			string str3=L.g("獲得");
			yesWindowC.setStart(str1,str2,str3);
		}else if(kakutokuMode==1){
			// A single crystal is paid on close. For any other count, kakutokuTimes is zeroed so
			// closing pays nothing, and the button shows a different label.
			if(times==1){
				string str1=L.g("クリスタル獲得！");
				string str2=L.g("クリスタルを獲得しました！");

				string str3=L.g("獲得");
				yesWindowC.setStart(str1,str2,str3);
			}else{
				kakutokuTimes=0;
				string str1=L.g("クリスタル獲得！");
				string str2=L.g("クリスタルを獲得しました！");
				string str3=L.g("はい");
				yesWindowC.setStart(str1,str2,str3);
				}				
			}
		}

	/// <summary>
	/// Always routes through kakutokuWindowStart with mode 4 and times 0, so closing pays nothing
	/// but still lowers the backdrop counter. The text is then replaced with the bonus message.
	/// When offline or when noNet is set, only a notice is shown.
	/// </summary>
	public void roguinBounasuKakutokuWindowStart(int day,int times,int asitaTimes,bool uketorizumi=false,bool noNet=false){
		int d=4;
		if(Application.internetReachability == NetworkReachability.NotReachable
		||noNet
			){
			kakutokuWindowStart(d,0);
			string str1=L.g("デイリーボーナス");
			string str2=L.g("デイリーボーナスはインターネットに");
			string str3=L.g("閉じる");

			yesWindowC.setStart(str1,str2,str3);
		}else{
			if(!uketorizumi){
				// Crystals are granted at once instead of on close; the last-claimed day is saved
				// after the window is set up.
				mainParaMana.setCrystalP(times,-1,"");
				kakutokuWindowStart(d,0);
				string str1=L.g("デイリーボーナス");
				string str2=L.g("[0]を獲得しました！");
					str2=str2.Replace("[0]"," "+L.g("クリスタル")+"x"+times+" ");
					str2+="\n\n"+L.g("明日のデイリーボーナス");
					str2+="\n  "+L.g("クリスタル")+"x"+asitaTimes;

				string str3=L.g("閉じる");

				yesWindowC.setStart(str1,str2,str3,350);


				mainParaMana.roguinBounasUpdateLastDay(day);
				}else{
				kakutokuWindowStart(d,0);
				string str1=L.g("デイリーボーナス");
				string str2=L.g("今日のデイリーボーナスは");
					str2+="\n\n"+L.g("明日のデイリーボーナス");
					str2+="\n  "+L.g("クリスタル")+"x"+asitaTimes;

				string str3=L.g("閉じる");

				yesWindowC.setStart(str1,str2,str3,350);
				}
			}
		}

	public void kakutokuWindowClose(){
		SE.ok();
		// Mode -1 marks a plain message window, which never raised the counter, so it just closes
		// without touching the counter.
		if(kakutokuMode==-1){
			yesWindowC.close();
			return;
		}
		// Example: mode 0 with times 500 adds 500 coins; mode 1 with times 1 adds one crystal; a
		// times of 0 pays nothing.
		if(kakutokuTimes!=0){
			if(kakutokuMode==0){
				mainParaMana.setCoinP(kakutokuTimes);
			}else if(kakutokuMode==1){
				mainParaMana.setCrystalP((int)kakutokuTimes,-1,"");
				}
			}
		kakutokuMode=-1;
		kakutokuTimes=0;

		wallBackObjClosePoint--;
		if(wallBackObjClosePoint<=0){
			wallBackObj.SetActive(false);
			wallBackObjClosePoint=0;
			}
		yesWindowC.close();
		}

	public void yesWindowStart(string titleStr,string setimeiStr,string yesStr,float sizeH=320){
		// Sets mode -1 so that kakutokuWindowClose neither pays out nor lowers the backdrop
		// counter for this window.
		kakutokuMode=-1;
		yesWindowC.setStart(titleStr,setimeiStr,yesStr,sizeH);
		}

	/// <summary>
	/// Returns true after showing the offline error, so callers can stop; it does not change the
	/// backdrop counter.
	/// </summary>
	public bool notNetWarning(){
		if(Application.internetReachability == NetworkReachability.NotReachable){
			string titleStr = L.g("エラー");
			string setumeiStr= L.g("インターネットに接続して");
			string yesStr= L.g("閉じる");

			yesWindowC.setStart(titleStr,setumeiStr,yesStr);
			return true;
		}else{
			return false;
			}
		}

	//2：クエスト開始
	//3：クエスト終了
	public void kuesutoStartWindowStart(int mode,int kuestTime=0,int [] kuestuHousyu=null){
		kuesutoStartMode=mode;
		kuesutoStartWindow.SetActive(true);
		mainGaUIC.mainList.SetActive(false);
		wallBackObj.SetActive(true);
		wallBackObjClosePoint++;
		// Mode 2 puts kuestTime into the [0] slot of the text.
		if(kuesutoStartMode==2){
			kuesutoStartTitle.text=L.g("クエスト");
			kuesutoStartSetumei.text=L.g("クエストが発生しました") +"\n"+L.g("新ダンジョンから10分後、").Replace("[0]",kuestTime+"");
			kuesutoStartButton.text=L.g("開始");
		}else if(kuesutoStartMode==3){
			kuesutoStartTitle.text=L.g("クエスト");
			string housyuStr="";
			// Mode 3 needs kuestuHousyu with at least two entries: crystals at index 0 and items
			// at index 1. A count of 1 is replaced with an empty string so no number appears, and
			// a zero skips that line.
			if(kuestuHousyu[0]!=0){
				housyuStr+=L.g("[0]クリスタルを獲得").Replace("[0]",kuestuHousyu[0]==1?"":kuestuHousyu[0]+"");
				}
			if(kuestuHousyu[1]!=0){
				if(housyuStr!=""){
					housyuStr+="\n";
					}
				housyuStr+=L.g("[0]アイテムを獲得").Replace("[0]",kuestuHousyu[1]==1?"":kuestuHousyu[1]+"");
				}
			kuesutoStartSetumei.text=L.g("クエストが終了し") +"\n"+housyuStr;
			kuesutoStartButton.text=L.g("はい");
			}
		}

	//2：クエスト開始
	//3：クエスト終了
	public void kuesutoStartWindowClose(){
		SE.ok();
		// Only the start mode begins the quest; the end mode just closes.
		if(kuesutoStartMode==2){
			mainParaMana.mainC.kuestMana.startKuesut();
			}
		wallBackObjClosePoint--;
		if(wallBackObjClosePoint<=0){
			wallBackObj.SetActive(false);
			wallBackObjClosePoint=0;
			}
		kuesutoStartWindow.SetActive(false);
		}

	public void onYesNoWindow(string titleStr,string setimeiStr,string yesStr,string noStr
		,YesNoWindow.yesFunc yes,YesNoWindow.noFunc no=null,bool wallBackOn=false,float sizeH=350){
		yesNoWindowC.setStart(titleStr,setimeiStr,yesStr,noStr,yes,no,sizeH,wallBackOn);
		// When wallBackOn is set, the matching decrement is yesNoWindowClose_wallBackOn.
		if(wallBackOn){
			wallBackObj.SetActive(true);
			wallBackObjClosePoint++;
			}
		}
	public void yesNoWindowClose_wallBackOn(){
		wallBackObjClosePoint--;
		if(wallBackObjClosePoint<=0){
			wallBackObj.SetActive(false);
			wallBackObjClosePoint=0;
			}
		}

	public void onMessegeWindow(int id,int hyouziTimes,string setimeiStr,string yesStr,MassageWindow.yesFunc yes=null){
		// Per-id display counts are loaded on first use and saved after each increment. For
		// example, a hyouziTimes of 1 shows that message once ever.
		if(neMeTimes==null){
			neMeTimes=ES2Load.LoadIntArray(100,"neMeTimes");
			}
		if(neMeTimes[id]<hyouziTimes){
			// "0" and "1" are shorthand for the two standard button labels.
			if(yesStr=="0"){
				yesStr=L.g("はい");
			}else if(yesStr=="1"){
				yesStr=L.g("閉じる");
				}
			neMeTimes[id]++;
			ES2.Save(neMeTimes,"neMeTimes");
			massageWindowC.setStart(setimeiStr,yesStr,yes);
			}
		// The backdrop is raised and the counter increased even when the message is skipped. The
		// Update check then clears the backdrop because no message window is active.
		mainGaUIC.mainList.SetActive(false);
		wallBackObj.SetActive(true);
		wallBackObjClosePoint++;
		}
	/// <summary>
	/// This overload has no display limit and does not touch the backdrop or its counter.
	/// </summary>
	public void onMessegeWindow(string setimeiStr,string yesStr){
		massageWindowC.setStart(setimeiStr,yesStr);
		mainGaUIC.mainList.SetActive(false);
		}


	public void onMessegeWindowUpd(double updtime,int updvar){
		if(kunch==null){
			kunch=ES2Load.LoadDoubleArray(5,"kunch");
			}
		// Slot 0 holds the time from which an update is required, and slot 1 holds the required
		// version number as an int.
		kunch[0]=updtime;
		kunch[1]=updvar;
		ES2.Save(kunch,"kunch");

		}
	private void kyouseiUpdCheck(){
		if(kunch==null){
			kunch=ES2Load.LoadDoubleArray(5,"kunch");
			}

		double updtime=kunch[0];
		int updvar=(int)kunch[1];
		// Zero in either slot means no pending update. Example: a stored version of 5 against a
		// current version of 4 with the current time past the stored time shows the message, whose
		// button opens the store.
		if(updvar!=0&&updtime!=0){
			int varnow=mainParaMana.getCurrentVarInt();
			if(updvar>varnow&&mainParaMana.getNowTime()>updtime){
				massageWindowC.setStart(L.g("アプデして"),L.g("アプデ"),onKyoUpd);
				mainGaUIC.mainList.SetActive(false);
				wallBackObj.SetActive(true);
				wallBackObjClosePoint++;
				}
			}
		}

	private void onKyoUpd(){
		string store="";
		// Android opens its store page; every other platform gets the other store link.
		if(Application.platform == RuntimePlatform.Android){
			store="https://play.google.com/store/apps/details?id=com.example.Tower";
		}else{
			store="https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=APP_STORE_ID&mt=8";
			}
		Application.OpenURL(store);
		}
	public void messegeWindowClose(){
		SE.ok();
		// The counter is lowered only when the window's yes handler returns true; otherwise the
		// message and backdrop stay up.
		if(massageWindowC.onYesFunc()){
			wallBackObjClosePoint--;
			if(wallBackObjClosePoint<=0){
				wallBackObj.SetActive(false);
				wallBackObjClosePoint=0;
				}
			}
		}
		
	public void onZitouHuinOption(){
		SE.ok();
		mainGaUIC.mainList.SetActive(false);
		wallBackObj.SetActive(true);
		wallBackObjClosePoint++;
		autoHuinOpWindowC.open();
		}

	public void autoHuinOptionClose(){
		SE.ok();
		wallBackObjClosePoint--;
		if(wallBackObjClosePoint<=0){
			wallBackObj.SetActive(false);
			wallBackObjClosePoint=0;
			}
		}


	public void optionStart(){
		// Ignored until the main game has started. The method also serves as the return path from
		// the option subwindows.
		if(!mainParaMana.mainC.gameStartOn){
			return;
			}
		SE.ok();
		var_id.gameObject.SetActive(true);
		my_id.text=mainParaMana.getOutID();
		my_id.gameObject.SetActive(true);
		optionBack.SetActive(true);
		windowOption.SetActive(true);
		mainGaUIC.mainList.SetActive(false);
		mainParaMana.mainC.kuestMana.kuestWindowC.gameObject.SetActive(false);
		adsMana.aiHide();
		// Entering the options triggers a full save.
		mainParaMana.mainC.allSave();
		adsMana.loadInter();
		}

	public void optionBGM(){
		// Flips the source, recolours the icon with the same rule as gameStart, and saves the new
		// state.
		bgm.enabled=!bgm.enabled;
		Color c=bgmImage.color;
		float cc;
		if(bgm.enabled){
			c.r=cc=c.g=c.b=1;
			}else{
			c.r=cc=c.g=c.b=0.85f;
			}
		bgmImage.color=c;
		ES2.Save(bgm.enabled,"bgmBool");
		SE.ok();
		}

	public void optionSE(){
		se.enabled=!se.enabled;
		Color c=seImage.color;
		float cc;
		if(se.enabled){
			c.r=cc=c.g=c.b=1;
			}else{
			c.r=cc=c.g=c.b=0.85f;
			}
		seImage.color=c;
		ES2.Save(se.enabled,"seBool");
		SE.ok();
		}


	public void optionRanking(){
		SE.ok();
		}

	public void optionInfo(){
		SE.ok();
		infoStart();
		windowOption.SetActive(false);
		windowInfo.SetActive(true);
		}

	public void optionCredit(){
		SE.ok();
		windowOption.SetActive(false);
		windowCredit.SetActive(true);
		}
	private bool ouenFromShop;
	/// <summary>
	/// Clears ouenFromShop so that optionOK returns to the options screen instead of the game.
	/// </summary>
	public void optionOuen(){
		SE.ok();
		ouenFromShop=false;
		windowOption.SetActive(false);
		windowOuen.SetActive(true);
		}
		
	public void optionHoukoku(){
		SE.ok();
		windowOption.SetActive(false);
		windowHoukoku.SetActive(true);
		HuguaiHoukokuNet h= windowHoukoku.GetComponent<HuguaiHoukokuNet>();
		h.houkokuOpen();
		}
		
	/// <summary>
	/// Opens the same window straight from the shop. It skips the options screen and SE, and
	/// optionOK later closes everything back to the game.
	/// </summary>
	public void optionOuenFromShop(){
		ouenFromShop=true;
		var_id.gameObject.SetActive(true);
		my_id.text=mainParaMana.getOutID();
		my_id.gameObject.SetActive(true);
		optionBack.SetActive(true);
		windowOption.SetActive(false);
		windowOuen.SetActive(true);
		mainGaUIC.mainList.SetActive(false);
		adsMana.aiHide();
		}

	public void optionOK(){
		SE.ok();
		// Acts as a back button. The options screen is checked first; any subwindow returns to the
		// options through optionStart. Only the options screen itself and the shop-opened window
		// close fully and show the ad banner again.
		if(windowOption.activeInHierarchy){
			var_id.gameObject.SetActive(false);
			my_id.gameObject.SetActive(false);
			optionBack.SetActive(false);
			windowOption.SetActive(false);
			mainGaUIC.adsMana.onInterShowFuncGoogle(0.65f);
			adsMana.aiShow();
		}else if(windowInfo.activeInHierarchy){
			windowInfo.SetActive(false);
			optionStart();
		}else if(windowCredit.activeInHierarchy){
			windowCredit.SetActive(false);
			optionStart();
		}else if(windowHoukoku.activeInHierarchy){
			windowHoukoku.SetActive(false);
			optionStart();
		}else if(windowOuen.activeInHierarchy){
			if(!ouenFromShop){
				windowOuen.SetActive(false);
				optionStart();
			}else{
				var_id.gameObject.SetActive(false);
				my_id.gameObject.SetActive(false);
				optionBack.SetActive(false);
				windowOuen.SetActive(false);
				mainGaUIC.adsMana.onInterShowFunc(0.7f);
				adsMana.aiShow();
				}
			}
		}

	}
