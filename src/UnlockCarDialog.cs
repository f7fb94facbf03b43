/*
 * Draws the unlock-car dialog centred on screen, with Yes and No buttons, while Show has set
 * isShown; it is called from the owning script's OnGUI. Each click raises its event and leaves the
 * dialog up, so the handlers decide when to call Hide. Handlers must be attached before the dialog
 * is shown.
 */
using UnityEngine;

public class UnlockCarDialog {
	public delegate void OnClickEvent();
	public event OnClickEvent UnlockCar_Yes_OnClick;
	public event OnClickEvent UnlockCar_No_OnClick;
	
	//GUISkin
		private GUISkin button_yes;
		
		private GUISkin button_no;
	
	//Texture2D
		private Texture2D dialog;
	
	private Rect rect;
	
	public bool isShown = false;
	
	public UnlockCarDialog () {
		
		dialog = (Texture2D) Resources.Load ("Dialogs/Dialog_Unlock_Car", typeof (Texture2D));
		
		button_yes	=	(GUISkin) Resources.Load ("GUISkins/Selection Screens/Button_Yes", typeof (GUISkin));
		button_no	=	(GUISkin) Resources.Load ("GUISkins/Selection Screens/Button_No", typeof (GUISkin));
		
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
			
			GUI.skin = button_yes;
			// Buttons sit at absolute reference coordinates, 240 and 430 across at 310 down,
			// mapped by Utils rather than placed inside rect. Each takes its size from its skin's
			// active background texture.
			if (GUI.Button (
				new Rect (
				 Utils.getX(240)
				,Utils.getY(310)
				,Utils.getX (button_yes.button.active.background.width)
				,Utils.getY (button_yes.button.active.background.height)
				), string.Empty
			)){
				
				UnlockCar_Yes_OnClick();
			}
			
			GUI.skin = button_no;
			if (GUI.Button (
				new Rect (
				 Utils.getX(430)
				,Utils.getY(310)
				,Utils.getX (button_no.button.active.background.width)
				,Utils.getY (button_no.button.active.background.height)
				), string.Empty
			)){
				
				UnlockCar_No_OnClick();
			}
		}
		
	}
	
}
