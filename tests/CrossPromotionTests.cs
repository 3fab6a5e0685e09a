/*
 * Tests of the house cross-promotion: reading the feed into prefs and package lists without
 * installed games, a broken list or feed, the house banner and interstitial, the ad waterfall, the
 * interstitial walk and the rate-us dialog. Each test drives scenes through Player and checks
 * prefs, statics, opened URLs and the log.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class CrossPromotionTests : GameTest
{
	/// <summary>
	/// The house interstitial is the third child of CrossPromotion.cp, and the house banner tested
	/// below is the second, so both depend on the child order under cp.
	/// </summary>
	static GameObject House { get { return CrossPromotion.cp.transform.GetChild(2).gameObject; } }

	/// <summary>
	/// The expected sprite width follows the orientation: 720 in portrait, 1280 in landscape.
	/// </summary>
	[Theory]
	[InlineData(ScreenOrientation.Portrait, 720)]
	[InlineData(ScreenOrientation.LandscapeLeft, 1280)]
	public void FeedFillsPrefsAndListsLeavingInstalledGamesOut(ScreenOrientation orientation, int width)
	{
		Screen.orientation = orientation;
		// Citybus is installed before the load, so only cargotrain and trucker are expected in
		// both package lists, and each count is 2.
		Player.Install("com.example.citybus");
		Player.Load("P-Splash");
		Player.Run(0.2f);
		Assert.Equal("http://127.0.0.1:8765/interstitial.plist", PlayerPrefs.GetString("InterstitialLink"));
		Assert.Equal("http://127.0.0.1:8765/banner.plist", PlayerPrefs.GetString("BannerLink"));
		string[] keys = { "CPF", "Repeat", "NumberOfInterstitialGamesVar", "NumberOfBannerGamesVar", "BannerRefreshTime" };
		Assert.Equal(new[] { "false", "true", "3", "3", "30" }, keys.Select(PlayerPrefs.GetString));
		string[] games = { "com.example.cargotrain", "com.example.trucker" };
		Assert.Equal(games, CrossPromotion.bannerPackages.Cast<string>());
		Assert.Equal(games, CrossPromotion.interstitialPackages.Cast<string>());
		Assert.Equal(2, CrossPromotion.totalBannerLinks);
		Assert.Equal(2, CrossPromotion.totalInterstitialLinks);
		Assert.Equal(2, CrossPromotion.interstitialImages.Count);
		Assert.All(CrossPromotion.interstitialImages.Cast<Sprite>(), s => Assert.Equal(width, s.texture.width));
		// ShowRateUS is 0 after the first splash load and 1 after the splash loads again.
		Assert.Equal(0, Pref("ShowRateUS"));
		Player.Load("P-Splash");
		Assert.Equal(1, Pref("ShowRateUS"));
	}

	[Fact]
	public void InterstitialListWithoutIntCrossPromoFirstOnlyPrints()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		string list = Path.Combine(folder, "interstitial.plist"), main = Path.Combine(folder, "main.plist");
		File.WriteAllText(list, Regex.Replace(File.ReadAllText(Stub("interstitial.plist")), @"\s*<key>IntCrossPromoFirst</key>\s*<string>\w+</string>", ""));
		File.WriteAllText(main, File.ReadAllText(Stub("main.plist")).Replace("http://127.0.0.1:8765/interstitial.plist", new Uri(list).AbsoluteUri));
		Scenes.MainPlistUrl = new Uri(main).AbsoluteUri;
		Player.Load("P-Splash");
		Player.Run(0.2f);
		Assert.Contains("Interstitial No Key", log.ToString());
		Assert.False(PlayerPrefs.HasKey("CPF"));
		Assert.Equal(3, CrossPromotion.totalInterstitialLinks);
	}

	[Fact]
	public void UnreachableFeedPrintsTheError()
	{
		// A connection to port 1 on this machine is expected to be refused; WWW puts that in error
		// and the game logs it.
		Scenes.MainPlistUrl = "http://127.0.0.1:1/main.plist";
		Player.Load("P-Splash");
		Player.Run(0.2f);
		Assert.Matches("Interstial.*refused", log.ToString());
		Assert.False(PlayerPrefs.HasKey("InterstitialLink"));
	}

	[Fact]
	public void HouseBannerRotatesOpensTheShownGameAndGivesWayToAdMob()
	{
		ToMenu();
		GameObject banner = CrossPromotion.cp.transform.GetChild(1).gameObject;
		Assert.True(banner.activeSelf);
		// Trucker is installed after the first click, so after each 30-second refresh the banner
		// offers citybus, then cargotrain again, and the list shrinks to 2.
		Do("send CrossPromotion ClickBanner", "install com.example.trucker", "wait 30", "send CrossPromotion ClickBanner", "wait 30", "send CrossPromotion ClickBanner");
		string[] games = { "com.example.cargotrain", "com.example.citybus", "com.example.cargotrain" };
		Assert.Equal(games.Select(g => "market://details?id=" + g), Player.Opened);
		Assert.Equal(2, CrossPromotion.bannerPackages.Count);
		Do("fill on");
		GoogleMobileAdsDemoScript.adMob.RequestBanner();
		Do("wait 0.1");
		Assert.False(banner.activeSelf);
	}

	[Fact]
	public void HouseInterstitialAfterHomeMutesAndEscapeClosesItForTheNextGame()
	{
		Play(1);
		Do("send Gameplay_Script home");
		// After going home from level 1, the house interstitial is up and the Splash audio is
		// muted. Escape plus a 0.6 s wait closes it, restores the volume and moves linkNumber on
		// to 1.
		AudioSource sound = Find("Splash").GetComponent<AudioSource>();
		Assert.Equal("Main_Menu", Application.loadedLevelName);
		Assert.True(House.activeSelf);
		Assert.Equal(0, sound.volume);
		Do("key Escape", "wait 0.6");
		Assert.False(House.activeSelf);
		Assert.Equal(1, sound.volume);
		Assert.Equal(1, CrossPromotion.linkNumber);
		Assert.True(CrossPromotion.cp.InterstitialIsLoaded());
		Do("send CrossPromotion ShowInterstitial", "send CrossPromotion ClickInterstitial");
		Assert.Equal("market://details?id=com.example.citybus", Player.Opened.Last());
	}

	/// <summary>
	/// Each row turns off one more network: AdMob, then Unity Ads, then AppLovin, leaving the house
	/// ad. CPF "true" goes straight to the house ad, and RemoveAds 1 shows and logs nothing.
	/// </summary>
	[Theory]
	[InlineData("false", true, true, true, 0, "ad here")]
	[InlineData("false", false, true, true, 0, "Unity Ads: ad shown")]
	[InlineData("false", false, false, true, 0, "Cb Pangay failover from Main Menu AppLovin")]
	[InlineData("false", false, false, false, 0, "Custom InterstitialLog")]
	[InlineData("true", true, true, true, 0, "Custom InterstitialLog")]
	[InlineData("false", false, false, false, 1, null)]
	public void WaterfallTriesAdMobUnityAppLovinThenTheHouseAd(string cpf, bool admob, bool unity, bool applovin, int removeAds, string shown)
	{
		MobileAds.fill = admob;
		Advertisement.fill = unity;
		AppLovin.fill = applovin;
		ToMenu();
		PlayerPrefs.SetString("CPF", cpf);
		PlayerPrefs.SetInt("RemoveAds", removeAds);
		log.GetStringBuilder().Clear();
		UtilityAds.ShowAds();
		if (shown == null) Assert.Empty(log.ToString());
		else Assert.Contains(shown, log.ToString());
		Assert.Equal(shown == "Custom InterstitialLog", House.activeSelf);
	}

	[Theory]
	[InlineData("true", 0, 3)]
	[InlineData("false", 3, 0)]
	public void InterstitialWalkWrapsOnlyWithRepeat(string repeat, int linkNumber, int total)
	{
		ToMenu();
		PlayerPrefs.SetString("Repeat", repeat);
		for (int i = 0; i < 3; i++)
		{
			UtilityAds.ShowAds();
			Do("send CrossPromotion CancelInterstitial");
		}
		Assert.Equal(linkNumber, CrossPromotion.linkNumber);
		Assert.Equal(total, CrossPromotion.totalInterstitialLinks);
		Assert.Equal(total > 0, CrossPromotion.cp.InterstitialIsLoaded());
	}

	/// <summary>
	/// Only ShowRateUS 1 with Rated 0 opens the dialog and sets AppController._isDialog, and
	/// closing it clears that flag in every case.
	/// </summary>
	[Theory]
	[InlineData(1, 0, true)]
	[InlineData(1, 1, false)]
	[InlineData(0, 0, false)]
	public void RateUsShowsToAReturningPlayerWhoHasNotRated(int showRateUs, int rated, bool shown)
	{
		ToMenu();
		PlayerPrefs.SetInt("ShowRateUS", showRateUs);
		PlayerPrefs.SetInt("Rated", rated);
		Do("send CrossPromotion ShowRateUsDB");
		Assert.Equal(shown, CrossPromotion.cp.rateUsDB.activeSelf);
		Assert.Equal(shown, AppController._isDialog);
		Do("send CrossPromotion CloseRateUsDB");
		Assert.False(AppController._isDialog);
	}
}
