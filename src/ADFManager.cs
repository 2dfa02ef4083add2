/*
 * Plays a rewarded movie ad through the AdfurikunMovieRewardUtility singleton and reports the
 * outcome to a MovieADManager. Start fetches the singleton and registers this GameObject as the
 * callback target, so it has to run before firstload starts loading. showFunc only raises a flag,
 * and Update polls readiness every frame, starting playback once and clearing the flag.
 * MovieRewardCallback decodes the status from the callback list and tells movieADManaC whether to
 * grant the reward or report failure.
 */
using UnityEngine;
using System.Collections;

public class ADFManager : MonoBehaviour {


	private AdfurikunMovieRewardUtility au;
	public MovieADManager movieADManaC;

	/// <summary>
	/// Raised by showFunc and cleared only when Update starts playback, so a request waits across
	/// frames until the ad is prepared.
	/// </summary>
	private bool show = false;
	// Use this for initialization
	void Start () {
		//動画リワードインスタンスの取得
		au = AdfurikunMovieRewardUtility.instance;

		//リワード用のSrcObjectを設定
		au.setMovieRewardSrcObject (gameObject);
	}

	public void firstload(){
		//リワード用初期化
		au.initializeMovieReward ();

		addLog("読込開始");
	}


	public void showFunc(){
		show = true;
	}


	public bool getIsReady(){
		//広告が準備されているかの確認
		bool fl = au.isPreparedMovieReward();

		//広告が準備されているかどうかでログの表示を変更
		if(fl == true) {
			addLog("確認 準備完了");
		}
		else {
			addLog("確認 準備未完了");
		}
		// Called every frame while a request is pending, so the readiness log line repeats each
		// frame until the ad is ready.
		return fl;
	}

	void Update(){
		if (show) {
			if (getIsReady ()) {
				show = false;
				au.playMovieReward ();
			}
		}

	}

	//リワード動画再生時の挙動
	public void MovieRewardCallback(ArrayList vars)
	{
		//コールバック内容の取得
		int state = (int)vars[0]; 	//ステータス
		string appName = (string)vars[1]; 	//アプリ名
		string msg = (string)vars[2]; 	//成功コールバックの時は報酬量

		//動画の再生状態毎に処理を分岐
		AdfurikunMovieRewardUtility.ADF_MovieStatus adfState = (AdfurikunMovieRewardUtility.ADF_MovieStatus)state;
		// The status arrives as an int in vars[0] and is cast to ADF_MovieStatus; a status value
		// outside these cases does nothing.
		switch(adfState) {
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:  	//未準備
			addLog(string.Empty +appName+ ":準備が未完了");
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess: 	//準備完了
			addLog(string.Empty +appName+ ":準備完了");
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:  	//再生開始
			addLog(string.Empty +appName+ ":再生開始("+msg+")");
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:	//再生終了（報酬発生）
			// Finished playback is the only status that grants the reward.
			movieADManaC.movieSuccessShow();
			addLog(string.Empty +appName+ ":再生完了");
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying: 	//再生失敗（報酬なし）
			// On failure movieADManaC.showField is called instead, so no reward is given.
			movieADManaC.showField ();
			addLog(string.Empty +appName+ ":再生失敗");
			break;

		case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose: 		//動画を閉じた
			addLog(string.Empty +appName+ ":動画を閉じた");
			break;
		}
	}

	/// <summary>
	/// The body is empty, so every log string built in this class is discarded.
	/// </summary>
	private void addLog(string str) {
	}
}
