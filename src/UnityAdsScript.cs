using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsScript: MonoBehaviour{

	public MovieADManager movieADManaC;

	private string ID = "";

	private string zoneID ="rewardedVideo";
	
	// These string values set the game IDs for the respective platforms
	private string gameID_iOS = "YOUR_IOS_GAME_ID";
	private string gameID_Android = "YOUR_ANDROID_GAME_ID";
	
	// Use this to control when Ads will be displayed
	private bool show = false;
	

	public void initIDFunc () {

		// Runs only where Unity Ads is supported, and does nothing once it is initialized.
		if(Advertisement.isSupported && !Advertisement.isInitialized){


			Debug.Log("Unity Ads initIDFunc ");

		// Determine game ID based on current platform
			if(Application.platform == RuntimePlatform.IPhonePlayer)
				ID = gameID_iOS;
			else
				ID = gameID_Android;

			// Initialize Unity Ads with game ID
			Advertisement.Initialize (ID);
		}
	}

	public bool getIsReady(){
		bool ready = Advertisement.IsReady(zoneID);
		if(!ready){
			// A placement that is not ready prompts another initialization attempt.
			initIDFunc();
		}
		return ready;
	}

	// This function spawns the Ad
	public void showFunc () {
		initIDFunc();
		show = true;
		Debug.Log("Unity Ads showFunc "+ID);
	}
	
	// Shows the Ad once it is ready
	void Update (){
		if (show) {
			if (Advertisement.IsReady(zoneID)) {
				// Cleared before Show so one request shows one ad; until then Update keeps polling
				// every frame.
				show = false;
				// Set options
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
		
				
				Advertisement.Show(zoneID,options);
				Debug.Log("Unity Ads Start");
			}
		}
	}
	
	// This handles what happens when the Ad is done
	void HandleShowResult (ShowResult theResult)
	{
		switch (theResult) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			movieADManaC.movieSuccessShow();
			break;
		// A skipped ad gets neither reward nor retry.
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			// Queues a retry through the manager's growing wait.
			movieADManaC.showField();
			
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}




}
