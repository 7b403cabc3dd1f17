/*
 * Switches the player between gun and rocket modes when the static Fire.switchweapon flag is
 * raised, and moves the camera to each mode's anchor. Start sets up gun mode. Update consumes the
 * flag, reverses the parent link between the gun and rocket objects, and sets visibility, field of
 * view and the rocket animator flag. It then eases the camera toward RocketLerp or GunLerp.
 */
using UnityEngine;

public class Player : MonoBehaviour {

		public GameObject Rocket;
		public GameObject Rocketparent;
		public GameObject Gun;
		public GameObject camera;
		public Transform RocketLerp;
		public Transform GunLerp;
		public dfTextureSprite target;
		Animator RocketAnim;
		Animator GunAnim;
		public bool switchTimerbool;

		public bool switchToggle;
		public bool Rocked_Lerped;
		public bool Gun_Lerped;
		public float switchTimer;
		float cameraView;
		int count=0;
		// Use this for initialization
		void Start () {
				switchToggle=true;
				GunFire.zoomToggle=false;
				GunFire.zoom=false;
				dfTouchJoystick.clicked=false;
				RocketAnim=Rocket.GetComponent<Animator>();
				Fire.switchweapon=false;
				Gun.SetActive(true);GunFire.zoomToggle=false;
			
				GunFire.zoom=false;
				target.IsVisible=true;
				camera.transform.parent=Gun.transform;
				Rocketparent.transform.parent=Gun.transform;
				cameraView=Camera.main.fieldOfView;
		}
	
		// Update is called once per frame
		void Update () {
				
				if(Fire.switchweapon)
				{  Fire.switchweapon=false;
						camera.transform.parent=null;
						switchToggle=!switchToggle;
						if(!switchToggle)
						{
								target.IsVisible=false;
								Gun.SetActive(false);
								Rocketparent.SetActive(true);
								dfTouchJoystick.clicked=false;
								Camera.main.fieldOfView=50;
								// Each object is detached before the other is made its child, so
								// the two are never each other's parent.
								Rocketparent.transform.parent=null;
								Gun.transform.parent=Rocketparent.transform;
							    RocketAnim.SetBool("SwitchRocket",true);
								// The SwitchRocket bool stays true for 0.2 s, and then the timer
								// block below clears it.
								switchTimer=0.2f;
								switchTimerbool=true;
								Gun_Lerped=false;
						camera.transform.parent=Rocketparent.transform;
						}
						if(switchToggle)
						{
								target.IsVisible=true;
								Rocketparent.SetActive(false);
								Gun.SetActive(true);
								Gun.transform.parent=null;
								Rocketparent.transform.parent=Gun.transform;
								GunFire.zoomToggle=false;
								GunFire.zoom=false;
								Camera.main.fieldOfView=cameraView;
								Gun_Lerped=false;
						camera.transform.parent=Gun.transform;
						}
						
				}
				if(switchTimerbool){
						switchTimer-=Time.deltaTime;
						if(switchTimer<0){

								RocketAnim.SetBool("SwitchRocket",false);
								switchTimerbool=false;
								switchTimer=0.1f;
						}
				}
				if(!switchToggle)
				{if(!dfTouchJoystick.clicked)
				camera.transform.position=Vector3.Lerp(camera.transform.position,RocketLerp.position,4*Time.deltaTime);

				}
				if(switchToggle)
				{if(!Gun_Lerped)
						{camera.transform.position=Vector3.Lerp(camera.transform.position,GunLerp.position,6*Time.deltaTime);
								// Lerp only nears the anchor, so the gun-mode glide stops once x
								// rounds to the same integer; 3.6 and 4.4 both round to 4.
								if(Mathf.RoundToInt(camera.transform.position.x)==Mathf.RoundToInt(GunLerp.transform.position.x))
								Gun_Lerped=true;
						}
				}
		}
}
