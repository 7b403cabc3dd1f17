// Stand-in for the Unity player's own side, which the scripts never call: it keeps the scene,
// runs frames, loads levels through the host's scene builder, holds the assets that
// Resources.Load finds and passes on clicks on OnGUI buttons and messages such as collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static string[] Scenes = new string[0];
		public static Action<string> Build = name => { };
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		// What OnGUI drew in the last frame.
		public static readonly List<string> Drawn = new List<string>();
		// The text of the OnGUI button that the next frame presses.
		public static string Click;
		public static bool Quit;
		internal static int pending = -1;
		internal static double clock;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<GameObject, double> doomed = new Dictionary<GameObject, double>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static readonly HashSet<string> told = new HashSet<string>();

		public static IEnumerable<GameObject> Objects => objects;

		// A prefab: kept out of the scene and found by Resources.Load under its path.
		public static GameObject Prefab(string path)
		{
			var go = new GameObject(path, false);
			Assets[path] = go;
			return go;
		}

		public static void Load(int index)
		{
			foreach (var go in objects.ToArray()) Kill(go);
			routines.Clear();
			told.Clear();
			pending = -1;
			Application.loadedLevel = index;
			Application.loadedLevelName = Scenes[index];
			Build(Scenes[index]);
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			foreach (var b in Live())
			{
				Wake(b);
				if (!b.started) { b.started = true; Call(b, "Start"); }
			}
			foreach (var b in Live()) if (b.started) Call(b, "Update");
			// Due routines resume in the order in which they fall due.
			foreach (var r in routines.Where(r => clock >= r.due).OrderBy(r => r.due).ToList())
			{
				routines.Remove(r);
				if (r.owner && r.owner.gameObject.activeInHierarchy) Resume(r.owner, r.routine);
			}
			routines.RemoveAll(r => !r.owner || !r.owner.gameObject.activeInHierarchy);
			foreach (var d in doomed.Where(d => clock >= d.Value).ToList()) Kill(d.Key);
			Drawn.Clear();
			foreach (var b in Live()) if (b.started) Call(b, "OnGUI");
			Click = null;
			if (pending >= 0) Load(pending);
		}

		// Sends a message, such as OnCollisionEnter, to each script on the object.
		public static void Send(GameObject go, string message, object value)
		{
			foreach (var c in go.components.ToArray()) Call(c, message, value);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (var go in objects.ToArray())
				foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
					if (b && go.activeInHierarchy) yield return b;
		}

		// Runs a routine to its next yield; a WaitForSeconds holds it for that much scaled time.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Report(e, owner, "coroutine");
				return;
			}
			routines.Add((owner, routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal static void Wake(Component c)
		{
			if (c.awake) return;
			c.awake = true;
			Call(c, "Awake");
		}

		internal static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
			foreach (var c in go.components)
			{
				if (c.awake) Call(c, "OnDestroy");
				c.destroyed = true;
			}
			go.transform.parent = null;
			objects.Remove(go);
			doomed.Remove(go);
		}

		static void Call(Component c, string method, params object[] args)
		{
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			try
			{
				m?.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, c, method);
			}
		}

		// As Unity's console does with Collapse on, an error is printed once a scene.
		static void Report(Exception e, Component c, string method)
		{
			var text = e.GetType().Name + ": " + e.Message + " (" + c.GetType().Name + "." + method + ")";
			if (told.Add(text)) Debug.Log(text);
		}
	}
}
