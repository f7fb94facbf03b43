/*
 * Tests whether the pointer is over a given object by casting a ray from the mouse position
 * through a camera and comparing the first collider hit. The static HitChecker methods forward to
 * the instance that Start stores in mybutton, so one started Mybutton must be in the scene before
 * any caller uses them.
 */
using UnityEngine;

public class Mybutton : MonoBehaviour {

	// Use this for initialization
	
	RaycastHit hit;
	Ray ray;
	
	public static Mybutton mybutton;
	
	void Start () {
	
		mybutton = this;
		
	}
	
	
	public static bool HitChecker(GameObject button)
	{
		return mybutton.Basichit (button);
	}
	
	public static bool HitChecker(GameObject button,Camera hcamera)
	{
		return mybutton.Basichit (button,hcamera);
	}
	
	
	/// <summary>
	/// Returns false when the ray hits nothing or hits another collider first, so an object in
	/// front of the button blocks it.
	/// </summary>
	public bool Basichit(GameObject button)
	{
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit)){
				
				if(hit.collider.gameObject == button)
				{
					return true;
				}
				else
				{
					return false;
				}
				
				
				
			}else{return false;}
	}
	
	public bool Basichit(GameObject button,Camera camera)
	{
		ray = camera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray,out hit)){
			
			if(hit.collider.gameObject == button)
			{
				return true;
			}
			else
			{
				return false;
			}
			
		
		}else{return false;}
	}
	
}
