using UnityEngine;

// Kept across levels from the first scene: after an interstitial is shown, the next ones are cached
[System.Serializable]
public class AdOrganizer : MonoBehaviour
{
	public static bool canShowAds = true;
	public static float adTimer;
	public static bool shouldCacheAd;

	public void Start ()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void Update ()
	{
		if (shouldCacheAd) {
			shouldCacheAd = false;
			MyPopupAdsManager.cacheInterstitials();
		}
	}
}
