/*
 * Drives the taxi once the game has started: its speed follows the Vertical axis up to a top speed
 * set by the engine value that car selection saves, and it turns by Rotation's steering at a rate
 * set by the saved steer value. A looping engine sound plays while the game runs.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
	
	public float speed;
	bool gameStarted = false;
	bool isPaused = false;
	bool soundsStopped = false;
	AudioSource engineSound;
	Rotation rotation;
	
	void Start () {
		rotation = GetComponent<Rotation> ();
		engineSound = gameObject.AddComponent<AudioSource> ();
		engineSound.clip = (AudioClip) Resources.Load ("Sounds/engine", typeof (AudioClip));
		engineSound.loop = true;
		engineSound.playOnAwake = false;
	}
	
	public void isGameStarted (bool started) {
		gameStarted = started;
	}
	
	public void Pause (bool pause) {
		isPaused = pause;
	}
	
	public void stopAllSounds () {
		soundsStopped = true;
		if (engineSound)
			engineSound.Stop ();
	}
	
	void Update () {
		if (!gameStarted)
			return;
		if (!soundsStopped && !engineSound.isPlaying)
			engineSound.Play ();
		if (isPaused) {
			speed = 0;
			return;
		}
		float topSpeed = 10 + PlayerPrefs.GetInt ("engine");
		speed = Input.GetAxis ("Vertical") * topSpeed;
		transform.Rotate (0, rotation.steer * PlayerPrefs.GetInt ("steer") * 4 * Time.deltaTime * speed / topSpeed, 0);
		transform.Translate (0, 0, speed * Time.deltaTime);
	}
}
