// Stand-in for the AdMob SDK (GoogleMobileAds.Api) that MyAdmobManager wraps: an interstitial
// loads only when a test's own call set InterstitialAd.hasFill; shown ads and banners are recorded.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public enum AdSize { SmartBanner = 0 }
	public enum AdPosition { Top = 0 }

	public class InterstitialAd
	{
		// The host's side of the network.
		internal static bool hasFill;
		internal static List<string> shown = new List<string>();
		internal static void Reset() { hasFill = false; shown.Clear(); }

		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { loaded = hasFill; }
		public bool IsLoaded() { return loaded; }
		public void Destroy() { loaded = false; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			shown.Add(adUnitId);
		}
	}

	public class BannerView
	{
		internal static List<BannerView> banners = new List<BannerView>();
		internal readonly AdPosition position;
		internal bool visible, loaded;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.position = position;
			banners.Add(this);
		}

		public void LoadAd(AdRequest request) { loaded = true; visible = true; }
		public void Show() { visible = true; }
		public void Hide() { visible = false; }
		public void Destroy() { banners.Remove(this); }
	}
}
