/*
 * Checks the title screen: the robot's waypoint wandering, the play sequence with its tutorial and
 * its timed hand-over to the level, and the scores and credits popups. It also checks small
 * effects such as the reactor flame, the wind on the bubbles, the title's scale and the UniSwf
 * stage. Inactive objects are reached with Engine.Find, since activeSelf is asserted false on what
 * it returns.
 */
using System;
using System.Linq;
using pumpkin.display;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void RobotWandersFromWaypointToWaypointFacingTheNextAndOneFacebookManagerIsMade()
	{
		Start();
		var robot = Find("robot").transform;
		// These are the positions of wp1 to wp14. After each 1.5 s wait the robot must sit exactly
		// on one of them, and its facing at the first stop must match the side of the next stop.
		var waypoints = Enumerable.Range(1, 14).Select(i => Find("wp" + i).transform.position).ToList();
		Run("wait 1.5");
		var first = robot.position;
		bool facesRight = robot.localScale.x > 0;
		Assert.Contains(first, waypoints);
		Run("wait 1.5");
		Assert.Contains(robot.position, waypoints);
		Assert.Equal(robot.position.x >= first.x, facesRight);
		Assert.Single(FacebookManager.sessionOpenedEvent.GetInvocationList());
	}

	[Fact]
	public void PlayRunsTheExitAnimationAndLoadsTheLevelOnce()
	{
		Start();
		// The second click, made with tuto reset to 0, is ignored, so no tutorial appears. The
		// exit then runs on a timeline: at 2.2 s the robot is turned to -90 and scaled to 3, and
		// at 5 s the splash sits under bkg. At 7 s the mask is at least half opaque, and at 7.5 s
		// the level is loaded with music and facebook_manager kept.
		Run("pref tuto 1", "click zone_play", "pref tuto 0", "click zone_play");
		Assert.Null(Find("tutoriel(Clone)"));
		Run("wait 2.2");
		var robot = Find("robot").transform;
		Assert.Equal(-90, robot.eulerAngles.z, 3);
		Assert.Equal(3, Math.Abs(robot.localScale.x));
		Run("wait 2.8");
		Assert.Same(Find("bkg").transform, Find("splash(Clone)").transform.parent);
		Run("wait 2");
		Assert.InRange(Find("masque").guiTexture.color.a, 0.5f, 1);
		Run("wait 0.5");
		Assert.NotNull(Find("heros"));
		Assert.Null(Find("zone_play"));
		Assert.NotNull(Find("music"));
		Assert.NotNull(Find("facebook_manager"));
	}

	[Fact]
	public void PlayOpensTheTutorialFirstUnlessAScore2Exists()
	{
		Start();
		var score2 = new GameObject("score2");
		Run("click zone_play");
		Assert.Null(Find("tutoriel(Clone)"));
		// The step lets the destroy take effect before the second click.
		UnityEngine.Object.Destroy(score2);
		Engine.Step();
		Run("click zone_play");
		Assert.NotNull(Find("tutoriel(Clone)"));
	}

	[Fact]
	public void ScoresOpensAPopupThatItsCloseButtonRemovesAndItOpensAgain()
	{
		PlayerPrefs.SetInt("tuto", 1);
		Start();
		Run("click btScore");
		Assert.NotNull(Find("scores"));
		Run("click btClose");
		Assert.Null(Find("scores"));
		Assert.Single(FacebookManager.sessionOpenedEvent.GetInvocationList());
		Run("click btScore");
		Assert.NotNull(Find("scores"));
		// Closing the scores popup leaves Escape still able to open the quit prompt.
		Run("click btClose", "key Escape");
		Assert.NotNull(Find("popupQuit"));
	}

	[Fact]
	public void TutorialStepsThroughPagesAndHidesPrevBackOnTheFirst()
	{
		Start();
		Run("click zone_play");
		var img = Find("img").guiTexture;
		Assert.False(Engine.Find("prev").activeSelf);
		Run("click next");
		Assert.Equal("page2", img.texture.name);
		Assert.True(Engine.Find("prev").activeSelf);
		// Clicking the image advances like next, and two prev clicks from page three return to
		// page one.
		Run("click img");
		Assert.Equal("page3", img.texture.name);
		Assert.False(Engine.Find("next").activeSelf);
		Run("click prev", "click prev");
		Assert.Equal("page1", img.texture.name);
		Assert.True(Engine.Find("next").activeSelf);
		Assert.False(Engine.Find("prev").activeSelf);
	}

	[Theory]
	[InlineData("close")]
	[InlineData("next", "next", "img")]
	public void LeavingTheTutorialStoresItAndStartsTheGame(params string[] buttons)
	{
		Start();
		Run("click zone_play");
		Run(buttons.Select(b => "click " + b).ToArray());
		Assert.Equal(1, PlayerPrefs.GetInt("tuto"));
		Assert.Null(Find("tutoriel(Clone)"));
		Run("wait 8");
		Assert.NotNull(Find("heros"));
	}

	[Fact]
	public void AfterChangeModeTheTutorialReturnsToTheTitle()
	{
		Start();
		Run("click zone_play", "send tutoriel(Clone) changeMode");
		var android = Script<buttonAndroid>("Main Camera");
		Assert.False(android.enabled);
		// After changeMode, a click on the image on the last page no longer leaves, and close
		// returns to the title without storing tuto.
		Run("click next", "click next", "click img");
		Assert.NotNull(Find("tutoriel(Clone)"));
		Assert.False(Engine.Find("next").activeSelf);
		Run("click close");
		Assert.Null(Find("tutoriel(Clone)"));
		Assert.True(android.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("tuto"));
		Assert.NotNull(Find("zone_play"));
	}

	[Fact]
	public void CreditsShowTheAgencyTextAndCloseWholeSwitchingTheCameraBackOn()
	{
		Start();
		Assert.StartsWith("We are a digital entertainment agency.", Find("msg1").guiText.text);
		var android = Script<buttonAndroid>("Main Camera");
		android.enabled = false;
		Run("click btCloseCredits");
		Assert.Null(Engine.Find("credits"));
		Assert.True(android.enabled);
	}

	[Fact]
	public void ReactorFlameTogglesItsScaleEveryFourthFrame()
	{
		Start();
		var flame = Find("reacteur").transform;
		// Counting the step inside Start, the fourth step sets the larger scale, and the wait
		// brings it back.
		Engine.Step();
		Engine.Step();
		Assert.Equal(new Vector3(1, 1, 1), flame.localScale);
		Engine.Step();
		Assert.Equal(new Vector3(1.5f, 1.2f, 1), flame.localScale);
		Run("wait 0.0667");
		Assert.Equal(new Vector3(1, 1, 1), flame.localScale);
	}

	[Fact]
	public void WindSetsTheXVelocityOfEveryBubble()
	{
		Start();
		Run("send bubbles windFunction 2.5");
		var bubbles = Find("bubbles").particleSystem;
		var particles = new ParticleSystem.Particle[bubbles.particleCount];
		bubbles.GetParticles(particles);
		// Three particles exist, and each ends with velocity (2.5, 1, 0).
		Assert.Equal(3, particles.Length);
		Assert.All(particles, p => Assert.Equal(new Vector3(2.5f, 1, 0), p.velocity));
	}

	[Fact]
	public void TitleFitsItsWidthToItsTexture()
	{
		Start();
		// The expected width is 0.2 / (1280 / 720) * 400 / 100, which is 0.45, compared to four
		// decimals.
		Assert.Equal(0.2f / (1280f / 720) * 400 / 100, Find("titre").transform.localScale.x, 4);
	}

	[Fact]
	public void UniSwfButtonTakesTheOverlayStage()
	{
		Start();
		Assert.NotNull(MovieClipOverlayCameraBehaviour.instance.stage);
		Assert.Same(MovieClipOverlayCameraBehaviour.instance.stage, Script<simpleButton>("swfButton").stage);
	}
}
