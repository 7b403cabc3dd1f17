/*
 * Holds hit, death and health state; a hit object is destroyed after two seconds.
 */
using UnityEngine;

public class EnemyDamage : MonoBehaviour {
	private bool isHit;
	private bool isDead;
	private int Health;
public EnemyDamage(){}
	void Start () {
		isHit = false;
		isDead = false;
		Health = 100;
	}
	
	void Update () {
		if(isHit){
			Destroy(this.gameObject,2.0f);
		}
	}
	void AnimateHit(){
	}
}
