// The host's part, which Unity plays in the real game: builds the scenes and prefabs on the engine
// stand-in, runs the frame loop and reads one typed command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the game's scripts without the engine. start puts every writable, non-constant static field
/// of the game's assembly back to its value from the first call and resets Host. It then registers
/// the clips, the Players and Logo prefabs and three scene builders, and asks for the named scene,
/// which is built on the next frame. Main passes each input line to command, which changes key,
/// touch or contact state or sends a message, and then runs one frame. The builders make trees of
/// named objects that are found later by name. They run while Host.loading is set, so no script is
/// woken until the whole scene exists.
/// </summary>
public static class Program {
	/// <summary>
	/// start registers each name as an AudioClip asset under that same name, so Resources.Load of
	/// the name returns it.
	/// </summary>
	static readonly string[] clips = { "music1", "music2", "hop1", "hop2", "hop3", "hop4", "die1", "die2", "die3", "crack1", "thump1",
		"bell", "bell3", "hoprelease", "applause1", "applause2", "applause3", "applause4", "applause5", "applause6", "yay1", "yay2", "yay3" };

	public static void Main(string[] args) {
		// The first argument names the first scene, and Splash is used when none is given; the
		// seed comes from the tick count, so Random draws differ from run to run.
		start(args.Length > 0 ? args[0] : "Splash", Environment.TickCount);
		string line;
		while ((line = Console.ReadLine()) != null) command(line);
	}

	/// <summary>
	/// Holds the game assembly's static fields and their values, taken on the first start and put
	/// back on every start.
	/// </summary>
	static Dictionary<FieldInfo, object> initial;

	// A fresh start, as a new process has: the game's statics, the engine, the assets, then the first scene.
	public static void start(string scene, int seed) {
		// With the invariant culture, float.Parse in commands and every printed number use a dot
		// as the decimal sign on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Constants and readonly fields are left out; ??= keeps the first snapshot, so a later
		// start goes back to the values from before the first run.
		initial ??= typeof(Game).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		foreach (var (f, v) in initial) f.SetValue(null, v);
		// The reset comes first because it empties the scene and asset tables that the following
		// lines fill.
		Host.reset(seed);
		// While loading is set, Host.print is silent and added scripts are not woken, so the
		// prefabs built next neither print nor get Awake.
		Host.loading = true;
		foreach (string c in clips) Host.asset(c, new AudioClip { name = c });
		Host.asset("Players", players());
		Host.asset("Logo", logo());
		Host.loading = false;
		Host.scenes["Splash"] = () => obj("Splash", null, typeof(SplashScreen), typeof(ApplicationSetup));
		Host.scenes["SceneMain"] = sceneMain;
		Host.scenes["SceneIntro"] = sceneIntro;
		// LoadLevel only records the name; the frame after it builds the scene, wakes its scripts
		// and runs their first Start and updates.
		Application.LoadLevel(scene);
		Host.frame();
	}

