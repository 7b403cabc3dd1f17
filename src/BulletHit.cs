/*
 * Tracks player health on a sprite fill bar. HealthDamage, called when a bullet hits, lowers the
 * fill, shows a blood overlay and starts a half-second timer. Update hides the overlay when that
 * timer runs out, and ends the game once the fill reaches zero.
 */
using UnityEngine;

public class BulletHit : MonoBehaviour {
	public dfTextureSprite blood;
	public dfTextureSprite playerHealth;
	public dfTextureSprite gameover;
	public dfTextureSprite firepanel;
	public dfTextureSprite target;
	public dfButton pause;

	public float timer;
	public bool bloodbool;

	public GameObject camera;

	void Start () {
	
	}

	void Update () {
		if (bloodbool) 
		{
			timer-=Time.deltaTime;
			if(timer<0){
				blood.IsVisible =false;
				bloodbool = false;
				timer = 0.5f;
			}
		}

		// This object deactivates itself below, so the game-over steps run at most once.
		if (playerHealth.FillAmount <= 0) {
			Time.timeScale =0;
			gameover.IsVisible =true;
			firepanel.IsVisible =false;
			pause.IsEnabled = false;
			camera.transform.parent = null;
			gameObject.SetActive(false);
			target.IsVisible =false;
			Destroy(GameObject.Find("PlayerPoint"));
		}
	}

	public void  HealthDamage(){
		bloodbool = true;
		// Each hit removes 0.8% to 5% of a full bar, so 20 to 125 hits empty it.
		playerHealth.FillAmount -=Random.Range (0.008f,0.05f);
		timer = 0.5f;
		blood.IsVisible = true;
		blood.GetComponent<dfTweenFloat> ().Play ();
	}
}
