/*
 * Turns presses on the on-screen buttons into static flags that other scripts read, swaps the
 * visible gun and rocket buttons, and refills a two-part rocket reload gauge. OnMouseDown and
 * OnMouseUp branch on the control's name, and Update animates the gauge after a rocket press is
 * released.
 */
using UnityEngine;


public class Fire : MonoBehaviour {
		public static bool fire;
		public static bool switchweapon;
		public static bool zoom;
		public static bool rload;
		private bool weaponToggle;
		private int bullets;
		void Start(){
				
				StartApp.StartAppWrapper.init ();
				StartApp.StartAppWrapper.loadAd ();
				fire = false;
				switchweapon = false;
				zoom = false;
		}
		public dfButton RfireBtn;
		public dfButton firebtn;
		public dfButton rocketbtn;
		public dfButton gunbtn;
		public dfButton zoombtn;
		public dfTextureSprite reload;
		public dfTextureSprite reload2;
	 

		public void OnMouseDown(dfControl control,dfMouseEventArgs mouseEvent){
				if (control.name == "Fire" )
						fire = true;

				if(control.name=="RocketFire"){
						fire=true;
						control.IsEnabled=false;
						// Emptying both gauges here starts the reload that Update refills once the
						// button is let go.
						reload.FillAmount=0;
						reload2.FillAmount=0;

				}
				if (control.name == "Rocket") {
						zoombtn.IsEnabled=false;
						zoombtn.Opacity=0.5F;
						gunbtn.IsVisible=true;
						rocketbtn.IsVisible=false;
						RfireBtn.IsVisible=true;
						firebtn.IsVisible=false;
						switchweapon = true;
				}
				if (control.name == "Gun") {
						rocketbtn.IsVisible=true;
						gunbtn.IsVisible=false;
						zoombtn.IsEnabled=true;
						zoombtn.Opacity=1;
						RfireBtn.IsVisible=false;
						firebtn.IsVisible=true;
						switchweapon = true;
				}
				if (control.name == "Zoom") {
						zoom = true;
				}
				if(control.name=="pausebtn"){
			
						StartApp.StartAppWrapper.showAd ();
						StartApp.StartAppWrapper.loadAd ();
						// Setting the time scale to zero pauses the game behind the ad.
						Time.timeScale=0;
				}
		}
		public void OnMouseUp(dfControl control,dfMouseEventArgs mouseEvent){
				if (control.name == "Fire")
						fire = false;
				if(control.name=="RocketFire")
				{fire=false;rload=true;}
				if (control.name == "Rocket")
						switchweapon = false;
				if (control.name == "Gun")
						switchweapon = false;
				if (control.name == "Zoom")
						zoom = false;
		}
	void Update(){
				if(rload){
						if(reload){
								// The fill grows by 0.04 per frame, not per second: 25 frames fill
								// the first sprite and 25 more the second, then the rocket button
								// is enabled again.
								reload.FillAmount+=0.04f;
										if(reload.FillAmount==1){

												reload2.FillAmount+=0.04f;
												if(reload2.FillAmount==1)
														{rload=false;RfireBtn.IsEnabled=true;}
												}
									
		}

				}
	}
}
