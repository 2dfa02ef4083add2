/*
 * Drives the main scene: after 0.2 s it starts the managers, then each frame routes play-area taps
 * to hero spawning and the floating chest, runs three collision passes every 0.11 s and times the
 * chest. Saving goes through allSave, throttled by the countdown savealltime; pause, focus loss,
 * disable, destroy and quit all set pouse while saving. Resuming from pause grants an offline
 * reward through kidouBounus.
 */
using UnityEngine;

public class MainGame : MonoBehaviour{
	public MyManager myMana;
	public EnemyFloorManager enemyFloorMana;
	public WindowUIMana windowUIMana;
	public ParameMane parameMane;
	public HeroGraMane heroGraMane;
	public EnemyGraMane enemyGraMane;
	public MainParameMana mainParaMana;
	public KuesutoMana kuestMana;
	public Camera gameCamera;
	public GameCamera gameCameraC;
	public Effect effectC;
	public ZikkouSkillManager zikkouSkillManeC;
	public RectTransform mainUIRT;
	public MainGameUI mainUIC;
	public GameObject optionWindow;
	public GameObject uiWallBackObj;

	public bool gameStartOn;
	float gameStartTime;
	public bool pouse;
	[HideInInspector]
	public int item26HeroDouziSyoukan;

	public KumoTakarabako kumoTakarabakoC;
	float dougaBounus;
	float dougaBounusMax;
	int localDougaTimes;

	float notTouchSaveTime;

	public bool mouseDown;
	/// <summary>
	/// Seconds until allSave may run again; Start and gameStart set 5, so no save runs in the first
	/// five seconds.
	/// </summary>
	float savealltime = 5f;
	float ManeColliderTime;
	// Use this for initialization
	void Start () {
		//スクリーンセーバー禁止
		Screen.sleepTimeout = -1;
		savealltime = 5f;
	}

	//ゲーム開始
	void gameStart(){

		myMana.kakeraParaMana.gameStart ();
		enemyFloorMana.gameStart ();

		myMana.gameStart ();
		zikkouSkillManeC.gameStart ();

		windowUIMana.gameStart ();
		gameStartOn =true;


		getDougaAdStartTime ();

		kidouBounus ();
		savealltime = 5f;
	}

	public void updateItem(){
		item26HeroDouziSyoukan = (int)parameMane.kakeraParaMana.getPara (26, 0);
	}


