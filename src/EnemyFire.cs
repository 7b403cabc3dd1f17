/*
 * Prepares a shooter on start: resets shared static flags from GunFire and this class, sets
 * timers, and finds its AI rig, the helicopter rig, player point and spawners by scene object
 * name. On destruction it picks a new shared random value.
 */
using UnityEngine;
using RAIN.Core;

public class EnemyFire : MonoBehaviour  {
	
	private AIRig agent;
	private AIRig heliAgent;
	public GameObject AI;
	
	public GameObject player;
	
	public GameObject spawner4,spawner1,spawner3,spawner2;
	
	public static int count,rand;
	public GameObject point;
	
	public GameObject bullet;
	public GameObject heli;
	
	public static bool enemy_Firing;
	
	private bool move;
	
	private bool enemy_alert;
	
	public float timer,timer_move;
	public float enemyTimer;
	
	private int counter;
	
	void Start(){
		GunFire.die = false;
		GunFire.die1 = false;
		enemy_Firing = false;
		count = 0;
		
		timer = 1.5f;
		timer_move = 12f;
		
		agent = this.GetComponentInChildren<AIRig>();
		if (Application.loadedLevelName == "Level-05") { heli = GameObject.Find("heliInterierParent"); }
		else { heli = GameObject.Find("heliInterier"); }
		player = GameObject.Find("PlayerPoint");
		heliAgent = heli.GetComponentInChildren<AIRig>();

		spawner1 = GameObject.Find("Spawner1");
		spawner2 = GameObject.Find("Spawner2");
		spawner4 = GameObject.Find("Spawner4");
		
		enemyTimer = 2f;
		
	}
	void OnDestroy() {
		// Integer Random.Range excludes the upper bound, so rand is 1 or 2.
		rand = Random.Range(1,3);
	}
	
}
