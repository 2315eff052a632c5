/*
 * Drives the main menu, its submenus and the level select from the opening screen. It checks the
 * printed screens, the click sounds and the music volume that Show appends to each screen. Each
 * screen lists only the active menu's elements, so the first element name after "screen main:"
 * tells which menu is open.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void ReadmeExamplePlaysFromTheStart() {
		// The output list starts with the opening screen, so entry n follows the nth command.
		List<string> s = Play.Run("tap _play", "tap Level_1", "jump", "hit coin");
		Assert.Contains("screen main: _play=normal _stats=normal _setting=normal _help=normal music=1 ", s[0]);
		Assert.Contains("screen main: Level_1=unlocked Level_2=locked Level_3=locked music=1 ", s[1]);
		Assert.Contains("screen level_1: _pause=normal hcoin=0 hscore=0 hkey=2 ", s[2]);
		Assert.Contains("sound: jump\n", s[3]);
		Assert.Contains(" hcoin=1 ", s[4]);
	}

	[Fact]
	public void MainMenuOpensEachMenuAndTheBackKeyReturnsThenQuits() {
		List<string> s = Play.Run("tap _play", "key Escape", "tap _stats", "key Escape", "tap _setting", "key Escape",
			"tap _help", "key Escape", "key Escape", "tap _play");
		Assert.Contains("screen main: Level_1=", s[1]);
		Assert.Contains("screen main: Ccoin=", s[3]);
		Assert.Contains("screen main: _sound=", s[5]);
		Assert.Contains("screen main: music=1 ", s[7]);
		foreach(int menu in new[] { 1, 3, 5, 7 }){
			Assert.Contains("sound: click", s[menu]);
			Assert.Contains("screen main: _play=normal _stats=normal", s[menu + 1]);
		}
		// Nine outputs: the opening screen and one per command up to the second Escape on the main
		// menu, which quits. Main then stops reading, so the final tap _play never runs.
		Assert.Equal(9, s.Count);
	}

	[Fact]
	public void SoundAndMusicSettingsHoldInMenusAndLevels() {
		List<string> s = Play.Run("tap _setting", "tap _sound", "tap _music", "key Escape", "tap _play", "tap Level_1", "jump", "hit coin",
			"key Escape", "tap _main", "tap _setting", "tap _sound", "tap _music", "key Escape", "tap _play", "tap Level_1", "jump");
		Assert.Contains("sound: click", s[2]);
		Assert.Contains(" _sound=press _music=normal ", s[2]);
		Assert.Contains(" _sound=press _music=press music=0 ", s[3]);
		Assert.Contains("screen level_1:", s[6]);
		Assert.Contains(" music=0 ", s[6]);
		Assert.Contains(" hcoin=1 ", s[8]);
		// With sound off, none of these outputs may print a sound line, not even for the clicks,
		// the jump or the coin.
		foreach(int muted in new[] { 3, 5, 7, 8, 12 }) Assert.DoesNotContain("sound:", s[muted]);
		Assert.Contains(" _sound=normal _music=press ", s[12]);
		Assert.Contains("sound: click", s[13]);
		Assert.Contains(" _music=normal music=1 ", s[13]);
		Assert.Contains(" music=1 ", s[16]);
		Assert.Contains("sound: jump", s[17]);
	}

	[Fact]
	public void StatisticsShowTheLastRunAndKeepTheBest() {
		// Two game overs: the first takes three coins and a gift, the second one coin. The second
		// stats screen therefore keeps the first run's 3 and 50 as best.
		List<object> steps = new List<object>(Play.GameOver(1, "hit coin", "hit coin", "hit coin", "hit gift"));
		steps.AddRange(new object[] { "tap _main", "tap _stats", "key Escape" });
		steps.AddRange(Play.GameOver(1, "hit coin"));
		steps.AddRange(new object[] { "tap _main", "tap _stats" });
		List<string> s = Play.Run(steps.ToArray());
		Assert.Contains("screen main: Ccoin=3 Cscore=50 Bcoin=3 Bscore=50 ", s[13]);
		Assert.Contains("screen main: Ccoin=1 Cscore=0 Bcoin=3 Bscore=50 ", s[s.Count - 1]);
	}

	[Fact]
	public void LevelSelectOpensOnlyUnlockedLevelsWithAFreshRecord() {
		// Stored currKey 0 and currCoin 7 must not show in the level, which opens with hkey=2 and
		// hcoin=0. Level_2 stays locked until level_comp is raised to 3.
		List<string> s = Play.Run(() => { PlayerPrefs.SetInt("currKey", 0); PlayerPrefs.SetInt("currCoin", 7); },
			"tap _play", "tap Level_2", "tap Level_1", "key Escape", "tap _main",
			() => PlayerPrefs.SetInt("level_comp", 3), "tap _play", "tap Level_2");
		Assert.Contains("screen main: Level_1=unlocked Level_2=locked Level_3=locked ", s[2]);
		Assert.Contains("screen level_1: _pause=normal hcoin=0 hscore=0 hkey=2 ", s[3]);
		Assert.Contains("screen main: Level_1=unlocked Level_2=unlocked Level_3=locked ", s[6]);
		Assert.Contains("screen level_2:", s[7]);
	}
}
