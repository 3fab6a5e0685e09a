/*
 * Tests of the ad code as seen through its static flags and the log: AdMob loads and banner
 * placement, and AppLovin preloading.
 */
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
	[Fact]
	public void AdMobFlagsFollowTheLoadsAndBothBannersMoveTogether()
	{
		ToMenu();
		Assert.Contains("HandleFailedToReceiveAd event received with message: Network Error", log.ToString());
		Assert.False(AppControllerAds.isAdMobBannerShowing);
		GoogleMobileAdsDemoScript ads = GoogleMobileAdsDemoScript.adMob;
		Do("fill on");
		ads.ShowRewardBasedVideo();
		ads.RequestBanner();
		ads.RequestInterstitial();
		// The requests show in the flags only after a frame has run, and the interstitial flag
		// needs one more frame to clear after ShowInterstitial.
		Player.Frame();
		Assert.True(AppControllerAds.isAdMobBannerShowing);
		Assert.True(ads.IsVideoLoaded());
		ads.ShowInterstitial();
		Assert.True(AppControllerAds.isAdmobIntLoading);
		Player.Frame();
		Assert.False(AppControllerAds.isAdmobIntLoading);
		ads.SetBannerPosition(GoogleMobileAdsDemoScript.BannerPosition.Top);
		Assert.Equal(new Vector2(0, 1), ads.cpBanner.anchorMin);
		Assert.Equal(new Vector2(1, 1), ads.cpBanner.anchorMax);
		Assert.Equal(new Vector2(0.5f, 1), ads.cpBanner.pivot);
		Assert.Contains("AdMob: banner at Top", log.ToString());
	}

	/// <summary>
	/// With AppLovin fill on, RemoveAds 0 lets the splash preload an interstitial and RemoveAds 1
	/// stops it.
	/// </summary>
	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void LovinPreloadsUnlessAdsAreRemoved(int removeAds, bool preloaded)
	{
		AppLovin.fill = true;
		PlayerPrefs.SetInt("RemoveAds", removeAds);
		Player.Load("P-Splash");
		Player.Frame();
		Assert.Equal(preloaded, AppLovin.HasPreloadedInterstitial());
	}

	[Fact]
	public void LovinPreloadsAgainOnceAnInterstitialIsHidden()
	{
		Player.Load("P-Splash");
		Player.Frame();
		Assert.Contains("AppLovin Event Recieved : LOADINTERFAILED", log.ToString());
		AppLovin.fill = true;
		// The 0.05 s wait gives the game frames to answer the HIDDENINTER event with a new preload
		// before the check.
		Do("send AppLovin onAppLovinEventReceived HIDDENINTER", "wait 0.05");
		Assert.True(AppLovin.HasPreloadedInterstitial());
	}
}