	// game exit
	public void OnApplicationQuit(){
		pouse=true;
		allSave();
	}
	// game pause resume
	private void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus){
			pouse=true;
			allSave();
			pouse=false;
		}else{
			pouse=false;
			kidouBounus();
		}
	}
	private void OnApplicationFocus(bool focusStatus){
		if(focusStatus){
			//再開
			pouse=false;
		}else{
			//終了
			
			pouse=true;
			allSave();
			pouse=false;
		}
	}

	void OnDestroy(){
		//保存
		pouse=true;
		allSave();
		pouse=false;
	}
	void OnDisable(){
		//保存
		pouse=true;
		allSave();
		pouse=false;
	}

	void onPause(){
		pouse=true;
		allSave();
		pouse=false;
	}

	//起動時のボーナス計算
	void kidouBounus(){

		//スキル加速
		double parentTimeSa = mainParaMana.getParentTimeSa ();
		zikkouSkillManeC.kidouziParentTimeSkillKaihuku (parentTimeSa);

		//採掘ドローンボーナス
		double jikan = parentTimeSa / 60.0 / 60.0;
		// Elapsed time is divided by 60 twice; under 0.1 nothing is granted. Above 10 it is halved
		// plus 5 (14 → 12) and capped at 16, reached from 22. A value of 2 with a coin value of
		// 100 and item 24 parameter 20 gives 100 × 6 × 2.08 × 1.2 = 1497.6.
		if (jikan > 0.1) {
			float item24_crystalBounus = 1 + parameMane.kakeraParaMana.getPara (24, 0) * 0.01f;
			if(jikan>10f){
				jikan=jikan*0.5f+5;
			}
			if(jikan>16f){
				jikan=16f;
			}
			double getCrystal = enemyFloorMana.getCoin (myMana.bestFloor, 0, false, false, false);
			getCrystal*=6.0;
			getCrystal*=0.08+jikan;
			getCrystal*=item24_crystalBounus;
			windowUIMana.kakutokuWindowStart(0,getCrystal);
		}
	}


	//リセット
	public void gameReset(){
		// A negative value lets the save past the throttle.
		savealltime = -1;
		allSave ();
	}
	public void allSaveFromMenuCloseFunc()
	{
		// Runs only about 33 s or more after the last completed save.
		if (savealltime < -30) {
			allSave ();
		}
	}
	public void allSave(){
		//連続で実行した際には片方は保存を無視する
		if (savealltime > 0) {
			return;		
		}
		mainParaMana.save ();
		enemyFloorMana.save ();
		myMana.save ();
		zikkouSkillManeC.save ();
		gameCameraC.save ();

		mainParaMana.save2 ();

		kuestMana.save ();
		
		Debug.Log ("allSave END");
		savealltime = 3.2f;
	}

	void getDougaAdStartTime(){
		// seconds
		if (localDougaTimes == 0) {
						if (mainParaMana.getKidouTimes () <= 1) {
								dougaBounusMax = Random.Range (600f, 660f);
						} else {
								dougaBounusMax = Random.Range (90f, 150f);
						}
						if (myMana.bestFloorSum > 200) {
								dougaBounusMax += 36;
						}
						if (myMana.bestFloorSum > 500) {
								dougaBounusMax += 18;
						}
		} else {
			// The second interval (count 1) draws 330–450.6 s, scaled by 0.55 to about 182–248 s
			// before floor bonuses.
			dougaBounusMax = Random.Range ((4.5f+localDougaTimes*1f)* 60f, (6f+localDougaTimes*1.5f) * 60f+localDougaTimes*localDougaTimes*0.6f);
			if (myMana.bestFloorSum > 180) {
				dougaBounusMax+= Random.Range(0,0.5f)*60;
			}
			if (myMana.bestFloorSum > 300) {
				dougaBounusMax+= Random.Range(0,1f)*60;
			}
			if(localDougaTimes==1){
				dougaBounusMax*=0.55f;
			}else if(localDougaTimes==2){
				dougaBounusMax*=0.7f;
			}else if(localDougaTimes==3){
				dougaBounusMax*=0.65f;
			}else if(localDougaTimes==4){
				dougaBounusMax*=0.8f;
			}else if(localDougaTimes==5){
				dougaBounusMax*=0.9f;
			}else if(localDougaTimes==6){
				dougaBounusMax*=0.95f;
			}
		}
	}
	// Update is called once per frame
	void Update (){

		savealltime -= Time.deltaTime;

		if (gameStartOn==false) {
			gameStartTime += Time.deltaTime;
			if(gameStartTime>0.2f){
				gameStart();
			}
			return;
		}

		notTouchSaveTime += Time.deltaTime;
		if (notTouchSaveTime >= 90f) {
						//保存できず遊んでるかもしれないからやっとこ
						allSave ();
						notTouchSaveTime=0f;
		}
		ManeColliderTime+=Time.deltaTime;
		// The second pass takes enemyFloorMana.floorOnEnemy and the third myMana.myFloorTiems.
		if(ManeColliderTime>0.11f){
			ManeColliderTime=0;
			enemyFloorMana.ManaCollider1();
			myMana.ManaCollider2(enemyFloorMana.floorOnEnemy);
			enemyFloorMana.ManaCollider3(myMana.myFloorTiems);
		}

		Vector3 mousePos=Input.mousePosition;
		// Taps count only above the bottom UI while no option window, backdrop or pending quest
		// offer shows; releases are tracked either way.
		if(bottomUIKyoukai(mousePos) && optionWindow.activeInHierarchy!=true && uiWallBackObj.activeInHierarchy!=true && kuestMana.kuestuStartMati!=true){
			if(Input.GetMouseButtonDown(0)){
				notTouchSaveTime=0f;
				mouseDown=true;
				mousePos.z=10f;
				mousePos=gameCamera.ScreenToWorldPoint(mousePos);
				// Heroes spawn only in world x −170..170 above y 0; item 26 adds up to three more
				// per tap.
				if(mousePos.x>-170f && mousePos.x<170f && mousePos.y>0f){
					myMana.makeMy(mousePos,0,0,true);
					if(item26HeroDouziSyoukan>=1){
						myMana.makeMy(mousePos,0,0,true);
					}
					if(item26HeroDouziSyoukan>=2){
						myMana.makeMy(mousePos,0,0,true);
					}
					if(item26HeroDouziSyoukan>=3){
						myMana.makeMy(mousePos,0,0,true);
					}
				}
				if(kumoTakarabakoC.on==true){
					kumoTakarabakoC.setMpos(mousePos);
				}
			}else if(Input.GetMouseButtonUp(0)){
				mouseDown=false;
			}
		}else{
			if(Input.GetMouseButtonUp(0)){
				mouseDown=false;
			}
		}

		// The timer advances only while no chest is out; on expiry the count rises, the next
		// interval is drawn and the chest appears.
		if(kumoTakarabakoC.on==false){
			dougaBounus+=Time.deltaTime;
			if(dougaBounus>dougaBounusMax){
				dougaBounus=0;
				localDougaTimes++;
				getDougaAdStartTime();
				kumoTakarabakoC.setAoTkarabako();
			}
		}

		if(Input.GetKeyUp(KeyCode.Escape)){
			if(Application.platform == RuntimePlatform.Android){
				allSave();
				
				if(Application.systemLanguage == SystemLanguage.Japanese)
				{
					windowUIMana.adsMana.onFinishInterShow();
				}else{
					Application.Quit();	
				}
			}
		}
	}
	

	/// <summary>
	/// True above the bottom bar line and above the list top, or anywhere above the bar when the
	/// list is hidden; with a 1260-high UI s is 1, the bar line is 21 and the list top 361 above
	/// the screen bottom.
	/// </summary>
	bool bottomUIKyoukai(Vector3 mPos){
		mPos.z = 1f;
		mPos = gameCamera.ScreenToWorldPoint (mPos);
		float s =1260f / mainUIRT.sizeDelta.y;
		float ky = gameCamera.ViewportToWorldPoint (Vector3.zero).y;
		float kyoukaiy = 21 * (s*3.524f-2.524f) + ky;
		if(kyoukaiy>mPos.y){return false;}
		float listTop = 361*(s*1.14f-0.14f) + ky;
		if(listTop<mPos.y || !mainUIC.mainList.activeInHierarchy){
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only between the bar line and the list top, whether or not the list is visible.
	/// </summary>
	public bool bottomUIKyoukai_List(Vector3 mPos){
		mPos.z = 1f;
		mPos = gameCamera.ScreenToWorldPoint (mPos);
		float s =1260f / mainUIRT.sizeDelta.y;
		float ky = gameCamera.ViewportToWorldPoint (Vector3.zero).y;
		float kyoukaiy = 21 * (s*3.524f-2.524f) + ky;
		if(kyoukaiy>mPos.y){return false;}
		float listTop = 361*(s*1.14f-0.14f) + ky;
		if(listTop>=mPos.y){
			return true;
		}
		return false;
	}
}
