/*
 * Draws the rate-us dialog centred on screen, with a single Later button, while Show has set
 * isShown, and OnGUI is driven by the owning script. A Later click raises
 * RateUs_Button_Later_OnClick without hiding, so the handler must call Hide to close it.
 */
using UnityEngine;

public class RateUsDialog {
	public delegate void OnClickEvent();
	public event OnClickEvent RateUs_Button_Later_OnClick;
	
	//GUISkin
		private GUISkin button_later;
	
	//Texture2D
		private Texture2D dialog;
	
	private Rect rect;
	
	public bool isShown = false;
	
	public RateUsDialog () {
		
		dialog = (Texture2D) Resources.Load ("Dialogs/Dialog_RateUs", typeof (Texture2D));
		
		button_later	=	(GUISkin) Resources.Load ("GUISkins/Main Menu/Button_Later", typeof (GUISkin));
		
		rect = new Rect(
			 Screen.width/2 - Utils.getX (dialog.width)/2
			,Screen.height/2 - Utils.getY (dialog.height)/2
			,Utils.getX (dialog.width)
			,Utils.getY (dialog.height)
		);
	}
	
	public void Show () {
		isShown = true;
	}
	
	public void Hide () {
		isShown = false;
	}
	
	public void OnGUI () {
		if (isShown) {
			
			GUI.DrawTexture (rect, dialog);
			
			GUI.skin = button_later;
			// The button is placed at absolute reference coordinates through Utils, not as an
			// offset inside rect.
			if (GUI.Button (
				new Rect (
				 Utils.getX(350)
				,Utils.getY(310)
				,Utils.getX (button_later.button.active.background.width)
				,Utils.getY (button_later.button.active.background.height)
				), string.Empty
			)){
				
				RateUs_Button_Later_OnClick();
			}
		}
		
	}
	
}
