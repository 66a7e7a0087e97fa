// Stand-in for the Chartboost SDK (Chartboost, ChartboostAndroid): an interstitial or the more-apps
// page is cached only when a test's own call set Chartboost.hasFill; a shown ad is recorded.
using System;
using System.Collections.Generic;

public static class Chartboost
{
	// The host's side of the network.
	internal static bool hasFill;
	internal static HashSet<string> cached = new HashSet<string>();
	internal static List<string> shown = new List<string>();
	internal static bool initialized, impressionsUseActivities;

	internal static void Reset() { hasFill = false; cached.Clear(); shown.Clear(); initialized = false; impressionsUseActivities = false; }

	public static Action<string> didCacheInterstitialEvent;
	public static Action<string, string> didFailToCacheInterstitialEvent;
	public static Action<string> didCacheMoreAppsEvent;
	public static Action<string, string> didFailToCacheMoreAppsEvent;

	public static void init(string appId, string appSignature, string a, string b, bool shouldRequestInterstitialsInFirstSession) { initialized = true; }

	static void Cache(string key, string location, Action<string> done, Action<string, string> failed)
	{
		if (hasFill) { cached.Add(key); if (done != null) done(location); }
		else if (failed != null) failed(location, "No ad found");
	}

	public static void cacheInterstitial(string location) { Cache("interstitial " + location, location, didCacheInterstitialEvent, didFailToCacheInterstitialEvent); }
	public static bool hasCachedInterstitial(string location) { return cached.Contains("interstitial " + location); }
	public static void cacheMoreApps(string location) { Cache("moreapps " + location, location, didCacheMoreAppsEvent, didFailToCacheMoreAppsEvent); }
	public static bool hasCachedMoreApps(string location) { return cached.Contains("moreapps " + location); }

	static void Show(string key)
	{
		if (cached.Remove(key)) shown.Add(key);
	}

	public static void showInterstitial(string location) { Show("interstitial " + location); }
	public static void showMoreApps(string location) { Show("moreapps " + location); }
}

public static class ChartboostAndroid
{
	public static void setImpressionsUseActivities(bool use) { Chartboost.impressionsUseActivities = use; }
}
