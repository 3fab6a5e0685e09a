// Stand-in for the Unity Ads plug-in, not its code: no ad network is reachable here, so it is never
// ready unless the host or a test sets Advertisement.fill.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool fill;

		public static bool isInitialized { get { return fill; } }

		public static void Initialize(string gameId, bool testMode) { Debug.Log("Unity Ads: initialising " + gameId); }

		public static bool IsReady() { return fill; }

		public static void Show() { Debug.Log("Unity Ads: ad shown"); }
	}
}
