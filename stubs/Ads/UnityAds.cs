// Stand-in for Unity Ads (UnityEngine.Advertisements): ready only when a test's own call set
// Advertisement.ready; a shown ad is recorded, and its result callback fires when the host ends
// it (Advertisement.EndAd).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed = 0, Skipped = 1, Finished = 2 }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public enum DebugLevel { None = 0 }

		// The host's side of the network.
		internal static bool supported = true, ready, initialized;
		internal static List<string> shown = new List<string>();
		static ShowOptions showing;

		internal static void Reset() { supported = true; ready = false; initialized = false; shown.Clear(); showing = null; }

		public static bool isSupported { get { return supported; } }
		public static bool allowPrecache;
		public static DebugLevel debugLevel;
		public static void Initialize(string appId, bool testMode) { initialized = true; }
		public static bool isReady() { return initialized && ready; }

		public static void Show(string zoneId, ShowOptions options)
		{
			if (!isReady())
			{
				if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Failed);
				return;
			}
			shown.Add(zoneId ?? "default");
			showing = options;
		}

		// The host ends the ad on screen.
		internal static void EndAd(ShowResult result)
		{
			ShowOptions options = showing;
			showing = null;
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
