/*
 * Runs once at Start and rescales the object's x scale and x position, each behind its own flag,
 * by (800/1280) times the screen aspect, so a 16:10 screen leaves them unchanged.
 */
using UnityEngine;

public class MultiResGameObject : MonoBehaviour {
	
	public bool MultiresPosition = true;
	public bool MultiresScale= true;
	// Use this for initialization
	void Start () {
		
		float screenW = Screen.width;
		float screenH = Screen.height;
		
		float oldScaleX = this.transform.localScale.x;
		float oldScaleY = this.transform.localScale.y;
		
		
		// Example: on 1920x1080 the aspect is 1.778, so an x scale of 1 becomes 1 * 0.625 * 1.778
		// = 1.111.
		float newScaleX = ((oldScaleX * 800.0f / 1280.0f)*(screenW/screenH));
		float newScaleY = ((oldScaleY * 1280.0f / 800.0f)*(screenW/screenH));
		
		if(MultiresScale)
			this.transform.localScale=new Vector3(newScaleX,this.transform.localScale.y,this.transform.localScale.z);
		
		if(MultiresPosition)
		{
			// Uses the same factor, so on 1920x1080 an x position of 2 becomes 2.222, while y and
			// z are kept.
			float pos = ((this.transform.localPosition.x*(800.0f/1280.0f)*(screenW/screenH)));
			this.transform.localPosition=new Vector3(pos,this.transform.localPosition.y,this.transform.localPosition.z);
		}
		
		
		
	}
}
