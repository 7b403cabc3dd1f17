// The example host: plays Unity's part for the game's scripts. It builds the scenes of the build
// list from the classes in src/, wires their fields as the scenes would, binds the df controls'
// mouse events as Daikon Forge GUI does, runs frames and reads the player's input, one command a
// line, from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RAIN.Core;
using RAIN.Navigation;
using RAIN.Navigation.Waypoints;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Holds the host's state between commands: the df mouse handlers bound for the current scene, the
/// controls pressed and not yet released, and the prefabs that Level hands to the scripts.
/// </summary>
public static class Example
{
	/// <summary>
	/// Each command advances game time in steps of this length; Engine.Frame multiplies it by
	/// Time.timeScale, so with a timeScale of 0 frames still run but no game time passes.
	/// </summary>
	public const float FrameLength = 1 / 60f;
	/// <summary>
	/// Build sets these for each scene and resets them to null first; every call goes through ?. so
	/// a scene that binds none simply ignores that kind of event.
	/// </summary>
	static Action<dfControl, dfMouseEventArgs> onDown, onUp, onClick;
	/// <summary>
	/// Controls that took a press and wait for their release; Build empties it so a release cannot
	/// reach a control of the scene that was unloaded.
	/// </summary>
	static readonly List<dfControl> held = new List<dfControl>();
	/// <summary>
	/// Prefabs made once in Start and handed to the shooting scripts each time a level is built.
	/// </summary>
	static GameObject casing, rocketMissile, soldierMissile;

	public static void Main(string[] args)
	{
		// With no argument the menu is loaded; a name not in the build list also ends at MainMenu,
		// because Start turns index -1 into 0.
		Start(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			// Echoing the command when input comes from a file keeps each command next to the
			// output it caused.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			Run(line);
		}
	}

	/// <summary>
	/// Must run before any Run: it sets the build list and the scene builder, registers the prefabs
	/// out of the scene, then loads the first scene.
	/// </summary>
	public static void Start(string scene)
	{
		// Application.loadedLevel is an index into this list, so its order counts: "Level-01" is
		// index 6, "MainMenu" index 0.
		Engine.Scenes = new[] { "MainMenu", "1", "2", "3", "4", "5", "Level-01", "Level-02", "Level-03", "Level-04", "Level-05" };
		Engine.Build = Build;
		// Hit finds this prefab again by the same path through Resources.Load.
		Engine.Prefab("_prefabs/bullet").AddComponent<BulletMoveNew>();
		Engine.Prefab("_prefabs/Muzzle");
		soldierMissile = Engine.Prefab("SoldierMissile");
		soldierMissile.AddComponent<MissleHit>();
		rocketMissile = Engine.Prefab("RocketMissile");
		casing = Engine.Prefab("Casing");
		casing.AddComponent<Rigidbody>();
		casing.AddComponent<ConstantForce>();
		casing.AddComponent<ShellEject>();
		// Blank placeholders for the next-mission pictures.
		for (int i = 2; i <= 5; i++) Engine.Assets["Mission0" + i] = new Texture2D { name = "Mission0" + i };
		Engine.Load(Math.Max(0, Array.IndexOf(Engine.Scenes, scene)));
	}

