/*
 * Drives scenes through command strings and checks what players would see: menus, the pause and
 * exit prompts, weapon switching, firing, enemy shots, damage, game over and mission completion.
 * xUnit builds a new SceneTest instance for each test. Its constructor redirects the console and
 * resets saved preferences, time scale and the quit flag, so each test starts from the same shared
 * static state. A test starts a scene with Example.Start, advances it through Run, then fetches
 * objects by name to assert on flags, visibility, counts, saved values and drawn text.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts and the engine stand-in share static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	/// <summary>
	/// Collects everything written to Console during one test, so assertions can search it for log
	/// lines such as the advert message.
	/// </summary>
	protected readonly StringWriter console = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(console);
		// Several tests leave timeScale at 0 or write keys such as TotalExperience, and this reset
		// keeps those values out of the next test.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.Quit = false;
	}

	/// <summary>
	/// Commands run in the given order, and later ones depend on the state left by earlier ones,
	/// such as a down before its up.
	/// </summary>
	protected static void Run(params string[] commands)
	{
		foreach (var command in commands) Example.Run(command);
	}

	// Finds hidden objects too, unlike GameObject.Find.
	protected static GameObject Object(string name) => Engine.Objects.First(o => o.name == name);
	/// <summary>
	/// Goes through Object, so a missing name makes First throw; when several objects share a name,
	/// the first one in Engine.Objects is used.
	/// </summary>
	protected static T Get<T>(string name) where T : Component => Object(name).GetComponent<T>();
	/// <summary>
	/// Counts by exact name, which is how tests count spawned clones such as Casing(Clone).
	/// </summary>
	protected static int Count(string name) => Engine.Objects.Count(o => o.name == name);

	/// <summary>
	/// The asset key must exist in Engine.Assets, and the cast requires the stored asset to be a
	/// GameObject.
	/// </summary>
	protected static GameObject Spawn(string asset, Vector3 at) =>
		(GameObject)UnityEngine.Object.Instantiate(Engine.Assets[asset], at, Quaternion.identity);

	/// <summary>
	/// Rotates the unit +z vector by the transform's rotation to get its facing direction.
	/// </summary>
	protected static Vector3 Forward(Transform t) => t.rotation * new Vector3(0, 0, 1);
}

public class FeatureTests : SceneTest
{
	[Fact]
	public void MainMenuButtons()
	{
		Example.Start("MainMenu");
		var menu = Get<dfTextureSprite>("menupanel");
		var selection = Get<dfPanel>("SelecttionPanel");
		// Tapping play should hide the menu sprite and show the selection panel with its tween
		// playing; back reverses both.
		Run("tap play");
		Assert.False(menu.IsVisible);
		Assert.True(selection.IsVisible);
		Assert.True(selection.GetComponent<dfTweenFloat>().IsPlaying);
		Run("tap back");
		Assert.True(menu.IsVisible);
		Assert.False(selection.IsVisible);
		Assert.True(menu.GetComponent<dfTweenFloat>().IsPlaying);
		Run("tap more");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/developer", console.ToString());
	}

	[Fact]
	public void ExitPromptPausesNoResumesYesQuits()
	{
		Example.Start("MainMenu");
		Run("frames 1");
		// The static flag is raised directly rather than through input, and the next two frames
		// let the scripts react to it.
		InExitGameGUI.isQuit = true;
		Run("frames 2");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Label: Do you really want to Quit the game?", Engine.Drawn);
		Assert.Contains("StartApp: advert shown", console.ToString());
		// Choosing No should restore timeScale 1 and stop drawing the Yes button without quitting;
		// the flag is then raised again to test Yes.
		Run("click No", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("Button: Yes", Engine.Drawn);
		Assert.False(Engine.Quit);
		InExitGameGUI.isQuit = true;
		Run("click Yes");
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void LoadingCoverHidesAfterSixSecondsOfGameTime()
	{
		// Time starts frozen to check that loading the level sets timeScale back to 1.
		Time.timeScale = 0;
		Example.Start("Level-01");
		Run("frames 1");
		var cover = Object("loading");
		Assert.True(cover.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// The cover must still be active after 1 + 355 = 356 frames and gone by 366, which
		// brackets the six-second point named by the test.
		Run("frames 355");
		Assert.True(cover.activeSelf);
		Run("frames 10");
		Assert.False(cover.activeSelf);
	}

	[Fact]
	public void HudButtons()
	{
		Example.Start("Level-01");
		// Each static Fire flag must follow its button down and clear on up.
		Run("frames 1", "down Fire");
		Assert.True(Fire.fire);
		Run("up Fire", "down Zoom");
		Assert.False(Fire.fire);
		Assert.True(Fire.zoom);
		Run("up Zoom", "down Rocket");
		Assert.False(Fire.zoom);
		// Rocket should show RocketFire, hide Fire and disable Zoom; pressing Gun afterwards
		// restores Fire and Zoom.
		Assert.True(Fire.switchweapon);
		Assert.True(Get<dfButton>("RocketFire").IsVisible);
		Assert.False(Get<dfButton>("Fire").IsVisible);
		Assert.False(Get<dfButton>("Zoom").IsEnabled);
		Run("up Rocket", "frames 1", "down Gun");
		Assert.True(Fire.switchweapon);
		Assert.True(Get<dfButton>("Fire").IsVisible);
		Assert.True(Get<dfButton>("Zoom").IsEnabled);
		Run("up Gun", "frames 1", "tap pausebtn");
		Assert.Contains("StartApp: advert shown", console.ToString());
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void WeaponSwitchSwapsRigsCameraAndView()
	{
		Example.Start("Level-01");
		Run("frames 1", "tap Rocket");
		var camera = Camera.main;
		var rocketparent = Object("Rocketparent");
		var animator = Get<Animator>("Rocket");
		Assert.False(Object("Gun").activeSelf);
		Assert.True(rocketparent.activeSelf);
		Assert.Same(rocketparent.transform, camera.transform.parent);
		Assert.Equal(50, camera.fieldOfView);
		Assert.True(animator.GetBool("SwitchRocket"));
		// The distance is stored so the test can show the camera closed in on RocketLerp during
		// the 12 frames in which SwitchRocket clears.
		var toLerp = Vector3.Distance(camera.transform.position, Object("RocketLerp").transform.position);
		Run("frames 12");
		Assert.False(animator.GetBool("SwitchRocket"));
		Assert.True(Vector3.Distance(camera.transform.position, Object("RocketLerp").transform.position) < toLerp);
		Run("tap Gun", "frames 60");
		Assert.True(Object("Gun").activeSelf);
		Assert.False(rocketparent.activeSelf);
		Assert.Same(Object("Gun").transform, camera.transform.parent);
		Assert.Equal(60, camera.fieldOfView);
		Assert.Equal(5, Mathf.RoundToInt(camera.transform.position.x));
	}

	[Fact]
	public void GunEjectsACasingAFrameAndZoomToggles()
	{
		Example.Start("Level-01");
		// Holding Fire for three frames should leave three casings, one per frame.
		Run("frames 1", "down Fire", "frames 3", "up Fire", "frames 1");
		Assert.Equal(3, Count("Casing(Clone)"));
		Run("down Zoom", "frames 3", "up Zoom", "frames 1");
		Assert.Equal(20, Camera.main.fieldOfView);
		Run("tap Zoom");
		Assert.Equal(60, Camera.main.fieldOfView);
		// Switching back to the gun clears the zoom and restores the view.
		Run("tap Zoom", "tap Rocket", "tap Gun");
		Assert.Equal(60, Camera.main.fieldOfView);
		// One tap zooms to 20 here, which shows the weapon switch reset the zoom toggle; a toggle
		// still set would have unzoomed instead.
		Run("tap Zoom");
		Assert.Equal(20, Camera.main.fieldOfView);
	}

	[Fact]
	public void RocketLaunchesOneMissilePerTrigger()
	{
		Example.Start("Level-01");
		// The first press makes one missile, and holding the trigger five more frames must not add
		// another.
		Run("frames 1", "tap Rocket", "down RocketFire", "frames 1");
		var animator = Get<Animator>("Rocket");
		Assert.Equal(1, Count("RocketMissile(Clone)"));
		Assert.True(animator.GetBool("RocketFire"));
		Run("frames 5");
		Assert.Equal(1, Count("RocketMissile(Clone)"));
		Run("frames 10");
		Assert.False(animator.GetBool("RocketFire"));
		// Releasing the trigger and waiting 60 frames re-arms the launcher, so a fresh press adds
		// a second missile.
		Run("up RocketFire", "frames 60", "down RocketFire", "frames 1");
		Assert.Equal(2, Count("RocketMissile(Clone)"));
		Get<RocketFire>("Rocket").FireFalse();
		Assert.False(animator.GetBool("RocketFire"));
	}

	[Fact]
	public void EnemyBulletFliesThenGoesOrHitsTheRig()
	{
		Example.Start("Level-01");
		Run("frames 1");
		var bullet = Spawn("_prefabs/bullet", Vector3.zero);
		Run("frames 30");
		// A bullet spawned at the origin must be past z 20 after 30 frames and destroyed by frame
		// 61.
		Assert.True(bullet && bullet.transform.position.z > 20);
		Run("frames 31");
		Assert.False(bullet);
		// With the rocket rig active, a hit must remove the bullet clones, lower health and log
		// the rocket GameObject.
		Run("tap Rocket", "hit");
		Assert.Equal(0, Count("_prefabs/bullet(Clone)"));
		Assert.True(Get<dfTextureSprite>("playerHealth").FillAmount < 1);
		Assert.Contains("Rocket (UnityEngine.GameObject)", console.ToString());
	}

	[Fact]
	public void HitDamagesAndFlashesBloodAndEmptyHealthEndsTheGame()
	{
		Example.Start("Level-01");
		Run("frames 1");
		var health = Get<dfTextureSprite>("playerHealth");
		var blood = Get<dfTextureSprite>("blood");
		for (int hit = 0; hit < 18; hit++)
		{
			var before = health.FillAmount;
			Run("hit");
			// Each hit must take between 0.008 and 0.05 of the fill; the 1e-6 margin absorbs float
			// rounding.
			Assert.InRange(before - health.FillAmount, 0.008f - 1e-6f, 0.05f + 1e-6f);
		}
		Assert.True(blood.IsVisible);
		Run("frames 31");
		Assert.False(blood.IsVisible);
		// A fill of 0.005 is below the smallest allowed hit of 0.008, so the next hit empties
		// health and should end the game.
		health.FillAmount = 0.005f;
		Run("hit", "frames 1");
		// Game over should stop time, swap the HUD sprites, detach the camera, hide the gun and
		// remove PlayerPoint.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Get<dfTextureSprite>("gameover").IsVisible);
		Assert.False(Get<dfTextureSprite>("firepanel").IsVisible);
		Assert.False(Get<dfTextureSprite>("target").IsVisible);
		Assert.False(Get<dfButton>("pausebtn").IsEnabled);
		Assert.Null(Camera.main.transform.parent);
		Assert.False(Object("Gun").activeSelf);
		Assert.Null(GameObject.Find("PlayerPoint"));
	}

	[Fact]
	public void GameOverScreenRestartsOrExits()
	{
		Example.Start("Level-02");
		Run("frames 1");
		// Emptying health directly, with no hit, must be enough to bring up the Game Over box
		// within two frames.
		Get<dfTextureSprite>("playerHealth").FillAmount = 0;
		Run("frames 2");
		Assert.Contains("Box: Game Over", Engine.Drawn);
		Run("click Restart Mission");
		Assert.Equal(7, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Run("frames 1");
		Assert.Equal(1, Get<dfTextureSprite>("playerHealth").FillAmount);
		Get<dfTextureSprite>("playerHealth").FillAmount = 0;
		Run("frames 2");
		// isOver is set directly before Exit is clicked; Exit must load MainMenu and show an
		// advert.
		GameOver.isOver = true;
		Run("frames 2", "click Exit");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains("StartApp: advert shown", console.ToString());
	}

	[Fact]
	public void MissionCompleteScreen()
	{
		// Starting from 3000, completing mission 02 should save 3000 + 1000 = 4000 and set
		// Mission03 to 1.
		PlayerPrefs.SetInt("TotalExperience", 3000);
		Example.Start("2");
		Run("frames 1");
		LevelComplete.isComplete = true;
		Run("frames 3");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Mission03"));
		Assert.Contains("Box: Mission: 02 Completed", Engine.Drawn);
		Assert.Contains("Box: Next Mission: 03", Engine.Drawn);
		Assert.Contains("Label: Total Experience:  4000", Engine.Drawn);
		Assert.Equal(4000, PlayerPrefs.GetInt("TotalExperience"));
		Assert.Contains("StartApp: advert shown", console.ToString());
		// Start Mission should load level 3 and store 3 in LevelUnlocked.
		Run("click Start Mission");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelUnlocked"));
	}

	[Fact]
	public void MissileSoldierFiresOneMissilePerCycle()
	{
		Example.Start("Level-01");
		Run("frames 70");
		var soldier = Object("Soldier");
		// After 70 frames the soldier has fired once and faces +z; 180 more frames should bring a
		// second missile.
		Assert.Equal(1, Count("SoldierMissile(Clone)"));
		Assert.True(Forward(soldier.transform).z > 0);
		Run("frames 180");
		Assert.Equal(2, Count("SoldierMissile(Clone)"));
	}

	[Fact]
	public void HomingMissileMovesTenUnitsAFrameTowardPlayerPoint()
	{
		Example.Start("Level-01");
		Run("frames 1");
		var missile = Spawn("SoldierMissile", Vector3.zero);
		Run("frames 1");
		// One frame should move the missile exactly 10 units from the origin and leave it 40 units
		// from PlayerPoint, both to three decimal places.
		Assert.Equal(40, Vector3.Distance(missile.transform.position, Object("PlayerPoint").transform.position), 3);
		Assert.Equal(10, missile.transform.position.magnitude, 3);
	}

	[Fact]
	public void GunnerAimsBelowTheGunWhileFireBoolIsSet()
	{
		Example.Start("Level-01");
		Run("frames 1");
		var gunner = Object("Gunner").transform;
		// While FireBool holds, the gunner should face a point 5 units below the gun; once
		// FireBool is cleared, a reset rotation must stay untouched.
		var aim = Object("Gun").transform.position - new Vector3(0, 5, 0) - gunner.position;
		Assert.True(Vector3.Distance(Forward(gunner), aim.normalized) < 1e-4f);
		Get<RAIN.Core.AIRig>("heliInterier").AI.WorkingMemory.SetItem("FireBool", false);
		gunner.rotation = Quaternion.identity;
		Run("frames 1");
		Assert.Equal(Quaternion.identity, gunner.rotation);
	}

	[Fact]
	public void RouteActionsRunOnTheScenesRigs()
	{
		Example.Start("Level-01");
		Run("frames 2");
		Assert.Equal("Way1", Get<RAIN.Core.AIRig>("Patrol").AI.WorkingMemory.GetItem<string>("path"));
		Assert.Equal("tank2", Get<RAIN.Core.AIRig>("Tank").AI.WorkingMemory.GetItem<string>("path"));
		// The SoldierAI rig is expected to hold no Way item, unlike the Patrol and Tank rigs.
		Assert.Null(Get<RAIN.Core.AIRig>("SoldierAI").AI.WorkingMemory.GetItem<string>("Way"));
		Example.Start("Level-05");
		Run("frames 2");
		Assert.Equal("Tank1", Get<RAIN.Core.AIRig>("Tank").AI.WorkingMemory.GetItem<string>("path"));
	}

	[Fact]
	public void EnemySetUpClearsSharedStateAndPicksRandOnDestroy()
	{
		// These statics are dirtied first so the test can show that starting the scene resets
		// them.
		GunFire.die = GunFire.die1 = EnemyFire.enemy_Firing = true;
		EnemyFire.count = 2;
		Example.Start("Level-05");
		Run("frames 1");
		Assert.False(GunFire.die || GunFire.die1 || EnemyFire.enemy_Firing);
		Assert.Equal(0, EnemyFire.count);
		var enemy = Get<EnemyFire>("Soldier");
		Assert.Same(Object("heliInterierParent"), enemy.heli);
		Assert.Same(Object("PlayerPoint"), enemy.player);
		Assert.Same(Object("Spawner4"), enemy.spawner4);
		// rand is zeroed before the destroy, so a value of 1 or 2 afterwards can only come from
		// handling the destroy.
		EnemyFire.rand = 0;
		UnityEngine.Object.Destroy(enemy.gameObject);
		Assert.InRange(EnemyFire.rand, 1, 2);
	}

	[Fact]
	public void AttackingLoadsPrefabsAndToggles()
	{
		Example.Start("Level-01");
		Run("frames 1");
		var attacking = Get<Attacking>("Soldier");
		// bullet and muzzle are private fields, so reflection reads them to check that they hold
		// the loaded prefabs.
		var flags = BindingFlags.Instance | BindingFlags.NonPublic;
		Assert.Same(Engine.Assets["_prefabs/bullet"], typeof(Attacking).GetField("bullet", flags).GetValue(attacking));
		Assert.Same(Engine.Assets["_prefabs/Muzzle"], typeof(Attacking).GetField("muzzle", flags).GetValue(attacking));
		attacking.AttackToggle();
		Assert.True(attacking.isAttack);
	}

	[Fact]
	public void RoaterRocketPlayerShellEjectAndEnemyDamage()
	{
		Example.Start("Level-01");
		Run("frames 1");
		var roater = Object("Roater").transform;
		var toGun = Object("Gun").transform.position - roater.position;
		Assert.True(Vector3.Distance(Forward(roater), toGun.normalized) < 1e-4f);
		// Moving heliInterier lets the next frame show RocketPlayer following it; the positions
		// are compared through ToString, so only the printed rounding has to match.
		Object("heliInterier").transform.position = new Vector3(7, 8, 9);
		var casing = Spawn("Casing", Vector3.zero);
		var torque = casing.GetComponent<ConstantForce>().torque;
		// A new casing gets torque in the range -100 to 99 on each axis and an upward speed of 0.5
		// to 1, and it must be gone after 1 + 30 = 31 frames.
		Assert.All(new[] { torque.x, torque.y, torque.z }, t => Assert.InRange(t, -100, 99));
		Assert.InRange(casing.GetComponent<Rigidbody>().velocity.y, 0.5f, 1);
		Run("frames 1");
		Assert.Equal(new Vector3(7, 8, 9).ToString(), Object("RocketPlayer").transform.position.ToString());
		Run("frames 30");
		Assert.False(casing);
		Assert.True(Object("Soldier"));
	}
}
