// Stand-in for the AppLovin plug-in, not its code: no ad network is reachable here, so a preload
// sends LOADINTERFAILED to the listener object unless the host or a test sets AppLovin.fill. Events
// reach the listener through SendMessage in the next frame, as plug-in callbacks do.
using UnityEngine;

public static class AppLovin
{
	public static bool fill;
	static string listener;
	static bool preloaded;

	public static void InitializeSdk() { Debug.Log("AppLovin: SDK initialised"); }

	public static void SetSdkKey(string sdkKey) { }

	public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

	public static void PreloadInterstitial()
	{
		Player.Post(() =>
		{
			preloaded = fill;
			Send(fill ? "LOADEDINTER" : "LOADINTERFAILED");
		});
	}

	public static bool HasPreloadedInterstitial() { return preloaded; }

	public static void ShowInterstitial()
	{
		if (!preloaded) return;
		preloaded = false;
		Player.Post(() =>
		{
			Send("DISPLAYEDINTER");
			Send("HIDDENINTER");
		});
	}

	static void Send(string ev)
	{
		GameObject target = GameObject.Find(listener ?? "");
		if (target) target.SendMessage("onAppLovinEventReceived", ev);
	}
}
