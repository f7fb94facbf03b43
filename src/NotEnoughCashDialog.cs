/*
 * Draws the not-enough-cash dialog centred on screen, with one Ok button, while Show has set
 * isShown. The owning script calls OnGUI from its own. An Ok click hides the dialog and raises
 * NoCash_Button_Ok_OnClick.
 */
using UnityEngine;

public class NotEnoughCashDialog {
	public delegate void OnClickEvent();
	public event OnClickEvent NoCash_Button_Ok_OnClick;
	
	//GUISkin
		private GUISkin button_ok;
	
	//Texture2D
		private Texture2D dialog;
	
	private Rect rect;
	
	public bool isShown = false;
	
	public NotEnoughCashDialog () {
		
		dialog = (Texture2D) Resources.Load ("Dialogs/Dialog_Not_Enough_Cash", typeof (Texture2D));
		
		button_ok	=	(GUISkin) Resources.Load ("GUISkins/Selection Screens/Button_Ok", typeof (GUISkin));
		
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
			
			GUI.skin = button_ok;
			if (GUI.Button (
				new Rect (
				 Utils.getX(325)
				,Utils.getY(310)
				,Utils.getX (button_ok.button.active.background.width)
				,Utils.getY (button_ok.button.active.background.height)
				), string.Empty
			)){
				// Hiding first lets a handler call Show again and keep the dialog up.
				Hide();
				NoCash_Button_Ok_OnClick();
			}
		}
		
	}
	
}