	/// <summary>
	/// The line is cut at its first space only, so "click Play Again" gives the command click and
	/// the argument "Play Again"; an empty line gives an empty command and prints the help.
	/// </summary>
	public static void Run(string line)
	{
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			// A touch lasts a frame, and so does the release after it.
			case "tap": Press(arg, true); Run("frames 1"); Press(arg, false); Run("frames 1"); break;
			case "down": Press(arg, true); break;
			case "up": Press(arg, false); break;
			// GUI.Button returns true for the button whose text matches during this one frame;
			// Engine.Frame clears Click at its end, so text that matched no button is dropped.
			case "click": Engine.Click = arg; Engine.Frame(FrameLength); break;
			// The count stops early once a script quits the application; "frames 0" runs nothing.
			case "frames": for (int i = int.Parse(arg); i > 0 && !Engine.Quit; i--) Engine.Frame(FrameLength); break;
			case "load":
				// This load is immediate, unlike Application.LoadLevel, which waits for the end of
				// the frame; an unknown name leaves the current scene running.
				var index = Array.IndexOf(Engine.Scenes, arg);
				if (index < 0) Console.WriteLine(arg + ": not in the build list");
				else Engine.Load(index);
				break;
			case "hit": Hit(); break;
			case "show": Show(); break;
			default: Console.WriteLine("commands: tap|down|up NAME, click TEXT, frames N, load NAME, hit, show"); break;
		}
	}

	// A control takes a press only while it is visible and enabled; the release goes to the
	// control that took the press.
	static void Press(string name, bool down)
	{
		// One empty args object serves the down, up and click handlers alike.
		var args = new dfMouseEventArgs();
		if (down)
		{
			// The first match in scene order wins; objects without a dfControl give null, and the
			// Object bool conversion in the filter drops both null and destroyed controls.
			var control = Engine.Objects.Select(o => o.GetComponent<dfControl>()).FirstOrDefault(c => c && c.name == name && c.gameObject.activeInHierarchy && c.IsEnabled);
			if (control == null) Console.WriteLine(name + ": no visible, enabled control");
			else
			{
				held.Add(control);
				onDown?.Invoke(control, args);
			}
		}
		else if (held.FirstOrDefault(c => c.name == name) is dfControl control)
		{
			// The release checks neither visibility nor enabled state, so a control hidden after
			// its press still gets up and then click; a name with no held control is ignored
			// without a message.
			held.Remove(control);
			onUp?.Invoke(control, args);
			onClick?.Invoke(control, args);
		}
	}

	// An enemy bullet is fired and, as physics would, touches the active player rig.
	static void Hit()
	{
		// The one frame lets the new bullet's scripts get Awake, Start and Update before the touch
		// is sent.
		var bullet = (GameObject)Object.Instantiate(Resources.Load("_prefabs/bullet", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		Engine.Frame(FrameLength);
		// FindGameObjectWithTag returns active objects only, so the rocket rig is touched only
		// while the gun rig is inactive.
		var rig = GameObject.FindGameObjectWithTag("player_gun") ?? GameObject.FindGameObjectWithTag("player_rocket");
		// The bullet may have destroyed itself during that frame; the bool conversion then tests
		// false and no touch is sent.
		if (rig && bullet) Engine.Send(bullet, "OnCollisionEnter", new Collision { gameObject = rig });
	}

	static void Show()
	{
		var camera = Camera.main;
		Console.WriteLine($"scene {Application.loadedLevel} {Application.loadedLevelName}, timeScale {Time.timeScale}, camera {camera?.transform.position} fieldOfView {camera?.fieldOfView}");
		var plain = new List<string>();
		// An object with any of the listed components gets its own line; the rest are gathered
		// into the single also active line.
		foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			var parts = new List<string> { go.name };
			var df = go.GetComponent<dfControl>();
			// Fill is printed with up to three decimals, so 0.33333 shows as 0.333.
			if (df) parts.Add($"enabled {df.IsEnabled} opacity {df.Opacity}" + (df is dfTextureSprite s ? $" fill {s.FillAmount:0.###}" : ""));
			if (go.GetComponent<dfTweenFloat>() is dfTweenFloat t && t.IsPlaying) parts.Add("tween playing");
			if (go.GetComponent<Animator>() is Animator a) parts.Add("animator " + a);
			if (go.GetComponent<Animation>() is Animation n) parts.Add("animation " + n.playing);
			if (go.GetComponent<AIRig>() is AIRig r) parts.Add("memory " + string.Join(" ", r.AI.WorkingMemory.Items.Select(i => i.Key + "=" + i.Value)));
			if (parts.Count > 1) Console.WriteLine("  " + string.Join(", ", parts));
			else plain.Add(go.name);
		}
		Console.WriteLine("  also active: " + string.Join(", ", plain));
		Console.WriteLine("drawn: " + string.Join(" | ", Engine.Drawn));
		// Read from the file, so this shows what was saved rather than what is only held in
		// memory.
		Console.WriteLine("PlayerPrefs: " + (File.Exists(PlayerPrefs.File) ? string.Join(" ", File.ReadAllLines(PlayerPrefs.File)) : ""));
	}

	/// <summary>
	/// The component is added after the parent is set, so under an inactive parent such as
	/// Rocketparent it is not woken until the parent is activated.
	/// </summary>
	static T Make<T>(string name, Component parent = null, Vector3 position = default) where T : Component, new()
	{
		var go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.transform.position = position;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Called by Engine.Load after the old scene's objects are destroyed; the handlers are cleared
	/// before the new scene binds its own.
	/// </summary>
	static void Build(string scene)
	{
		held.Clear();
		onDown = onUp = onClick = null;
		if (scene == "MainMenu") Menu();
		else Level(scene);
	}

	static void Menu()
	{
		var menupanel = Make<dfTextureSprite>("menupanel");
		menupanel.gameObject.AddComponent<dfTweenFloat>();
		var selection = Make<dfPanel>("SelecttionPanel");
		selection.gameObject.AddComponent<dfTweenFloat>();
		// Hiding makes the panel inactive, and its back button, being its child, is inactive with
		// it.
		selection.IsVisible = false;
		Make<dfButton>("play", menupanel);
		Make<dfButton>("more", menupanel);
		Make<dfButton>("back", selection);
		var events = Make<MenuEvents>("MenuEvents");
		events.menupanel = menupanel;
		events.SelecttionPanel = selection;
		// The menu binds only click, so down and up on its buttons reach no script.
		onClick = events.OnClick;
		Make<InExitGameGUI>("InExitGameGUI");
	}

	/// <summary>
	/// Every scene but MainMenu, including "1" to "5", builds this same level; only the
	/// helicopter's name depends on the scene.
	/// </summary>
	static void Level(string scene)
	{
		var heliPosition = new Vector3(0, 30, 40);
		new GameObject("PlayerPoint").transform.position = heliPosition;
		new GameObject("BlastPoint").transform.position = heliPosition;
		var heli = Make<AIRig>(scene == "Level-05" ? "heliInterierParent" : "heliInterier", null, heliPosition);
		// The helicopter's behaviour tree keeps FireBool set while it attacks.
		heli.AI.WorkingMemory.SetItem("FireBool", true);
		foreach (var name in new[] { "Spawner1", "Spawner2", "Spawner4" }) new GameObject(name);

		// The rigs come before the HUD buttons of the same names, so GameObject.Find finds them.
		var gun = Make<BulletHit>("Gun", null, heliPosition);
		gun.gameObject.tag = "player_gun";
		var gunFire = gun.gameObject.AddComponent<GunFire>();
		gunFire.shell = casing;
		gunFire.shellPoint = gun.gameObject;
		var rocketparent = new GameObject("Rocketparent");
		// Inactive, so the rocket rig and its scripts neither wake nor update until something
		// activates this parent.
		rocketparent.SetActive(false);
		var rocket = Make<BulletHit>("Rocket", rocketparent.transform, heliPosition);
		rocket.gameObject.tag = "player_rocket";
		rocket.gameObject.AddComponent<Animator>();
		var rocketFire = rocket.gameObject.AddComponent<RocketFire>();
		rocketFire.missile = rocketMissile;
		rocketFire.firePoint = rocket.gameObject;
		// The MainCamera tag is what Camera.main looks for; GunFire reads its fieldOfView in
		// Start, which runs after the whole scene is built.
		var camera = Make<Camera>("Main Camera");
		camera.gameObject.tag = "MainCamera";

		var hud = Make<Fire>("HUD");
		hud.firebtn = Make<dfButton>("Fire", hud);
		hud.RfireBtn = Make<dfButton>("RocketFire", hud);
		hud.RfireBtn.IsVisible = false;
		hud.rocketbtn = Make<dfButton>("Rocket", hud);
		hud.gunbtn = Make<dfButton>("Gun", hud);
		hud.gunbtn.IsVisible = false;
		hud.zoombtn = Make<dfButton>("Zoom", hud);
		var pause = Make<dfButton>("pausebtn", hud);
		hud.reload = Make<dfTextureSprite>("reload", hud);
		hud.reload2 = Make<dfTextureSprite>("reload2", hud);
		var blood = Make<dfTextureSprite>("blood", hud);
		blood.gameObject.AddComponent<dfTweenFloat>();
		blood.IsVisible = false;
		var health = Make<dfTextureSprite>("playerHealth", hud);
		var gameover = Make<dfTextureSprite>("gameover", hud);
		gameover.IsVisible = false;
		gameover.gameObject.AddComponent<GameOver>();
		var firepanel = Make<dfTextureSprite>("firepanel", hud);
		var target = Make<dfTextureSprite>("target", hud);
		// The HUD binds down and up only; a tap on its buttons calls no click handler.
		onDown = hud.OnMouseDown;
		onUp = hud.OnMouseUp;
		// Both rigs point at the same HUD controls, so either rig shows damage on the one set of
		// sprites.
		foreach (var rig in new[] { gun, rocket })
		{
			rig.blood = blood;
			rig.playerHealth = health;
			rig.gameover = gameover;
			rig.firepanel = firepanel;
			rig.target = target;
			rig.pause = pause;
			rig.camera = camera.gameObject;
		}

		var player = Make<Player>("Player");
		player.Rocket = rocket.gameObject;
		player.Rocketparent = rocketparent;
		player.Gun = gun.gameObject;
		player.camera = camera.gameObject;
		player.RocketLerp = new GameObject("RocketLerp").transform;
		player.RocketLerp.position = new Vector3(0, 32, 30);
		player.GunLerp = new GameObject("GunLerp").transform;
		player.GunLerp.position = new Vector3(5, 31, 36);
		player.target = target;
		Make<LevelComplete>("LevelComplete");
		Make<delay>("delay").load = Make<dfTextureSprite>("loading").gameObject;

		// A missile soldier within range of the helicopter.
		var soldier = Make<EnemyMissleFire>("Soldier");
		soldier.missle = soldierMissile;
		soldier.point = soldier.gameObject;
		soldier.value = 75;
		soldier.gameObject.AddComponent<Animation>();
		soldier.gameObject.AddComponent<Attacking>();
		soldier.gameObject.AddComponent<EnemyFire>();
		soldier.gameObject.AddComponent<EnemyDamage>();
		// The AI rig is a child of the soldier and runs its one action a single time through.
		Make<AIRig>("SoldierAI", soldier).Actions.Add(new ChooseWayPoint());

		Make<PointLookAt>("Gunner", null, new Vector3(10, 0, 0));
		Make<Roater>("Roater", null, new Vector3(20, 0, 20)).player = gun.transform;
		Make<RocketPlayerMovement>("RocketPlayer").Heli = heli.transform;
		Make<AIRig>("Patrol", null, new Vector3(60, 0, 0)).Actions.Add(new ChooseWayPointPatroling());
		Make<AIRig>("Tank", null, new Vector3(100, 0, 0)).Actions.Add(new TankNearestWay());
		heli.Actions.Add(new WayPointCheck());
		var names = new[] { "Point1", "Point2", "Point3", "Point4", "Point5", "Point6", "Way1", "Way2", "tank1", "tank2", "Tank1", "Tank2" };
		// Each set gets one waypoint at x = 10 × its index, so "Way1", index 7, sits at (70, 0,
		// 0); the manager is static, so each load overwrites the same keys.
		for (int i = 0; i < names.Length; i++)
			NavigationManager.Instance.WaypointSets[names[i]] = new WaypointSet { Waypoints = { new Waypoint { position = new Vector3(10 * i, 0, 0) } } };
	}
}
