/*
 * Moves the missile up to 10 units each frame straight toward the object named PlayerPoint, which
 * is looked up anew every frame.
 */
using UnityEngine;

public class MissleHit : MonoBehaviour {
		int rand;
		int count=0;
		public GameObject Point;
		public GameObject explosion;

		void Start () {
				Point = GameObject.Find ("BlastPoint"); 
		}
	
		// Update is called once per frame
		void Update () {
				this.transform.position=Vector3.MoveTowards(this.transform.position,GameObject.Find("PlayerPoint").GetComponent<Transform>().transform.position,10f);
		}
}
