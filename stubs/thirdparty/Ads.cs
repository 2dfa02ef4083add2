// Plain stand-ins for the ad services: Unity Ads (UnityEngine.Advertisements), Adfurikun and Nend
// (NendUnityPlugin.AD); Google Mobile Ads is GoogleAdsScript.cs. No ad is shown: a video "plays"
// at once and reports through the game's own callback as the service would; banners, icons and
// interstitials log what they are asked.
using System;
using System.Collections;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId) { Debug.Log("[Unity Ads] Initialize " + gameId); isInitialized = true; }
		public static bool IsReady(string placementId) { return isInitialized; }
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("[Unity Ads] video " + placementId + " played");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

public class AdfurikunMovieRewardUtility
{
	public enum ADF_MovieStatus { NotPrepared, PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }

	public static readonly AdfurikunMovieRewardUtility instance = new AdfurikunMovieRewardUtility();
	GameObject src;
	bool prepared;

	public void setMovieRewardSrcObject(GameObject go) { src = go; }
	public void initializeMovieReward() { prepared = true; Report(ADF_MovieStatus.PrepareSuccess, ""); }
	public bool isPreparedMovieReward() { return prepared; }
	public void playMovieReward()
	{
		Debug.Log("[Adfurikun] video played");
		Report(ADF_MovieStatus.StartPlaying, "");
		Report(ADF_MovieStatus.FinishedPlaying, "1");
		Report(ADF_MovieStatus.AdClose, "");
	}

	/// <summary>Calls MovieRewardCallback(ArrayList{state, appName, message}) on the source object, as the plug-in's message does.</summary>
	void Report(ADF_MovieStatus state, string message)
	{
		if (src == null) return;
		foreach (MonoBehaviour b in src.All<MonoBehaviour>())
			UnityStandIn.Engine.Send(b, "MovieRewardCallback", new ArrayList { (int)state, "stand-in", message });
	}
}

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public void Resume() { Debug.Log("[Nend] banner " + name + " resumed"); }
	}

	public class NendAdIcon : MonoBehaviour
	{
		public void Show() { Debug.Log("[Nend] icon " + name + " shown"); }
		public void Hide() { Debug.Log("[Nend] icon " + name + " hidden"); }
		public void setLeft(float left) { Debug.Log("[Nend] icon " + name + " left " + left); }
	}

	public class NendAdInterstitial
	{
		public static readonly NendAdInterstitial Instance = new NendAdInterstitial();
		public void Load(string apiKey, string spotId) { Debug.Log("[Nend] interstitial loaded " + spotId); }
		public void Show(string spotId) { Debug.Log("[Nend] interstitial shown " + spotId); }
		public void Finish(string spotId) { Debug.Log("[Nend] exit interstitial shown " + spotId); }
	}
}

