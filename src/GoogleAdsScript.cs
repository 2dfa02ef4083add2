using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The banner and the interstitial of Google Mobile Ads, for AdsMana.
/// </summary>
public class GoogleAdsScript : MonoBehaviour {

	private string bannerID_iOS = "YOUR_ADMOB_BANNER_ID_IOS";
	private string bannerID_Android = "YOUR_ADMOB_BANNER_ID_ANDROID";
	private string interID_iOS = "YOUR_ADMOB_INTERSTITIAL_ID_IOS";
	private string interID_Android = "YOUR_ADMOB_INTERSTITIAL_ID_ANDROID";

	private BannerView bannerView;
	private InterstitialAd interstitial;

	public void onBannerStart(){
		bannerView = new BannerView (Application.platform == RuntimePlatform.IPhonePlayer ? bannerID_iOS : bannerID_Android, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest ());
	}

	// A banner not yet made is made now.
	public void onBannerRerode(){
		if (bannerView == null) {
			onBannerStart ();
			return;
		}
		bannerView.LoadAd (new AdRequest ());
	}

	public void onInterLoad(){
		interstitial = new InterstitialAd (Application.platform == RuntimePlatform.IPhonePlayer ? interID_iOS : interID_Android);
		interstitial.LoadAd (new AdRequest ());
	}

	// Shows the interstitial only once it has loaded.
	public void onInterShow(){
		if (interstitial != null && interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}
}
