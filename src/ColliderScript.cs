/*
 * Component whose start, update and collision handlers are all empty.
 */
using UnityEngine;

public class ColliderScript : MonoBehaviour 
{
	void Start () {
	}
	
	void Update () {
	}
	
	void OnCollisionEnter( Collision collision )
	{
		
	}
}
