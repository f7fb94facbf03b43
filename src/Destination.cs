/*
 * Runs the drop-off of a seated passenger. A leftward raycast finds a matching end point, and a
 * loading bar then empties in OnGUI. After that, Update plays a one-second walk, pays rupees,
 * updates passenger counts in PlayerPrefs and may end the game. Detection starts the cycle by
 * sending setarrayvalue and setbzy after a pickup, and this script returns control by sending
 * set(false) to the car's Detection. startDetection, startime, timer and rect1.width carry state
 * between Update and OnGUI.
 */
using UnityEngine;

public class Destination : MonoBehaviour {
	
	public bool startDetection;
	public float start;
	Texture2D loading1, loading2;
	Rect rect1;
	public bool hired=false;
	private GameObject car;
	public GameObject MoneyIndication;
	public GameObject rentmoney;
	GameObject passenger;
	int money,gameover;
	GameObject passengerEnd;
	public int previous=3;
	bool bzy=false;
	public GameObject indicate;
	int layerMask = 8;
	/// <summary>
	/// Entries are matched by GameObject name against the ray hit. The index Detection found for
	/// the pickup arrives here as previous.
	/// </summary>
	public GameObject[] Endingpoints=new GameObject[100];
	public int totalpassengers=0;
	float speed=2.5f;
	float total;
	float timer=1; public bool timerFlag;
	
	RaycastHit hit,hit2;
	
	int temp;
	bool startime;
	GameObject cam;
	int RemainingCustomer;
	public Camera outsideCamera,insidecamera;
	bool inercamflag=false;
	
	void Start () {
		cam = GameObject.Find ("Main Camera");
		
		passengerEnd = GameObject.Find ("passengerEnd");
		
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
		// Stores the starting passenger count, which each drop-off decrements. With
		// totalpassengers 3, the third drop-off brings it to 0 and ends the game.
		PlayerPrefs.SetInt("passengers",totalpassengers);
		PlayerPrefs.SetInt("RemainingCustomer",0);
		PlayerPrefs.Save();
		// The car is found by the name saved under selected_car, and its Detection component
		// receives the set message during drop-off.
		car =GameObject.Find(PlayerPrefs.GetString("selected_car"));
		hired=false;
	}
	
