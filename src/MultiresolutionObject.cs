/*
 * Forces landscape-left and, at Start, multiplies the object's x scale and x position by (480/800)
 * times width/height. That factor is 1 on an 800x480 screen and grows on wider ones. MultiScaleX
 * applies the same position factor to any object passed to it. Each run multiplies again, so
 * calling it twice on one object scales it twice.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour {
	
	public float x;
	public float y;
	SpriteRenderer render;
	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		render = gameObject.GetComponent<SpriteRenderer>().renderer as SpriteRenderer;
		Vector3 p = Camera.main.WorldToScreenPoint(render.transform.localScale);
		
		//multiresolution scaleX
		float screenW = Screen.width;
		float screenH = Screen.height;
		
		float oldScaleX = this.transform.localScale.x;
		float oldScaleY = this.transform.localScale.y;
		

		float dX0 = ((oldScaleX * 480.0f  / 800.0f ) * (screenH/screenW));
		float nX0 = ((oldScaleX * 480.0f  / 800.0f ) * (screenW/screenH));
		float dX1 = ((oldScaleX * 800.0f  / 480.0f ) * (screenW/screenH));
		float nX1 = ((oldScaleX * 800.0f  / 480.0f ) * (screenH/screenW));
		
		float dY0 = ((oldScaleY * 480.0f  / 800.0f ) * (screenH/screenW));
		float nY0 = ((oldScaleY * 480.0f  / 800.0f ) * (screenW/screenH));
		float dY1 = ((oldScaleY * 800.0f  / 480.0f ) * (screenW/screenH));
		float nY1 = ((oldScaleY * 800.0f  / 480.0f ) * (screenH/screenW));
 
		// Only nX0 is applied. Example: on 1920x1080 the factor is 0.6 * 1.778 = 1.067, so an x
		// scale of 2 becomes 2.133; y and z scale are kept.
		transform.localScale=new Vector3(nX0,transform.localScale.y,transform.localScale.z);
		
		float xPos = this.transform.localPosition.x * (480.0f / 800.0f) * (screenW/screenH) ;
		this.transform.localPosition = new Vector3(xPos ,this.transform.localPosition.y,this.transform.localPosition.z);
		
		 
	}
	/// <summary>
	/// Static, so no instance is needed; it reads the screen size at call time and changes only
	/// localPosition.x.
	/// </summary>
	public static void MultiScaleX(GameObject obj)
	{
		float screenW = Screen.width;
		float screenH = Screen.height;
		
		float xPos = obj.transform.localPosition.x * ((480.0f/800.0f) * (screenW/screenH)) ;
		obj.transform.localPosition = new Vector3(xPos ,obj.transform.localPosition.y,obj.transform.localPosition.z);
	}
	
}
