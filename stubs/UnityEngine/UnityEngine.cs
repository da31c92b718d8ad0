// A stand-in for the Unity engine, which can't be had here: the members the game's scripts call,
// and what a host needs to drive them. Left-handed and in degrees, as Unity is. It renders nothing,
// plays no animation and moves no body; each frame it adds up the forces given to each body.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 right => new(1, 0, 0);
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public float magnitude => MathF.Sqrt(Dot(this, this));
		public Vector3 normalized => this * (1 / magnitude);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public record struct Quaternion(N.Quaternion value) {
		public static Quaternion identity => new(N.Quaternion.Identity);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.value * b.value);
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var turned = N.Vector3.Transform(new(v.x, v.y, v.z), q.value);
			return new(turned.X, turned.Y, turned.Z);
		}
		public static Quaternion Inverse(Quaternion q) => new(N.Quaternion.Inverse(q.value));
		public static Quaternion AngleAxis(float angle, Vector3 axis) => new(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(new(axis.x, axis.y, axis.z)), angle * Radians));
		// About z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => new(N.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians));
		// With the world's up: along a vertical line it is only pitched.
		public static Quaternion LookRotation(Vector3 forward) => Euler(-MathF.Asin(forward.normalized.y) / Radians, MathF.Atan2(forward.x, forward.z) / Radians, 0);
		public Vector3 eulerAngles { get {
			Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
			return new(Degrees(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
		} }
		const float Radians = MathF.PI / 180;
		static float Degrees(float radians) => (radians / Radians + 360) % 360;
	}

	public class Object {
		public virtual string name { get; set; }
		// A GameObject goes at once, and its children with it.
		public static void Destroy(Object obj) => (obj as GameObject).destroyed = true;
	}

	public class GameObject : Object {
		public static List<GameObject> all = new();
		internal bool destroyed;
		internal List<Component> components = new();
		public int layer;
		public bool activeSelf = true;
		public Transform transform { get; }
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}
		public void SetActive(bool value) => activeSelf = value;
		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		internal static List<T> Live<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public static void print(object message) => Console.WriteLine(message);
		// Runs the routine through at once, waiting out each WaitForSeconds.
		public void StartCoroutine(IEnumerator routine) {
			while (routine.MoveNext()) System.Threading.Thread.Sleep((int)((routine.Current as WaitForSeconds)?.seconds * 1000 ?? 0));
		}
	}

	public record WaitForSeconds(float seconds);

	public class Transform : Component {
		public Transform parent;
		Vector3 local;
		Quaternion localRotation = Quaternion.identity;
		public Vector3 position {
			get => parent == null ? local : parent.position + parent.rotation * local;
			set => local = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			var turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public void Rotate(float x, float y, float z) => rotation *= Quaternion.Euler(x, y, z);
	}

	// A sphere about its object's position.
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Rigidbody : Component {
		public Vector3 force;
		public void AddForce(Vector3 added) => force += added;
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
			var away = transform.position - explosionPosition;
			if (away.magnitude <= explosionRadius) AddForce(away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius)));
		}
	}

	public struct RaycastHit { public float distance; public Collider collider; }
	public struct ContactPoint { public Vector3 point; }
	public class Collision { public GameObject gameObject; public ContactPoint[] contacts; }

	public static class Physics {
		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			GameObject.Live<Collider>().Where(c => (c.transform.position - position).magnitude <= radius + c.radius).ToArray();
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
			Raycast(origin, direction, out hitInfo, float.PositiveInfinity, ~(1 << 2));
		// The nearest collider the ray enters; one it starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (var c in GameObject.Live<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0)) {
				var from = origin - c.transform.position;
				float b = Vector3.Dot(from, direction.normalized), outside = Vector3.Dot(from, from) - c.radius * c.radius, entry = -b - MathF.Sqrt(b * b - outside);
				if (outside > 0 && entry >= 0 && entry <= hitInfo.distance) hitInfo = new RaycastHit { distance = entry, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	public class Animator : Component {
		public HashSet<string> triggers = new();
		public void SetTrigger(string name) => triggers.Add(name);
		public void ResetTrigger(string name) => triggers.Remove(name);
	}

	public class AudioClip : Object { public AudioClip(string name) => this.name = name; }

	public class AudioSource : Component {
		public bool isPlaying = true;
		public void Stop() => isPlaying = false;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound: " + clip.name);
	}

	public class Camera : Component { public static Camera main => GameObject.Live<Camera>().FirstOrDefault(); }
	public class Canvas : Component { }

	public static class Application {
		public static bool quitting;
		public static void Quit() => quitting = true;
	}

	public static class Random {
		static System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	// The host sets the keys held each frame: w, a, s, d, space (Jump) and esc (Cancel).
	public static class Input {
		static ISet<string> held = new HashSet<string>(), before = held;
		public static void SetKeys(IEnumerable<string> keys) => (before, held) = (held, keys.ToHashSet());
		public static bool GetButton(string button) => held.Contains(button == "Jump" ? "space" : "esc");
		public static bool GetButtonDown(string button) => GetButton(button) && !before.Contains(button == "Jump" ? "space" : "esc");
		public static float GetAxis(string axis) => axis == "Vertical" ? Key("w") - Key("s") : Key("d") - Key("a");
		static int Key(string key) => held.Contains(key) ? 1 : 0;
	}

	// The host's frame: Start once and Update for each live behaviour, then the contacts' messages.
	public static class Engine {
		static HashSet<(Collider, Collider)> touching = new();

		public static void Frame() {
			GameObject.Live<Rigidbody>().ForEach(body => body.force = default);
			foreach (var b in GameObject.Live<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy)) {
				if (!b.started) Call(b, "Start");
				b.started = true;
				Call(b, "Update");
			}
			var (was, colliders) = (touching, GameObject.Live<Collider>());
			touching = new();
			foreach (var a in colliders) {
				foreach (var b in colliders.Where(b => b != a && (a.transform.position - b.transform.position).magnitude <= a.radius + b.radius)) {
					var toA = (a.transform.position - b.transform.position).normalized;
					if (!a.isTrigger && !b.isTrigger) Send(a, "OnCollisionStay", new Collision { gameObject = b.gameObject, contacts = new[] { new ContactPoint { point = b.transform.position + toA * b.radius } } });
					else if (touching.Add((a, b)) && !was.Contains((a, b))) Send(a, "OnTriggerEnter", b);
				}
			}
			foreach (var (a, b) in was.Except(touching).Where(pair => pair.Item2.gameObject.activeInHierarchy)) Send(a, "OnTriggerExit", b);
		}

		static void Send(Component to, string message, object argument) {
			if (to.gameObject.activeInHierarchy) to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, message, argument));
		}

		static void Call(MonoBehaviour b, string message, params object[] arguments) =>
			b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, arguments);
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static Dictionary<string, Action> builders = new();
		public static string activeScene;
		// Drops the current scene's objects and builds the named one.
		public static void LoadScene(string name) {
			GameObject.all.ForEach(Object.Destroy);
			GameObject.all.Clear();
			activeScene = name;
			builders[name]();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
}
