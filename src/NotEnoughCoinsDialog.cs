/*
 * Only draws the not-enough-coins texture centred on screen while isShown is true. It has no
 * buttons or events, so the caller must clear isShown itself.
 */
using UnityEngine;

public class NotEnoughCoinsDialog {
	
	//Texture2D
		private Texture2D dialog;
	
	private Rect rect;
	
	public bool isShown = false;
	
	public NotEnoughCoinsDialog () {
		
		dialog = (Texture2D) Resources.Load ("Dialogs/Dialog_Not_Enough_Coins", typeof (Texture2D));
		
		rect = new Rect(
			 Screen.width/2 - Utils.getX (dialog.width)/2
			,Screen.height/2 - Utils.getY (dialog.height)/2
			,Utils.getX (dialog.width)
			,Utils.getY (dialog.height)
		);
	}
	
	public void OnGUI () {
		if (isShown) {
			GUI.DrawTexture (rect, dialog);
		}
	}
	
}
