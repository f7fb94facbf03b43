/*
 * Draws the no-coins dialog texture centred on screen, with Later and More coins buttons, while
 * isShown is true. Callers show it by setting isShown, since only Hide is provided. OnGUI must be
 * called from a script's OnGUI, and each click raises its event, which needs a handler attached
 * first. Neither click hides the dialog itself.
 */
using UnityEngine;

public class NoCoinsDialog {
	public delegate void OnClickEvent();
	public event OnClickEvent NoCoins_Button_Later_OnClick;
	public event OnClickEvent NoCoins_Button_Morecoins_OnClick;
	
	//GUISkin
		private GUISkin button_later;
		
		private GUISkin button_morecoins;
	
	//Texture2D
		private Texture2D dialog;
	
	private Rect rect;
	
	public bool isShown = false;
	
	public NoCoinsDialog () {
		
		dialog = (Texture2D) Resources.Load ("Dialogs/Dialog_No_Coins", typeof (Texture2D));
		
		button_later		=	(GUISkin) Resources.Load ("GUISkins/Selection Screens/Button_Later", typeof (GUISkin));
		button_morecoins	=	(GUISkin) Resources.Load ("GUISkins/Selection Screens/Button_Morecoins", typeof (GUISkin));
		
		// The dialog is centred once, when it is built: on an 800-wide screen, a scaled width of
		// 400 gives x 200.
		rect = new Rect(
			 Screen.width/2 - Utils.getX (dialog.width)/2
			,Screen.height/2 - Utils.getY (dialog.height)/2
			,Utils.getX (dialog.width)
			,Utils.getY (dialog.height)
		);
	}
	
	public void Hide () {
		isShown = false;
	}
	
	public void OnGUI () {
		if (isShown) {
			
			GUI.DrawTexture (rect, dialog);
			
			GUI.skin = button_later;
			if (GUI.Button (
				new Rect (
				 Utils.getX(240)
				,Utils.getY(310)
				,Utils.getX (button_later.button.active.background.width)
				,Utils.getY (button_later.button.active.background.height)
				), string.Empty
			)){
				
				NoCoins_Button_Later_OnClick();
			}
			
			GUI.skin = button_morecoins;
			if (GUI.Button (
				new Rect (
				 Utils.getX(430)
				,Utils.getY(310)
				,Utils.getX (button_morecoins.button.active.background.width)
				,Utils.getY (button_morecoins.button.active.background.height)
				), string.Empty
			)){
				
				NoCoins_Button_Morecoins_OnClick();
			}
		}
		
	}
	
}
