// A plain stand-in for the Unity engine: only the members that the scripts call, and in Host the
// engine's own part (frames, input and messages). No physics, picking, rendering or sound is
// simulated; positions and rotations are world values, and a parent only groups its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		/// <summary>
		/// Compares the fields exactly, unlike Unity's ==, which also counts nearly equal vectors
		/// as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double r = angle * Math.PI / 360, s = Math.Sin(r);
			return new Quaternion { x = (float)(axis.x * s), y = (float)(axis.y * s), z = (float)(axis.z * s), w = (float)Math.Cos(r) };
		}

		// Z first, then X, then Y, as the engine turns.
		public static Quaternion Euler(Vector3 euler) =>
			AngleAxis(euler.y, new Vector3(0, 1, 0)) * AngleAxis(euler.x, new Vector3(1, 0, 0)) * AngleAxis(euler.z, Vector3.forward);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion {
			x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z };

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = q * new Quaternion { x = v.x, y = v.y, z = v.z } * new Quaternion { x = -q.x, y = -q.y, z = -q.z, w = q.w };
			return new Vector3(r.x, r.y, r.z);
		}

		public Vector3 eulerAngles => new Vector3(
			Degrees(Math.Asin(Math.Clamp(2.0 * (w * x - y * z), -1, 1))),
			Degrees(Math.Atan2(2.0 * (x * z + w * y), 1 - 2.0 * (x * x + y * y))),
			Degrees(Math.Atan2(2.0 * (x * y + w * z), 1 - 2.0 * (x * x + z * z))));

		// 0 to 360, but an angle a hair below 0 comes back as a small negative.
		static float Degrees(double radians)
		{
			var d = (float)(radians * 180 / Math.PI);
			return d < -1e-3f ? d + 360 : d;
		}
	}

	public struct Bounds { public Vector3 center; }

	public static class Mathf
	{
		public static int RoundToInt(float f) => (int)Math.Round(f);

		public static float SmoothStep(float from, float to, float t)
		{
			t = Math.Clamp(t, 0, 1);
			t = -2 * t * t * t + 3 * t * t;
			return to * t + from * (1 - t);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time { public static float deltaTime { get; internal set; } }

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// Destroys the unkept objects and sets loadedLevel at once, inside the caller's frame,
		/// whereas Unity finishes loading a scene only on a later frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			foreach (var g in GameObject.all.Where(g => !g.kept).ToList()) {
				Object.Destroy(g);
			}
			loadedLevel = index;
		}
	}

	public enum KeyCode { Space, P }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public class Object
	{
		bool destroyed;
		public string name;

		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Takes the object out of the scene at once, unlike Unity, which delays destruction until
		/// after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g) {
				foreach (var child in GameObject.all.Where(c => ReferenceEquals(c.transform.parent, g.transform)).ToList()) {
					Destroy(child);
				}
				GameObject.all.Remove(g);
				g.parts.ForEach(p => p.destroyed = true);
			} else if (obj is Component component) {
				component.gameObject.parts.Remove(component);
			}
			obj.destroyed = true;
		}

		public static void DestroyImmediate(Object obj) => Destroy(obj);

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

		public static T FindObjectOfType<T>() where T : Object => GameObject.all.SelectMany(g => g.parts).OfType<T>().FirstOrDefault();
	}

	public enum PrimitiveType { Cube }

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> parts = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			parts.Add(c);
			Host.Call(c as MonoBehaviour, "Awake");
			return c;
		}

		public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>().sharedMesh = Mesh.cube;
			g.AddComponent<Renderer>().sharedMaterial = new Material { mainTexture = new Texture() };
			g.AddComponent<BoxCollider>();
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.parts.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>() => GameObject.all.Where(g => Under(g.transform)).SelectMany(g => g.parts.OfType<T>()).ToArray();
		bool Under(Transform t) => t != null && (ReferenceEquals(t, transform) || Under(t.parent));
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position, localScale = Vector3.one;
		public Quaternion rotation = new Quaternion { w = 1 };
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 eulerAngles => rotation.eulerAngles;

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Bounds bounds => new Bounds { center = transform.position };
	}

	public class BoxCollider : Collider { }
	public class Collider2D : Collider { }
	public class BoxCollider2D : Collider2D { }
	public class Rigidbody2D : Component { public Vector2 velocity; }
	public class Animator : Component { }

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true for good here, unlike Unity, where it turns false once the clip
		/// ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class Mesh : Object
	{
		internal static Mesh cube = new Mesh { name = "Cube" };
		public Vector2[] uv = new Vector2[24];
	}

	public class MeshFilter : Component
	{
		Mesh own;
		public Mesh sharedMesh;
		public Mesh mesh => own ??= sharedMesh = new Mesh { name = sharedMesh.name + " Instance", uv = (Vector2[])sharedMesh.uv.Clone() };
	}

	public enum TextureWrapMode { Clamp, Repeat }
	public class Texture : Object { public TextureWrapMode wrapMode; }
	public class Material : Object { public Texture mainTexture; }
	public class Renderer : Component { public Material sharedMaterial; }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Host.Resume(this, routine);
	}

	// The host program's part: it empties the scene, steps frames, presses keys, sets axes and
	// hands a script the messages that picking and physics would.
	public static class Host
	{
		static List<(MonoBehaviour b, IEnumerator e, float wait)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

		public static void Reset()
		{
			GameObject.all.ForEach(g => g.kept = false);
			Application.LoadLevel(0);
			routines.Clear();
			Input.down.Clear();
			Input.axes.Clear();
		}

		public static void Press(KeyCode key) => Input.down.Add(key);

		public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

		public static void Send(GameObject target, string message, params object[] args)
		{
			foreach (var b in target.parts.OfType<MonoBehaviour>().ToList()) {
				Call(b, message, args);
			}
		}

		public static void Step(float deltaTime, int frames = 1)
		{
			for (; frames > 0; frames--) {
				Time.deltaTime = deltaTime;
				var due = routines;
				routines = new List<(MonoBehaviour, IEnumerator, float)>();
				var scripts = GameObject.all.SelectMany(g => g.parts.OfType<MonoBehaviour>()).ToList();
				foreach (var b in scripts.Where(b => !b.started)) {
					b.started = true;
					Call(b, "Start");
				}
				foreach (var b in scripts) {
					// FixedUpdate runs once per frame, just before the same script's Update and
					// with the frame's deltaTime. Unity runs it on its own fixed timestep, zero or
					// more times per frame, for all scripts before any Update.
					Call(b, "FixedUpdate");
					Call(b, "Update");
				}
				foreach (var r in due.Where(r => r.b != null)) {
					if (r.wait > deltaTime) {
						routines.Add((r.b, r.e, r.wait - deltaTime));
					} else {
						Resume(r.b, r.e);
					}
				}
				Input.down.Clear();
			}
		}

		internal static void Resume(MonoBehaviour b, IEnumerator e)
		{
			if (e.MoveNext()) {
				routines.Add((b, e, (e.Current as WaitForSeconds)?.seconds ?? 0));
			}
		}

		internal static void Call(MonoBehaviour b, string message, params object[] args)
		{
			if (b != null) {
				b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
}
