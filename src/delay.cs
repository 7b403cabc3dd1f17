using UnityEngine;
using System.Collections;
public class delay : MonoBehaviour {
	
	public GameObject load;
	
	// Use this for initialization
	void Start () {
		load.SetActive(true);
		// WaitForSeconds follows scaled time, so at timeScale 0 the cover would never hide.
		Time.timeScale = 1;
		StartCoroutine(Wait(6));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator Wait(float time){
        print ("coroutine start");
		
        yield return new WaitForSeconds(time);
        load.SetActive(false);
        print ("coroutine end");

    }
	
	
}
