/*
 * Runs the main menu scene. Start creates a looping music source, plays a voice clip and starts
 * the music 5 seconds later, and shows the rate dialog when the stored rateus value is 2. Update
 * turns each left-click or tap into raycasts against the menu colliders. Play loads the level
 * selection scene after a short delay, settings opens a panel that stores steering or tilt
 * control, the sound collider toggles music, and rateus opens the dialog. The static
 * disableButtons flag is raised while a panel or dialog is open and cleared when it closes.
 */
using UnityEngine;
using System.Collections;

public class MainMenuSceneScript : MonoBehaviour
{
	private RateUsDialog rateusDialog;	
	/// <summary>
	/// Static, so it keeps its value across scene loads; Start resets it to false each time the
	/// menu opens.
	/// </summary>
	public static bool disableButtons = false;
	
	public Texture2D background_mainMenu;
	public Texture2D mainMenu_logo;
	public GUISkin skin_mainmenu_music;
	public GUISkin skin_mainmenu_sound;
	public GUISkin skin_mainmenu_play;
	public GUISkin skin_mainmenu_coinshop;
	public GUISkin skin_mainmenu_help;
	public GUISkin skin_mainmenu_more;
	public GUISkin skin_mainmenu_topapps;
	public GUISkin skin_mainmenu_feedback;
	/// <summary>
	/// Chooses which branch of the sound toggle in Update runs, and so which sprite the button
	/// shows.
	/// </summary>
	private bool soundStopped = false;
	private Sprite soundButtonSprite1;
	private Sprite soundButtonSprite2;
	bool trig = false;
	
	float time;
	public AudioClip sound_touch;
	public AudioSource mainmenuSource;
	public Texture2D light1;
	public AudioClip Menubackground;
	public AudioClip soundvocal;
	
	public GameObject PlayButton;
	public GameObject FeedbackButton;
	public GameObject Leaderboard;
	public GameObject MoreButton;
	public GameObject TopappsButton;
	public GameObject rateus;
	public GameObject tilt;
	public GameObject steering;
	public GameObject settings;
	public GameObject drivingstyle;
	
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;
	
	
	public GameObject soundButton;
	RaycastHit hit;
	
	void OnApplicationQuit()
	{
	}
	
	
	
	/// <summary>
	/// Sets levels to 20, car1 to car4 to 1 and the unlock_all flag, then calls Save to write them
	/// right away.
	/// </summary>
	void UnlockAll()
	{
		PlayerPrefs.SetInt ("levels", 20);
		for(int i=1;i<=4;i++)
			PlayerPrefs.SetInt("car"+i,1);
		PlayerPrefs.SetInt("unlock_all",1);
		PlayerPrefs.Save ();
		
		
		
	}
	
	/**FUNCTION***************************************************************************************************
	 * 	This function will be called at the start of the script. 
	 *  Min functionality to be placed in the function.
	 */
	void  Start()
	{
		soundButtonSprite2 = Resources.Load<Sprite>("Main Menu/sound2");
		soundButtonSprite1 = Resources.Load<Sprite>("Main Menu/sound1");
		if(PlayerPrefs.GetInt("steering")== 0)
		{
			PlayerPrefs.SetInt("steering",0);
			
		}
		if(PlayerPrefs.GetInt("steering")== 1)
		{
			PlayerPrefs.SetInt("steering",1);
			
		}
		
		// The music source is added here at runtime, which replaces any inspector value in
		// mainmenuSource; because playOnAwake is false, it starts only through PlayDelayed below.
		mainmenuSource = gameObject.AddComponent<AudioSource>();
		mainmenuSource.clip = Menubackground;
		mainmenuSource.loop = true;
		mainmenuSource.playOnAwake = false;
		mainmenuSource.rolloffMode = AudioRolloffMode.Linear;
		
		// The voice clip plays at once on the object's own AudioSource, and the music follows 5
		// seconds later.
		audio.PlayOneShot (soundvocal);
		mainmenuSource.PlayDelayed (5);
		soundStopped = false;
		disableButtons = false;
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		rateusDialog = null;
		rateusDialog = new RateUsDialog();
		rateusDialog.RateUs_Button_Later_OnClick += new RateUsDialog.OnClickEvent(RateUs_Button_Later_OnClick);
		// A stored value of 2 shows the dialog and sets the value back to 0, so a later visit
		// shows it only once the value reaches 2 again.
		if (PlayerPrefs.GetInt ("rateus", 0) == 2 && PlayerPrefs.GetInt ("rateus", 0) != -1) {
			PlayerPrefs.SetInt ("rateus", 0);
			time = Time.time;
			rateusDialog.Show ();
			disableButtons = true;
		} 
		// The music and sound flags default to 1 when unset, which picks the first texture for
		// each skin.
		if (PlayerPrefs.GetInt("music",1) == 1) { 
			skin_mainmenu_music.button.normal.background = (Texture2D)Resources.Load ("Main Menu/sound1",typeof(Texture2D));	 
			skin_mainmenu_music.button.active.background = (Texture2D)Resources.Load ( "Main Menu/sound1",typeof(Texture2D));

		} else {
			skin_mainmenu_music.button.normal.background = (Texture2D)Resources.Load ("Score Board/score_sound1",typeof(Texture2D));	 
			skin_mainmenu_music.button.active.background = (Texture2D)Resources.Load ("Score Board/score_sound1",typeof(Texture2D));
		} 
		if (PlayerPrefs.GetInt("sound",1) == 1) {
			skin_mainmenu_sound.button.normal.background = (Texture2D)Resources.Load ("Score Board/score_sound1",typeof(Texture2D));	 
			skin_mainmenu_sound.button.active.background = (Texture2D)Resources.Load ("Score Board/score_sound1",typeof(Texture2D));

		} else {
			skin_mainmenu_sound.button.normal.background = (Texture2D)Resources.Load ("Main Menu/sound1",typeof(Texture2D));	 
			skin_mainmenu_sound.button.active.background = (Texture2D)Resources.Load ("Main Menu/sound1",typeof(Texture2D));
		} 
		PlayerPrefs.SetInt ("ads", 1);
		
		PlayerPrefs.Save ();
		
		Debug.Log ("MainMenu Initialized");
		
		 
	}
	
