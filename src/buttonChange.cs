/*
 * Shows btnSelect when a press starts inside this sprite's screen rectangle, and btnOrignal again
 * when the button is released while the stored press point is inside.
 */
using UnityEngine;

public class buttonChange : MonoBehaviour {

	public Sprite btnSelect,btnOrignal;
	SpriteRenderer render;
	Vector2 touchPos;
	// Use this for initialization
	void Start () {
		render = transform.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			
			// Mouse y counts up from the bottom and Rect y from the top, so it is flipped.
			// touchPos is kept, so the release check tests the press point rather than the release
			// point.
			touchPos = new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y);
			if(createRect().Contains(touchPos))
			{
				render.sprite = btnSelect;
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			if(createRect().Contains(touchPos))
			{
				render.sprite = btnOrignal;
			}
		}
	}
	
	
	Rect createRect()
	{
		// A rect centred on the object's screen position, with the sprite's pixel size treated as
		// 800x480 layout units. For example, a 100x50 sprite on a 1600x960 screen gives a 200x100
		// rect.
		return new Rect(Camera.main.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width)/2,Screen.height - Camera.main.WorldToScreenPoint(transform.position).y - Utils.getY(render.sprite.rect.height)/2,Utils.getX(render.sprite.rect.width),Utils.getY(render.sprite.rect.height));
	}
}
