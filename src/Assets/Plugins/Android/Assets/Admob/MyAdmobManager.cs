using UnityEngine;
using GoogleMobileAds.Api;

[System.Serializable]
public class MyAdmobManager : MonoBehaviour {

	// replace these with your own ad unit ids from the AdMob dashboard
	public static string INTERSTITIAL_ID_ANDROID = "YOUR_ADMOB_INTERSTITIAL_ID";
	public static string BANNER_ID_ANDROID = "YOUR_ADMOB_BANNER_ID";

	private static InterstitialAd interstitial;
	private static BannerView topBanner;

	public static void requestInterstitial()
	{
		if(Globals.hasRemoveAds) return;
		if(interstitial != null) interstitial.Destroy();
		interstitial = new InterstitialAd(INTERSTITIAL_ID_ANDROID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public static bool hasCachedInsterstitial()
	{
		if(Globals.hasRemoveAds) return false;
		return interstitial != null && interstitial.IsLoaded();
	}

	public static void showInterstitial()
	{
		if(Globals.hasRemoveAds) return;
		if(hasCachedInsterstitial())
			interstitial.Show();
	}

	// requestNew: load a fresh banner, else show the one already loaded
	public static void showTopBanner(bool requestNew)
	{
		if(Globals.hasRemoveAds) return;
		if(topBanner == null || requestNew)
		{
			if(topBanner != null) topBanner.Destroy();
			topBanner = new BannerView(BANNER_ID_ANDROID, AdSize.SmartBanner, AdPosition.Top);
			topBanner.LoadAd(new AdRequest.Builder().Build());
		}
		topBanner.Show();
	}

	public static void hideBanner()
	{
		if(topBanner != null)
			topBanner.Hide();
	}
}
