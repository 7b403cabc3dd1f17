// Stand-in for RAIN AI: the actions' base class, the AI with its working memory, the rig that
// runs a scene's actions, and the navigation manager's waypoint sets.
using System;
using System.Collections.Generic;
using UnityEngine;
using RAIN.Core;

namespace RAIN.Action
{
	public class RAINActionAttribute : Attribute { }

	public class RAINAction
	{
		public enum ActionResult { RUNNING, SUCCESS, FAILURE }

		public virtual void Start(AI ai) { }
		public virtual ActionResult Execute(AI ai) => ActionResult.SUCCESS;
		public virtual void Stop(AI ai) { }
	}
}

namespace RAIN.Core
{
	public class Memory
	{
		public readonly Dictionary<string, object> Items = new Dictionary<string, object>();
		public T GetItem<T>(string name) => Items.TryGetValue(name, out var v) ? (T)v : default;
		public void SetItem<T>(string name, T value) => Items[name] = value;
	}

	public class AI
	{
		public GameObject Body;
		public readonly Memory WorkingMemory = new Memory();
	}

	// Runs its actions in turn: Start once, Execute each frame until it returns other than
	// RUNNING, then Stop.
	public class AIRig : MonoBehaviour
	{
		public readonly AI AI = new AI();
		public readonly List<RAIN.Action.RAINAction> Actions = new List<RAIN.Action.RAINAction>();
		int next;
		bool running;

		void Awake() => AI.Body = gameObject;

		void Update()
		{
			if (next >= Actions.Count) return;
			var action = Actions[next];
			if (!running) action.Start(AI);
			running = action.Execute(AI) == RAIN.Action.RAINAction.ActionResult.RUNNING;
			if (running) return;
			action.Stop(AI);
			next++;
		}
	}
}

namespace RAIN.Navigation
{
	public class NavigationManager
	{
		public static readonly NavigationManager Instance = new NavigationManager();
		public readonly Dictionary<string, Waypoints.WaypointSet> WaypointSets = new Dictionary<string, Waypoints.WaypointSet>();
		public Waypoints.WaypointSet GetWaypointSet(string name) => WaypointSets.TryGetValue(name, out var s) ? s : null;
	}
}

namespace RAIN.Navigation.Waypoints
{
	public class Waypoint
	{
		public Vector3 position;
	}

	public class WaypointSet
	{
		public readonly List<Waypoint> Waypoints = new List<Waypoint>();
	}
}

namespace RAIN.Navigation.NavMesh
{
	// The scripts import this namespace without using a type of it.
	class Placeholder { }
}
