/*
 * Watches this object's collisions for contacts on its own collider tagged Collider. On enter it
 * logs each contact and stops at the first match. On stay it keeps isCollided true while any
 * contact matches.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour 
{
	private bool isCollided = false;
	private bool isCollideEnter = false;
	private bool tag = false;

	void Start () {
		
	}
	
	void Update () {
	
	}
	
    void OnCollisionEnter( Collision collision )
    {
		for( int i = 0; i < collision.contacts.Length; i++ )
		{
			ContactPoint contact = collision.contacts[i];
			Debug.Log(contact.thisCollider.name + "     " + contact.thisCollider.tag + "     " +
				contact.otherCollider.name + "    " + contact.otherCollider.tag);
			if( contact.thisCollider.tag == "Collider" )
			{
				GameObject gamePlayObject = GameObject.FindGameObjectWithTag( "GamePlay" );
				isCollideEnter = true;
				break;
			}
		}
    }
	
	void OnCollisionExit( Collision collision )
	{
		isCollideEnter = false;
		Debug.Log("Exit Stay");
	}
	
	void OnCollisionStay( Collision collision )
	{
		// While GamePlayScript.isGameOver is true the loop does not run, so tag keeps its last
		// value.
		for( int i = 0; i < collision.contacts.Length && !GamePlayScript.isGameOver; i++ )
		{
			ContactPoint contact = collision.contacts[i];
			
			if( contact.thisCollider.tag == "Collider" )
			{
				tag = true;
				break;
			}
			
			tag = false;
		}
		
		// isCollided latches on the first matching stay frame and clears on a stay frame with no
		// match.
		if( tag && !isCollided )
		{
			GameObject gamePlayObject = GameObject.FindGameObjectWithTag("GamePlay");
			isCollided = true;
		}else if( !tag ){
			isCollided = false;
		}
	}
}
