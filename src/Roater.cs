using UnityEngine;

public class Roater : MonoBehaviour
{
	
	float i = 0;	
	public Transform player;

	// Use this for initialization
	void Start () 
	{
		
	}

	// Update is called once per frame
	void Update () 
	{
			// Re-aims every frame so the forward axis tracks player, which must be assigned.
			transform.LookAt(player.position);
	}
}
