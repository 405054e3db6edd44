// Stand-in for the Unity engine's objects: Object, GameObject, Component, Transform and
// MonoBehaviour. Not Unity's code: only what the scripts in src/ call, written from those callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Keeps scene objects in one list of roots, with child lists on each Transform, and calls
	/// Awake, OnEnable and OnDisable through Host as objects are added, activated or destroyed.
	/// </summary>
	public class Object {
		internal bool dead;
		public virtual string name { get; set; }
		internal virtual bool alive => !dead;

		// As in Unity, a destroyed object equals null and tests false.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.alive;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();
		internal Object clone() => (Object)MemberwiseClone();

		/// <summary>
		/// Unity removes the object only after the current Update loop, and it also destroys
		/// components; this stub marks the whole tree dead at once and ignores anything that is not
		/// a GameObject.
		/// </summary>
		public static void Destroy(Object o) {
			GameObject g = o as GameObject;
			if (!g) return;
			if (g.activeInHierarchy) Host.each(g, m => Host.call(m, "OnDisable"));
			Host.print("destroyed " + Host.path(g));
			foreach (GameObject x in Host.tree(g, false).ToList()) x.dead = true;
			g.transform.parent = null;
			GameObject.roots.Remove(g);
		}

		// A deep copy of a prefab tree with copies of its components, named with "(Clone)" at the root.
		public static Object Instantiate(Object o, Vector3 position, Quaternion rotation) {
			GameObject g = copy((GameObject)o, null);
			g.name += "(Clone)";
			g.transform.localPosition = position;
			g.transform.localRotation = rotation;
			Host.print("made " + g.name);
			if (!Host.loading) Host.awaken(g);
			return g;
		}

		static GameObject copy(GameObject from, Transform parent) {
			GameObject g = new GameObject(from.name) { tag = from.tag, layer = from.layer, activeSelf = from.activeSelf };
			g.transform.parent = parent;
			g.transform.localPosition = from.transform.localPosition;
			g.transform.localRotation = from.transform.localRotation;
			foreach (Component c in from.comps.Skip(1)) {
				Component k = (Component)c.clone();
				k.gameObject = g;
				g.comps.Add(k);
			}
			foreach (Transform t in from.transform) copy(t.gameObject, g.transform);
			return g;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> roots = new List<GameObject>();
		internal List<Component> comps = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			roots.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !dead && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			Host.print((value ? "activated " : "deactivated ") + Host.path(this));
			if (!value && !Host.loading) Host.each(this, m => Host.call(m, "OnDisable"));
			bool was = activeInHierarchy;
			activeSelf = value;
			if (value && !was && activeInHierarchy && !Host.loading) Host.awaken(this);
		}

		// Active scene objects only; a path such as "P2/Head" names a child below the found object.
		public static GameObject Find(string path) {
			string[] p = path.Split('/');
			GameObject g = Host.active().FirstOrDefault(o => o.name == p[0]);
			for (int i = 1; g != null && i < p.Length; i++) g = g.transform.FindChild(p[i])?.gameObject;
			return g;
		}

		public T GetComponent<T>() where T : Component => comps.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => comps.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			comps.Add(c);
			if (c is MonoBehaviour m && activeInHierarchy && !Host.loading) Host.wake(m);
			return c;
		}

		/// <summary>
		/// In Unity these properties give null when the component is missing; this stub adds the
		/// component on first use.
		/// </summary>
		T made<T>() where T : Component, new() => GetComponent<T>() ?? AddComponent<T>();
		public Renderer renderer => made<Renderer>();
		public Animation animation => made<Animation>();
		public Collider collider => made<Collider>();
		public Rigidbody rigidbody => made<Rigidbody>();

		public void SendMessage(string method, object arg = null) {
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>()) Host.call(m, method, arg);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool alive => !dead && gameObject.alive;
		public string tag => gameObject.tag;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Animation animation => gameObject.animation;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();
	}

	// Position is the parent's position plus localPosition; rotation is kept as euler angles.
	public class Transform : Component, IEnumerable {
		Transform up;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => up;
			set {
				if (up is null) GameObject.roots.Remove(gameObject); else up.kids.Remove(this);
				up = value;
				if (up is null) GameObject.roots.Add(gameObject); else up.kids.Add(this);
			}
		}

		/// <summary>
		/// Unlike Unity, parent rotation and scale are ignored: the world position is the plain sum
		/// of local positions up the chain.
		/// </summary>
		public Vector3 position {
			get => (up is null ? Vector3.zero : up.position) + localPosition;
			set => localPosition = value - (up is null ? Vector3.zero : up.position);
		}

		public Transform FindChild(string name) => kids.FirstOrDefault(k => k.name == name);
		public Transform GetChild(int i) => kids[i];
		public int GetChildCount() => kids.Count;
		public IEnumerator GetEnumerator() => kids.ToList().GetEnumerator();
		public void Translate(Vector3 v) => localPosition += v;

		public void Rotate(float x, float y, float z) {
			Vector3 e = localRotation.eulerAngles + new Vector3(x, y, z);
			localRotation.eulerAngles = new Vector3((e.x % 360 + 360) % 360, (e.y % 360 + 360) % 360, (e.z % 360 + 360) % 360);
		}
	}

	// Messages (Awake, Start, Update, OnCollisionEnter, ...) are found by name, private ones too.
	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Host.resume(new Host.Routine { owner = this, body = routine });
	}
}
