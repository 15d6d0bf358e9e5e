/*
 * Checks the Facebook button, the sharing of the stored score, the facebook_manager handlers and
 * Game Center reporting. The network state is set with net commands, and results are read from
 * textures, PlayerPrefs and the captured log.
 */
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest
{
	[Fact]
	public void FacebookButtonLogsInShowingOnAtOnceAndLogsOut()
	{
		Start();
		Assert.Equal("fb_off", Texture("btFB"));
		Run("click btFB");
		Assert.True(FacebookAndroid.isSessionValid());
		Assert.Equal("fb_on", Texture("btFB"));
		Run("click btFB");
		Assert.False(FacebookAndroid.isSessionValid());
		Assert.Equal("fb_off", Texture("btFB"));
	}

	[Theory]
	[InlineData(true, "fb_on")]
	[InlineData(false, "fb_off")]
	public void FacebookButtonShowsTheSessionOnlyOnlineAndOfflineIgnoresClicks(bool online, string shown)
	{
		// The session is opened and the network is set before the title starts, so the button's
		// first texture reflects both. Offline, the click leaves the session open.
		FacebookAndroid.login();
		Run(online ? "net on" : "net off");
		Start();
		Assert.Equal(shown, Texture("btFB"));
		Run("click btFB");
		Assert.Equal(!online, FacebookAndroid.isSessionValid());
	}

	[Fact]
	public void ShareLogsInThenPostsTheStoredScoreOnce()
	{
		PlayerPrefs.SetInt("tuto", 1);
		PlayerPrefs.SetInt("scoreTemp", 4200);
		Start();
		// Scores are opened, share is clicked, then btFB is clicked twice, and the 4200 message
		// must be published exactly once.
		Run("click btScore", "click btShare", "click btFB", "click btFB");
		Assert.Single(Regex.Matches(Log, "Facebook dialog stream.publish: message=J'ai réalisé un score de 4200 points"));
		// One share online and one share offline bring the total of Facebook dialog lines in the
		// log to two.
		Run("click btShare", "net off", "click btShare");
		Assert.Equal(2, Regex.Matches(Log, "Facebook dialog").Count);
	}

	[Fact]
	public void FacebookHandlersStoreTheNameAndLogErrorsAndResults()
	{
		Start();
		var manager = Script<facebook_manager>("facebook_manager");
		// When the last part is "Dup", only the first part is stored. When it is "Du", the whole
		// name is kept.
		manager.meRequestHandler(null, new Hashtable { ["name"] = "Jean-Christophe Dup" });
		Assert.Equal("Jean-Christophe", PlayerPrefs.GetString("prenom"));
		manager.meRequestHandler(null, new Hashtable { ["name"] = "Jean-Christophe Du" });
		Assert.Equal("Jean-Christophe Du", PlayerPrefs.GetString("prenom"));
		manager.meRequestHandler("denied", null);
		manager.facebookPostHandler("closed", null);
		manager.facebookPostHandler(null, new Hashtable { ["id"] = "7", ["post_id"] = "8" });
		Run("net off", "send facebook_manager AttemptLogin");
		Assert.Contains("ERROR: Me Request Error : denied", Log);
		Assert.Contains("ERROR: Facebook Post Error : closed", Log);
		// Carriage returns are stripped so that the line "2" is found whatever the line ending is.
		Assert.Contains("\n2\n", Log.Replace("\r", ""));
		Assert.Contains("ERROR: FB Login failed : network not reachable", Log);
	}

	[Fact]
	public void GameCenterSignsInOnIPhoneAndReportsOnlyNewProgress()
	{
		// The platform is set before Start so that the iPhone-only sign-in runs.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Start();
		Assert.True(Social.localUser.authenticated);
		var center = Script<gameCenterManager>("gameCenter");
		center.ReportAchievementProgress("speed", 0.5f);
		center.ReportAchievementProgress("zero", 0);
		center.ReportAchievementProgress("done", 1);
		center.ProcessAuthentication(true);
		// Progress 0.5 is logged as 50. A zero report logs nothing, and the later 0.5 for "done",
		// already at 1, adds no second line.
		center.ReportAchievementProgress("done", 0.5f);
		Assert.Contains("Successfully reported achievement speed with progress 50", Log);
		Assert.DoesNotContain("achievement zero", Log);
		Assert.Single(Regex.Matches(Log, "achievement done"));
	}

	[Fact]
	public void GameCenterDestroysItselfOffIPhone()
	{
		Start();
		Assert.Null(Find("gameCenter"));
	}
}
