// Stand-in for the Unity engine's built-in components (renderer, animation, physics parts, camera,
// audio, particles). Nothing is drawn, played or simulated: what a player would see or hear is
// printed, one line when it happens. Not Unity's code: only the members src/ calls.
using System.Linq;

namespace UnityEngine {
	public class Renderer : Component {
		bool shown = true;
		public bool enabled {
			get => shown;
			set { if (shown != value) Host.print((value ? "shown " : "hidden ") + Host.path(gameObject)); shown = value; }
		}
	}

	public class AnimationClip : Object {
		public float length = 1;
	}

	// Clips are not animated: playing and stopping are printed by clip name.
	public class Animation : Component {
		public WrapMode wrapMode;
		public AnimationClip clip;
		bool playing;
		public void Play() => Play(clip ? clip.name : "default");
		public void Play(string clipName) { playing = true; Host.print("animation " + Host.path(gameObject) + " " + clipName); }
		public void Play(string clipName, PlayMode mode) => Play(clipName);
		public void CrossFade(string clipName) => Play(clipName);
		public void Stop() { if (playing) Host.print("animation " + Host.path(gameObject) + " stopped"); playing = false; }
	}

	// A box around the object's position; physics contacts come from the host.
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 size = new Vector3(1, 1, 1);
		internal bool holds(Vector3 p) {
			Vector3 c = transform.position;
			return System.Math.Abs(p.x - c.x) <= size.x / 2 && System.Math.Abs(p.y - c.y) <= size.y / 2;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class HingeJoint : Component {
		public JointLimits limits;
	}

	// An orthographic view over a screen of 960 x 640 points.
	public class Camera : Component {
		public const float width = 960, height = 640;
		public float orthographicSize = 5;
		public static Camera mainCamera => Host.active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
		public Ray ScreenPointToRay(Vector2 p) {
			Vector3 at = new Vector3((p.x / width - 0.5f) * 2 * orthographicSize * width / height, (p.y / height - 0.5f) * 2 * orthographicSize, 0);
			return new Ray(transform.position + at, new Vector3(0, 0, 1));
		}
	}

	public class AudioClip : Object {
		public float length = 1;
	}

	// Plays in real time from the call (or after its delay, given in samples at 44100 a second).
	public class AudioSource : Component {
		public bool playOnAwake = true, loop;
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		float start = -1, pausedAt = -1;

		public bool isPlaying => start >= 0 && pausedAt < 0 && (loop || Time.realtimeSinceStartup < start + clip.length / System.Math.Abs(pitch));

		public void Play() => Play(0);
		public void Play(ulong delay) {
			float now = Time.realtimeSinceStartup;
			start = pausedAt >= 0 && delay == 0 ? now - (pausedAt - start) : now + delay / 44100f;
			pausedAt = -1;
			Host.print("sound " + clip.name + (delay > 0 ? " after " + delay / 44100f + "s" : ""));
		}
		public void Pause() { if (isPlaying) { pausedAt = Time.realtimeSinceStartup; Host.print("paused " + clip.name); } }
		public void Stop() { if (isPlaying) Host.print("stopped " + clip.name); start = pausedAt = -1; }
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public float startRotation, startSize, startLifetime;
		public void Play() => Host.print("particles " + Host.path(gameObject) + " play");
		public void Stop() { }
		public void Emit(int count) => Host.print("particles " + Host.path(gameObject) + " emit " + count);
	}
}
