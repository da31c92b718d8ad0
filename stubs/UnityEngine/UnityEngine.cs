// A stand-in for the Unity engine: what the scripts call, and a host's frame. Left-handed, in
// degrees.
using System.Collections;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z) {
	public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
	public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
	public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
	public static Vector3 operator -(Vector3 a) => -(N.Vector3)a;
	public static Vector3 operator *(Vector3 a, float f) => (N.Vector3)a * f;
	public float magnitude => ((N.Vector3)this).Length();
	public Vector3 normalized => N.Vector3.Normalize(this);
	public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public record struct Quaternion(N.Quaternion value) {
	const float Radians = MathF.PI / 180;
	public static Quaternion identity => new(N.Quaternion.Identity);
	public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.value * b.value);
	public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q.value);
	public static Quaternion Inverse(Quaternion q) => new(N.Quaternion.Inverse(q.value));
	public static Quaternion AngleAxis(float angle, Vector3 axis) => new(N.Quaternion.CreateFromAxisAngle(axis.normalized, angle * Radians));
	public static Quaternion Euler(float x, float y, float z) => new(N.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians));
	public static Quaternion LookRotation(Vector3 forward) => Euler(-MathF.Asin(forward.normalized.y) / Radians, MathF.Atan2(forward.x, forward.z) / Radians, 0);
	public Vector3 eulerAngles { get {
		Vector3 f = this * N.Vector3.UnitZ, r = this * N.Vector3.UnitX, u = this * Vector3.up;
		return new(Degrees(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
	} }
	static float Degrees(float radians) => (radians / Radians + 360) % 360;
}

public class Object {
	public virtual string name { get; set; }
	/// <summary>
	/// Only flags a GameObject, at once, and a component gives a NullReferenceException here,
	/// unlike Unity, which also destroys components and does so after the current frame's Update.
	/// </summary>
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
	/// <summary>
	/// Runs the whole routine at once, sleeping the thread on each WaitForSeconds, unlike Unity,
	/// which resumes it across later frames.
	/// </summary>
	public void StartCoroutine(IEnumerator routine) {
		while (routine.MoveNext()) Thread.Sleep((int)((routine.Current as WaitForSeconds)?.seconds * 1000 ?? 0));
	}
}

public record WaitForSeconds(float seconds);

public class Transform : Component {
	public Transform parent;
	Vector3 local;
	Quaternion localRotation = Quaternion.identity;
	Vector3 origin => parent?.position ?? default;
	Quaternion turn => parent?.rotation ?? Quaternion.identity;
	public Vector3 position { get => origin + turn * local; set => local = Quaternion.Inverse(turn) * (value - origin); }
	public Quaternion rotation { get => turn * localRotation; set => localRotation = Quaternion.Inverse(turn) * value; }
	public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
	public Vector3 forward => rotation * N.Vector3.UnitZ;
	public Vector3 up => rotation * Vector3.up;
	public Vector3 right => rotation * N.Vector3.UnitX;
	public void RotateAround(Vector3 point, Vector3 axis, float angle) {
		var turn = Quaternion.AngleAxis(angle, axis);
		(position, rotation) = (point + turn * (position - point), turn * rotation);
	}
	public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
	public void Rotate(float x, float y, float z) => rotation *= Quaternion.Euler(x, y, z);
}

public class Collider : Component {
	public float radius;
	public bool isTrigger;
}

public class Rigidbody : Component {
	public Vector3 force;
	/// <summary>
	/// Forces only add up in a field that Engine.Frame clears; unlike Unity, nothing moves the
	/// body.
	/// </summary>
	public void AddForce(Vector3 added) => force += added;
	/// <summary>
	/// upwardsModifier is ignored, unlike Unity, where it lifts the explosion's apparent position.
	/// </summary>
	public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
		var away = transform.position - explosionPosition;
		if (away.magnitude <= explosionRadius) AddForce(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius));
	}
}

public record struct RaycastHit(float distance);
public record struct ContactPoint(Vector3 point);
public record Collision(GameObject gameObject, ContactPoint[] contacts);

