// Stand-in for the Unity engine's static services (Time, Input, Physics, PlayerPrefs, Resources,
// Application, Debug) and for the engine's own frame loop (Host), which the example drives.
// Not Unity's code: only the members src/ calls, plus Host for the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// A fixed 60 frames a second of simulated time.
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime => timeScale / 60f;
		public static float realtimeSinceStartup => Host.frames / 60f;
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// Keys and touches are set by the host; a released key is up for the frame after its release.
	public static class Input {
		public static HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		public static List<Touch> touches = new List<Touch>();
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyUp(KeyCode key) => released.Contains(key);
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	// No bodies move: contacts come from the host as messages.
	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			Collider c = Host.active().Where(g => (layerMask & 1 << g.layer) != 0).Select(g => g.GetComponent<Collider>()).FirstOrDefault(k => k && k.enabled && k.holds(ray.origin));
			hit = new RaycastHit { transform = c ? c.transform : null };
			return c;
		}
	}

	// In memory; an unset key reads 0.
	public static class PlayerPrefs {
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) { values[key] = value; Host.print("pref " + key + " = " + value); }
	}

	public static class Resources {
		public static Object Load(string path) => Host.assets.TryGetValue(path, out Object o) ? o : null;
	}

	public static class Application {
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) => Host.pending = name;
		public static void OpenURL(string url) => Host.print("url " + url);
		public static void ExternalCall(string functionName, params object[] args) => Host.print("external " + functionName + " " + string.Join(" ", args));
		public static void ExternalEval(string script) => Host.print("eval " + script);
	}

	public static class Debug {
		public static void Log(object message) => Host.print("log " + message);
	}

	// The engine's frame loop and registries, for the host program that plays the scenes.
	public static class Host {
		public static bool loading;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static string pending;
		internal static int frames;
		static float time;
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float at;
			public int frame;
		}

		// A fresh start: no scene, assets, prefs, keys or routines; Random seeded with seed.
		public static void reset(int seed) {
			clear();
			scenes.Clear();
			assets.Clear();
			PlayerPrefs.values.Clear();
			Input.held.Clear();
			Input.released.Clear();
			Input.touches.Clear();
			pending = null;
			frames = 0;
			time = 0;
			Time.timeScale = 1;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Random.rng = new System.Random(seed);
		}

		// A prefab or clip for Resources.Load; a prefab leaves the scene.
		public static void asset(string name, Object o) {
			assets[name] = o;
			if (o is GameObject g) GameObject.roots.Remove(g);
		}

		public static void frame() {
			if (pending != null) load();
			frames++;
			time += Time.deltaTime;
			List<MonoBehaviour> list = active().SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour m in list) if (!m.started && live(m)) { m.started = true; call(m, "Start"); }
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour m in list) if (m.started && live(m)) call(m, message);
			foreach (Routine r in routines.ToList()) {
				if (!live(r.owner)) routines.Remove(r);
				else if (time >= r.at && frames > r.frame) { routines.Remove(r); resume(r); }
			}
			Input.released.Clear();
			Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended).Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToList();
		}

		static void load() {
			string name = pending;
			pending = null;
			clear();
			loading = true;
			scenes[name]();
			loading = false;
			print("scene " + name + " loaded");
			foreach (GameObject g in GameObject.roots.ToList()) awaken(g);
		}

		static void clear() {
			foreach (GameObject g in GameObject.roots.ToList()) foreach (GameObject x in tree(g, false)) x.dead = true;
			GameObject.roots.Clear();
			routines.Clear();
		}

		internal static void resume(Routine r) {
			try {
				if (!r.body.MoveNext()) return;
			} catch (Exception e) {
				print("exception in " + r.owner.GetType().Name + " coroutine: " + e);
				return;
			}
			r.at = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			r.frame = frames;
			routines.Add(r);
		}

		// A message by name, private methods too; as in Unity, an exception is printed and play goes on.
		internal static void call(MonoBehaviour m, string method, object arg = null) {
			Type t = m.GetType();
			if (!methods.TryGetValue((t, method), out MethodInfo mi))
				methods[(t, method)] = mi = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (mi == null) return;
			try {
				mi.Invoke(m, BindingFlags.DoNotWrapExceptions, null, mi.GetParameters().Length == 0 ? null : new[] { arg }, null);
			} catch (Exception e) {
				print("exception in " + t.Name + "." + method + ": " + e);
			}
		}

		internal static void wake(MonoBehaviour m) {
			if (!m.awoken) { m.awoken = true; call(m, "Awake"); }
			if (live(m)) call(m, "OnEnable");
		}

		internal static void awaken(GameObject g) => each(g, wake);

		internal static void each(GameObject g, Action<MonoBehaviour> a) {
			foreach (MonoBehaviour m in tree(g, true).SelectMany(x => x.comps.OfType<MonoBehaviour>()).ToList()) if (live(m)) a(m);
		}

		static bool live(MonoBehaviour m) => m.alive && m.gameObject.activeInHierarchy;

		internal static IEnumerable<GameObject> tree(GameObject g, bool activeOnly) {
			if (activeOnly && !g.activeSelf) yield break;
			yield return g;
			foreach (Transform k in g.transform.kids.ToList()) foreach (GameObject x in tree(k.gameObject, activeOnly)) yield return x;
		}

		internal static IEnumerable<GameObject> active() => GameObject.roots.ToList().SelectMany(r => tree(r, true));

		public static string path(GameObject g) => g.transform.parent is null ? g.name : path(g.transform.parent.gameObject) + "/" + g.name;

		public static void print(string line) {
			if (!loading) Console.WriteLine(line);
		}
	}
}
