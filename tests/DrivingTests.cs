/*
 * Checks throttle, brake, steering and the HUD readouts by setting the slider and scrollbar,
 * waiting, and then reading the speed factor, camera offsets and texts. Each test starts from
 * Play(2), so level 2 is loaded and its OK dialog is already dismissed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : GameTest
{
	[Fact]
	public void ThrottleBrakeButtonSteeringAndSpeedReadout()
	{
		Play(2);
		// A single jump to 0.01 from rest leaves the factor at 0 (see the next test), while this
		// two-step move lands on 0.0105 at once.
		Do("set Slider 0.01", "set Slider 0.0105");
		Assert.Equal(0.0105f, UserPrefs.coasterSpeedFactor);
		Assert.Equal(0.775f, Find("Engine").GetComponent<AudioSource>().volume, 4);
		Do("send HUD BreakDown");
		Assert.Equal(0.0001f, UserPrefs.coasterSpeedFactor);
		Assert.False(Find("BreakButton").GetComponent<Button>().interactable);
		// Braking holds the factor at 0.0001 with the button disabled; after 1.3 seconds both the
		// factor and the slider are at 0 and the button is usable again.
		Do("wait 1.3");
		Assert.Equal(0, UserPrefs.coasterSpeedFactor);
		Assert.Equal(0, Find("Slider").GetComponent<Slider>().value);
		Assert.True(Find("BreakButton").GetComponent<Button>().interactable);
		Do("set Scroll 0.8", "send HUD scrollbackToDefault");
		Assert.Equal(0.5f, Find("Scroll").GetComponent<Scrollbar>().value);
		HUD hud = Find("HUD").GetComponent<HUD>();
		hud.showCoasterSpeed(3);
		Assert.Equal("8", Text("SpeedText"));
		hud.showCoasterSpeed(2);
		Assert.Equal("2", Text("SpeedText"));
		// The test brakes, releases and restarts, then repeats the same start to confirm that the
		// brake still works on the reloaded level.
		Do("set Slider 0.01", "set Slider 0.0105", "send HUD BreakDown", "set Slider 0", "send HUD restartGame");
		Assert.True(Shown("Loading"));
		Do("wait 5.5", "send Gameplay_Script Ok_dailoug_pressed", "wait 0.1", "set Slider 0.01", "set Slider 0.0105", "send HUD BreakDown");
		Assert.Equal(0.0001f, UserPrefs.coasterSpeedFactor);
	}

	[Fact]
	public void SharpRiseRampsAndBrakeCreepsThenStops()
	{
		Play(2);
		Do("set Slider 0.01");
		Assert.Equal(0, UserPrefs.coasterSpeedFactor);
		Do("wait 1.85");
		Assert.Equal(0.0001f, UserPrefs.coasterSpeedFactor, 6);
		Do("set Slider 0");
		// Releasing the slider while creeping sets the factor to 0.002, which then decays to 0
		// somewhere between 3.4 and 3.6 seconds.
		Assert.Equal(0.002f, UserPrefs.coasterSpeedFactor);
		Do("wait 3.4");
		Assert.True(UserPrefs.coasterSpeedFactor > 0);
		Do("wait 0.2");
		Assert.Equal(0, UserPrefs.coasterSpeedFactor);
	}

	[Fact]
	public void TrainCameraTimerAndTutorialHints()
	{
		Play(2);
		Do("wait 5");
		Assert.Equal("00:05", Text("Count Up"));
		Transform coaster = Find("Coaster").transform, camera = Find("Main Camera").transform;
		Do("set Slider 0.01", "set Slider 0.0105", "wait 1");
		Assert.InRange(coaster.position.z, 29.5f, 30.5f);
		Assert.Equal("110", Text("SpeedText"));
		Assert.False(Shown("SliderUpHint"));
		Assert.Equal(coaster.position + new Vector3(0, 6, -15), camera.position);
		Do("send HUD changeCamera");
		Assert.Equal(coaster.position + new Vector3(0, 3, 2), camera.position);
		Do("enter SpeedDroped");
		Vector3 held = camera.position;
		Do("wait 1");
		Assert.Equal(held, camera.position);
		Do("send Main Camera EnableOrginalCameraView");
		Assert.Equal(coaster.position + new Vector3(0, 6, -15), camera.position);
		Do("exit MoveRight", "wait 1");
		Assert.True(coaster.position.x < 0);
		Do("send Count Up StopTimer");
		string stoppedAt = Text("Count Up");
		Do("wait 1");
		Assert.Equal(stoppedAt, Text("Count Up"));
		Do("send Gameplay_Script Play_horn");
		Assert.False(Shown("HornButtonHint"));
		Do("enter ExternalCart");
		Vector3 stopped = coaster.position;
		Do("set Slider 0.0006", "wait 1");
		Assert.Equal(stopped, coaster.position);
		Assert.False(Shown("Wagon"));
	}
}