	public static void command(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line returns here and runs no frame.
		if (w.Length == 0) return;
		try {
			switch (w[0]) {
			// An unknown key name makes Enum.Parse throw ArgumentException, and a missing word
			// throws IndexOutOfRangeException; both lead to the bad command message.
			case "press": Input.held.Add(Enum.Parse<KeyCode>(w[1])); break;
			// A key counts as released only if it was held, and it stays in released for just the
			// coming frame, which clears it after the updates.
			case "release": KeyCode key = Enum.Parse<KeyCode>(w[1]); if (Input.held.Remove(key)) Input.released.Add(key); break;
			// Press and release each end with their own frame, and return skips a third one, so a
			// tap takes two frames: the key is down in the first and up in the second.
			case "tap": command("press " + w[1]); command("release " + w[1]); return;
			// Position is in screen points; after its updates the frame turns a Began touch into
			// Stationary.
			case "touch": Input.touches.Add(new Touch { position = new Vector2(float.Parse(w[1]), float.Parse(w[2])), phase = TouchPhase.Began }); break;
			// Every touch becomes Ended; the next frame's scripts see that phase, and then the
			// frame drops the touches.
			case "lift": Input.touches = Input.touches.Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToList(); break;
			// All words but the last make the object name, which may hold spaces; the last word is
			// the message, so "send Main Camera Foo" sends Foo to Main Camera.
			case "send": find(string.Join(" ", w[1..^1]))?.SendMessage(w[^1]); break;
			case "collide": collide(find(w[1]), find(w[2]), w.Length > 3 ? float.Parse(w[3]) : (float?)null); break;
			case "trigger": trigger(find(w[1]), find(w[2])); break;
			// The loop runs seconds times 60 minus one frames, and the frame after the switch adds
			// one: wait 2 gives 119 plus 1, or 120 frames; wait 0 still runs one.
			case "wait": for (int i = 1; i < float.Parse(w[1]) * 60; i++) Host.frame(); break;
			case "look": look(find(string.Join(" ", w[1..]))); break;
			default: Console.WriteLine("unknown command: " + line); break;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Console.WriteLine("bad command: " + line);
		}
		// Every non-blank line, unknown or bad ones included, advances exactly one frame here.
		Host.frame();
	}

	// Real null when not there, so that callers may use ?.
	static GameObject find(string name) {
		GameObject g = GameObject.Find(name);
		if (g) return g;
		Console.WriteLine("no " + name);
		return null;
	}

	// A falls onto B at speed: the frame's FixedUpdate reads the velocity, then both get OnCollisionEnter.
	static void collide(GameObject a, GameObject b, float? speed) {
		if (a is null || b is null) return;
		// Without a speed, or without a Rigidbody on A, no extra frame runs and the velocity stays
		// as it was.
		if (speed != null && a.GetComponent<Rigidbody>() is Rigidbody r) {
			r.velocity = new Vector3(0, -speed.Value, 0);
			Host.frame();
		}
		// Both sides get the same contact point, at A's position, and each gets a Collision that
		// names the other object.
		ContactPoint[] at = { new ContactPoint { point = a.transform.position } };
		a.SendMessage("OnCollisionEnter", new Collision { transform = b.transform, contacts = at });
		b.SendMessage("OnCollisionEnter", new Collision { transform = a.transform, contacts = at });
	}

	static void trigger(GameObject a, GameObject b) {
		if (a is null || b is null) return;
		// collider adds a Collider to an object that has none, so each side always passes one.
		a.SendMessage("OnTriggerEnter", b.collider);
		b.SendMessage("OnTriggerEnter", a.collider);
	}

	static void look(GameObject g) {
		if (g is null) return;
		// Prints the path and then only the parts the object has; rotation is the z euler angle
		// alone.
		string s = Host.path(g) + ": " + (g.activeInHierarchy ? "active" : "inactive");
		if (g.GetComponent<Renderer>() is Renderer r) s += r.enabled ? ", shown" : ", hidden";
		if (g.GetComponent<tk2dSprite>() is tk2dSprite sp) s += ", sprite " + sp.GetCurrentSpriteDef().name + ", colour " + sp.color;
		if (g.GetComponent<tk2dTextMesh>() is tk2dTextMesh t) s += ", text \"" + t.shown + "\"";
		s += ", position " + g.transform.position + ", rotation " + g.transform.localRotation.eulerAngles.z;
		if (g.GetComponent<HingeJoint>() is HingeJoint h) s += ", limits " + h.limits.min + " to " + h.limits.max;
		if (g.GetComponent<Rigidbody>() is Rigidbody b) s += ", velocity " + b.velocity;
		if (g.GetComponent<Camera>() is Camera c) s += ", size " + c.orthographicSize;
		Console.WriteLine(s);
	}

	/// <summary>
	/// Each type is added through the generic AddComponent by reflection, so it must derive from
	/// Component and have a parameterless constructor; the object stays a root unless a parent is
	/// given.
	/// </summary>
	static GameObject obj(string name, GameObject parent, params Type[] components) {
		GameObject g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		foreach (Type t in components) typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(g, null);
		return g;
	}

	/// <summary>
	/// Sets the position relative to the parent and returns the object, so calls can be chained
	/// after obj or sprite.
	/// </summary>
	static GameObject at(this GameObject g, float x, float y, float z = 0) {
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject sprite(string name, GameObject parent, string spriteName, params Type[] components) {
		// tk2dSprite goes ahead of the given scripts, and its spriteId is then looked up by
		// spriteName.
		GameObject g = obj(name, parent, components.Prepend(typeof(tk2dSprite)).ToArray());
		g.GetComponent<tk2dSprite>().spriteId = g.GetComponent<tk2dSprite>().GetSpriteIdByName(spriteName);
		return g;
	}

	// P1 and P2 of hinged parts, the connectors the camera follows and the computer's ground sensors.
	static GameObject players() {
		GameObject root = obj("Players", null);
		foreach (string p in new[] { "P1", "P2" }) {
			GameObject f = obj(p, root, typeof(Player), typeof(Animation)).at(p == "P1" ? -2 : 2, 0);
			foreach (string part in new[] { "Head", "TorsoHi", "TorsoLo", "LegHi", "LegLo", "ArmHi" }) {
				GameObject g = obj(part, f, typeof(HingeJoint));
				if (part == "TorsoLo") continue;
				// Head maps to head, TorsoHi to torso and ArmHi to arm; the legs use their names
				// in lower case, such as leghi.
				string art = part == "Head" ? "head" : part == "TorsoHi" ? "torso" : part == "ArmHi" ? "arm" : part.ToLower();
				sprite("Sprite1", g, art).at(0, 0, -0.1f);
				sprite("Sprite2", g, art).at(0, 0, 0.1f);
			}
			// FindChild looks only at direct children; the head sits 3 above the player and the
			// lower leg 2 below.
			GameObject head = f.transform.FindChild("Head").gameObject.at(0, 3);
			head.AddComponent<Head>();
			head.AddComponent<Rigidbody>();
			head.AddComponent<Collider>();
			GameObject leg = f.transform.FindChild("LegLo").gameObject.at(0, -2);
			leg.AddComponent<Leg>();
			leg.AddComponent<Collider>();
			GameObject dust = obj("Particles", leg);
			obj("Particle1", dust, typeof(ParticleSystem));
			obj("Particle2", dust, typeof(ParticleSystem));
		}
		obj("Connector", root, typeof(Rigidbody)).at(0, 1);
		obj("Connector2", root, typeof(Rigidbody)).at(0, 1);
		GameObject ai = obj("AICol", root);
		// Each ground sensor sits 3 below, at its player's x of -2 or 2.
		obj("P1AICol", ai, typeof(AICollider), typeof(Collider)).at(-2, -3);
		obj("P2AICol", ai, typeof(AICollider), typeof(Collider)).at(2, -3);
		return root;
	}

	static GameObject logo() {
		GameObject root = obj("Logo", null, typeof(Logo));
		foreach (string side in new[] { "Left", "Right" }) {
			GameObject s = obj(side, root, typeof(LogoCol), typeof(Collider));
			obj("LegHi", s, typeof(HingeJoint));
			obj("LegLo", s, typeof(HingeJoint));
		}
		return root;
	}

	// What Head, Player and CameraFollow read in either scene; AudioManager and InputManager start before Menu.
	static void world(bool main) {
		obj("AudioManager", null, typeof(AudioManager));
		// InputManager and Menu exist only when main is true, that is in SceneMain.
		if (main) obj("InputManager", null, typeof(InputManager));
		obj("Kong", null, typeof(Kong));
		GameObject cam = obj("Main Camera", null, typeof(Camera), typeof(CameraFollow)).at(0, 11, -10);
		// The tag lets Camera.mainCamera find this camera.
		cam.tag = "MainCamera";
		cam.GetComponent<Camera>().orthographicSize = 14;
		if (main) cam.AddComponent<Menu>();
		obj("Hurt", null, typeof(HurtStar));
		GameObject extra = obj("Extra", null);
		obj("Dama", extra, typeof(tk2dTextMesh));
		obj("WrestlingMove", extra, typeof(tk2dTextMesh));
		GameObject wind = obj("Wind", null, typeof(WindIndicator));
		foreach (string side in new[] { "Right", "Left" }) {
			GameObject s = obj(side, wind);
			for (int i = 1; i <= 5; i++) sprite(side + i, s, "blank");
		}
	}

	static void scores(GameObject parent) {
		GameObject p1 = obj("P1Score", parent, typeof(Score));
		obj("Score", p1, typeof(tk2dTextMesh));
		obj("ScoreAlt", p1, typeof(tk2dTextMesh));
		obj("Score", obj("P2Score", parent, typeof(Score)), typeof(tk2dTextMesh));
	}

	static GameObject level(string name, GameObject parent, string ground) {
		// Each level has a spawn point 5 up and a ground child tagged Ground, named either Ground
		// or Ice1.
		GameObject l = obj(name, parent);
		obj("PlayersSpawn", l).at(0, 5);
		obj(ground, l, typeof(Collider)).tag = "Ground";
		return l;
	}

	static void sceneIntro() {
		obj("Intro", null, typeof(Intro));
		world(false);
		scores(null);
		level("Level", null, "Ground");
		// Host.loading is still set while a scene is built, so this Players(Clone) at (0, 5, 0) is
		// woken with the rest of the scene after the builder returns.
		Object.Instantiate(Resources.Load("Players"), new Vector3(0, 5, 0), Quaternion.identity);
	}

	static void sceneMain() {
		world(true);
		// This second camera has no tag, so Camera.mainCamera still gives Main Camera.
		obj("GUICamera", null, typeof(Camera)).at(0, 0, -10).GetComponent<Camera>().orthographicSize = 10;
		obj("SkyColor", null, typeof(SkyColor));
		obj("FPSCounter", null, typeof(tk2dTextMesh), typeof(FPSCounter));
		sprite("BlackShade", null, "blank", typeof(BlackShade));
		sprite("PauseShade", null, "blank", typeof(PauseShade));
		sprite("WinCurtain", null, "blank", typeof(WinCurtain));
		sprite("Sky", null, "blank");
		sprite("BG", null, "blank", typeof(BG));
		sprite("BGC", null, "blank");
		sprite("BG2", null, "blank", typeof(BG2));
		sprite("BGC2", null, "blank");
		GameObject rays = obj("Rays", obj("SkyBase", null), typeof(Rays));
		sprite("Ray1", rays, "blank");
		sprite("Ray2", rays, "blank");
		GameObject clouds = obj("Clouds", null);
		// Cloud1 sits at x -15 and Cloud2 at x 5, both at y 20, and each has a Shadow sprite
		// child.
		for (int i = 1; i <= 2; i++) sprite("Shadow", sprite("Cloud" + i, clouds, "blank", typeof(Cloud), typeof(Warp), typeof(Collider)).at(20 * i - 35, 20), "blank");
		// Two roots share the name Edge; a Find by that name gives the one at x -30, which was
		// made first.
		obj("Edge", null, typeof(Collider)).at(-30, 20);
		obj("Edge", null, typeof(Collider)).at(30, 20);

		GameObject menu = obj("MenuGUI", null, typeof(CreateLogo));
		obj("MenuButtons", menu);
		obj("Settings", menu);
		obj("Appstore", menu);
		obj("LogoBorder", null, typeof(Collider)).at(0, 12);
		obj("LogoBorderDown", null, typeof(Collider)).at(0, -10);
		GameObject opt = obj("OptButtons", obj("Options", null));
		foreach (string n in new[] { "Music", "SFX", "WindSwitch", "Endless", "IceLevels" }) {
			GameObject b = obj(n, opt, typeof(OptionButton));
			sprite("On", b, "blank");
			sprite("Off", b, "blank");
		}
		obj("WWW", opt, typeof(OptionButton));

		GameObject gui = obj("GameGUI", null);
		obj("RoundStart", gui);
		obj("Ready", gui);
		obj("Tutorial", gui);
		GameObject stars = obj("Stars", gui);
		foreach (string p in new[] { "P1Stars", "P2Stars" }) {
			GameObject s = obj(p, stars);
			for (int i = 1; i <= 5; i++) sprite("Star" + i, s, "scorestarE");
		}
		GameObject buttons = obj("Buttons", gui);
		foreach (string p in new[] { "P1", "P2" }) {
			// The buttons are centred at x -7.5 and 7.5; with a 15 by 20 box, Collider.holds
			// covers x -15 to 0 for P1 and 0 to 15 for P2, with y from -10 to 10.
			GameObject b = obj(p + "Button", buttons, typeof(Button)).at(p == "P1" ? -7.5f : 7.5f, 0);
			// A raycast hits these buttons only if its mask includes bit 10.
			b.layer = 10;
			b.AddComponent<Collider>().size = new Vector3(15, 20, 1);
			sprite("Sprite", b, p == "P1" ? "buttonred" : "buttonblue");
			obj("Arrow", b);
			obj("Check", b);
		}
		scores(gui);

		foreach (string n in new[] { "RedScores", "BlueScores", "BlackScores", "Flawless" }) obj(n, null);
		foreach (string n in new[] { "RedWins", "BlueWins", "BlackWins" }) {
			GameObject g = obj(n, null, typeof(Collider));
			obj("WinStar", g);
			obj("Sprite", obj("Menu", g));
		}
		sprite("Ray", obj("WinRays", null, typeof(Renderer)), "blank", typeof(RaysWin));
		obj("Confetti1", null, typeof(ParticleSystem));
		obj("Confetti2", null, typeof(ParticleSystem));

		GameObject levels = obj("Levels", null);
		GameObject first = level("Level1", levels, "Ground");
		// Only Level1 gets the spike, 6 to the right, and the turning and random decorations.
		obj("Spike", first, typeof(Spike), typeof(Collider)).at(6, 0);
		obj("Grass", first, typeof(Grass));
		obj("Gear", first, typeof(RotateGear));
		obj("Star", first, typeof(RotateStar));
		obj("Flag", first, typeof(RandomAnimationStart));
		obj("Stone", first, typeof(RandomZ));
		obj("Floor", first, typeof(ZeroPos)).at(0, -1);
		obj("Grass", level("Level2", levels, "Ground"), typeof(Grass));
		// The tag goes on Level3's root, not on its Ice1 ground.
		level("Level3", levels, "Ice1").tag = "IceLevel";
	}
}
