/*
 * Plays the three levels through the text host, mixing command lines with lambda checks on live
 * objects, and asserts on the printed output. A screen line is what Program.Show prints: the scene
 * name, then name=texture or name=text for each active element in creation order, then the
 * camera's music volume. Played clips appear as lines "sound: name". Theories vary the level
 * together with the limits, deaths and coin counts that differ between levels. PlayerPrefs and
 * Time.timeScale are static state that the game writes and these checks read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {

	static player Player() { return Play.Script<player>("player"); }
	static stats Stats() { return Play.Script<stats>("stats"); }
	static string Animation() { return Player().Current_anim.runtimeAnimatorController.name; }
	static float Force() { return GameObject.Find("player").rigidbody2D.force.y; }

	/// <summary>
	/// Each row pairs a level with the gravity scale and the y and x limits its player should have.
	/// The death theory below steps just past these limits.
	/// </summary>
	[Theory]
	[InlineData(1, 20, -40, -65)]
	[InlineData(2, 15, -150, -51)]
	[InlineData(3, 20, -145, -55)]
	public void EachLevelSetsUpItsPlayerHudAndCamera(int level, float gravity, float yLimit, float xLimit) {
		List<string> s = Play.Run(Play.Level(level, "move 10 0"));
		Assert.Equal(gravity, GameObject.Find("player").rigidbody2D.gravityScale);
		Assert.Equal(yLimit, Player().yLimit);
		Assert.Equal(xLimit, Player().xLimit);
		Assert.Contains("screen level_" + level + ": _pause=normal hcoin=0 hscore=0 hkey=2 music=1 ", s[2]);
		Vector3 view = GameObject.Find("GameCamera").transform.position;
		Assert.Equal(3, view.x, 4);
		Assert.Equal(-10, view.z);
	}

	[Fact]
	public void JumpsTwiceBeforeLandingAndNeverFromTheButtonArea() {
		// Each jump presses at (400, 60), outside every element, so three presses test how many
		// jumps count. The final pause tap hits the pause button and must leave the force
		// unchanged.
		List<string> s = Play.Run(Play.Level(1, "jump", "jump", "jump",
			() => { Assert.Equal(750, Force()); Assert.Equal("jump", Animation()); },
			"hit ground", () => Assert.Equal("run", Animation()),
			"key UpArrow", () => Assert.Equal(1250, Force()),
			"tap _pause", () => Assert.Equal(1250, Force())));
		Assert.Contains("sound: jump\n", s[3]);
		Assert.Contains("sound: jump2\n", s[4]);
		Assert.DoesNotContain("sound:", s[5]);
		Assert.Contains("sound: jump\n", s[7]);
		Assert.DoesNotContain("sound: jump", s[8]);
	}

	[Fact]
	public void PickupsCountAndTheParrotFliesOffAndComesBack() {
		// Captured in one check so that a later check can compare the respawned parrot's position
		// with the anchors.
		Transform[] anchors = null;
		List<string> s = Play.Run(Play.Level(1, "hit coin", "hit key", "hit gift", "hit chilli",
			() => { foreach(string item in new[] { "coin", "key", "gift", "chilli" }) Assert.Equal(2, Play.Active(item)); },
			"hit parrot", "hit parrot",
			() => {
				Assert.Equal("parrot_2", Play.Script<Animator>("parrotObject").runtimeAnimatorController.name);
				Assert.Equal("parrot_0", Play.Script<Animator>("mainParrot").runtimeAnimatorController.name);
			},
			"wait 1.5",
			() => {
				Assert.Null(GameObject.Find("mainParrot"));
				Assert.Equal("parrot_1", Play.Script<Animator>("parrotObject").runtimeAnimatorController.name);
				anchors = Stats().spawningAt;
			},
			"wait 2",
			() => {
				Transform parrot = GameObject.FindWithTag("parrot").transform;
				// Instantiate adds (Clone) to the original's name. The anchors sit at y 20 and x
				// 0, 100 or 200.
				Assert.Equal("parrotObject(Clone)", parrot.name);
				Assert.Same(GameObject.Find("spawnPoint").transform, parrot.parent);
				Assert.Contains(anchors, a => a.position.x == parrot.position.x && a.position.y == parrot.position.y);
			},
			"hit parrot"));
		Assert.Contains("sound: coin\n", s[3]);
		Assert.Contains(" hcoin=1 hscore=0 hkey=2 ", s[3]);
		Assert.Contains("sound: key\n", s[4]);
		Assert.Contains(" hcoin=1 hscore=0 hkey=3 ", s[4]);
		Assert.Contains("sound: gift\n", s[5]);
		Assert.Contains(" hcoin=1 hscore=50 hkey=3 ", s[5]);
		Assert.Contains("sound: chilli\n", s[6]);
		Assert.Contains(" hcoin=-9 hscore=-50 hkey=3 ", s[6]);
		Assert.Contains("sound: parrot\n", s[7]);
		Assert.Contains(" hcoin=1 hscore=450 ", s[7]);
		Assert.Contains(" hcoin=1 hscore=450 ", s[8]);
		Assert.Contains(" hcoin=11 hscore=950 ", s[11]);
	}

	[Theory]
	[InlineData(1, "hit Finish")]
	[InlineData(2, "move 0 -151")]
	[InlineData(3, "move -56 0")]
	public void DeathStopsTheWorldSpendsAKeyAndOffersARetry(int level, string death) {
		// The moves to y -39 and x -50 stay inside every level's limits from the first theory. The
		// level 2 and 3 deaths go just past them (-151 below -150, -56 below -55), and level 1
		// dies on the Finish item.
		List<string> s = Play.Run(Play.Level(level, "move 0 -39", "move -50 0", "hit coin", death,
			() => {
				Assert.Equal("die", Animation());
				Assert.False(GameObject.Find("player").collider2D.enabled);
				Assert.Equal(0, (Stats().ControlBgAndPath[0].GetComponent("path_chain") as path_chain).moveSpeed);
				Assert.Equal(0, (Stats().BgControl[0].GetComponent("sprite_chain") as sprite_chain).Gspeed);
				Assert.True(GameObject.Find("heyZapp(Clone)"));
			},
			"wait 0.9", "wait 0.2"));
		Assert.DoesNotContain("sound: die", s[3] + s[4]);
		Assert.Contains("sound: die\n", s[6]);
		// The retry menu must be absent after wait 0.9 (29 frames, 28.8 rounded) and shown after
		// the further wait 0.2 (6 frames).
		Assert.DoesNotContain("_run=", s[7]);
		Assert.Contains(" _run=normal _main=normal Tkey=1 Tcoin=1 Tscore=0 _pause=normal hcoin=1 hscore=0 hkey=1 ", s[8]);
	}

	[Theory]
	[InlineData(1, 2, 250, 3)]
	[InlineData(1, 2, 249, 2)]
	[InlineData(1, 3, 250, 3)]
	[InlineData(2, 3, 500, 4)]
	public void GameOverCopiesTheRunAndUnlocksTheNextLevel(int level, int open, int coins, int opened) {
		// currCoin is set one below the expected total, so the single coin hit brings Ccoin to
		// exactly coins. The level 1 rows straddle an edge: 249 coins leave level_comp at 2, 250
		// raise it to 3, and a value already at 3 stays.
		List<string> s = Play.Run(Play.GameOver(level, () => { PlayerPrefs.SetInt("level_comp", open); PlayerPrefs.SetInt("currCoin", coins - 1); }, "hit coin"));
		Assert.Contains(" _replay=normal _main=normal Ccoin=" + coins + " Cscore=0 ", s[s.Count - 1]);
		Assert.Equal(opened, PlayerPrefs.GetInt("level_comp"));
	}

	[Fact]
	public void RunAgainKeepsTheRecordAndMainRaisesTheBest() {
		// Writing lastCoin and lastScore mid-run makes the stats screen expect exactly 5 and 70 as
		// both last and best.
		List<string> s = Play.Run(Play.Level(1, "hit coin", "hit Finish", "wait 1.1", "tap _run", "hit key",
			() => { PlayerPrefs.SetInt("lastCoin", 5); PlayerPrefs.SetInt("lastScore", 70); },
			"hit Finish", "wait 1.1", "tap _main", "tap _stats"));
		Assert.Contains("screen level_1: _pause=normal hcoin=1 hscore=0 hkey=1 ", s[6]);
		Assert.Contains(" _run=normal _main=normal Tkey=1 ", s[9]);
		Assert.Contains("screen main: Ccoin=5 Cscore=70 Bcoin=5 Bscore=70 ", s[11]);
		Assert.Equal(2, PlayerPrefs.GetInt("currKey"));
	}

	[Fact]
	public void ReplayAfterGameOverStartsAFreshRecordAndRaisesTheBest() {
		List<string> s = Play.Run(Play.GameOver(1, "hit coin", "hit gift").Append("tap _replay").ToArray());
		Assert.Contains("screen level_1: _pause=normal hcoin=0 hscore=0 hkey=2 ", s[10]);
		Assert.Equal(1, PlayerPrefs.GetInt("bestCoin"));
		Assert.Equal(50, PlayerPrefs.GetInt("bestScore"));
	}

	[Fact]
	public void PauseStopsTimeAndTheWorldUntilResumed() {
		path_chain path = null;
		sprite_chain strip = null;
		float x = 0;
		List<string> s = Play.Run(Play.Level(1, "hit coin", "tap _pause",
			() => {
				path = Stats().ControlBgAndPath[0].GetComponent("path_chain") as path_chain;
				strip = Stats().BgControl[0].GetComponent("sprite_chain") as sprite_chain;
				x = path.transform.position.x;
				Assert.Equal("idle", Animation());
				Assert.Equal(0, Time.timeScale);
				Assert.Equal(0, path.moveSpeed);
				Assert.Equal(0, strip.Gspeed);
			},
			"wait 5", "tap _pause", "key Escape",
			() => {
				// Frame sets deltaTime to frameTime times timeScale, which is 0 while paused, so
				// wait 5 leaves the piece where it was.
				Assert.Equal(x, path.transform.position.x);
				// The LeadBoltAd clone should appear only for Escape in a running level, not while
				// paused.
				Assert.False(GameObject.Find("LeadBoltAd(Clone)"));
			},
			"tap _resume",
			() => {
				Assert.Equal(1, Time.timeScale);
				Assert.Equal("run", Animation());
				Assert.Equal(-35, path.moveSpeed);
				Assert.Equal(-20, strip.Gspeed);
			},
			"key Escape", () => Assert.True(GameObject.Find("LeadBoltAd(Clone)")),
			"tap _replay"));
		Assert.Contains("sound: click\n", s[4]);
		Assert.Contains("screen level_1: _resume=normal _replay=normal _main=normal _pause=normal hcoin=1 ", s[4]);
		Assert.DoesNotContain("sound:", s[6]);
		Assert.Contains(" _resume=normal ", s[7]);
		Assert.Contains("screen level_1: _pause=normal hcoin=1 ", s[8]);
		Assert.Contains(" _resume=normal ", s[9]);
		Assert.Contains("screen level_1: _pause=normal hcoin=0 hscore=0 hkey=2 ", s[10]);
	}

	[Theory]
	[InlineData(1, "4", "8.5")]
	[InlineData(2, "4.5", "8.5")]
	[InlineData(3, "3.5", "26")]
	public void GroundAndBackgroundsScrollAndWrapAtTheirBounds(int level, string pathWrap, string stripWrap) {
		Transform piece = null, strip = null;
		float pieceX = 0, stripX = 0;
		Play.Run(Play.Level(level,
			() => {
				piece = Stats().ControlBgAndPath[0].transform;
				strip = Stats().BgControl[0].transform;
				pieceX = piece.position.x;
				stripX = strip.position.x;
			},
			"wait 1",
			() => {
				// Wait 1 runs 32 frames of 1/32 s, so the expected shifts match the moveSpeed of
				// -35 and Gspeed of -20 that the host gives pieces and strips.
				Assert.Equal(-35, piece.position.x - pieceX, 3);
				Assert.Equal(-20, strip.position.x - stripX, 3);
			},
			"hit coin", "wait " + pathWrap,
			() => {
				Assert.True(piece.position.x > 100);
				// Each of the three pieces carries one coin. Once the hit piece has wrapped, all
				// three should be active again.
				Assert.Equal(3, Play.Active("coin"));
			},
			"wait " + stripWrap,
			() => {
				Assert.True(strip.position.x > 0);
				Assert.False(Stats().BgControl[2].activeSelf);
			}));
	}
}
