// Plain stand-in for the game's Google Mobile Ads wrapper, GoogleAdsScript: the ad service is not
// rebuilt, so the four methods that AdsMana calls only log what they are asked; an interstitial is
// shown once one has been loaded.
using UnityEngine;

public class GoogleAdsScript : MonoBehaviour {

	bool interLoaded;

	public void onBannerStart(){ Debug.Log ("[Google Ads] banner"); }

	public void onBannerRerode(){ Debug.Log ("[Google Ads] banner reloaded"); }

	public void onInterLoad(){
		interLoaded = true;
		Debug.Log ("[Google Ads] interstitial loaded");
	}

	public void onInterShow(){
		if (interLoaded) {
			Debug.Log ("[Google Ads] interstitial shown");
		}
	}
}