	public void f1()
	{
	}

	/// <summary>
	/// Delays the scene change by the given time, so the click sound has started before Level
	/// Selection Scene loads.
	/// </summary>
	IEnumerator wait(float time)
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel("Level Selection Scene");
		
		StopCoroutine("wait");
		
		
		
	}
	
	
	void  Update()
	{
		// Mybutton.HitChecker casts its own ray from the mouse and compares the first collider hit
		// with the given object. It needs Mybutton's static instance to be set up already.
		if (Input.GetMouseButtonDown (0)) {
			if(Mybutton.HitChecker(PlayButton,Camera.main))
			{
				audio.PlayOneShot (sound_touch);
				
				StartCoroutine(wait(.2f));
			}
			
			if(Mybutton.HitChecker(MoreButton))
			{	
				Application.OpenURL("market://search?q=pub:Aldanor");
			}
			
			if(Mybutton.HitChecker(FeedbackButton))
			{
			}
			if(Mybutton.HitChecker(Leaderboard))
			{
				Debug.Log ("leader board");
			}
			
			
			
		}
		
		// A separate raycast for the settings panel and the sound toggle; hit is a field shared
		// with the raycast further down.
		Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(ray1, out hit))
		{
			
			if (Input.GetMouseButtonDown(0))
			{
				// Settings shows the drivingstyle panel; steering then stores 0 and tilt stores 1
				// under the steering key, and both hide the panel and re-enable buttons.
				if(hit.collider.gameObject == settings)
				{
					drivingstyle.SetActive(true);
					disableButtons = true;
					audio.PlayOneShot (sound_touch); 
				}
				
				if(hit.collider.gameObject == steering)
				{
					PlayerPrefs.SetInt("steering",0);
					disableButtons = false;
					drivingstyle.SetActive(false);
					audio.PlayOneShot (sound_touch);
				}
				if(hit.collider.gameObject == tilt)
				{
					PlayerPrefs.SetInt("steering",1);
					disableButtons = false;
					drivingstyle.SetActive(false);
					audio.PlayOneShot (sound_touch);
				}
			}
			
			if (Input.GetMouseButtonDown(0) && hit.collider.gameObject == soundButton)
			{
				// The first tap clears the music source's clip, which stops it, and shows sound2;
				// the next tap puts Menubackground back on that source, plays it and shows sound1.
				if(!soundStopped)
				{
					mainmenuSource.clip = null;
					soundStopped = true;
					soundButton.GetComponent<SpriteRenderer>().sprite = soundButtonSprite2;
				}
				else
				{
					mainmenuSource.clip = Menubackground;
					mainmenuSource.Play();
					soundStopped = false;
					soundButton.GetComponent<SpriteRenderer>().sprite = soundButtonSprite1;
				}
			}
		}
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(ray, out hit))
		{
			if (Input.GetMouseButtonDown (0)) {	
				if(hit.collider.gameObject == rateus)
				{
					audio.PlayOneShot (sound_touch);
					rateusDialog.Show();
					disableButtons = true;
				}
					
			}	
		}
		if(Input.GetKeyUp(KeyCode.Escape))
		{
		}
	}
	/// <summary>
	/// While the dialog is shown, its own OnGUI draws it on every GUI pass; Hide in the Later
	/// handler ends this.
	/// </summary>
	void OnGUI(){
		if (rateusDialog != null && rateusDialog.isShown)
			GUI.enabled = false;
		if (rateusDialog != null && rateusDialog.isShown)
		{
			GUI.enabled = true;
			rateusDialog.OnGUI();
		}
	}
	void Play_ButtonClickSound() {
		audio.PlayOneShot (sound_touch); 
	}
	/// <summary>
	/// Subscribed in Start to the dialog's Later event; it hides the dialog and turns menu buttons
	/// back on.
	/// </summary>
	void RateUs_Button_Later_OnClick() {
		rateusDialog.Hide();		
		audio.PlayOneShot (sound_touch); 
		disableButtons = false;
	}
}
