/*
 * Drives a collectable coin. It spins while IsRotate is set. On its first trigger contact it plays
 * the parent's collision animation and the grab sound, raises Coin_Tick with 1 and marks itself
 * collided. Setting rotationSpeed to 7 is what makes Update shrink the coin until it is
 * deactivated. If a timer passed in through SetTimer fires before the coin is collected, the coin
 * and its parent are deactivated and isDestroyMe is set.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour 
{
	private Timer coinDestroyTimer;
	public bool isDestroyMe;
	private int coinLaneType;
	private float rotationSpeed;
	private bool collided;
	public bool IsRotate = false;
	public delegate void OnClickEvent(int q);
	
	public event OnClickEvent Coin_Tick;
	
	private AudioClip	sound_coinGrab;
	
	void Start(){
		isDestroyMe = false;
		rotationSpeed = 2f;
		collided = false;
		sound_coinGrab = (AudioClip) Resources.Load("Sounds/CoinGrab", typeof(AudioClip));
		transform.gameObject.AddComponent( typeof(AudioSource) );
	}
	
	/// <summary>
	/// The timer is reset on hand-over so its count starts now.
	/// </summary>
	public void SetTimer( Timer time ){ 
		time.reset();
		coinDestroyTimer = time; 
	}

	public Timer GetTimer(){ 
		return coinDestroyTimer; 
	}
	
	public int GetLaneType(){ 
		return coinLaneType; 
	}
	
	public void SetLaneType( int t ){ 
		coinLaneType = t; 
	}

	public void SetCollided( bool v ){ 
		// Only the first call has any effect; later calls are ignored, even with false.
		if( !IsCollided() )
		{ 
			collided = v; 
		 
			rotationSpeed = 7f;
			
			if( v)
			{  
				if( PlayerPrefs.GetInt("sound") == 1 ){
					audio.Play();
				}

			}
		}
	}

	public bool IsCollided(){ 
		return collided;
	}
		
	void Update () 
	{ 
		if( IsRotate ){
			transform.Rotate( 0f, rotationSpeed, 0f );
		}
		
		if( transform.localScale.x > 0f && rotationSpeed == 7f ){
			// Shrinks by 0.009 per frame. From scale 1 it takes 112 frames to drop below 0, and
			// then the else branch hides the coin.
			transform.localScale = new Vector3( transform.localScale.x - 0.009f, transform.localScale.y - 0.009f, transform.localScale.z - 0.009f ); 
		}else{
			if( transform.localScale.x < 0f ){
				transform.gameObject.SetActive(false);
			}
		}
			

		// The Unity object check skips coins that were never given a timer.
		if( !IsCollided() && coinDestroyTimer && coinDestroyTimer.Toggle() )
		{ 
			isDestroyMe = true;
			transform.gameObject.SetActive(false);
			transform.parent.gameObject.SetActive(false);
		}
	}

	private void ToggleDestroy( int t)
	{ 
		isDestroyMe = true;
	}

	void OnTriggerEnter( Collider collider )
	{
		if( !IsCollided() )
		{ 
			transform.parent.animation.Play("CoinCollisionAnimation");
			audio.PlayOneShot( sound_coinGrab );
			Coin_Tick(1);
			SetCollided(true);
		}
	}
}
