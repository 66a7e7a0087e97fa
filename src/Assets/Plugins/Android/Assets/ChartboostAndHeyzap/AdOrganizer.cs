using UnityEngine;

[System.Serializable]
public class AdOrganizer
{
	public static bool canShowAds = true;
	public static float adTimer;
	public static bool shouldCacheAd;
}
