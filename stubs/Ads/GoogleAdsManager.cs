// Stand-in for the game's AdMob glue (GoogleAdsManager, GoogleAdsManagerMP) and Google Mobile Ads' interstitial: nothing ever loads or shows.
using UnityEngine;

public class InterstitialAd
{
	public bool IsLoaded() { return false; }
	public void Show() { }
}

public class GoogleAdsManager : MonoBehaviour
{
	public static GoogleAdsManager admobinstance;
	public static InterstitialAd interstitial = new InterstitialAd();

	void Awake() { admobinstance = this; }
	public void RequestInterstitial() { }
}

public class GoogleAdsManagerMP : MonoBehaviour
{
	public static GoogleAdsManagerMP admobinstance;
	public InterstitialAd interstitial = new InterstitialAd();

	void Awake() { admobinstance = this; }
	public void RequestInterstitial() { }
}
