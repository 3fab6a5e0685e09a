/*
 * Drives dialog handlers by sending named messages, then checks the shared flags they flip: the ad
 * flag follows pause and resume, and the dialog flag follows the rate prompt. A separate scene
 * checks that the tween sample cubes move and swing back and that their link button opens a page.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
	[Fact]
	public void DialogFlagsFollowTheirDialogsAndAnimationEventsAct()
	{
		Play(3);
		Do("send Gameplay_Script pause_game_play");
		Assert.True(check.ad);
		Do("send Gameplay_Script resume_game_play");
		Assert.False(check.ad);
		Do("send Gameplay_Script rateUSButton");
		Assert.True(Shown("Rate Us"));
		Assert.True(AppController._isDialog);
		Do("send Fader DestroyFadingObj");
		Assert.False(Shown("Fader"));
		Handler.level_fail_dailoug();
		Do("send Level Fail EnableBtnz");
		Assert.True(Shown("Level Fail Buttons"));
		// Dismissing the rate prompt is expected to move the selected level from 3 to 4 and to
		// clear the dialog flag.
		Do("send Gameplay_Script not_now_rate");
		Assert.Equal(4, Pref("Selected_level"));
		Assert.False(AppController._isDialog);
	}

	[Fact]
	public void ITweenSamplesMoveAndSwingBackAndForth()
	{
		Player.Load("Samples");
		Transform move = Find("MoveCube").transform, rotate = Find("RotateCube").transform;
		Player.Run(1.1f);
		Assert.Equal(2, move.position.x, 2);
		Player.Run(0.3f);
		Assert.Equal(90, rotate.eulerAngles.x, 1);
		Player.Run(0.7f);
		Assert.Equal(0, move.position.x, 2);
		Player.Run(0.3f);
		Assert.Equal(0, rotate.eulerAngles.x, 1);
		Assert.Contains("button: http://itween.pixelplacement.com", Player.Drawn);
		Do("press http://itween.pixelplacement.com");
		Assert.Equal("http://itween.pixelplacement.com", Player.Opened.Single());
	}
}
