/*
 * Starts the AppLovin SDK on Awake and, on Start when the RemoveAds preference is 0 or unset, sets
 * the SDK key, initializes again and preloads an interstitial.
 */
using UnityEngine;

public class Lovin : MonoBehaviour
{
	private void Awake()
	{
		AppLovin.InitializeSdk();
		AppLovin.SetUnityAdListener("AppLovin");
	}
	
	void Start() 
	{
		if(PlayerPrefs.GetInt("RemoveAds")==0)
		{
			AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
			AppLovin.InitializeSdk();
			AppLovin.PreloadInterstitial();
		}
	}

	private void onAppLovinEventReceived(string ev)
	{
		Debug.Log("AppLovin Event Recieved : " + ev);
		if (ev.Contains("DISPLAYEDINTER"))
		{
			
		}
		else if (ev.Contains("HIDDENINTER"))
		{
			// A new interstitial is preloaded each time one is hidden, so one can be ready for the
			// next show.
			AppLovin.PreloadInterstitial();
			
		}
		else if (ev.Contains("LOADEDINTER"))
		{
			Debug.Log("AppLovin is loaded");
			
		}
		else if (string.Equals(ev, "LOADINTERFAILED"))
		{
			
		}
	}
}
