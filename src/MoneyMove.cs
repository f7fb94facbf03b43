/*
 * Has two public actions: Remove deactivates this object, and Soundplay plays the cash clip once
 * on its AudioSource.
 */
using UnityEngine;

public class MoneyMove : MonoBehaviour {
	public AudioClip cashsound;
	
	// Use this for initialization
	void Start () {
		 
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Remove ()
	{  
		gameObject.SetActive (false);      
	}
	
	public void Soundplay()
	{
		audio.PlayOneShot (cashsound); 
	}
	
}
