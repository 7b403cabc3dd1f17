/*
 * Moves a bullet forward with jitter and damages the player on contact. Start picks the player
 * object by which tag exists in the scene, and OnCollisionEnter calls that object's HealthDamage.
 */
using UnityEngine;

public class BulletMoveNew: MonoBehaviour
{
	dfTextureSprite blood;
	public float timer;
	GameObject player;
	bool bloodbool;
	void Start()
	{
		timer = 0.1f;
		if (GameObject.FindGameObjectWithTag ("player_gun")) {
			player = GameObject.Find("Gun");
		}
		// If both tags exist, Rocket wins because it is assigned second.
		if (GameObject.FindGameObjectWithTag ("player_rocket")) {
			player = GameObject.Find("Rocket");
		}
		Debug.Log (string.Empty + player);
	}

	void Update(){
		transform.Translate (Random.Range (-0.2f, 0.2f), Random.Range(-0.1f, 0.1f), 50 * Time.deltaTime, Space.Self);
		// Called every frame, but the first scheduled destroy still removes the bullet about one
		// second after its first update.
		Destroy (gameObject, 1);
	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "player_gun" || col.gameObject.tag == "player_rocket") {
			Destroy (gameObject);
			Debug.Log ("hit");
			player.GetComponent<BulletHit>().HealthDamage ();
		}

	}
}
