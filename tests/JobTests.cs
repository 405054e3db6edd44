/*
 * Drives the example's scenes as a player would and asserts on the lines printed while each batch
 * of commands ran, along with static state such as Game scores and flags, Physics.gravity and
 * Time.timeScale. Play.run loads a scene and feeds it commands, and Play.more continues whatever
 * scene is playing. Play.match goes from the splash through any option switches to a round under
 * way with W and UpArrow both held. Play.knockOut drops a fighter's head on the ground at speed 20
 * and waits out the slow motion. Scenes, statics and PlayerPrefs persist between tests, so each
 * test begins from a scene load and parallel runs are disabled.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// One test for each job of ../shared/JOBS.md, through the example's scenes and command reader.
public class JobTests {
	[Fact]
	public void Job01_Start_TheSplashBringsUpTheMenu() {
		// After one second the splash has loaded SceneMain: only the menu GUI is up, and
		// GameObject.Find returns null for the game GUI and the options.
		string s = run("Splash", "wait 1");
		Assert.Contains("scene SceneMain loaded", s);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Contains("sound music1", s);
		Assert.Contains("made Logo(Clone)", s);
		Assert.True(GameObject.Find("MenuGUI"));
		Assert.Null(GameObject.Find("GameGUI"));
		Assert.Null(GameObject.Find("Options"));
	}

	[Fact]
	public void Job02_TwoPlayerMatch_BothReadyStartsTheRound() {
		// Alpha2 starts a two-player game. Gravity stays at 0 until both fighters are ready.
		string s = run("Splash", "wait 1", "tap Alpha2");
		Assert.Contains("activated GameGUI", s);
		Assert.Contains("stopped music1", s);
		Assert.Contains("sound music2", s);
		Assert.Contains("made Players(Clone)", s);
		Assert.Contains("animation GameGUI/Buttons/P2Button/Arrow ArrowBounce", s);
		Assert.Equal(0, Physics.gravity.y);
		// With only W held, P1 is marked ready but no bell rings and gravity stays off. The round
		// starts, and Game.gravity returns, only once UpArrow is also held.
		s = more("press W", "wait 1");
		Assert.Contains("animation GameGUI/Buttons/P1Button/Check CheckIn", s);
		Assert.DoesNotContain("sound bell", s);
		Assert.Equal(0, Physics.gravity.y);
		s = more("press UpArrow", "wait 1");
		Assert.Contains("animation GameGUI/Buttons/P2Button/Check CheckIn", s);
		Assert.Contains("sound bell", s);
		Assert.Contains("animation GameGUI/RoundStart default", s);
		Assert.Equal(Game.gravity, Physics.gravity.y);
	}

	[Fact]
	public void Job03_JumpControls_KeysAndTouchesStretchAndCrouch() {
		// match leaves both keys held, so releasing W is the first change. Released, the upper leg
		// hinge has a min limit of 20 and the lower one -80. Pressed, they are -45 and 50. printed
		// matches whole lines because "buttonred" is a prefix of "buttonredpressed", so Contains
		// would pass on either sprite.
		match();
		string s = more("release W");
		Assert.True(printed(s, "sprite GameGUI/Buttons/P1Button/Sprite buttonred"));
		Assert.Contains("sound hoprelease", s);
		Assert.Equal(20, limits("P1/LegHi").min);
		Assert.Equal(-80, limits("P1/LegLo").min);
		s = more("press W");
		Assert.Contains("sprite GameGUI/Buttons/P1Button/Sprite buttonredpressed", s);
		Assert.Matches(@"sound hop\d", s);
		Assert.Equal(-45, limits("P1/LegHi").min);
		Assert.Equal(50, limits("P1/LegLo").min);
		// UpArrow is released first so that the touch alone drives P2. A touch at x 800 presses
		// P2's button, and lift ends it.
		more("release UpArrow");
		s = more("touch 800 320");
		Assert.Contains("sprite GameGUI/Buttons/P2Button/Sprite buttonbluepressed", s);
		Assert.Equal(-45, limits("P2/LegHi").min);
		s = more("lift", "wait 0.1");
		Assert.Contains("sound hoprelease", s);
		Assert.Equal(20, limits("P2/LegHi").min);
		Assert.Equal(-80, limits("P2/LegLo").min);
	}

	[Fact]
	public void Job04_HeadOnTheGround_ScoresAndStartsTheNextRound() {
		match();
		// P2's head hitting the ground at speed 20 scores for P1, shows power 2000 and slows time
		// below Game.timeScale.
		string s = more("collide P2/Head Ground 20");
		Assert.True(Time.timeScale < Game.timeScale);
		Assert.Equal(1, Game.p1Score);
		Assert.True(Game.p1WonRound);
		Assert.Contains("text Extra/Dama: POWER: 2000", s);
		Assert.Matches("text Extra/WrestlingMove: ATOMIC [A-Z]+!", s);
		Assert.Contains("external kongregate.stats.submit MaxPower 2000", s);
		Assert.Contains("sound crack1", s);
		Assert.Matches("sound applause[1-3]", s);
		// After the three-second slow motion, P1 gets a star and the fighters are rebuilt. printed
		// is needed because Contains would also match the destroy line of any child path under
		// Players(Clone).
		s = more("wait 3");
		Assert.Contains("sprite GameGUI/Stars/P1Stars/Star1 scorestar1", s);
		Assert.True(printed(s, "destroyed Players(Clone)"));
		Assert.Contains("made Players(Clone)", s);
		Assert.Equal(Game.timeScale, Time.timeScale);
		Assert.False(Game.over);
	}

	[Fact]
	public void Job05_Spike_EndsTheRoundForTheOtherFighter() {
		match();
		// A spike touching P1's lower leg scores for P2 and sets Game.over at once. The next
		// fighters appear only after the three-second wait.
		string s = more("collide Spike P1/LegLo");
		Assert.Equal(1, Game.p2Score);
		Assert.Equal(0, Game.p1Score);
		Assert.True(Game.over);
		Assert.Matches(@"sound die\d", s);
		Assert.Contains("made Players(Clone)", more("wait 3"));
	}

	[Fact]
	public void Job06_MatchWon_AtFiveStars() {
		match();
		string s = "";
		// s keeps only the last knockout's output, which is where the match-end lines appear.
		// Because P1 never scored, the win is flawless, and no new fighters are made after it.
		for (int i = 0; i < 5; i++) s = knockOut("P1");
		Assert.Equal(5, Game.p2Score);
		Assert.All(Enumerable.Range(1, 5), i => Assert.Equal("scorestar2", sprite("P2Stars/Star" + i)));
		Assert.Contains("shown BlueWins", s);
		Assert.Contains("activated WinRays", s);
		Assert.Contains("particles Confetti2 play", s);
		Assert.Contains("shown Flawless", s);
		Assert.Contains("sound bell3", s);
		Assert.Contains("animation GameGUI/Stars HideStars", s);
		Assert.Contains("animation GameGUI/Buttons HideButtons", s);
		Assert.DoesNotContain("made Players(Clone)", s);
		// The Ray child is hidden or shown one zero wait after its parent's renderer changes. Its
		// rotation keeps changing between frames.
		get<Renderer>("WinRays").enabled = false;
		Assert.Contains("hidden WinRays/Ray", more("wait 0"));
		get<Renderer>("WinRays").enabled = true;
		float turn = GameObject.Find("WinRays/Ray").transform.localRotation.eulerAngles.z;
		Assert.Contains("shown WinRays/Ray", more("wait 0"));
		Assert.NotEqual(turn, GameObject.Find("WinRays/Ray").transform.localRotation.eulerAngles.z);
	}

	[Fact]
	public void Job07_OnePlayer_AgainstTheComputer() {
		// Alpha1 makes P1 the computer. Its button is deactivated and its sprites switch to the
		// third set (head3, leglo3). Five P1 knockouts then submit both win stats against that
		// fighter.
		string s = match("Alpha1");
		Assert.Contains("deactivated GameGUI/Buttons/P1Button", s);
		Assert.Contains("sprite Players(Clone)/P1/Head/Sprite1 head3", s);
		Assert.Contains("sprite Players(Clone)/P1/LegLo/Sprite1 leglo3", s);
		Assert.Contains("animation Players(Clone)/P1 default", s);
		for (int i = 0; i < 5; i++) s = knockOut("P1");
		Assert.Contains("shown BlueWins", s);
		Assert.Contains("external kongregate.stats.submit WinsAgainstBlack 1", s);
		Assert.Contains("external kongregate.stats.submit FlawlessWinsAgainstBlack 1", s);
	}

	[Fact]
	public void Job08_MenuAndRestartKeys() {
		// R rebuilds the fighters in a fresh round that stays single-player, with P2's score back
		// to 0. M tears the round down and returns to the menu.
		match("Alpha1");
		knockOut("P1");
		string s = more("tap R", "wait 0.5");
		Assert.True(printed(s, "destroyed Players(Clone)"));
		Assert.Contains("made Players(Clone)", s);
		Assert.True(Game.isSinglePlayer);
		Assert.False(Game.isMenu);
		Assert.Equal(0, Game.p2Score);
		s = more("tap M");
		Assert.True(printed(s, "destroyed Players(Clone)"));
		Assert.Contains("activated MenuGUI", s);
		Assert.Contains("deactivated GameGUI", s);
		Assert.True(Game.isMenu);
	}

	[Fact]
	public void Job09_Options_EachSwitchTurnsItsSpriteAndKey() {
		// Each switch push toggles its setting, writes its PlayerPrefs key and shows its Off or On
		// child. Music pauses on the first push and plays again on the second. The ice levels
		// switch starts on, so its first push writes 0.
		string s = run("Splash", "wait 1", "send Main Camera showOptions");
		Assert.Contains("activated Options", s);
		Assert.Contains("deactivated MenuGUI", s);
		Assert.True(Game.isOptions);
		s = more("send Music push");
		Assert.Contains("paused music1", s);
		Assert.Contains("pref musicOn = 0", s);
		Assert.Contains("shown Options/OptButtons/Music/Off", s);
		Assert.Contains("sound music1", more("send Music push"));
		s = more("send SFX push");
		Assert.Contains("pref sfxOff = 1", s);
		Assert.Contains("shown Options/OptButtons/SFX/Off", s);
		s = more("send WindSwitch push");
		Assert.Contains("pref windOn = 1", s);
		Assert.Contains("shown Options/OptButtons/WindSwitch/On", s);
		Assert.Equal(-3, Game.wind);
		Assert.Contains("pref endless = 1", more("send Endless push"));
		s = more("send IceLevels push");
		Assert.Contains("pref iceLevels = 0", s);
		Assert.Contains("shown Options/OptButtons/IceLevels/Off", s);
		Assert.Contains("url http://www.studio-homepage.example", more("send WWW push"));
		s = more("send Main Camera hideOptions");
		Assert.Contains("deactivated Options", s);
		Assert.Contains("activated MenuGUI", s);
		Assert.False(Game.isOptions);
	}

	[Fact]
	public void Job10_Endless_ScoresCountUpInsteadOfStars() {
		// With Endless on, the stars are hidden and a number counts instead. Six knockouts pass
		// the five-star mark without a win banner, and fighters keep being made.
		string s = match("Alpha2", "Endless");
		Assert.Contains("hidden GameGUI/Stars/P1Stars/Star1", s);
		Assert.True(shown("P1Score/Score"));
		for (int i = 0; i < 6; i++) s = knockOut("P2");
		Assert.Contains("text GameGUI/P1Score/Score: 6", s);
		Assert.Contains("made Players(Clone)", s);
		Assert.False(shown("RedWins"));
	}

	[Fact]
	public void Job11_IceLevels_OffNeverDrawsOneAndIceRaisesNoDust() {
		// After ice levels are switched off, 30 round resets activate Level2 at least once and
		// never Level3. Landing a lower leg on Ground emits one dust particle. The test then turns
		// on Levels' third child by hand to reach Ice1, and landing there emits none.
		string s = match("Alpha2", "IceLevels");
		for (int i = 0; i < 30; i++) s += more("send Main Camera resetRound");
		Assert.True(printed(s, "activated Levels/Level2"));
		Assert.False(printed(s, "activated Levels/Level3"));
		Assert.Contains("particles Players(Clone)/P1/LegLo/Particles/Particle1 emit 1", more("collide P1/LegLo Ground"));
		GameObject.Find("Levels").transform.GetChild(2).gameObject.SetActive(true);
		Assert.DoesNotContain("emit", more("collide P1/LegLo Ice1"));
	}

	[Fact]
	public void Job12_Wind_DrawnEachRoundAndFollowed() {
		// With wind on, each round draws a wind of 1 to 5 either way and pulls gravity sideways by
		// wind × 0.7, for example -3 gives -2.1. Exactly |wind| indicator sprites show on the
		// wind's side.
		string s = match("Alpha2", "WindSwitch");
		Assert.Contains("animation Wind WindUp", s);
		int wind = Game.wind;
		Assert.InRange(Math.Abs(wind), 1, 5);
		Assert.Equal(wind * 0.7f, Physics.gravity.x, 3);
		string side = wind > 0 ? "Right" : "Left";
		Assert.All(Enumerable.Range(1, 5), i => Assert.Equal(i <= Math.Abs(wind), shown("Wind/" + side + "/" + side + i)));
		float cloud = GameObject.Find("Clouds/Cloud1").transform.position.x;
		float rays = GameObject.Find("SkyBase/Rays").transform.localRotation.eulerAngles.z;
		more("wait 0.5");
		Assert.Equal(Math.Sign(wind), Math.Sign(GameObject.Find("Clouds/Cloud1").transform.position.x - cloud));
		// Adding 540, taking the remainder and subtracting 180 folds the angle change into
		// -180..180. For example, a turn from 350° to 10° is a raw -340, which gives 200 % 360 -
		// 180 = 20. The rays turn against the wind's sign while the clouds drift with it.
		float turned = (GameObject.Find("SkyBase/Rays").transform.localRotation.eulerAngles.z - rays + 540) % 360 - 180;
		Assert.Equal(-Math.Sign(wind), Math.Sign(turned));
	}

	[Fact]
	public void Job13_StoreLinks() {
		// Each store command sent to the camera prints the store URL it opens.
		string s = run("Splash", "wait 1", "send Main Camera openAppstore", "send Main Camera openPlaystore");
		Assert.Contains("url https://itunes.apple.com/us/app/", s);
		Assert.Contains("url https://play.google.com/store/apps/details?id=", s);
	}

	[Fact]
	public void Job14_Intro_PlaysItselfAndIsNotReset() {
		// The intro scene spawns and animates both fighters by itself. A head impact at speed 15
		// shows power 1125 and slows time. After the slow motion, time returns to normal but the
		// fighters are not rebuilt and Game.over stays true.
		string s = run("SceneIntro", "wait 5");
		Assert.Contains("animation Players(Clone)/P1 default", s);
		Assert.Contains("animation Players(Clone)/P2 default", s);
		s = more("collide P1/Head Ground 15", "wait 0.5");
		Assert.Contains("text Extra/Dama: POWER: 1125", s);
		Assert.True(Time.timeScale < Game.timeScale);
		s = more("wait 4");
		Assert.Equal(Game.timeScale, Time.timeScale);
		Assert.False(printed(s, "destroyed Players(Clone)"));
		Assert.True(Game.over);
	}

	[Fact]
	public void Job15_MenuLogo_KicksStretchesAndComesBack() {
		run("Splash", "wait 1");
		// The loop gives the logo up to 600 zero waits to let its left leg go (min 20). Touching
		// LogoBorder makes it kick (-45 and 50), and falling onto LogoBorderDown destroys the logo
		// and makes a new one.
		for (int i = 0; i < 600 && limits("Logo(Clone)/Left/LegHi").min != 20; i++) more("wait 0");
		Assert.Equal(20, limits("Logo(Clone)/Left/LegHi").min);
		more("trigger Logo(Clone)/Left LogoBorder");
		Assert.Equal(-45, limits("Logo(Clone)/Left/LegHi").min);
		Assert.Equal(50, limits("Logo(Clone)/Left/LegLo").min);
		string s = more("trigger Logo(Clone) LogoBorderDown");
		Assert.Contains("destroyed Logo(Clone)", s);
		Assert.Contains("made Logo(Clone)", s);
	}

	[Fact]
	public void Job16_Camera_FramesTheMenuFollowsTheRoundAndZoomsOnTheLoser() {
		// Precision 1 rounds both values to one decimal before comparing. The menu frames at size
		// 14 and the options at 11. In a round, the camera sits on the Connector, one unit higher.
		run("Splash", "wait 1");
		Camera c = Camera.mainCamera;
		Assert.Equal(14, c.orthographicSize, 1);
		more("send Main Camera showOptions", "wait 1");
		Assert.Equal(11, c.orthographicSize, 1);
		more("send Main Camera hideOptions", "wait 1", "tap Alpha2", "press W", "press UpArrow", "wait 3");
		Vector3 connector = GameObject.Find("Connector").transform.position;
		Assert.Equal(connector.x, c.transform.position.x, 1);
		Assert.Equal(connector.y + 1, c.transform.position.y, 1);
		Vector3 head = GameObject.Find("P2/Head").transform.position;
		// far sums the x and y distances from the camera to where P2's head was before the hit.
		// After the hit, the camera must halve that distance and zoom below size 6.
		Func<float> far = () => Math.Abs(c.transform.position.x - head.x) + Math.Abs(c.transform.position.y - head.y);
		float before = far();
		more("collide P2/Head Ground 20", "wait 0.5");
		Assert.True(c.orthographicSize < 6);
		Assert.True(far() < before / 2);
	}

	[Fact]
	public void Job17_Scenery_TintsMovesTurnsAndStarts() {
		run("Splash", "wait 1");
		// Calling SkyColor.changeColor(true) tints the sky, the backdrop and the cloud shadows to
		// the channel values checked after one second.
		SkyColor.changeColor(true);
		more("wait 1");
		Color sky = get<tk2dSprite>("Sky").color, bg = get<tk2dSprite>("BG").color, shadow = get<tk2dSprite>("Clouds/Cloud1/Shadow").color;
		Assert.Equal(0.85f, sky.g, 2);
		Assert.Equal(0.45f, sky.b, 2);
		Assert.Equal(0.6f, bg.b, 2);
		Assert.Equal(0.6f, shadow.b, 2);
		string s = more("tap Alpha2", "press W", "press UpArrow", "wait 4");
		Assert.Contains("animation Levels/Level1/Flag default", s);
		Assert.Contains("animation Levels/Level1/Grass default", s);
		// The backdrops move against the camera at different rates. With the camera at y 6, BG
		// sits at -6/12 + 0.8 = 0.3 and BG2 at -6/7 + 0.8 ≈ -0.057.
		Assert.Equal(-Camera.mainCamera.transform.position.y / 12 + 0.8f, GameObject.Find("BG").transform.position.y, 2);
		Assert.Equal(-Camera.mainCamera.transform.position.y / 7 + 0.8f, GameObject.Find("BG2").transform.position.y, 2);
		Assert.NotEqual(0, GameObject.Find("Level1/Gear").transform.localRotation.eulerAngles.z);
		Assert.NotEqual(0, GameObject.Find("Level1/Star").transform.localRotation.eulerAngles.z);
		Assert.NotEqual(0, GameObject.Find("SkyBase/Rays").transform.localRotation.eulerAngles.z);
		Assert.InRange(GameObject.Find("Level1/Stone").transform.localPosition.z, 0.00001f, 0.001f);
		Assert.Equal(Vector3.zero, GameObject.Find("Level1/Floor").transform.position);
		Transform cloud = GameObject.Find("Clouds/Cloud1").transform;
		// A cloud reaching Edge jumps to -x moved 10 toward the centre. x = -12 goes to 12 - 10 =
		// 2, and x = 2 then goes to -2 + 10 = 8.
		for (int i = 0; i < 2; i++) {
			float x = cloud.localPosition.x;
			more("trigger Clouds/Cloud1 Edge");
			Assert.Equal(-x + (x < 0 ? -10 : 10), cloud.localPosition.x, 0);
		}
	}

	[Fact]
	public void Job18_Shades_FadeInAndOut() {
		// BlackShade stays at 0.9 in the menu and while only one fighter is ready, and clears once
		// both are. The fifth knockout waits 0 so that the win curtain's whole rise and fall is
		// sampled over 240 zero waits.
		run("Splash", "wait 1");
		Assert.Equal(0.9f, alpha("BlackShade"), 2);
		Assert.True(alpha("PauseShade") <= 0);
		Assert.True(alpha("WinCurtain") <= 0);
		more("tap Alpha2", "press W", "wait 1");
		Assert.Equal(0.9f, alpha("BlackShade"), 2);
		more("press UpArrow", "wait 2");
		Assert.True(alpha("BlackShade") <= 0);
		for (int i = 0; i < 4; i++) knockOut("P1");
		knockOut("P1", 0);
		float most = 0;
		for (int i = 0; i < 240; i++) {
			more("wait 0");
			most = Math.Max(most, alpha("WinCurtain"));
		}
		Assert.True(most > 0);
		Assert.True(alpha("WinCurtain") <= 0);
	}

	[Fact]
	public void Job19_FpsCounter() {
		// After two seconds the counter prints a rate of 60, the target frame rate set at start.
		Assert.Contains("text FPSCounter: FPS: 60", run("Splash", "wait 2"));
	}

	[Fact]
	public void Job20_Sound_SilentWithSfxOffAndMusicQuietensUnderCheers() {
		// An sfxOff set before the menu starts has been cleared to 0 by the time the menu is up,
		// and hop sounds play.
		run("Splash");
		PlayerPrefs.SetInt("sfxOff", 1);
		string s = more("wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("sfxOff"));
		Assert.Matches(@"sound hop\d", s);
		more("tap Alpha2", "wait 0.1");
		AudioSource[] sources = GameObject.Find("AudioManager").GetComponents<AudioSource>();
		// The 23rd AudioSource on AudioManager plays at 0.7 of 0.38 just after a match starts and
		// is back to 0.38 two seconds later.
		Assert.Equal(0.38f * 0.7f, sources[22].volume, 3);
		more("wait 2");
		Assert.Equal(0.38f, sources[22].volume, 3);
		s = match("Alpha2", "SFX");
		// Only output after the SFX switch writes its pref is checked. From there on, no release
		// or knockout prints any sound.
		s = s.Substring(s.IndexOf("pref sfxOff = 1")) + more("release W") + knockOut("P2");
		Assert.DoesNotContain("sound ", s);
	}

	[Fact]
	public void Job21_StatsApi_LoadedOnAwakeAndSubmitted() {
		// Starting a match evaluates the stats library's init call. A P2 knockout, in which the
		// computer scores, submits nothing, while a P1 knockout submits MaxPower.
		string s = match("Alpha1");
		Assert.Contains("eval if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');}", s);
		Assert.DoesNotContain("external", knockOut("P2"));
		Assert.Contains("external kongregate.stats.submit MaxPower 2000", knockOut("P1"));
	}
}
