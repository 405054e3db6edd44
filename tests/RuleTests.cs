/*
 * Checks one rule per theory row or fact behind the job tests, using Play's scene and command
 * helpers. The rules cover move names by power and head angle, the computer player's presses, the
 * fifth star, torso pinning, spike scoring, endless scores and the wind's indicator, drift and
 * draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The rules the jobs rest on, a branch each, through the example's scenes and command reader.
public class RuleTests {
	/// <summary>
	/// These are regex alternations for the move name's second word. Which list applies depends on
	/// the head's angle at impact.
	/// </summary>
	const string early = "SUPLEX|BOMB|FLIP|DDT|DROP";
	const string late = "ROLL|SPLASH|DRIVER|SHOT|SPECIAL|STUNNER|CUTTER|STRIKE|SLAM|BREAKER|BUSTER|BLOW|TOSS|HAMMER";

	/// <summary>
	/// Power is 5 × speed² across the rows: 3 → 45, 10 → 500, 20 → 2000. Speed 50 would give 12500
	/// but shows 9999. Each power band has its own first-word list, and at speed 20, turning the
	/// head 180° or 240° switches the second-word list.
	/// </summary>
	[Theory]
	[InlineData(3, 0, 45, "MONKEY", late)]
	[InlineData(5, 0, 125, "SPINE|BIG|GERMAN|MEXICAN|FACE", late)]
	[InlineData(10, 0, 500, "NUT|AXE|JUMPING|COBRA|DIVING|FLYING|BEAR", late)]
	[InlineData(15, 0, 1125, "POWER|MUSCLE|TOMB|TORNADO|BRAIN|DRAGON|SUPER", late)]
	[InlineData(20, 180, 2000, "ATOMIC", early)]
	[InlineData(20, 240, 2000, "ATOMIC", late)]
	[InlineData(50, 0, 9999, "EPIC", late)]
	public void Head_MoveNameFollowsPowerAndHeadAngle(float speed, float angle, int power, string prefixes, string suffixes) {
		match();
		GameObject.Find("P2/Head").transform.Rotate(0, 0, angle);
		string s = more("collide P2/Head Ground " + speed);
		Assert.Contains("text Extra/Dama: POWER: " + power, s);
		Assert.Matches("text Extra/WrestlingMove: (" + prefixes + ") (" + suffixes + ")!", s);
	}

	[Fact]
	public void Player_ComputerPressesWhenTheHumanHoldsOrItsSensorTouchesGround() {
		// With the human holding UpArrow, the computer P1 keeps its leg pressed for 300 zero
		// waits. After the release, it lets go within 600 waits and presses again when its P1AICol
		// sensor touches Ground.
		match("Alpha1");
		for (int i = 0; i < 300; i++) {
			more("wait 0");
			Assert.Equal(-45, limits("P1/LegHi").min);
		}
		more("release UpArrow");
		for (int i = 0; i < 600 && limits("P1/LegHi").min != 20; i++) more("wait 0");
		Assert.Equal(20, limits("P1/LegHi").min);
		more("trigger P1AICol Ground");
		Assert.Equal(-45, limits("P1/LegHi").min);
	}

	[Fact]
	public void Player_NoComputerInTwoPlayerMode() {
		// In two-player mode, P1 stays released and its sensor touching Ground changes nothing.
		match();
		more("release W");
		for (int i = 0; i < 120; i++) {
			more("wait 0");
			Assert.Equal(20, limits("P1/LegHi").min);
		}
		more("trigger P1AICol Ground");
		Assert.Equal(20, limits("P1/LegHi").min);
	}

	[Theory]
	[InlineData("Alpha2", "P1 P2 P2 P2 P2 P2", "RedWins", false)]
	[InlineData("Alpha1", "P2 P2 P2 P2 P2", "BlackWins", true)]
	public void Menu_TheFifthStarEndsTheMatch(string startKey, string losers, string banner, bool flawless) {
		// The Alpha2 row gives P1 one point before losing, so Red wins with Confetti1 but not
		// flawlessly. The Alpha1 computer win is flawless and submits no stats against itself.
		// P1's fifth star uses scorestar3 for the computer and scorestar1 otherwise.
		match(startKey);
		string s = string.Concat(losers.Split(" ").Select(l => knockOut(l)));
		Assert.True(shown(banner));
		Assert.Equal(banner == "RedWins", printed(s, "particles Confetti1 play"));
		Assert.Equal(flawless, shown("Flawless"));
		Assert.DoesNotContain("AgainstBlack", s);
		Assert.Equal(startKey == "Alpha1" ? "scorestar3" : "scorestar1", sprite("P1Stars/Star5"));
	}

	[Theory]
	[InlineData(30, -30)]
	[InlineData(-10, 10)]
	public void Player_TorsoLoIsPinnedAgainstTorsoHisAngle(float tilt, float pinned) {
		// TorsoLo's min and max limits are both pinned to the negative of TorsoHi's tilt, so 30
		// gives -30 and -10 gives 10.
		match();
		GameObject.Find("P1/TorsoHi").transform.Rotate(0, 0, tilt);
		more("wait 0");
		Assert.Equal(pinned, limits("P1/TorsoLo").min, 3);
		Assert.Equal(pinned, limits("P1/TorsoLo").max, 3);
	}

	[Theory]
	[InlineData("P2/LegLo", 1, 0)]
	[InlineData("Ground", 0, 0)]
	[InlineData("Edge", 0, 0)]
	public void Spike_ScoresForTheOtherFighterOrNobody(string other, int p1Score, int p2Score) {
		// Any spike contact ends the round, but only a fighter's leg gives the other fighter a
		// point.
		match();
		more("collide Spike " + other);
		Assert.True(Game.over);
		Assert.Equal(p1Score, Game.p1Score);
		Assert.Equal(p2Score, Game.p2Score);
	}

	[Fact]
	public void Score_TheComputersEndlessScoreShowsInScoreAlt() {
		// The computer's endless score uses ScoreAlt instead of Score.
		match("Alpha1", "Endless");
		Assert.True(shown("P1Score/ScoreAlt"));
		Assert.False(shown("P1Score/Score"));
		Assert.Contains("text GameGUI/P1Score/ScoreAlt: 1", knockOut("P2"));
	}

	[Theory]
	[InlineData(3)]
	[InlineData(-4)]
	[InlineData(0)]
	public void WindIndicator_ShowsOneSpritePerStepOnTheWindsSide(int wind) {
		// Wind 3 shows Right1 to Right3, -4 shows Left1 to Left4, and 0 shows none.
		run("Splash", "wait 1");
		Game.wind = wind;
		more("wait 0");
		for (int i = 1; i <= 5; i++) {
			Assert.Equal(wind >= i, shown("Wind/Right/Right" + i));
			Assert.Equal(wind <= -i, shown("Wind/Left/Left" + i));
		}
	}

	[Theory]
	[InlineData(5)]
	[InlineData(-5)]
	public void RaysAndClouds_FollowTheWind(int wind) {
		run("Splash", "wait 1", "send Main Camera showOptions", "send WindSwitch push", "send Main Camera hideOptions");
		Game.wind = wind;
		Transform rays = GameObject.Find("SkyBase/Rays").transform, cloud = GameObject.Find("Clouds/Cloud1").transform;
		float turn = rays.localRotation.eulerAngles.z, x = cloud.position.x;
		more("wait 0.5");
		Assert.Equal(-Math.Sign(wind), Math.Sign((rays.localRotation.eulerAngles.z - turn + 540) % 360 - 180));
		Assert.Equal(Math.Sign(wind), Math.Sign(cloud.position.x - x));
	}

	[Fact]
	public void Menu_WindIsDrawnFromOneToFiveEitherWayAndPullsOnlyWhenOn() {
		// With wind off, gravity has no sideways pull. With it on, 40 draws stay within 1 to 5,
		// take both signs and cover at least four magnitudes.
		match();
		Assert.Equal(0, Physics.gravity.x);
		match("Alpha2", "WindSwitch");
		HashSet<int> drawn = new HashSet<int>();
		for (int i = 0; i < 40; i++) {
			more("send Main Camera resetRound");
			drawn.Add(Game.wind);
		}
		Assert.All(drawn, w => Assert.InRange(Math.Abs(w), 1, 5));
		Assert.Contains(drawn, w => w < 0);
		Assert.Contains(drawn, w => w > 0);
		Assert.True(drawn.Select(Math.Abs).Distinct().Count() >= 4);
	}

	[Fact]
	public void InputManager_ALiftedTouchLeavesAHeldKeyAlone() {
		// A touch on P1's side that is lifted leaves the held W in control, so no release sound
		// plays and the leg stays pressed.
		match();
		Assert.DoesNotContain("hoprelease", more("touch 100 320", "lift", "wait 0.1"));
		Assert.Equal(-45, limits("P1/LegHi").min);
	}
}
