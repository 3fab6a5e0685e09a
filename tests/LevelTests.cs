/*
 * Runs whole levels through load, start, pause, win and fail, and checks what they write to
 * PlayerPrefs and achievements: unlocked level, fail and win counts, selected level and the
 * menu-return flag. Win and fail are triggered either directly on the handler or by track
 * triggers. The rewarded-video tests check which turn colliders the reward switches off.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void ALevelLoadsStartsPausesAndIsWon()
	{
		ToMenu();
		PlayerPrefs.SetInt("Selected_level", 4);
		PlayerPrefs.SetInt("unlockLevel", 4);
		Do("scene GamePlay");
		Assert.True(Shown("Loading"));
		Assert.True(Shown("Rain"));
		Assert.False(Shown("GamePlayButtons"));
		Do("wait 5.5");
		Assert.Equal("Drive slow on curvy tracks, go and pick up passengers.", Text("ObjectiveText"));
		Do("send Gameplay_Script Ok_dailoug_pressed", "wait 0.6");
		Assert.True(Timerscript.Activate_timer);
		Assert.True(Shown("GamePlayButtons"));
		Assert.True(Shown("Green"));
		Do("key Escape");
		Assert.True(Shown("Pause"));
		Assert.False(Shown("GamePlayButtons"));
		Do("send Gameplay_Script resume_game_play", "send Gameplay_Script Play_horn");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("HornButton").GetComponent<Button>().interactable);
		Do("wait 2");
		Assert.True(Find("HornButton").GetComponent<Button>().interactable);
		Do("send Gameplay_Script change_camera_prespective");
		Assert.True(Shown("Second Camera"));
		Do("send Gameplay_Script change_camera_prespective", "send Gameplay_Script change_camera_prespective");
		Assert.True(Shown("Main Camera"));
		Do("send Gameplay_Script moveOutPanel");
		Assert.True(Find("MovementPanel").GetComponent<Animator>().bools["display_popup_Panel"]);
		// Throttling up and then releasing means the train is braking while it stays in the drop
		// trigger, and about four seconds there completes the level.
		Do("set Slider 0.01", "set Slider 0", "stay DropPassengerTrigger", "wait 4.1");
		Assert.True(Shown("Level Complete"));
		Assert.False(Shown("GamePlayButtons"));
		Assert.True(CrossPromotion.cp.transform.GetChild(2).gameObject.activeSelf);
		// Winning level 4 with unlockLevel at 4 raises it to 5 and counts one level won.
		Assert.Equal(5, Pref("unlockLevel"));
		Assert.Equal(1, Pref("LevelsCount"));
		Assert.Equal(20, KTGameCenter.SharedCenter().achievements["CargoTrainDrivingTransportationTrainee"]);
	}

	[Theory]
	[InlineData(4, 4, 5)]
	[InlineData(2, 4, 4)]
	public void WinUnlocksOnlyFromTheHighestLevel(int level, int unlocked, int after)
	{
		PlayerPrefs.SetInt("unlockLevel", unlocked);
		Play(level);
		Handler.level_complete_dailoug();
		Assert.Equal(after, Pref("unlockLevel"));
	}

	[Fact]
	public void FirstOutcomeWinsAndFailsCountTowardsTheirAchievements()
	{
		// FailCount starts at 4, so the first fail brings it to 5. The later win and fail calls
		// must change nothing, which leaves LevelsCount unset and the complete dialog hidden.
		PlayerPrefs.SetInt("FailCount", 4);
		Play(3);
		Handler.level_fail_dailoug();
		Handler.level_complete_dailoug();
		Handler.level_fail_dailoug();
		Assert.Equal(5, Pref("FailCount"));
		Assert.False(PlayerPrefs.HasKey("LevelsCount"));
		Assert.False(Shown("Level Complete"));
		Assert.False(Timerscript.Activate_timer);
		var best = KTGameCenter.SharedCenter().achievements;
		Assert.Equal(100, best["CargoTrainDrivingFlunked"]);
		Assert.Equal(25, best["CargoTrainDrivingFatalityAdvisor"]);
		Assert.Equal(10, best["CargoTrainDrivingCatastropheKing"]);
	}

	[Theory]
	[InlineData(12, "Main_Menu", 12, "Yes")]
	[InlineData(5, "GamePlay", 6, "")]
	public void NextGoesToTheFollowingLevelOrToTheMenuAfterTheLast(int level, string scene, int selected, string fromGamePlay)
	{
		Play(level);
		Do("send Gameplay_Script next_button_pressed");
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(selected, Pref("Selected_level"));
		Assert.Equal(fromGamePlay, PlayerPrefs.GetString("Coming_From_GP"));
	}

	[Fact]
	public void RestartReloadsTheLevelAndHomeGoesToTheMenu()
	{
		Play(3);
		Do("send Gameplay_Script pause_game_play", "send Gameplay_Script restart_game_play");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("Loading"));
		Assert.True(Shown("Level4(Clone)"));
		Do("send Gameplay_Script home");
		Assert.Equal("Main_Menu", Application.loadedLevelName);
		Assert.True(NewWorking.levels);
	}

	[Theory]
	[InlineData(0, "Train Driving Tutorial")]
	[InlineData(11, "Master your skills by completing this challenging level.")]
	[InlineData(12, "")]
	public void ObjectiveTextFollowsTheLevel(int level, string objective)
	{
		PlayerPrefs.SetInt("Selected_level", level);
		ToMenu();
		Do("scene GamePlay", "wait 5.5");
		Assert.Equal(objective, Text("ObjectiveText"));
	}

	[Fact]
	public void TurnCrashOffersTheVideoWhoseRewardReloadsWithTheBonus()
	{
		// With fill on, a turn crash shows the rewarded-video panel; TurnsCrashOnTheWrongSteering
		// runs without it and expects no panel.
		Do("fill on");
		PlayerPrefs.SetInt("unlockLevel", 5);
		Play(1);
		Do("exit AngleLeft", "wait 1.1");
		Assert.True(Shown("Level Fail"));
		Assert.True(Shown("Rewarded Video Panel"));
		Assert.False(CrossPromotion.cp.transform.GetChild(2).gameObject.activeSelf);
		Do("send Gameplay_Script show_Reward_Ad", "wait 0.1");
		Assert.True(Shown("Rewarded Success Panel"));
		Do("wait 6", "send Gameplay_Script RewardedSuccessPanelCloseClicked");
		Assert.False(Find("AngleLeft").GetComponent<BoxCollider>().enabled);
		Assert.Equal(1, Pref("RewardedVideo"));
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(9, false)]
	[InlineData(10, false)]
	[InlineData(11, false)]
	[InlineData(0, true)]
	public void SuccessPanelSwitchesOffTheTurnCollidersOfItsLevel(int level, bool kept)
	{
		// Both reward prefs are cleared so that only the selected level decides the collider
		// state: level 0 keeps its colliders and the other levels lose them.
		PlayerPrefs.SetInt("RewardedVideo", 0);
		PlayerPrefs.SetInt("rewardVideoWatched", 0);
		PlayerPrefs.SetInt("Selected_level", level);
		ToMenu();
		Do("scene GamePlay", "send Gameplay_Script RewardedSuccessPanelCloseClicked");
		Assert.Equal(kept, Find("AngleLeft").GetComponent<BoxCollider>().enabled);
		Assert.Equal(kept, Find("AngleRight").GetComponent<BoxCollider>().enabled);
	}
}
