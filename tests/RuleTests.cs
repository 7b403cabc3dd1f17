/*
 * Checks the route-choosing actions and the rules behind rocket reloading, mission progress and
 * the missile soldier's range. Choose places waypoint sets at known distances, starts an action on
 * a fresh AI and reads back the key it wrote. Each route assertion therefore comes down to which
 * distance the action preferred under the current EnemyFire.count or scene. The other tests drive
 * scenes with the same SceneTest helpers and check saved preferences, drawn text and clone counts.
 */
using System.Linq;
using RAIN.Action;
using RAIN.Core;
using RAIN.Navigation;
using RAIN.Navigation.Waypoints;
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest
{
	// Each set's first waypoint lies on the x axis at the given distance from a body at the origin.
	static string Choose(RAINAction action, string key, params (string set, float distance)[] sets)
	{
		// Assigning by name replaces any set of the same name the manager already holds.
		foreach (var (set, distance) in sets)
			NavigationManager.Instance.WaypointSets[set] = new WaypointSet { Waypoints = { new Waypoint { position = new Vector3(distance, 0, 0) } } };
		// Because each call uses a new AI, the value read back can only come from this action's
		// Start; null means nothing was written under the key.
		var ai = new AI { Body = new GameObject("body") };
		action.Start(ai);
		return ai.WorkingMemory.GetItem<string>(key);
	}

	static readonly (string, float)[] points = { ("Point1", 12), ("Point2", 3), ("Point3", 5), ("Point4", 8), ("Point5", 9), ("Point6", 3) };

	[Fact]
	public void RouteChoices()
	{
		Example.Start("Level-01");
		EnemyFire.count = 1;
		// The results fit a choice among Point1, 3 and 5 when count is 1 (Point3 nearest at 5) and
		// among Point2, 4 and 6 when count is 2 (Point2 and Point6 tie at 3).
		Assert.Equal("Point3", Choose(new ChooseWayPoint(), "Way", points));
		// On a tie the later set wins.
		EnemyFire.count = 2;
		Assert.Equal("Point6", Choose(new ChooseWayPoint(), "Way", points));
		EnemyFire.count = 0;
		Assert.Null(Choose(new ChooseWayPoint(), "Way", points));
		// A 4–4 tie picks Way2, while Way1 at 3 wins outright.
		Assert.Equal("Way2", Choose(new ChooseWayPointPatroling(), "path", ("Way1", 4), ("Way2", 4)));
		Assert.Equal("Way1", Choose(new ChooseWayPointPatroling(), "path", ("Way1", 3), ("Way2", 4)));
		var tanks = new[] { ("tank1", 6f), ("tank2", 5f), ("Tank1", 4f), ("Tank2", 9f) };
		// In Level-01 the choice is tank2 at 5 even though Tank1 at 4 is nearer; in Level-05 Tank1
		// is chosen.
		Assert.Equal("tank2", Choose(new TankNearestWay(), "path", tanks));
		Assert.Null(Choose(new WayPointCheck(), "path", points));
		Example.Start("Level-05");
		Assert.Equal("Tank1", Choose(new TankNearestWay(), "path", tanks));
	}

	[Fact]
	public void RocketButtonReturnsOnlyWhenBothGaugesAreFull()
	{
		Example.Start("Level-01");
		// The first fire leaves reload2 empty, and a second tap is refused without adding a
		// missile.
		Run("frames 1", "tap Rocket", "tap RocketFire");
		var reload = Get<dfTextureSprite>("reload");
		var reload2 = Get<dfTextureSprite>("reload2");
		var button = Get<dfButton>("RocketFire");
		Assert.Equal(0, reload2.FillAmount);
		Run("tap RocketFire");
		Assert.Contains("RocketFire: no visible, enabled control", console.ToString());
		Assert.Equal(1, Count("RocketMissile(Clone)"));
		while (reload2.FillAmount < 1)
		{
			Assert.False(button.IsEnabled);
			// reload2 may rise only once reload is full, so the two gauges fill one after the
			// other while the button stays disabled.
			Assert.True(reload2.FillAmount == 0 || reload.FillAmount == 1);
			Run("frames 1");
		}
		Assert.True(button.IsEnabled);
	}

	[Fact]
	public void MissionKeysExperienceAndStartMission()
	{
		for (int mission = 1; mission <= 4; mission++)
		{
			Example.Start(mission.ToString());
			Run("frames 1");
			LevelComplete.isComplete = true;
			Run("frames 1");
			Assert.Equal(1, PlayerPrefs.GetInt("Mission0" + (mission + 1)));
		}
		// Experience starts cleared by the constructor, so four completions giving 4000 means 1000
		// per mission.
		Assert.Equal(4000, PlayerPrefs.GetInt("TotalExperience"));
		PlayerPrefs.SetInt("LevelUnlocked", 9);
		Run("click Start Mission");
		Assert.Equal(5, Application.loadedLevel);
		// An existing LevelUnlocked of 9 is kept rather than lowered to 5.
		Assert.Equal(9, PlayerPrefs.GetInt("LevelUnlocked"));
		Run("frames 1");
		LevelComplete.isComplete = true;
		Run("frames 1");
		// Mission 5 adds 2000 to make 6000, and it shows the closing message instead of a Start
		// Mission button.
		Assert.Equal(6000, PlayerPrefs.GetInt("TotalExperience"));
		Assert.Contains("Label: Congratulations: You've proven your worth. I'll make sure you get what you deserve.\n\nOver and Out\nCaptain.", Engine.Drawn);
		Assert.DoesNotContain("Button: Start Mission", Engine.Drawn);
		Run("click Start Again");
		Assert.Equal(5, Application.loadedLevel);
		Run("frames 1");
		LevelComplete.isComplete = true;
		Run("click Exit");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MissileSoldierRange()
	{
		foreach (var (scene, fires) in new[] { ("Level-01", false), ("3", true) })
		{
			Example.Start(scene);
			var soldier = Get<EnemyMissleFire>("Soldier");
			soldier.transform.position = new Vector3(0, 30, -60);
			Run("frames 120");
			// At (0, 30, -60) neither soldier fires before Changevalue.
			Assert.Equal(0, Count("SoldierMissile(Clone)"));
			soldier.Changevalue();
			Run("frames 120");
			// After Changevalue the value is 75 in Level-01 with no missile, and 130 in scene 3
			// with one missile.
			Assert.Equal(fires ? 130 : 75, soldier.value);
			Assert.Equal(fires ? 1 : 0, Count("SoldierMissile(Clone)"));
		}
	}
}
