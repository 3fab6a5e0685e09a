using UnityEngine;

public class UtilityAds {
	/// <summary>
	/// Shows an interstitial through the cross-promotion waterfall, unless ads were removed (the
	/// RemoveAds rule Lovin follows).
	/// </summary>
	public static void ShowAds () {
		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			CrossPromotion.cp.ShowInterstitial ();
		}
	}
}
