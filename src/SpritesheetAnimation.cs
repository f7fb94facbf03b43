/*
 * Blinks a life-box image on the GUI by swapping two textures loaded from Resources. Animate
 * clones a Timer prefab set to 0.2 s. In each Update where Timer.Toggle fires, the texture flips.
 * After the requested number of rounds, the timer object is destroyed and the first texture is
 * restored. OnGUI draws the current texture while isActive is true, using 800x480 layout units
 * scaled to the screen.
 */
using UnityEngine;

public class SpritesheetAnimation : MonoBehaviour 
{
	private Texture2D texture1;
	private Texture2D texture2;
	private Texture2D mainTexture;
	private Timer time;
	private GameObject temp;
	private GameObject timeGameObject;
	private int index;
	private int totalAnimationRounds;
	private int currentAnimationRound;
	private bool start=false;
	private bool isActive=true;
	
	// Use this for initialization
	void Start () 
	{
		texture1 = (Texture2D)Resources.Load("GamePlay/life box",typeof(Texture2D));
		texture2 = (Texture2D)Resources.Load("GamePlay/life box2",typeof(Texture2D));
		mainTexture = texture1;
		start = false;
	}

	public void SetActive(bool isActive_)
	{
		isActive = isActive_;
	}

	public bool IsActive()
	{
		return isActive;
	}

	/// <summary>
	/// Needs Start to have loaded the textures, and the prefab must carry a Timer. Each switch to
	/// the second texture counts as a round: with animation_round 3, the fourth switch makes the
	/// count 4, which is greater than 3 and ends the blink.
	/// </summary>
	public void Animate(int animation_round, GameObject prefab_timer)
	{
		totalAnimationRounds = animation_round;
		if(timeGameObject!=null)
			Destroy(timeGameObject);
		timeGameObject= (GameObject)Instantiate(prefab_timer, new Vector3(0,0,0), Quaternion.identity);
		time= (Timer)timeGameObject.GetComponent("Timer");
		time.SetTimeDuration(.2f);
		index=0;
		currentAnimationRound=0;
		start=true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Once Destroy takes effect, the destroyed Timer compares equal to null in Unity, which
		// stops this block until Animate runs again.
		if(time!=null && isActive==true && time.Toggle())
		{
			if(index==0)
			{
				index=1;
				mainTexture = texture2;
				currentAnimationRound++;
			}
			else
			{
				index=0;
				mainTexture = texture1;
			}

			if(currentAnimationRound>totalAnimationRounds)
			{
				start=false;
				mainTexture = texture1;
				Destroy(timeGameObject);
			}
		}	
	}

	void OnGUI()
	{
		if(isActive==true)
		{ 
			GUI.depth=2;
			// Rect at (580,55) with size 101x37 in 800x480 units; on a 1600x960 screen it becomes
			// (1160,110) with size 202x74.
			GUI.DrawTexture(new Rect(getX(580),getY(55),getX(101),getY(37)),mainTexture);
		}
	}	
	
	float getX(float valX)
	{
		float percX = valX/800*100;
		return (percX/100)*Screen.width;
	}
	
	float getY(float valY)
	{
		float percY = valY/480*100;
		return (percY/100)*Screen.height;
	}
}
