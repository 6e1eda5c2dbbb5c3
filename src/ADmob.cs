using UnityEngine;

public class ADmob : MonoBehaviour {

	/// <summary>
	/// Loaded once in Awake and never reloaded.
	/// </summary>
	GoogleMobileAds.Api.InterstitialAd interstitial;
	float adTime;

	void Awake()
	{
		Debug.Log ("Start");
		// Initialize an InterstitialAd.
		interstitial = new GoogleMobileAds.Api.InterstitialAd ("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		// Create an empty ad request.
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder ().Build ();
		// Load the interstitial with the request.
		interstitial.LoadAd (request);
	}

	void ADShow()
	{
		// If the ad has not finished loading, nothing is shown, and no new load is requested.
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}
}