	void Update () {
		
		Vector3 forward = transform.TransformDirection(Vector3.right);
		Vector3 forwardL = transform.TransformDirection(Vector3.left);
		
	
		// The ray is 2 units long, cast to the object's left. A hit counts only when the name
		// matches and the two right axes are nearly parallel, with a dot product of at least 0.9
		// (within about 26 degrees).
		if (Physics.Raycast(transform.position, forwardL, out hit2,2)&& !GamePlayScript.isGamePaused)
		{
			for(int i=0;i<Endingpoints.Length;i++){
				if(hit2.collider.transform.name == Endingpoints[i].gameObject.name){
					
					if(Vector3.Dot (transform.right.normalized, Endingpoints[i].gameObject.transform.right.normalized)>=0.9f				)
				{
					startDetection = true;
					temp=i;
					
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
		// While a passenger is carried, the matching end point is forced active every frame.
		if(bzy)
		{
			Endingpoints[previous].SetActive(true);
			
		}
		if(startime && !GamePlayScript.isGamePaused)
		{
			// Sends set(false) to Detection every frame of the drop-off, which clears IsSeated so
			// the next pickup can be detected.
			car.GetComponent("Detection").SendMessage("set",false);
			
			if(PlayerPrefs.GetInt("Mode") == 1)
			{
				// timer starts at 1, so the walk lasts one second of unpaused frames. The
				// passenger moves 0.2 units forward in total while StopGameObjects(true) holds the
				// scene.
				if(timer>0)
				{
				timer-=Time.deltaTime;
				Endingpoints[previous].transform.GetChild(0).gameObject.SetActive(true);
				Debug.Log("passenger has been activated");
				Endingpoints[temp].transform.GetChild(0).animation.Play();
				Endingpoints[temp].transform.GetChild(0).animation["walking animation"].speed=3.8f;
			    Endingpoints[temp].transform.GetChild(0).transform.Translate(0,0,(0.2f)*Time.deltaTime);
				cam.GetComponent<GamePlayScript>().StopGameObjects(true);
				}
				else
				{
				cam.GetComponent<GamePlayScript>().StopGameObjects(false);
				startime=false;
				
				
				timer=1;
				indicate.SetActive(false);
				
				MoneyIndication.SetActive(true);
				GameObject.FindGameObjectWithTag ("GamePlay").GetComponent ("GamePlayScript").SendMessage ("RestartPassengerTime");
				startDetection = false;
				rect1.width = Utils.getX (116);
				// Both branches add 15, so a mode 1 drop-off always pays 15 rupees: three
				// drop-offs add 45.
				if(PlayerPrefs.GetInt("rupees")==0){
				
					PlayerPrefs.SetInt("rupees",PlayerPrefs.GetInt("rupees")+15);
					PlayerPrefs.Save();
					
				}
				else{
				PlayerPrefs.SetInt("rupees",PlayerPrefs.GetInt("rupees")+15);
				PlayerPrefs.Save();
				
				}
				
				PlayerPrefs.SetInt("passengers",PlayerPrefs.GetInt("passengers")-1);
				PlayerPrefs.Save();
				PlayerPrefs.SetInt("RemainingCustomer",PlayerPrefs.GetInt("RemainingCustomer")+1);
				
				if(PlayerPrefs.GetInt("passengers") == 0)
				{
					PlayerPrefs.SetString("UnlockFreePassengerMode","yes");
				// The value 1 is the one GameOverDialog.Show turns into the game-complete dialog.
				GameObject.FindGameObjectWithTag ("GamePlay").GetComponent ("GamePlayScript").SendMessage ("SetGameOverWithCrash",1);
					
				}
				bzy=false;
				
				if(inercamflag)
				{insidecamera.gameObject.SetActive(true);inercamflag=false;}
				// Hides the end point again once the passenger has been delivered.
				Endingpoints[previous].SetActive(false);
				}
			}
			else
			{
				// Modes other than 1 run the same sequence with walk speed 3.5, pay 10 rupees per
				// drop-off and send no RestartPassengerTime message.
				if(timer>0)
				{
				timer-=Time.deltaTime;
				Endingpoints[previous].transform.GetChild(0).gameObject.SetActive(true);
				Endingpoints[temp].transform.GetChild(0).animation.Play();
				Endingpoints[temp].transform.GetChild(0).animation["walking animation"].speed=3.5f;
			    Endingpoints[temp].transform.GetChild(0).transform.Translate(0,0,(0.2f)*Time.deltaTime);
				cam.GetComponent<GamePlayScript>().StopGameObjects(true);
				}
				else
				{
				cam.GetComponent<GamePlayScript>().StopGameObjects(false);
				startime=false;
				
			MoneyIndication.SetActive(true);
				
				timer=1;
				indicate.SetActive(false);
				
				
				startDetection = false;
				rect1.width = Utils.getX (116);
				if(PlayerPrefs.GetInt("rupees")==0){
				
					PlayerPrefs.SetInt("rupees",PlayerPrefs.GetInt("rupees")+10);
					PlayerPrefs.Save();
					
				}
				else{
				PlayerPrefs.SetInt("rupees",PlayerPrefs.GetInt("rupees")+10);
				PlayerPrefs.Save();
				
				}
				PlayerPrefs.SetInt("passengers",PlayerPrefs.GetInt("passengers")-1);
				PlayerPrefs.Save();
				PlayerPrefs.SetInt("RemainingCustomer",PlayerPrefs.GetInt("RemainingCustomer")+1);
				
				if(PlayerPrefs.GetInt("passengers") == 0)
				{

					// The ten-passenger unlock flag is written only when MaxEarning is not 2.
					if(	PlayerPrefs.GetInt("MaxEarning") !=2){
					PlayerPrefs.SetString("UnlockTenPassengerMode","yes");
					}
				GameObject.FindGameObjectWithTag ("GamePlay").GetComponent ("GamePlayScript").SendMessage ("SetGameOverWithCrash",1);
					
				}
				bzy=false;
				
				if(inercamflag)
				{insidecamera.gameObject.SetActive(true);inercamflag=false;}
				Endingpoints[previous].SetActive(false);
				}
			}
		}
				
				
	}
	
	/// <summary>
	/// Called through SendMessage from Detection with the index of the passenger just picked up.
	/// </summary>
	public void setarrayvalue(int val)
	{previous=val;}
	
	public void setbzy(bool set)
	{
		bzy=set;
	}
	
	void OnGUI () {
		
		if (startDetection) {
			
			// Each OnGUI call, which Unity may make more than once a frame, shrinks the width by
			// getX(0.5f). The bar therefore empties after getX(116)/getX(0.5f) calls.
			if (rect1.width>0) {
				rect1.width -= Utils.getX (0.5f);
				
				GUI.DrawTexture (new Rect(
				   Screen.width/2 - Utils.getX(116)/2
				  ,Utils.getY(100)
				  ,Utils.getX(116)
				  ,Utils.getY(20))
				  ,loading1);
				
				// The texture-coordinate width equals the remaining fraction, so loading2 is
				// cropped as the bar shrinks rather than squeezed.
				GUI.DrawTextureWithTexCoords(rect1, loading2, new Rect(0, 0, rect1.width/Utils.getX(116), 1));
				
				
			}else{
				
				
				// Turns the inside camera off for the walk; inercamflag makes Update turn it back
				// on afterwards.
				if(insidecamera.gameObject.activeSelf)
				{insidecamera.gameObject.SetActive(false);inercamflag=true;}
				
				startime=true;
				
			}
			
		}
		
		
	}
	
}
