using UnityEngine;
using StartApp;

public class InExitGameGUI : MonoBehaviour {
	
	private float native_width	= 1280;
	private float native_height	= 800;
	
	//Exit Game
	public GUIStyle Quit;
	public Rect QuitR;
	public GUIStyle yes;
	public Rect yesR;
	public GUIStyle no;
	public Rect noR;
	public GUIStyle Background;
	public Rect BackgroundR;
	public GUIStyle Game01;
	public Rect Game01R;	
	public GUIStyle Game02;
	public Rect Game02R;
	//Exit Game
	
	//Exit Game
	public static bool isQuit;
	//Exit Game
	
	//Bool
	bool isMusic;
	
	//InExitGameGUI
	void Start(){
		
		//Exit Game
		isQuit = false;
		//Exit Game
		
		//Bool
		isMusic = true;
	}
	//InExitGameGUI
	
	//InExitGameGUI
	void Update(){
		
		// isQuit is static, so any script can open the prompt.
		if(isQuit == true){
			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd ();
			
			//Pauses the Game...
			Time.timeScale= 0;
		
		}
		else{
			// Restores normal speed every frame while no quit prompt is open.
			Time.timeScale = 1;
		}
		
		
	}
	//InExitGameGUI
	
	void OnGUI()
	{
		
		//GUI Depth
		GUI.depth = -1200;
		
		float rx= Screen.width / native_width;
		float ry= Screen.height / native_height;
		// Rects use 1280x800 units; a 2560x1600 screen scales both axes by 2.
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));
		
		//Exit Game
		if(isQuit == true){
			
			//Pauses the Game...
			Time.timeScale= 0;
			
			GUI.Box (BackgroundR, string.Empty, Background);
			GUI.Label (QuitR, "Do you really want to Quit the game?", Quit);
			
			if(GUI.Button (yesR, "Yes", yes)) {
				// Application.Quit does nothing inside the editor.
				Application.Quit();
			}
			
			if(GUI.Button (noR, "No", no)) {
				// Clearing the flag lets Update set timeScale back to 1 on the next frame.
				isQuit = false;
			}
			
		}
	//Exit Game
	}
};
