/*
 * Checks the quit prompt, pausing through Time.timeScale, the music and sound toggles with their
 * PlayerPrefs, hero collisions and the explosion's drift. Title tests call Start, which steps the
 * title once; level tests call Level, which also loads the game scene and steps twice before any
 * command runs.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void EscapeOnTheTitleOpensTheQuitPromptWithTheCameraOffAndNonUndoesIt()
	{
		Start();
		Run("key Escape");
		var android = Script<buttonAndroid>("Main Camera");
		Assert.Equal("Veux tu vraiment\nquitter le jeu ?", Find("text_titre").guiText.text);
		Assert.False(android.enabled);
		Run("click NON");
		Assert.Null(Find("popupQuit"));
		Assert.True(android.enabled);
	}

	[Fact]
	public void EscapeInTheLevelPausesTheHeroWithOnePromptAndOuiQuits()
	{
		Level();
		Run("key Escape", "key Escape");
		Assert.Equal(0, Time.timeScale);
		// Renaming the first prompt proves the second Escape made no other one; the name is put
		// back so that click NON can still find it.
		Find("popupQuit").name = "first";
		Assert.Null(Find("popupQuit"));
		Find("first").name = "popupQuit";
		Run("click NON");
		Assert.Equal(1, Time.timeScale);
		Run("key Escape", "click OUI");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void GoingToTheBackgroundPausesTheHeroUnlessMenuWasPressed()
	{
		Level();
		Run("background");
		Assert.Equal(0, Time.timeScale);
		Time.timeScale = 1;
		Run("key Menu", "background");
		Assert.Equal(1, Time.timeScale);
		// After foreground, the next background pauses again, so a Menu press exempts only the one
		// background that follows it.
		Run("foreground", "background");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void MusicToggleStoresItsStateAndRemovesOrRemakesTheMusic()
	{
		Start();
		Run("click zone_music");
		Assert.Equal("0", PlayerPrefs.GetString("actif_music"));
		Assert.Equal("zone_music_off", Texture("zone_music"));
		Assert.Null(Find("music"));
		Run("click zone_music");
		Assert.Equal("1", PlayerPrefs.GetString("actif_music"));
		Assert.Equal("zone_music_on", Texture("zone_music"));
		Assert.NotNull(Find("music"));
	}

	[Fact]
	public void TogglesTellTheHeroAndMakeNoMusicWhileItIsInvincible()
	{
		Level();
		var hero = Script<heros>("heros");
		Run("click zone_music", "click zone_sfx");
		Assert.True(hero.audio.mute);
		Assert.True(hero.sfx.mute);
		Assert.Null(Find("music"));
		Assert.Null(Find("music2"));
		// With invincible set, turning music back on unmutes the hero's audio but creates no music
		// object.
		hero.invincible = true;
		Run("click zone_music");
		Assert.False(hero.audio.mute);
		Assert.Null(Find("music"));
	}

	[Fact]
	public void StoredStateShowsAtStartAndClicksWaitForTheQuitPrompt()
	{
		PlayerPrefs.SetString("actif_sfx", "0");
		Start();
		Assert.Equal("zone_sfx_off", Texture("zone_sfx"));
		// The click comes after Escape has opened the prompt, so the unchanged stored value and
		// texture show that the click was ignored.
		Run("key Escape", "click zone_sfx");
		Assert.Equal("0", PlayerPrefs.GetString("actif_sfx"));
		Assert.Equal("zone_sfx_off", Texture("zone_sfx"));
	}

	[Theory]
	[InlineData("0", true)]
	[InlineData("", false)]
	public void MusicMutesFromTheToggleSettingAndSurvivesTheLevelLoad(string stored, bool muted)
	{
		// A stored "0" mutes both music objects after the level load, and an empty value leaves
		// them audible.
		PlayerPrefs.SetString("actif_music", stored);
		Level();
		Assert.Equal(muted, Find("music").audio.mute);
		Assert.Equal(muted, Find("music2").audio.mute);
	}

	[Fact]
	public void RobotCollisionStopsTheHeroUnlessInvincible()
	{
		Level();
		var hero = Script<heros>("heros");
		// An invincible hit leaves force.x at 50, and the same hit without invincibility zeroes
		// the whole force.
		hero.invincible = true;
		Run("hit robot obstacle");
		Assert.Equal(50, hero.force.x);
		hero.invincible = false;
		Run("hit robot obstacle");
		Assert.Equal(Vector3.zero, hero.force);
	}

	[Fact]
	public void ExplosionDriftsWithTheHerosSpeedAndStandsStillWhilePaused()
	{
		Level();
		var explosion = Find("explosion").transform;
		var before = explosion.position;
		Engine.Step();
		// One step moves the explosion by -0.5 on x and -0.1 on y. While Escape has it paused, a
		// one-second wait leaves it exactly in place.
		Assert.Equal(before.x - 0.5f, explosion.position.x, 3);
		Assert.Equal(before.y - 0.1f, explosion.position.y, 3);
		Run("key Escape");
		before = explosion.position;
		Run("wait 1");
		Assert.Equal(before, explosion.position);
	}
}
