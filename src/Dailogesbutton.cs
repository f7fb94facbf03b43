/*
 * Makes a sprite act as a button. A press inside its screen rectangle shows texture2, any release
 * restores texture1, and a release inside the rectangle raises Touch_down_click.
 */
using UnityEngine;
using System;
public class Dailogesbutton : MonoBehaviour {
	 public Sprite texture1;
	 public Sprite texture2;
	 SpriteRenderer render;
	 public event Action Touch_down_click;
	public bool isShow=true;

	void Start () {
		 render = (SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
	}
	
	void Update () {
		// Input.mousePosition counts y from the bottom; flipping it matches the top-left origin of
		// the rectangle from createRect.
		Vector2 Tem_Position = new  Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y);
		if(Input.GetMouseButtonDown(0)){
			if(createRect().Contains(Tem_Position)){
				render.sprite = texture2;
				}
		}
		else
		if(Input.GetMouseButtonUp(0)){
			render.sprite = texture1;
			if(createRect().Contains(Tem_Position))
			if(Touch_down_click!=null) Touch_down_click();
		}

	}
	/// <summary>
	/// 建立矩形框.
	/// </summary>
	/// <returns>矩形框</returns>
	 Rect createRect(){ 
		// Centred on the camera's screen point for transform.position and sized by the sprite's
		// rect through Utils scaling.
		return new Rect (Camera.main.WorldToScreenPoint(transform.position).x-
		                       Utils.getX(render.sprite.rect.width)/2,	                
	                	   Screen.height-Camera.main.WorldToScreenPoint(transform.position).y-
		                       Utils.getY(render.sprite.rect.height)/2,  
	                                        Utils.getX(render.sprite.rect.width),  Utils.getY(render.sprite.rect.height));
	}
}
