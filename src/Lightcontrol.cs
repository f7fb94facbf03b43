/*
 * Fades this object's light in from 0, adding 0.001 per frame until it reaches 0.9.
 */
using UnityEngine;

public class Lightcontrol : MonoBehaviour
{

	void Start ()
	{
		this.transform.light.intensity = 0;
	
	}
	void Update()
	{
		if (this.transform.light.intensity<0.9f) {
			this.transform.light.intensity+=0.001f;
		}
	}
	
}
