/*
 * Handles passenger pickup on the car. A leftward raycast against Passengers starts a loading bar
 * that empties in OnGUI, and Update then plays a one-second walk. Afterwards the car is marked
 * seated and the passenger's index is handed to Destination. No pickup is detected while IsSeated
 * is true; Destination clears it through set(false).
 */
using UnityEngine;

public class Detection : MonoBehaviour {
	
	public bool startDetection;
	public float start;
	Texture2D loading1, loading2;
	Rect rect1;
	public GameObject[] Passengers;
	public GameObject indicate,warning;
	int layerMask = 8;
	public int timelimit;
	GameObject body;
	public bool IsSeated=false;
	GameObject person;
	public int temp;
	public Camera InnerCamera,Outercamera;
	bool insidecheck;
	Vector3 current;
	GameObject cam;
	Vector3 currentPosition;
	RaycastHit hit,hit2;
	public bool displaybar=true;bool starttime;float time=1;
	bool gamepause=true;
	
	
	void Start () {
		startDetection = false;
		start = Time.time;
		
		loading1	=	(Texture2D) Resources.Load ("GamePlay/loading1", typeof(Texture2D));
		loading2	=	(Texture2D) Resources.Load ("GamePlay/loading2", typeof(Texture2D));
		
		rect1 = new Rect ( 
				 Screen.width/2 - Utils.getX(116)/2
				,Utils.getY(100)
				,Utils.getX(116)
				,Utils.getY(20)
			);
		
		cam=GameObject.Find("Main Camera");
		person=GameObject.Find("person");
	}
	
	void Update () {
		// This is an exact equality test, so the warning turns on only in a frame where
		// UniversalTime equals timelimit. Nothing here hides it again.
		if(GameTimer.UniversalTime==timelimit)
		{
		warning.SetActive(true);
		}
		Vector3 forward = transform.TransformDirection(Vector3.right);
		Vector3 forwardL = transform.TransformDirection(Vector3.left);
		
		if(!IsSeated && !GamePlayScript.isGamePaused)
		{
		if (Physics.Raycast(transform.position,	forwardL,	out hit,2))
		{
			for(int i=0;i<Passengers.Length;i++)
			{
				if(hit.collider.transform.name == Passengers[i].gameObject.name ){
					
				// Uses the same near-parallel test as Destination: the dot product of the two
				// right axes must be at least 0.9.
				if(Vector3.Dot (transform.right.normalized, Passengers[i].gameObject.transform.right.normalized)>=0.9f		)
				{
					
					temp=i;
					startDetection = true;
					
				} 
				}
			}
		}else if(hit.collider == null && !startDetection){
				start = Time.time;
				rect1.width = Utils.getX(116);
				startDetection = false;
		}else{
				start = Time.time;
				rect1.width = Utils.getX(116);
				startDetection = false;
		}
		}	
		
		if(starttime  && !GamePlayScript.isGamePaused)
		{
					// time counts down one second while the passenger walks and the scene is
					// stopped.
					if(time>0)
					{
					time-=Time.deltaTime;
					
					Passengers[temp].transform.GetChild(0).animation.Play();
					Passengers[temp].transform.GetChild(0).animation["walking animation"].speed=3.8f;
					
				    Passengers[temp].transform.GetChild(0).transform.Translate(0,0,(0.2f)*Time.deltaTime);
					cam.GetComponent<GamePlayScript>().StopGameObjects(true);
					}
					else
					{
					if(insidecheck)
					{InnerCamera.gameObject.SetActive(true); insidecheck=false;}
					
					time=1;	
					starttime=false;
					
					startDetection = false;
					rect1.width = Utils.getX (116);
					// IsSeated is set first to block further raycasts. Destination receives the
					// index before setbzy, so it keeps the right end point active.
					IsSeated=true;
					indicate.SetActive(true);
					transform.GetComponent("Destination").SendMessage("setarrayvalue",temp);
					transform.GetComponent("Destination").SendMessage("setbzy",true);
					
					cam.GetComponent<GamePlayScript>().StopGameObjects(false);
					// Hides the picked-up passenger; Destination later shows the child of the end
					// point with the same index.
					Passengers[temp].SetActive(false);
					}
					
				
			
		}
		
		
		}
	
		
		public void set(bool istart)
	{IsSeated=istart;}
	
	void OnGUI () {
		
		if (startDetection) {
			
			if (rect1.width>0) {
				rect1.width -= Utils.getX (0.5f);
				
				GUI.DrawTexture (new Rect(
				   Screen.width/2 - Utils.getX(116)/2
				  ,Utils.getY(100)
				  ,Utils.getX(116)
				  ,Utils.getY(20))
				  ,loading1);
				
				GUI.DrawTextureWithTexCoords(rect1, loading2, new Rect(0, 0, rect1.width/Utils.getX(116), 1));
				
				
			}else{
				
				// In mode 1, this message is sent on every OnGUI call from the moment the bar
				// empties until Update clears startDetection one second later.
				if(PlayerPrefs.GetInt("Mode")==1)
				{
					GameObject.FindGameObjectWithTag ("GamePlay").GetComponent ("GamePlayScript").SendMessage ("RestartPassengerTime");
				}
			
				if(InnerCamera.gameObject.activeSelf)
				{InnerCamera.gameObject.SetActive(false);insidecheck=true;}
				
				starttime=true;
				
			}
			
		}
		
		
	}

}
