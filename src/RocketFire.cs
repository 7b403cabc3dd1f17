/*
 * Spawns one missile at firePoint each time the shared Fire.fire flag is set, clearing that flag
 * so one request gives one shot, then holds the RocketFire animator flag up for about 0.2 seconds.
 */
using UnityEngine;

public class RocketFire : MonoBehaviour
{



	public GameObject missile;
	public GameObject firePoint;
	public bool fireFalseTimer;
	public float timer;

	Animator anim;
	public GameObject explosion;
	public GameObject point;
	int count;
	void Start()
	{

		anim = GetComponent<Animator>();
		Fire.fire = false;
	

	}



	void Update()
	{
		if ( Fire.fire && gameObject.activeInHierarchy)
		{

			Instantiate(missile, firePoint.transform.position, firePoint.transform.rotation);
			anim.SetBool("RocketFire", true);
			fireFalseTimer = true;
			timer = .2f;
			Fire.fire = false;
			
		}

		if (fireFalseTimer == true)
		{
			// At 60 frames per second, the 0.2-second countdown runs out after about 12 frames.
			timer = timer - Time.deltaTime;
			if (timer < 0)
			{
				anim.SetBool("RocketFire", false);
				fireFalseTimer = false;
				timer = .2f;
			}
		}

		
	}

	public void FireFalse()
	{
		Debug.Log("jghk");
		anim.SetBool("RocketFire",false);
	}
	
}
