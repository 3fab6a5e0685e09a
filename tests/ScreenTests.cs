/*
 * Checks the start-up screens and two helper classes. The consent and splash timing is read from
 * the scene name after timed runs, aspect-ratio reduction is checked together with its logged
 * line, and conversions are checked between design units and screen pixels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	[Fact]
	public void ConsentFirstStartPolicyDeclineThenAccept()
	{
		Player.Load("P-Consent");
		Assert.True(Shown("ConsentPanel"));
		// 0.5625 is 9 / 16, a portrait aspect.
		Assert.Equal(0.5625f, Camera.main.aspect);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(60, Application.targetFrameRate);
		Do("send PrivacyBtn ClickMeBtnEvent");
		Assert.Equal("https://privacy-policy.example/home", Player.Opened.Single());
		// Declining asks to quit and stores the Accepted key but stays on the consent scene;
		// accepting stores 1 and moves on to the splash.
		Do("send DeclineBtn ClickMeBtnEvent");
		Assert.True(Player.QuitAsked);
		Assert.True(PlayerPrefs.HasKey("Accepted"));
		Assert.Equal("P-Consent", Application.loadedLevelName);
		Do("send AcceptBtn ClickMeBtnEvent");
		Assert.Equal(1, Pref("Accepted"));
		Assert.Equal("P-Splash", Application.loadedLevelName);
	}

	[Fact]
	public void ReturningPlayerGoesToTheSplashAfterOneSecond()
	{
		PlayerPrefs.SetInt("Accepted", 1);
		Player.Load("P-Consent");
		Assert.False(Shown("ConsentPanel"));
		Assert.True(Shown("Loading"));
		// With consent already stored, the panel is skipped and the splash loads between 0.9 and
		// 1.1 seconds.
		Player.Run(0.9f);
		Assert.Equal("P-Consent", Application.loadedLevelName);
		Player.Run(0.2f);
		Assert.Equal("P-Splash", Application.loadedLevelName);
	}

	[Fact]
	public void AspectRatioOverloadsReduceTheResolution()
	{
		Vector2 ratio = new Vector2(16, 9);
		// 1920 and 1080 share a greatest divisor of 120, which gives 16:9; swapping them gives
		// 9:16.
		Assert.Equal(ratio, AspectRatio.GetAspectRatio(1920, 1080));
		Assert.Equal(ratio, AspectRatio.GetAspectRatio(new Vector2(1920, 1080)));
		Assert.Equal(ratio, AspectRatio.GetAspectRatio(1920, 1080, true));
		Assert.Equal(ratio, AspectRatio.GetAspectRatio(new Vector2(1920, 1080), true));
		Assert.Equal(new Vector2(9, 16), AspectRatio.GetAspectRatio(1080, 1920, false));
		// Exactly two of the four 1920x1080 calls are expected to print the ratio line.
		Assert.Equal(2, log.ToString().Split('\n').Count(l => l.StartsWith("Aspect ratio is 16:9 (Resolution: 1920x1080)")));
	}

	[Fact]
	public void DesignSpaceConvertsToAndFromScreenPixels()
	{
		// Each pair is a round trip with a factor of 1.5: 360 design units become 540 pixels wide
		// and 640 become 960 high.
		Assert.Equal(540, AppControllerAds.getMWidth(360), 3);
		Assert.Equal(360, AppControllerAds.getRWidth(540), 3);
		Assert.Equal(960, AppControllerAds.getMHeight(640), 3);
		Assert.Equal(640, AppControllerAds.getRHeight(960), 3);
	}

	[Fact]
	public void SplashLoadsTheMenuAndHidesItsSpriteOnceLoaded()
	{
		Player.Load("P-Splash");
		// The menu loads between 2.9 and 3.1 seconds, which is why ToMenu runs for 3.2.
		Player.Run(2.9f);
		Assert.True(Find("Splash").GetComponent<SpriteRenderer>().enabled);
		Player.Run(0.2f);
		Assert.Equal("Main_Menu", Application.loadedLevelName);
		Assert.False(Find("Splash").GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void LevelLoaderShowsTheTrainAndSpawnsTheLevelOutsideTheMenu()
	{
		UserPrefs.currentTrain = 1;
		ToMenu();
		Assert.True(Shown("Train1"));
		Assert.False(Shown("Train0"));
		Assert.False(Shown("RollerCoasterController"));
		PlayerPrefs.SetInt("Selected_level", 10);
		Do("scene GamePlay");
		Assert.True(Shown("Train1"));
		Assert.True(Shown("Level7(Clone)"));
	}
}
