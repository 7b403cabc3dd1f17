/*
 * Aims this object at a point five units below the Gun object whenever the helicopter's RAIN AI
 * holds FireBool as true in its working memory.
 */
using UnityEngine;

public class PointLookAt : MonoBehaviour
{
	
	public GameObject player;
	public GameObject Heli;
	RAIN.Core.AIRig agent;
	
	private void Start()
	{
		
		// Level-05 names its helicopter object differently, and Update reads agent from whichever
		// object Start finds here.
		if (Application.loadedLevelName == "Level-05")
		{
			Heli = GameObject.Find("heliInterierParent");
		}
		else
		{
			Heli = GameObject.Find("heliInterier");
		}
		
		
		agent = Heli.GetComponentInChildren<RAIN.Core.AIRig>();
		
		player = GameObject.Find("Gun");
	}


	private void Update()
	{
		
		if (
			Heli &&
			agent.AI.WorkingMemory.GetItem<bool>("FireBool"))
		{
			transform.LookAt(new Vector3(player.transform.position.x, player.transform.position.y - 5, player.transform.position.z));
		}
	}
}
