using UnityEngine;

public class GunFire : MonoBehaviour
{
	// EnemyFire clears die and die1; nothing reads them.
	public static bool die;
	public static bool die1;
	// Player clears zoomToggle and zoom when it switches back to the gun.
	public static bool zoomToggle;
	public static bool zoom;

	public GameObject shell;
	public GameObject shellPoint;
	float cameraView;

	void Start()
	{
		// The starting field of view is kept so the zoom can restore it.
		cameraView = Camera.main.fieldOfView;
	}

	void Update()
	{
		// One casing a frame while the trigger is held.
		if (Fire.fire && gameObject.activeInHierarchy)
		{
			Instantiate(shell, shellPoint.transform.position, shellPoint.transform.rotation);
		}

		// Each press of Zoom flips the narrow view; zoom stays set until the button is released.
		if (Fire.zoom && !zoom)
		{
			zoom = true;
			zoomToggle = !zoomToggle;
			if (zoomToggle)
				Camera.main.fieldOfView = 20;
			else
				Camera.main.fieldOfView = cameraView;
		}
		if (!Fire.zoom)
			zoom = false;
	}
}
