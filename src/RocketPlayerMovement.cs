using UnityEngine;

public class RocketPlayerMovement : MonoBehaviour {
	public Transform Heli;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
		// Copies position only, never rotation, each frame to stay with Heli.
		transform.position = Heli.position;
	}
}
