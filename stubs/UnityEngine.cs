// Stand-in for the Unity 4 engine (UnityEngine.dll): only the types and members that src/ uses.
// Engine.cs holds the host's side: the frame loop, scenes and assets. Physics, rendering, sound
// and animation are not simulated; their components keep what the scripts set on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// An object tests false once it is destroyed, as well as when it is null.
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) => Destroy(obj, 0);

		// Delayed destroys follow scaled time; when several are queued, the earliest one wins.
		public static void Destroy(Object obj, float t)
		{
			// A component passed here is ignored in this stub, unlike Unity, which removes that
			// component from its object.
			if (!(obj is GameObject go)) return;
			if (t <= 0) Engine.Kill(go);
			else if (!Engine.doomed.TryGetValue(go, out var due) || due > Engine.clock + t) Engine.doomed[go] = Engine.clock + t;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var from = (GameObject)original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.SetActive(false);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only the object's own components are copied, not its children, unlike Unity, which
			// clones the whole hierarchy.
			foreach (var c in from.components)
				if (!(c is Transform)) copy.Add(c.CopyTo(copy));
			// Awake comes once the copy holds all its components.
			copy.SetActive(from.activeSelf);
			if (copy.activeInHierarchy) foreach (var c in copy.components) Engine.Wake(c);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool inScene;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene) Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Activating calls no Awake or OnEnable here; Engine.Frame wakes the scripts at the next
		/// frame, whereas Unity runs them inside SetActive.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : Component =>
			GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T { gameObject = this });

		internal Component Add(Component c)
		{
			components.Add(c);
			// As Unity's serializer does, a script's public GUIStyle fields are never null.
			foreach (var f in c.GetType().GetFields())
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
			if (inScene && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public Animation animation => GetComponent<Animation>();

		/// <summary>
		/// A name with a slash matches only an object named exactly that, unlike Unity, where a
		/// slash walks the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		public Animation animation => gameObject.animation;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public ConstantForce constantForce => GetComponent<ConstantForce>();

		// Instantiate copies each component's fields onto the new object.
		internal Component CopyTo(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.awake = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public enum Space { World, Self }

	// Positions and rotations are world values: a parent gives its children their active state,
	// not their placement.
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			var move = new Vector3(x, y, z);
			position = position + (relativeTo == Space.Self ? rotation * move : move);
		}

		public void LookAt(Vector3 worldPosition)
		{
			if ((worldPosition - position).magnitude > 0) rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d / d.magnitude * maxDistanceDelta;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		// The rotation that turns the forward axis (0, 0, 1) to forward, with its up toward world up.
		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = forward.normalized;
			var r = Vector3.Cross(Vector3.up, f).normalized;
			if (r.magnitude == 0) r = Vector3.right;
			var u = Vector3.Cross(f, r);
			float trace = r.x + u.y + f.z, s;
			if (trace > 0)
			{
				s = (float)Math.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z)
			{
				s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sa = 1 - t, sb = t;
			if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
			if (dot < 0.9995)
			{
				double angle = Math.Acos(dot), sin = Math.Sin(angle);
				sa = Math.Sin((1 - t) * angle) / sin;
				sb = Math.Sin(t * angle) / sin;
			}
			var q = new Quaternion((float)(sa * a.x + sb * b.x), (float)(sa * a.y + sb * b.y), (float)(sa * a.z + sb * b.z), (float)(sa * a.w + sb * b.w));
			var n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	// GUI drawing is recorded, not rendered, so the GUI matrix holds no values.
	public struct Matrix4x4
	{
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4();
	}

	public static class Mathf
	{
		public static float Min(params float[] values) => values.Min();
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		// The int form excludes the maximum.
		public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		// A load takes effect at the end of the frame; the last request wins.
		public static void LoadLevel(int index) => Engine.pending = index;

		public static void LoadLevel(string name)
		{
			var index = Array.IndexOf(Engine.Scenes, name);
			if (index < 0) Debug.Log("Level '" + name + "' is not in the build list");
			else Engine.pending = index;
		}

		/// <summary>
		/// Only logs the address; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.Quit = true;
		}
	}

	// Saved at once to PlayerPrefs.txt in the working folder, one key=value a line.
	public static class PlayerPrefs
	{
		public const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> All => prefs ??= System.IO.File.Exists(File)
			? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => All.TryGetValue(key, out var v) ? v : 0;

		public static void SetInt(string key, int value)
		{
			All[key] = value;
			System.IO.File.WriteAllLines(File, All.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			All.Clear();
			System.IO.File.Delete(File);
		}
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance) =>
			Engine.Assets.TryGetValue(path, out var a) && systemTypeInstance.IsInstanceOfType(a) ? a : null;
	}

	public struct Rect { }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
	}

	// Each call is recorded in Engine.Drawn; a button returns true once for the click that the
	// host passed on with its text.
	public static class GUI
	{
		public static int depth;
		public static Matrix4x4 matrix;
		public static void Box(Rect position, string text, GUIStyle style) => Engine.Drawn.Add("Box: " + text);
		public static void Label(Rect position, string text, GUIStyle style) => Engine.Drawn.Add("Label: " + text);

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Drawn.Add("Button: " + text);
			if (text != Engine.Click) return false;
			Engine.Click = null;
			return true;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 800;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
		public override string ToString() => string.Join(" ", bools.Select(b => b.Key + "=" + b.Value));
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public void Play(string animation) => playing = animation;
		/// <summary>
		/// An unknown name gives a new state here, unlike Unity, which gives null for a clip the
		/// component does not hold.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		// An impulse on a body of mass 1.
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 torque;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class AudioClip : Object { }

	public class Texture2D : Object { }

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
