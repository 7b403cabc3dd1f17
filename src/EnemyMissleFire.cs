/*
 * Drives an enemy that turns toward the object named heliInterier and, once it is within range,
 * alternates a reload animation with missile launches. Update reads the distance each frame, and
 * three coroutines hand off through the is_firing and started flags. reload_done raises is_firing
 * one second after a reload starts, and reload_cooldown keeps started set for three seconds so
 * only one reload runs at a time.
 */
using UnityEngine;
using System.Collections;
public class EnemyMissleFire : MonoBehaviour {
		public GameObject missle;
		public GameObject point;
		public GameObject blood;
		int count=0;
		int num=0;
		GameObject tank;
		Vector3 dist;
		Vector3 lookdist;
		bool is_firing;
		bool reached = false;
		bool started = false;
		bool is_dead = false;
		bool audioOnce = false;
		public static bool tankspotted;
		public GameObject hitpoint;
		bool holdFire=false;
		public float distance;
		public float value;
		int count1=0;
		// Use this for initialization
		void Start () {
				tank = GameObject.Find ("heliInterier");
				is_dead = false;


		}
		
		// Update is called once per frame
		void Update () {
				if(tank)
				distance = Vector3.Distance (this.transform.position, tank.transform.position);
				count++;
				if (!reached) {
						// Starts a new coroutine every frame until the first shot sets reached.
						// Each one clears is_firing after 0.1 s, unless a reload is under way.
						StartCoroutine (reload_wait ());

				}
				
				// On these four levels the range is forced back to 75 every frame, so a
				// Changevalue call only lasts on other levels.
				if(Application.loadedLevelName=="Level-05" ||Application.loadedLevelName=="Level-01" || Application.loadedLevelName=="Level-02" ||Application.loadedLevelName== "Level-03" )
			 value=75;
				if (holdFire==false) {
						if (is_firing == true && tank) {
						reached = true;

								this.gameObject.animation.Play ("MRG_Fire_standing");
								Instantiate (missle, point.transform.position, point.transform.rotation);
								Quaternion wantedrotation = Quaternion.LookRotation(tank.transform.position - transform.position);
								// Slerp by Time.deltaTime turns only part of the way each frame,
								// so the aim catches up over several frames.
								transform.rotation=Quaternion.Slerp(transform.rotation,wantedrotation,Time.deltaTime);
								is_firing = false;
						}


						if (is_firing == false && distance < value && tank) {
								Quaternion wantedrotation = Quaternion.LookRotation(tank.transform.position-transform.position);
								transform.rotation=Quaternion.Slerp(transform.rotation,wantedrotation,Time.deltaTime);
								this.gameObject.animation.Play ("MRG_Reload_standing");
								this.animation ["MRG_Reload_standing"].speed = 0.8f;


								// For example, reload_done at t=0 fires at t=1, and started clears
								// at t=3, so the next shot comes at t=4: one missile per three
								// seconds while in range.
								if (started == false) {
										StartCoroutine (reload_done ());
								}

						}
		
				}
		}
		IEnumerator reload_wait()
		{
				yield return new WaitForSeconds(0.1f);
				if (started == false)
				is_firing=false;

		}
		IEnumerator reload_done()
		{
				
				started=true;
				StartCoroutine(reload_cooldown());
				yield return new WaitForSeconds(1f);
				is_firing=true;
				
		}
		IEnumerator reload_cooldown()
		{
				yield return new WaitForSeconds(3);
				started=false;
		}
		IEnumerator soundwait()
		{
				yield return new WaitForSeconds(0.2f);
				audioOnce=true;
		}
		public void Changevalue(){
				value=130;
		}
	 
	 
	 
}
