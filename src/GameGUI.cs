/*
 * Draws a single pause button at reference position 690, 10 through Utils, sized from the skin's
 * active background, and raises MainMenu_Button_Pause_OnClick when it is clicked.
 */
using UnityEngine;

public class GameGUI {
	public delegate void OnClickEvent();
	public event OnClickEvent MainMenu_Button_Pause_OnClick;
	
	//GUISkin
		private GUISkin button_pause;
	
	public GameGUI () {
		button_pause	=	(GUISkin) Resources.Load ("GUISkins/Game Play/Button_Pause", typeof (GUISkin));
	}
	
	public void OnGUI () {
		GUI.skin = button_pause;
		if (GUI.Button (
			new Rect (
			 Utils.getX(690)
			,Utils.getY(10)
			,Utils.getX (button_pause.button.active.background.width)
			,Utils.getY (button_pause.button.active.background.height)
			), string.Empty
		)){
			
			MainMenu_Button_Pause_OnClick();
		}
	}
	
}
