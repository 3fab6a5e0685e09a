/*
 * Drives the track triggers of levels 1 and 2 by entering, staying in or exiting named colliders,
 * then reads the shared flags, HUD text and active track. A crash shows either as the engine car
 * being gone or as the fail dialog being shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrackTests : GameTest
{
	[Fact]
	public void TriggersStopWarnSignalRunOtherTrainsAndCrash()
	{
		Play(2);
		Do("enter StopTrain");
		Assert.True(GamePlay.IsReached);
		Do("enter SlowSpeed", "wait 1.1");
		Assert.True(Shown("Red"));
		Assert.Equal("Slow down to avoid crash !!", Text("RequiredSpeed"));
		Do("wait 2");
		Assert.False(Shown("Red"));
		Do("enter TurnLeftTutorial");
		Assert.True(Shown("TurnLeftHint"));
		Do("enter TurnRightTutorial");
		Assert.True(Shown("TurnRightHint"));
		Do("enter StartExternalCoaster", "wait 1");
		Assert.True(Shown("Seat"));
		Assert.True(Find("ExternalTrain").transform.position.z > 0);
		Do("enter StopExternalCoaster");
		Assert.False(Find("ExternalTrain").GetComponent<RollerCoasterAuto>().enabled);
		Do("enter PickPassengerTextTrigger");
		Assert.Equal("Slow down to pick up passengers!!", Text("RequiredSpeed"));
		Do("enter LevelFail", "wait 1.1");
		Assert.Equal("You did not pick the passengers..", Text("RequiredSpeed"));
		Assert.True(Shown("Level Fail"));
	}

	[Fact]
	public void CargoIsPickedOnlyWhileBrakingAndItsCutsceneReturnsTheHud()
	{
		Play(1);
		// Staying in the pick trigger without braking picks nothing. After a throttle and release
		// the same stay picks the cargo and starts the cutscene, which hands back the HUD after
		// six seconds.
		Do("stay PickCargo", "wait 3.1");
		Assert.False(GamePlay.IsCargoPicked);
		Do("set Slider 0.01", "set Slider 0", "stay PickCargo", "wait 3.1");
		Assert.True(GamePlay.IsCargoPicked);
		Assert.True(Shown("Animated Camera"));
		Assert.False(Shown("Panel"));
		Do("wait 6");
		Assert.False(Shown("Animated Camera"));
		Assert.True(Shown("Panel"));
		Assert.Equal("Now deliver this cargo to the destination !!", Text("RequiredSpeed"));
		// Once the cargo is picked, this fail trigger no longer fails the level.
		Do("enter CargoLevelFail", "wait 1.1");
		Assert.False(Shown("Level Fail"));
	}

	[Theory]
	[InlineData("SpeedControllerHalf", "0.01", false)]
	[InlineData("SpeedControllerHalf", "0.0101", true)]
	[InlineData("SpeedControllerHalfAbove", "0.0134", true)]
	[InlineData("SpeedAboveHalfRequired", "0.01", true)]
	public void SpeedLimitsAllowExactlyTheirShareOfTheThrottle(string trigger, string throttle, bool crashed)
	{
		Play(2);
		Do("set Slider " + throttle, "enter " + trigger);
		Assert.Equal(crashed, !Shown("Engine Car"));
	}

	[Theory]
	[InlineData("MoveRight", "0.5", "WrongTrack")]
	[InlineData("MoveLeft", "0.5", "WrongTrack")]
	[InlineData("MoveRight", "0.6", "Track")]
	[InlineData("MoveLeft", "0.4", "Track")]
	public void HalfSteeringIsWrongAtBothJunctions(string junction, string steering, string track)
	{
		Play(2);
		Do("set Scroll " + steering, "exit " + junction);
		Assert.Equal(track, Find("RollerCoasterController").GetComponent<RollerCoasterController>().track.name);
	}

	[Theory]
	[InlineData("AngleRight", "0.5", true)]
	[InlineData("AngleLeft", "0.4", false)]
	public void TurnsCrashOnTheWrongSteering(string turn, string steering, bool crashed)
	{
		Play(2);
		Do("set Scroll " + steering, "exit " + turn, "wait 1.1");
		Assert.Equal(crashed, Shown("Level Fail"));
		Assert.False(Shown("Rewarded Video Panel"));
	}

	[Fact]
	public void RequiredSpeedUsesTheCapSetLeavingSpeedDroped()
	{
		Play(2);
		// Leaving SpeedDroped caps the slider at 0.015, and the indicator then asks for 100 kmph.
		Do("exit SpeedDroped", "enter SpeedControllerHalfAboveIndicator", "wait 0.6");
		Assert.Equal(0.015f, Find("Slider").GetComponent<Slider>().maxValue);
		Assert.Equal("Speed Required : 100kmph", Text("RequiredSpeed"));
	}
}
