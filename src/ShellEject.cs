/*
 * Throws a spent shell with a random spin about each axis and random upward and rightward
 * impulses, then has the object destroyed half a second later.
 */
using UnityEngine;

public class ShellEject : MonoBehaviour {
	
	private Vector3 torque = new Vector3(0,0,0);
	
	void Awake () {
		torque.x = Random.Range(-100,100);
		torque.y = Random.Range(-100,100);
		torque.z = Random.Range(-100,100);
		constantForce.torque = torque;
		rigidbody.AddForce(Vector3.up*Random.Range(0.5f,1f),ForceMode.Impulse);
		rigidbody.AddForce(Vector3.right*Random.Range(0.1f,1f),ForceMode.Impulse);
		
	}
	void Update(){
		Destroy(this.gameObject,0.5f);
	}
}
