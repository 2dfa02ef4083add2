/*
 * Picks one of two rewarded-video providers and runs its startup, retries and after-view handling
 * from Update. The mode is 0 for unityAdsScriptC and 1 for adfManagerC. setInitMode sets it once;
 * otherwise it becomes 0. init sets up that provider once initTime passes 60, and setInitMode and
 * showField both move initTime forward. showField schedules showField2 after a growing delay.
 * movieSuccessShow clears the retry count and keeps forcing portrait orientation.
 */
using UnityEngine;

public class MovieADManager : MonoBehaviour {

	public UnityAdsScript unityAdsScriptC;
	public ADFManager adfManagerC;

	public AdsMana adsMana;

	private bool initOk;
	private float getReadyTime;
	private float initTime;


	private int mode=-1;

	private bool showFieldOn;
	private int showFieldTimes;
	private float showFieldRetryTime;
	private float showFieldRetryTimeMax; 
	private float gamenMukiyouMoveiSeikouTimes=-1;


	public void setInitMode(int autoMode){

		if(mode == -1){
			if(autoMode == 0){
				// autoMode 0, and any value other than 1 or 2, picks mode 1 when L.getContry()
				// returns 0, and mode 0 otherwise.
				mode = L.getContry() == 0 ? 1 : 0;
			}else if(autoMode == 1){
				mode = 0;			
			}else if(autoMode == 2){
				mode = 1;			
			}else{
				mode = L.getContry() == 0 ? 1 : 0;
			}
			// Adding 50 cuts the wait before Update's 60-second threshold by 50 seconds.
			initTime += 50;
		}

	}

	private void init(){
		if(!initOk){
			initOk = true;

			if(mode==0){
				unityAdsScriptC.initIDFunc();
			}else if(mode == 1){
				adfManagerC.firstload();
			}
		}

	}

	void Update () {

		getReadyTime+=Time.deltaTime;
	if(showFieldOn && initOk){
			showFieldRetryTime += Time.deltaTime;
			// The delay for attempt n is 0.5n²+4n: n=0 retries on the next frame, and n=4 waits 24
			// seconds.
			if(showFieldRetryTime > showFieldRetryTimeMax){
				showField2();
			}
		}

		if(gamenMukiyouMoveiSeikouTimes>=0){

			gamenMukiyouMoveiSeikouTimes-=Time.deltaTime;
			if(gamenMukiyouMoveiSeikouTimes<0){
				gamenMukiyouMoveiSeikouTimes = -1;
				if(Screen.orientation != ScreenOrientation.Portrait){
					Screen.orientation = ScreenOrientation.Portrait;
				}
	
				// If the orientation has not changed yet, it is checked again one second later.
				if(Screen.orientation != ScreenOrientation.Portrait){
					gamenMukiyouMoveiSeikouTimes=1;
				}
			}
		}

		if(initOk){
			return;
		}

		initTime += Time.deltaTime;
		if(initTime > 60){
			if(Application.internetReachability == NetworkReachability.NotReachable){
				// While offline, initTime is held at 55, so init runs at least 5 seconds after the
				// connection returns.
				initTime = 55;
			}
		}

		if(initTime > 60){
			if(mode == -1){
				mode = 0;
			}
			init();
		}




	}

	public void showField(){

		if(adsMana.mainC.windowUIMana.notNetWarning()){
			return;
		}


		// A value above 60 makes the next Update run init if it has not run yet.
		initTime = 100;

		// Retries stop after 22 attempts until movieSuccessShow resets the count.
		if(showFieldTimes < 22){
			showFieldOn = true;
			showFieldRetryTime = 0;
			showFieldRetryTimeMax = showFieldTimes*showFieldTimes*0.5f+showFieldTimes*4;
		}
		
	}


	void showField2 () {
		
		showFieldOn=false;
		showFieldRetryTime = 0;
		
		// Attempts 0 to 4 and every tenth attempt use the chosen provider; all others use the
		// other provider.
		if(showFieldTimes < 5 || showFieldTimes%10==0){
			showFunc(false);
		}else{
			showFunc(true);
		}
		
		showFieldTimes ++;
	}


	public void initAndLoad(){
		init();
	}

	public bool getIsReady(bool netOnTrue = false){
		// Each call that gets past this check resets the 15-second timer, even when the result is
		// false.
		if(getReadyTime < 15){
			return false;
		}
		getReadyTime = 0;

		if(netOnTrue && Application.internetReachability == NetworkReachability.NotReachable ){
			return true;
		}


		if(mode == 0){			
			return unityAdsScriptC.getIsReady();
		}else if (mode == 1){
			return adfManagerC.getIsReady();
		}
		return false;
	}




	public void showFunc(bool ireka = false){
		
		if(adsMana.mainC.windowUIMana.notNetWarning()){
			return;
		}


		if(!ireka){
			if(mode == 0){			
				unityAdsScriptC.showFunc();
			}else if(mode == 1){
				
				adfManagerC.showFunc();
				
			}
		}else{
			//いれかえ

			if(mode == 1){			
				unityAdsScriptC.showFunc();
			}else if(mode == 0){
				
				adfManagerC.showFunc();
				
			}
		}

	}

	public void movieSuccessShow(){
		Screen.orientation = ScreenOrientation.Portrait;
		// Update checks again one second later and keeps re-applying portrait until the
		// orientation holds.
		gamenMukiyouMoveiSeikouTimes = 1;

		adsMana.dougaHousyu();


		showFieldOn = false;
		showFieldTimes = 0;
	}


}
