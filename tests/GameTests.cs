/*
 * Drives the game through Host.Run with scripted command text and checks the printed frames and
 * the saved prefs. Play splits the output on '[', so frames[0] is the frame printed at start, and
 * each show, escape or found click adds one more; wait and enter print nothing. Tests that need
 * lasting scores or settings pass one temp file to several Play calls in turn, so a later run
 * reads what an earlier one wrote.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	// Starts the game, plays the commands and returns the printed frames, each from its scene name on.
	private static string[] Play(string commands, string prefsFile = null)
	{
		StringWriter output = new StringWriter();
		Host.Run(new StringReader(commands), output, 800, 480, prefsFile);
		// Other output, such as a "no button" line or a Debug.Log, stays inside the frame chunk
		// that it follows.
		return output.ToString().Split('[', StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void MainMenuShowsTitleAndButtonsAndEscapeQuits()
	{
		string[] frames = Play("escape\nshow\n");
		// Escape quits from the menu, so the loop stops before show is read: the start frame plus
		// the escape frame make two.
		Assert.Equal(2, frames.Length);
		foreach (string text in new[] { "3D MAZE", "PLAY", "HIGH SCORES", "CREDITS" })
		{
			Assert.Contains("\"" + text + "\"", frames[0]);
		}
	}

	[Fact]
	public void MuteSilencesAndLastsToTheNextStart()
	{
		string prefs = Path.GetTempFileName();
		// The frames are start, the click, then show; the second Play on the same file is expected
		// to begin already muted.
		string[] frames = Play("click soundStyle\nshow\n", prefs);
		Assert.StartsWith("menu] timeScale 1 volume 0", frames[2]);
		Assert.Contains("Button soundStyleMuted", frames[2]);
		Assert.StartsWith("menu] timeScale 1 volume 0", Play("", prefs)[0]);
	}

	[Fact]
	public void LockedLevelsWaitForTheLevelBefore()
	{
		// GetTempFileName makes an empty file, which PlayerPrefs reads as holding no keys.
		string prefs = Path.GetTempFileName();
		// Frame 3 is the show after the locked click, still on the level list; frame 4 is the
		// LEVEL 1 click, whose load runs at that frame's end, so frame 5 is level0.
		string[] frames = Play("click PLAY\nclick LEVEL 2 - LOCKED\nshow\nclick LEVEL 1\nshow\nenter finish\n", prefs);
		Assert.StartsWith("menu]", frames[3]);
		Assert.Contains("\"SELECT LEVEL\"", frames[3]);
		Assert.Contains("\"LOADING...\"", frames[4]);
		Assert.StartsWith("level0]", frames[5]);
		frames = Play("click PLAY\n", prefs);
		Assert.Contains("\"LEVEL 2\"", frames[1]);
		Assert.Contains("\"LEVEL 3 - LOCKED\"", frames[1]);
	}

	[Fact]
	public void HighScoresShowEachLevelsBest()
	{
		string prefs = Path.GetTempFileName();
		Play("click PLAY\nclick LEVEL 1\nshow\nenter start\nwait 5.5\nenter finish\n", prefs);
		string[] frames = Play("click HIGH SCORES\n", prefs);
		// wait 5.5 runs Math.Round(5.5 * 30) = 165 unprinted frames, and the best time is expected
		// in whole seconds, 0:00:05.
		Assert.Contains("\"LEVEL 1.....0:00:05\"", frames[1]);
		Assert.Contains("\"LEVEL 2.....\"", frames[1]);
	}

	[Fact]
	public void CreditsScrollAndEscapeGoesBackToTheMenu()
	{
		string[] frames = Play("click CREDITS\nshow\nwait 1\nshow\nescape\nshow\n");
		// Captures the y position of the credits line, so a smaller y means it has moved up.
		Regex credits = new Regex(@"CREATED BY.* at \d+,(\d+)");
		int top = int.Parse(credits.Match(frames[2]).Groups[1].Value);
		Assert.True(int.Parse(credits.Match(frames[3]).Groups[1].Value) < top);
		// Start, CREDITS, show, show, escape and show make six; the wait adds none.
		Assert.Equal(6, frames.Length);
		Assert.Contains("\"PLAY\"", frames[5]);
	}

	[Fact]
	public void ClockCountsFromTheStartLine()
	{
		string[] frames = Play("click PLAY\nclick LEVEL 1\nshow\nenter start\nwait 75\nshow\nwait 3530\nshow\n");
		// 75 s and then 3530 s more make 3605 s, expected as 1:00:05.
		Assert.Contains("Label \"0:01:15\" timerStyle", frames[^2]);
		Assert.Contains("Label \"1:00:05\" timerStyle", frames[^1]);
	}

	[Fact]
	public void FinishStopsTheClockAndKeepsTheTwoBestTimes()
	{
		string prefs = Path.GetTempFileName();
		string[] frames = Play("click PLAY\nclick LEVEL 1\nshow\nenter start\nwait 10.5\nenter finish\nshow\n", prefs);
		Assert.StartsWith("level0] timeScale 0", frames[^1]);
		Assert.DoesNotContain("timerStyle", frames[^1]);
		// Run leaves PlayerPrefs open on this file, so the key is read straight from it.
		Assert.Equal("0:00:10", PlayerPrefs.GetString("0HScoreStringHedge"));
		Play("click PLAY\nclick LEVEL 1\nshow\nenter start\nwait 5.5\nenter finish\n", prefs);
		Assert.Equal("0:00:05", PlayerPrefs.GetString("0HScoreStringHedge"));
		// The faster run is expected in slot 0, with the earlier time moved down to slot 1.
		Assert.Equal("0:00:10", PlayerPrefs.GetString("1HScoreStringHedge"));
	}

	[Fact]
	public void PauseStopsTimeAndItsDialogResumesOrLeaves()
	{
		string[] frames = Play("click PLAY\nclick LEVEL 1\nshow\nclick pauseStyle\nshow\nclick resumeStyle\nshow\nescape\nclick menu2Style\nshow\n");
		// Frames: 0 start, 1 PLAY, 2 LEVEL 1, 3 show, 4 pause, 5 show, 6 resume, 7 show, 8 escape,
		// 9 menu, 10 show.
		Assert.StartsWith("level0] timeScale 0", frames[5]);
		Assert.Contains("Button resumeStyle", frames[5]);
		Assert.StartsWith("level0] timeScale 1", frames[7]);
		Assert.DoesNotContain("menu2Style", frames[7]);
		Assert.Contains("Button menu2Style", frames[8]);
		Assert.StartsWith("menu]", frames[10]);
	}

	// Finishes levels 1 to 4 in a new prefs file, so level3 is open, and returns the file.
	private static string UnlockLevel3()
	{
		string prefs = Path.GetTempFileName();
		for (int level = 1; level <= 4; level++)
		{
			// Enter accepts finish with no start entered first, which is enough to unlock the next
			// level.
			Play("click PLAY\nclick LEVEL " + level + "\nshow\nenter finish\n", prefs);
		}
		return prefs;
	}

	[Fact]
	public void Level3WarningHoldsTheJoysticksUntilClosed()
	{
		string prefs = UnlockLevel3();
		foreach (string close in new[] { "click MenuStyle", "escape" })
		{
			string[] frames = Play("click PLAY\nclick LEVEL 5\nshow\n" + close + "\nshow\n", prefs);
			// LEVEL 5 is expected to load level3, the sixth build entry, whose joysticks Load sets
			// off.
			Assert.StartsWith("level3] timeScale 1 volume 1 joysticks off", frames[3]);
			Assert.Contains("VOLCANO ERUPTION", frames[3]);
			Assert.Contains("joysticks on", frames[5]);
			Assert.DoesNotContain("VOLCANO", frames[5]);
		}
	}

	[Fact]
	public void Level3EruptsAfterTenMinutesAndItsDialogRetriesOrLeaves()
	{
		string prefs = UnlockLevel3();
		string eruption = "click PLAY\nclick LEVEL 5\nshow\nclick MenuStyle\nenter start\nwait 600\nshow\n";
		// wait 600 is 18000 frames; frames[^3] is the show after it, and the retry click is
		// expected to reload level3 with the warning back.
		string[] frames = Play(eruption + "click buttonStajl\nshow\n", prefs);
		Assert.Contains("Button menu2Style", frames[^3]);
		Assert.Contains("Button buttonStajl", frames[^3]);
		Assert.StartsWith("level3] timeScale 1 volume 1 joysticks off", frames[^1]);
		Assert.Contains("VOLCANO ERUPTION", frames[^1]);
		frames = Play(eruption + "escape\nshow\n", prefs);
		Assert.StartsWith("menu]", frames[^1]);
	}
}
