// Stand-in for the Google Mobile Ads (AdMob) plug-in, not its code: no ad network is reachable here,
// so every load fails with a message unless the host or a test sets MobileAds.fill. Events arrive in
// the next frame, as plug-in callbacks do.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class MobileAds
	{
		public static bool fill;

		public static void Initialize(string appId) { Debug.Log("AdMob: initialised " + appId); }

		internal static void Load(Action loaded, Action<AdFailedToLoadEventArgs> failed)
		{
			Player.Post(() =>
			{
				if (fill) loaded();
				else failed(new AdFailedToLoadEventArgs { Message = "Network Error" });
			});
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public AdPosition position;
		public bool visible;

		/// <summary>
		/// The unit id and size are ignored in this stub, unlike the real banner, which uses them
		/// for its request and layout.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }

		public void LoadAd(AdRequest request)
		{
			MobileAds.Load(() =>
			{
				visible = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}, e => OnAdFailedToLoad?.Invoke(this, e));
		}

		public void Hide()
		{
			visible = false;
			Debug.Log("AdMob: banner hidden");
		}

		public void Show()
		{
			visible = true;
			Debug.Log("AdMob: banner shown");
		}

		public void SetPosition(AdPosition adPosition)
		{
			position = adPosition;
			Debug.Log("AdMob: banner at " + adPosition);
		}
	}

	/// <summary>What an interstitial and a rewarded video share: the load, and the events around a show.</summary>
	public class FullScreenAd
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		bool loaded;

		public void LoadAd(AdRequest request)
		{
			MobileAds.Load(() =>
			{
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}, e => OnAdFailedToLoad?.Invoke(this, e));
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log("AdMob: " + GetType().Name + " shown");
			Player.Post(() =>
			{
				OnAdOpening?.Invoke(this, EventArgs.Empty);
				Played();
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			});
		}

		internal virtual void Played() { }
	}

	public class InterstitialAd : FullScreenAd
	{
		public InterstitialAd(string adUnitId) { }
	}

	public class RewardBasedVideoAd : FullScreenAd
	{
		public static RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) { LoadAd(request); }

		internal override void Played()
		{
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			// This stub always rewards one of type coins, unlike the real plugin, which passes the
			// type and amount set for the ad unit.
			OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
		}
	}
}
