using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Shows interstitial ads. Callers take it from their own GameObject in Start, so the client is
/// set up and the first ad requested in Awake.
/// </summary>
public class AdmobManager : MonoBehaviour {

	public string interstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	IGoogleMobileAdsInterstitialClient interstitial;

	void Awake () {
		interstitial = new InterstitialClient();
		interstitial.CreateInterstitialAd(interstitialAdUnitId);
		interstitial.LoadAd(new AdRequest());
	}

	/// <summary>
	/// Shows the loaded ad, if there is one, and requests the next.
	/// </summary>
	public void ShowInterstitialAd () {
		if (interstitial.IsLoaded())
		{
			interstitial.ShowInterstitial();
		}
		interstitial.LoadAd(new AdRequest());
	}
}
