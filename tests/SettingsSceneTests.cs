/*
 * Runs the settings scene (5) with text commands on a fresh save directory, then checks overlays,
 * GlobalSettings flags, the log and the loaded level. The switch test ends a session and starts
 * another on the same directory, so each new start must read the flags that the previous start
 * saved.
 */
using System;
using System.IO;
using Xunit;
using static Check;

/// <summary>
/// The settings scene (5) as the start program runs it: switches, restoring purchases, leaving.
/// </summary>
public class SettingsSceneTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets a directory that no other test
	/// has written.
	/// </summary>
	string saveDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

	Session Settings() { return new Session(5, saveDir); }

	[Fact]
	public void SwitchesFlipTheirOverlaysAndAreSavedForTheNextStart()
	{
		Session settings = Settings();
		Assert.False(Shown(settings, "buttonMusicOffOverlay"));
		// These three taps turn music, sound and recording off; only the music overlay is checked
		// here, and the other two are checked at the next start.
		settings.Run("tap buttonMusic\ntap buttonSound\ntap buttonRecord");
		Assert.True(Shown(settings, "buttonMusicOffOverlay"));
		settings.End();

		settings = Settings();
		// The new start reads the saved flags, so all three are off and all three off-overlays are
		// shown.
		Assert.False(GlobalSettings.GetMusicEnabled() || GlobalSettings.GetSoundEnabled() || GlobalSettings.GetRecordingEnabled());
		foreach (string overlay in new[] { "buttonMusicOffOverlay", "buttonSoundOffOverlay", "buttonRecordOffOverlay" })
			Assert.True(Shown(settings, overlay));
		// Tapping the same three switches again turns them back on, and the third start must read
		// them as on.
		settings.Run("tap buttonMusic\ntap buttonSound\ntap buttonRecord");
		Assert.False(Shown(settings, "buttonSoundOffOverlay"));
		settings.End();

		settings = Settings();
		Assert.True(GlobalSettings.GetMusicEnabled() && GlobalSettings.GetSoundEnabled() && GlobalSettings.GetRecordingEnabled());
		Assert.Empty(settings.Exceptions);
	}

	[Fact]
	public void RecordSwitchShowsOnlyWhereRecordingIsSupported()
	{
		Assert.True(Shown(Settings(), "buttonRecord"));

		// The flag is cleared after the menu starts but before its settings button is tapped, so
		// the settings scene opened from the menu sees it off.
		Session menu = new Session(1, saveDir);
		GlobalSettings.everyplayEnabled = false;
		menu.Do("tap settingsButton");
		Assert.False(Shown(menu, "buttonRecord"));
	}

	[Fact]
	public void RestoreAnswersThatNothingWasBoughtAndDoneClosesTheLoadingScreen()
	{
		Session settings = Settings();
		// With nothing bought, restoring shows the loading screen and an alert whose title, text
		// and button are written to the log.
		settings.Do("tap buttonRestoreIaps");
		Assert.True(Shown(settings, "loadingScreenGroup"));
		Assert.Contains("ALERT OOPS: There were no previous purchases to restore [Done]", settings.Log);
		Assert.False(GlobalSettings.HasRemovedAds());

		// Answering the alert's Done button is what hides the loading screen again.
		settings.Do("alert Done");
		Assert.False(Shown(settings, "loadingScreenGroup"));
		Assert.Empty(settings.Exceptions);
	}

	[Fact]
	public void LeaderboardSignsInThenShowsTheLeaderboard()
	{
		Session settings = Settings();
		// The expected log fragment fixes the order: the first tap only signs in, and only the
		// second tap opens the leaderboard.
		settings.Run("tap buttonLeaderboard\ntap buttonLeaderboard");
		Assert.Contains("signed in\n> tap buttonLeaderboard\nPlayGameServices leaderboard " + GlobalSettings.leaderboardID, settings.Log);
	}

	/// <summary>
	/// Both the home button and the Escape key load the menu, scene 1.
	/// </summary>
	[Theory]
	[InlineData("tap buttonHome")]
	[InlineData("key Escape")]
	public void HomeAndEscapeGoBackToTheMenu(string command)
	{
		Session settings = Settings();
		settings.Do(command);
		Assert.Equal(1, settings.LoadedLevel);
	}

	[Fact]
	public void TapOnNoButtonDoesNothing()
	{
		Session settings = Settings();
		string log = settings.Log;
		// A tap with no button named must only add the echoed command to the log, leaving level,
		// switches and loading screen unchanged.
		settings.Do("tap");
		Assert.Equal(log + "> tap\n", settings.Log);
		Assert.Equal(5, settings.LoadedLevel);
		Assert.True(GlobalSettings.GetMusicEnabled() && GlobalSettings.GetSoundEnabled() && GlobalSettings.GetRecordingEnabled());
		Assert.False(Shown(settings, "loadingScreenGroup"));
	}
}