public static class Physics {
	public static Collider[] OverlapSphere(Vector3 position, float radius) =>
		GameObject.Live<Collider>().Where(c => (c.transform.position - position).magnitude <= radius + c.radius).ToArray();
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
		Raycast(origin, direction, out hitInfo, float.PositiveInfinity, ~4);
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
		(hitInfo, var hit) = (new RaycastHit(maxDistance), false);
		foreach (var c in GameObject.Live<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0)) {
			var from = origin - c.transform.position;
			float b = N.Vector3.Dot(from, direction.normalized), outside = N.Vector3.Dot(from, from) - c.radius * c.radius, entry = -b - MathF.Sqrt(b * b - outside);
			if (outside > 0 && entry >= 0 && entry <= hitInfo.distance) (hitInfo.distance, hit) = (entry, true);
		}
		return hit;
	}
}

public class Animator : Component {
	public HashSet<string> triggers = new();
	/// <summary>
	/// A trigger stays set until ResetTrigger, since no state machine consumes it, unlike Unity.
	/// </summary>
	public void SetTrigger(string name) => triggers.Add(name);
	public void ResetTrigger(string name) => triggers.Remove(name);
}

public class AudioClip : Object { public AudioClip(string name) => this.name = name; }

public class AudioSource : Component {
	public void Stop() => Console.WriteLine("stopped: " + name);
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound: " + clip.name);
}

public class Camera : Component { public static Camera main => GameObject.Live<Camera>().FirstOrDefault(); }
public class Canvas : Component { }
/// <summary>
/// A fixed, settable step, unlike Unity's read-only deltaTime measured each frame.
/// </summary>
public static class Time { public static float deltaTime = 1 / 60f; }

public static class Application {
	public static bool quitting;
	public static void Quit() => quitting = true;
}

public static class Random {
	public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Input {
	static ISet<string> held = new HashSet<string>(), before = held;
	public static void SetKeys(IEnumerable<string> keys) => (before, held) = (held, keys.ToHashSet());
	public static bool GetButton(string button) => held.Contains(KeyOf(button));
	public static bool GetButtonDown(string button) => GetButton(button) && !before.Contains(KeyOf(button));
	/// <summary>
	/// Every button other than Jump reads esc, unlike Unity, whose buttons come from its input
	/// settings.
	/// </summary>
	static string KeyOf(string button) => button == "Jump" ? "space" : "esc";
	public static float GetAxis(string axis) => axis == "Vertical" ? Key("w") - Key("s") : Key("d") - Key("a");
	static int Key(string key) => held.Contains(key) ? 1 : 0;
}

// Unity's frame order: Start, the contacts, then Update.
public static class Engine {
	static HashSet<(Collider, Collider)> touching = new();

	public static void Frame() {
		GameObject.Live<Rigidbody>().ForEach(body => body.force = default);
		var behaviours = GameObject.Live<MonoBehaviour>();
		foreach (var b in behaviours.Where(b => !b.started)) {
			b.started = true;
			Call(b, "Start");
		}
		var (was, colliders) = (touching, GameObject.Live<Collider>());
		touching = new();
		foreach (var a in colliders) {
			foreach (var b in colliders) {
				var toA = a.transform.position - b.transform.position;
				if (a == b || toA.magnitude > a.radius + b.radius) continue;
				if (!a.isTrigger && !b.isTrigger) Send(a, "OnCollisionStay", new Collision(b.gameObject, new[] { new ContactPoint(b.transform.position + toA.normalized * b.radius) }));
				else if (touching.Add((a, b)) && !was.Contains((a, b))) Send(a, "OnTriggerEnter", b);
			}
		}
		foreach (var (a, b) in was.Except(touching)) Send(a, "OnTriggerExit", b);
		foreach (var b in behaviours.Where(b => b.gameObject.activeInHierarchy)) Call(b, "Update");
	}

	static void Send(Component to, string message, object argument) =>
		to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, message, argument));

	static void Call(MonoBehaviour b, string message, params object[] arguments) =>
		b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(b, arguments);
}
