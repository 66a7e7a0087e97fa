// Stand-in for the AdColony SDK: a video is available only when a test's own call set
// AdColony.videoAvailable; a shown video is recorded, and OnVideoFinished fires when the host
// ends it (AdColony.EndVideo).
using System;
using System.Collections.Generic;

public static class AdColony
{
	public delegate void VideoFinishedDelegate(bool ad_shown);

	// The host's side of the network.
	internal static bool videoAvailable, configured, showing;
	internal static List<string> shown = new List<string>();

	internal static void Reset() { videoAvailable = false; configured = false; showing = false; shown.Clear(); OnVideoFinished = null; }

	public static VideoFinishedDelegate OnVideoFinished;

	public static void Configure(string appVersion, string appId, params string[] zoneIds) { configured = true; }
	public static bool IsVideoAvailable(string zoneId) { return configured && videoAvailable; }

	public static bool ShowVideoAd(string zoneId)
	{
		if (!IsVideoAvailable(zoneId)) return false;
		shown.Add(zoneId);
		showing = true;
		return true;
	}

	// The host ends the video on screen.
	internal static void EndVideo(bool watchedFull)
	{
		if (!showing) return;
		showing = false;
		if (OnVideoFinished != null) OnVideoFinished(watchedFull);
	}
}
