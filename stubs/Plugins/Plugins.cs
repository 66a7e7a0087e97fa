// Stand-ins for the game's small native plugins: AndroidNativeShare (shares a screenshot through
// Android; here the share is recorded), ImmersiveMode (Android's full-screen mode; recorded) and
// RTSCam (the garage's orbiting camera script; a plain behaviour that the garage enables).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidNativeShare : MonoBehaviour
{
	internal List<string> shared = new List<string>();

	public IEnumerator ShareScreenshot(string title, string text)
	{
		// The plugin waits for the frame to be drawn before it takes the screenshot.
		yield return null;
		shared.Add(title + ": " + text);
	}
}

public static class ImmersiveMode
{
	internal static bool activityAdded;
	public static void AddCurrentActivity() { activityAdded = true; }
}

public class RTSCam : MonoBehaviour { }
