/*
 * The taxi's steering. While steering is allowed and the game is not paused, it reads the driving
 * style stored under steering: 0 the steering wheel (the Horizontal axis), 1 tilt (the
 * accelerometer's x). CarController turns the taxi by steer.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
	
	public bool stopsteer = true;
	public float steer;
	bool isPaused = false;
	
	public void Pause (bool pause) {
		isPaused = pause;
	}
	
	void Update () {
		if (stopsteer && !isPaused) {
			if (PlayerPrefs.GetInt ("steering") == 1)
				steer = Input.acceleration.x;
			else
				steer = Input.GetAxis ("Horizontal");
		} else {
			steer = 0;
		}
	}
}
