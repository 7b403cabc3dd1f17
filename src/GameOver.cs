/*
 * Shows a game-over panel with StartApp ads. Start sets up the ad wrapper, preloads an ad and
 * clears the static isOver flag. While isOver is true, Update shows an ad, loads another and
 * freezes time. OnGUI draws the panel in a scaled 1280x800 layout, and its buttons reset the time
 * scale before reloading this scene or loading MainMenu.
 */
using UnityEngine;
using StartApp;

public class GameOver : MonoBehaviour {
	
	private float native_width	= 1280;
	private float native_height	= 800;
	
	//Game Over
	public GUIStyle gOver_back;
	public Rect gOver_backR;
	public GUIStyle gOver_Pan;
	public Rect gOver_PanR;
	public GUIStyle gOver_btn;
	public Rect gOver_btnR;
	public GUIStyle restart;
	public Rect restartR;
	public GUIStyle MainMenu;
	public Rect MainMenuR;
	//Game Over
	
	public bool once=true;
	int load;
	
	//Game Over
	public static bool isOver = false;
	//Game Over
	
	//StartApp
	void Start(){
		StartAppWrapper.init ();
		StartAppWrapper.loadAd ();
		
		isOver = false;
		load = 1;
	}
	//StartApp
	
	//StartApp
	void Update(){
		
		if(isOver == true){
			StartAppWrapper.showAd();
			StartAppWrapper.loadAd ();
			//Pauses the Game...
			Time.timeScale= 0;
		}
	}
	//StartApp
	
	void OnGUI()
	{
		
		//GUI Depth
		GUI.depth = -1000;
		
		// Rects are laid out for 1280x800, so on a 1920x1080 screen rx is 1.5 and ry is 1.35, and
		// every rect stretches to match.
		float rx= Screen.width / native_width;
		float ry= Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));
		
			//Pauses the Game...
			Time.timeScale= 0;
			
			GUI.Box (gOver_backR, "Game Over", gOver_back);
			GUI.Box (gOver_PanR, string.Empty, gOver_Pan);
			GUI.Button (gOver_btnR, string.Empty, gOver_btn);
			
			if(GUI.Button (restartR, "Restart Mission", restart)){
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			
			if(GUI.Button (MainMenuR, "Exit", MainMenu)){
				Time.timeScale = 1;
				Application.LoadLevel("MainMenu");
			}
	}
}
