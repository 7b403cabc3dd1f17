/*
 * Toggles between a menu panel and a selection panel on named button clicks, tweening whichever
 * panel is shown.
 */
using UnityEngine;

public class MenuEvents : MonoBehaviour {

	public dfTextureSprite menupanel;
	public dfPanel SelecttionPanel;

	void Start () {
	
	}

	/// <summary>
	/// Dispatches on the clicked control's name; renamed controls match no branch and are ignored.
	/// </summary>
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent){


		if (control.name == "play") {
			menupanel.IsVisible = false;
			SelecttionPanel.IsVisible = true;

			SelecttionPanel.GetComponent<dfTweenFloat>().Play();
		}

		if (control.name == "more") {
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
		}
		if (control.name == "back") {
			menupanel.IsVisible = true;
			SelecttionPanel.IsVisible = false;

			menupanel.GetComponent<dfTweenFloat>().Play();

		}
	}





}
