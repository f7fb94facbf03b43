/*
 * Runs one gameplay level. Start loads sounds and textures, keeps active only the tagged car whose
 * name matches the saved "selected_car", points this object's SmoothFollow at that car's
 * "Mainpivot", and creates a GameTimer when MaxEarning is 0 (500 s) or 1 (100 s). The dialogs and
 * pause-menu buttons report clicks through delegates wired in Start. Their handlers switch the
 * gamegui/font flags and the car's stopsteer, and pause or resume through PauseGame/ResumeGame,
 * which pause the timer and send "Pause" to the car. Game over arrives through
 * SetGameOverWithCrash, which GameTimer reaches through the "GamePlay" tag set in Start.
 */
using UnityEngine;
using System.Text;

public class GamePlayScript : MonoBehaviour
{
    public GameGUI gameGUI;
	private string activeCar;
    private Sprite soundButtonSprite1;
	private Sprite soundButtonSprite2;
    #region GameTimer
    GameTimer gameTimer;
    GameObject prefab_game_timer;
    #endregion
    public GameObject pausedalog;
    GUISkin skin_font;
	public GameObject pause_sprite;

    #region Game_State
    /// <summary>
    /// These statics are shared with other scripts: GameTimer reads isGameOver so it reports
    /// time-up once, and Update reads them to decide whether Escape may open the pause menu.
    /// </summary>
    static public bool isGameOver;
    static public bool isGamePaused;
    static public bool isCrashed;
    #endregion

    #region Selected_Car
    GameObject selectedCar;
    #endregion

    #region Smooth_Follow
    SmoothFollow smoothFollowScript;
    #endregion

    #region Score
    int totalcash;
    int totalcoins;
    int highscore;
    int level;
    #endregion
	private int totalCars = 5;

    #region Game_State
    bool isGameStarted;
    #endregion

    #region Game_Over_Dialog
    GameOverDialog gameOverDialog;
    #endregion
    /// <summary>
    /// Statics keep their values when the scene is reloaded for a restart, so Start calls this to
    /// clear them before play begins.
    /// </summary>
    void ResetGame()
    {
        GamePlayScript.isGameOver = false;
        GamePlayScript.isGamePaused = false;
        GamePlayScript.isCrashed = false;
         totalcash = PlayerPrefs.GetInt("cash",0);

        // MaxEarning 2 is the free mode chosen on level selection, where no GameTimer is created,
        // so every timer call is guarded by this check.
        if (PlayerPrefs.GetInt("MaxEarning") != 2)
        {
            // In Start this Resume runs before StartTime; StartTime resets the paused total, so
            // the pause span added here is discarded.
            gameTimer.Resume();
        }

        isGameStarted = false;
    }
    ConfirmationExitDialog exitDialog;
    ConfirmationRestartDialog restartDialog;
    control_help help;
    Dailogesbutton pausedalogscript;
    Rotation rotate;


    public Sprite permannet;
	public bool gamegui = true;
    // Use this for initialization

    SpritesheetAnimation lifebar;
    public static int life = 5;
    Texture2D bg_transparent;
    public GameObject loading;
    public GameObject Licence;
    public GameObject Ok;
    public bool font = true;
	private Camera hcamera;
	private bool dialoguecheck= true;
	private RaycastHit hit;
	private RaycastHit hit1;
	private int count = 0;
    void Start()
    {
        soundButtonSprite2 = Resources.Load<Sprite>("Main Menu/sound2");
        soundButtonSprite1 = Resources.Load<Sprite>("Main Menu/sound1");



		// dialoguecheck still holds its initial true during Start, so the resume, main menu and
		// restart buttons are subscribed here.
		if (dialoguecheck) {
			// The same pausedalogscript field is reused for each button and ends up holding the
			// restart button's component.
			pausedalogscript = resume.GetComponent<Dailogesbutton>();
			pausedalogscript.Touch_down_click += Button_Resume_OnClick;



			pausedalogscript = mainmenu.GetComponent<Dailogesbutton>();
			pausedalogscript.Touch_down_click += Button_MainMenu_OnClick;


			pausedalogscript = restart.GetComponent<Dailogesbutton>();
			pausedalogscript.Touch_down_click += Button_Restart_OnClick;
		}

	
		// Update raycasts through this camera for the pause, sound and Ok buttons, so the scene
		// needs a camera named "hcamera".
		for (int i=0;i<Camera.allCameras.Length;i++) {
			if( Camera.allCameras[i].name=="hcamera") {
				hcamera=Camera.allCameras[i];
			
			}
			
		}

        level = Application.loadedLevel;
		Level_BestTime=new int[]{ 17, 19, 24, 23,18,25,25,20,26,35,32,40,30,40,50 ,43,35,28,54,36 };
		Level_WorstTime=new int[]{ 30, 30, 30, 120,60,30,50,50,55,35,50,50,60,120,120,120,60,60,120,120 };
        CoinDelay_Array = new int[] { 10, 10, 10, 10, 10, 17, 20, 17, 18, 15, 23, 21, 20, 21, 30, 35, 18, 20, 27, 27 };
        // The level name texture is offset from the scene index, e.g. scene 4 loads "Names/l1".
        levelName = (Texture2D)Resources.Load("Names/l" + (level - 3), typeof(Texture2D));

		activeCar = PlayerPrefs.GetString("selected_car");
		Screen.orientation = ScreenOrientation.LandscapeLeft;


		PlayerPrefs.SetFloat("gametime", 2000);
		sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));

		sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));

		sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));

		sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));

		sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));

		sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
		sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));

        

        
        
        string selectedCarName=PlayerPrefs.GetString("selected_car");
        // Each object tagged "Cars" whose name differs from the saved selection is deactivated;
        // the matching one is kept and activated below.
        foreach (GameObject car1 in GameObject.FindGameObjectsWithTag ("Cars")) 
		{
			if(car1.name==selectedCarName)
				selectedCar=GameObject.Find(selectedCarName);
			else
				car1.SetActive(false);
		}
		selectedCar.SetActive(true);  
		rotate= selectedCar.GetComponent<Rotation> ();
		SmoothFollow follow= (SmoothFollow) this.transform.gameObject.GetComponent ("SmoothFollow");

		// The follow camera tracks the car's "Mainpivot" child rather than the car root.
		follow.SetTarget (selectedCar.transform.FindChild ("Mainpivot"));

		this.BackGroundMusic=this.transform.gameObject.AddComponent<AudioSource>();
		this.BackGroundMusic.clip=this.backGroundmusic;
		this.BackGroundMusic.loop=true;
		this.BackGroundMusic.playOnAwake=true;
		this.BackGroundMusic.rolloffMode=AudioRolloffMode.Linear;
		this.audio.Play ();
		totalcash = PlayerPrefs.GetInt("score",0);

        PlayerPrefs.SetInt("car1", 1);
        
        // A template GameObject carrying a GameTimer; CreateGameTimer clones it and sets the
        // clone's duration.
        prefab_game_timer = new GameObject("GameTimer");
        prefab_game_timer.AddComponent("GameTimer");
        if (PlayerPrefs.GetInt("MaxEarning") == 1)
        {
            // Mode 1 makes GameTimer show the time as "n/100" instead of "n/500".
            gameTimer = CreateGameTimer(100);
            PlayerPrefs.SetInt("Mode", 1);
        }
        else if (PlayerPrefs.GetInt("MaxEarning") == 0)
        {
            gameTimer = CreateGameTimer(500);
        }
        // The clones are made while the template is still active, so they start active;
        // deactivating the template afterwards stops its own GameTimer, whose duration is never
        // set and stays 0, from drawing or reporting time-up through Toggle.
        prefab_game_timer.SetActive(false);

        gameGUI = new GameGUI();
        help = new control_help();
        help.button_k += button_k;
        // GameGUI raises this event from its pause button; Update also calls the same handler for
        // Escape and the pause sprite.
        gameGUI.MainMenu_Button_Pause_OnClick += MainMenu_Button_Pause_OnClick;

        gameOverDialog = new GameOverDialog();
        gameOverDialog.Button_Restart_OnClick += Button_Restart_OnClick;
        gameOverDialog.Button_MainMenu_OnClick += Button_MainMenu_OnClick;
        gameOverDialog.Button_Next_OnClick += Button_Next_OnClick;
        gameOverDialog.leaderboard += leaderboard;

        exitDialog = new ConfirmationExitDialog();
        exitDialog.Exit_Button_Yes_OnClick += Exit_Button_Yes_OnClick;
        exitDialog.Exit_Button_No_OnClick += Exit_Button_No_OnClick;
        restartDialog = new ConfirmationRestartDialog();
        restartDialog.Restart_Button_Yes_OnClick += Restart_Button_Yes_OnClick;
        restartDialog.Restart_Button_No_OnClick += Restart_Button_No_OnClick;







        this.transform.gameObject.AddComponent("SpritesheetAnimation");
        lifebar = (SpritesheetAnimation)this.transform.gameObject.GetComponent("SpritesheetAnimation");
        lifebar.SetActive(false);


        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        skin_font = (GUISkin)UnityEngine.Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));

        
        ResetGame();
        // GameTimer finds this object by the "GamePlay" tag to send SetGameOverWithCrash.
        this.transform.tag = "GamePlay";

        LoadHintDialog();
        skin_font.label.fontSize = (int)Utils.getY(20.0f);


		// Rescales the loading object's x from an 800x480 layout to the current aspect: x 100 on
		// 1280x720 gives 100 * 480 / 800 * 1.78 ≈ 107, and on 800x480 the factor is 1.
		float y = loading.transform.localPosition.x *480/ 800f*Screen.width/Screen.height;

		loading.transform.localPosition = new Vector3 (y, loading.transform.localPosition.y, loading.transform.localPosition.z);
		if (PlayerPrefs.GetInt("MaxEarning") != 2)
		{
			gameTimer.StartTime();
		}
		// The car is told play has begun, and isGameStarted then lets the pause handler act.
		selectedCar.GetComponent ("CarController").SendMessage("isGameStarted",true);
		isGameStarted = true;


    }
    void button_k()
    {
        
    }
    void leaderboard()
    {
        DaldaLorAdsManager.Instance.ShowLeaderboard();
    }

    /// <summary>
    /// Scene index 4 shows the Licence object and stops the HUD and steering; Update then waits for
    /// a click on Ok to load the next scene.
    /// </summary>
    void Button_Next_OnClick()
    {
		loading.SetActive (true);
		Play_ButtonClickSound();
        gameOverDialog.Hide();
		if (Application.loadedLevel == 4) {
			Licence.SetActive(true);
			gamegui = false;
			font = false;
			rotate.stopsteer=false;


		} else{
			loadCarUnlockDialog();
		}

        
    }
    void Button_Restart_OnClick()
    {
        Play_ButtonClickSound();
        // After game over the level reloads at once; during play a confirmation dialog replaces
        // the pause dialog.
        if (isGameOver)
        {
	        loading.SetActive (true);
            gameOverDialog.Hide();
            if (PlayerPrefs.GetInt("MaxEarning") != 2)
            {
                gameTimer.Pause();
            }
            StopGameObjects(false);
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            // dialoguecheck false marks that a confirmation dialog has replaced the pause dialog;
            // the No handlers set it back.
            dialoguecheck = false;
            restartDialog.Show();
            pausedalog.SetActive(false);

        }
    }
    /// <summary>
    /// Reloading the scene runs Start again, which resets the static flags through ResetGame.
    /// </summary>
    void Restart_Button_Yes_OnClick()
    {
        gamegui = true;
        font = true;
        rotate.stopsteer = true;


        Play_ButtonClickSound();
        Application.LoadLevel(Application.loadedLevel);
    }
    void Restart_Button_No_OnClick()
    {
        Play_ButtonClickSound();
        restartDialog.Hide();

        dialoguecheck = true;
        pausedalog.SetActive(true);
    }
    void Button_MainMenu_OnClick()
    {

        Play_ButtonClickSound();
        if (isGameOver)
        {
            // "rateus" counts exits to the main menu; a value of -1 stops the count.
            loading.SetActive(true); if (PlayerPrefs.GetInt("rateus", 0) != -1)
            {
                PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
            }
			
			// Scene 0 is loaded after the flags are saved, so "ad_flag" 2 is on disk before the
			// scene changes.
			PlayerPrefs.SetInt("ad_flag",2);
            PlayerPrefs.Save();
            Application.LoadLevel(0);
        }


        else
        {
            
            dialoguecheck = false;
            exitDialog.Show();
			gamegui = false;
            pausedalog.SetActive(false);

        }
    }
	private int showUnlockDialog=0;
	private bool showHintDialog=false;

    void Button_Resume_OnClick()
    {
		
		rotate.stopsteer = true;
        gamegui = true;
        font = true;
        Play_ButtonClickSound();
        pausedalog.SetActive(false);




        GamePlayScript.isGamePaused = false;
        ResumeGame();
    }


    /// <summary>
    /// Only acts once Start has finished; hides HUD labels, blocks steering, shows the pause dialog
    /// and freezes timer and car.
    /// </summary>
    void MainMenu_Button_Pause_OnClick()
    {

        if (isGameStarted)
        {
            gamegui = false;
            font = false;
            Play_ButtonClickSound();
            rotate.stopsteer = false;
            pausedalog.SetActive(true);
            GamePlayScript.isGamePaused = true;
            PauseGame();
        }
    }



    
    void Exit_Button_Yes_OnClick()
    {
        Play_ButtonClickSound();
        if (PlayerPrefs.GetInt("rateus", 0) != -1)
        {
            PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
        }

		PlayerPrefs.SetInt("ad_flag",2);
        PlayerPrefs.Save();
        Application.LoadLevel(0);
    }
    void Exit_Button_No_OnClick()
    {
        dialoguecheck = true;
        Play_ButtonClickSound();
        exitDialog.Hide();
        pausedalog.SetActive(true);
    }

    void PauseGame()
    {
        if (PlayerPrefs.GetInt("MaxEarning") != 2)
        {
            gameTimer.Pause();
        }
        StopGameObjects(true);
    }

    void ResumeGame()
    {
        if (PlayerPrefs.GetInt("MaxEarning") != 2)
        {
            gameTimer.Resume();
        }
        StopGameObjects(false);
    }

    /// <summary>
    /// The bool is passed by SendMessage to the car's Rotation and CarController: true freezes
    /// them, false releases them.
    /// </summary>
    public void StopGameObjects(bool stop)
    {
        
            selectedCar.GetComponent("Rotation").SendMessage("Pause", stop);


            selectedCar.GetComponent("CarController").SendMessage("Pause", stop);



    }
    void RateUs_Button_Sure_OnClick()
    {
        Play_ButtonClickSound();
    }
    void Button_Continue_OnClick()
    {
        Play_ButtonClickSound();
    }
    /// <summary>
    /// Restarts the countdown from zero with the same duration while the "passengers" count is not
    /// 0.
    /// </summary>
    public void RestartPassengerTime()
    {
        if(PlayerPrefs.GetInt("passengers")!=0)
        {
        gameTimer.reset();
        gameTimer.StartTime();
        }
    }
    
    int formula;
    int[] Level_BestTime;
    int[] Level_WorstTime;
    int[] CoinDelay_Array;
    Texture2D levelName;
    GameObject coin;
    CoinScript coinScript;
    GameObject label;
    /// <summary>
    /// val 1 means the destination was reached and val 2 a crash; both stop timer and car, play a
    /// sound, show the game-over dialog and silence the car, while any other value only records the
    /// time and vibrates.
    /// </summary>
    public void SetGameOverWithCrash(int val)
    {
        int seconds;//based on gametimer
        if (PlayerPrefs.GetInt("MaxEarning") != 2)
        {
            seconds = gameTimer.GetElapsedTime();
        }
        else
        { seconds = (int)Time.timeSinceLevelLoad; }
        // Example: 125 elapsed seconds store "125 sec", mm 2 and ss 5. In free mode the level's
        // own clock is used since there is no timer.
        PlayerPrefs.SetString("time", (seconds) + " sec");
        PlayerPrefs.SetInt("mm", seconds / 60);
        PlayerPrefs.SetInt("ss", seconds % 60);
        Handheld.Vibrate();




        bool ad = false;
        if (val == 1)//destination is reached
        {
            print("addd over");
            DaldaLorAdsManager.Instance.ShowAd(GameState.LEVEL_FAIL);
                    DaldaLorAdsManager.Instance.HideGplus();
                
            

            Debug.Log("here");
            StopGameObjects(true);

            if (PlayerPrefs.GetInt("MaxEarning") != 2)
            {
                gameTimer.Pause();
            }
            audio.PlayOneShot(sound_win);
            // Setting isGameOver stops GameTimer from signalling again and turns Restart and Main
            // Menu into immediate actions.
            isGameOver = true;
		   isCrashed = false;//there is no crash the destination is reached
           gameOverDialog.Show(val);	
			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
			ad = true;
        }


        else if (val == 2)// player crashed
        {
            
            print("addd");
            DaldaLorAdsManager.Instance.ShowAd(GameState.LEVEL_FAIL);
                    DaldaLorAdsManager.Instance.HideGplus();
               
            // isCrashed tells the crash case apart from a reached destination, where it is set
            // false.
            isCrashed = true;
            isGameOver = true;
            if (PlayerPrefs.GetInt("MaxEarning") != 2)
            {
                gameTimer.Pause();
            }
            audio.PlayOneShot(sound_fail);
            StopGameObjects(true);




            gameOverDialog.Show(val);
			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
			ad = true;
        }

		PlayerPrefs.Save();
		
    }

    private AudioClip sound_ignition;
    
    private AudioClip sound_win;
    private AudioClip sound_fail;
    private AudioClip sound_star;
    private AudioClip sound_touch;
    private AudioClip sound_crash;
    private AudioClip sound_coinMixer;

    
    public GameObject resume,mainmenu,restart,gameplaySound;

    void Update()
    {

        if (activeCar == "taxi1")
        {
		
        }

        if (activeCar == "taxi2")
        {
			
        }
        // Escape opens the pause menu only while no game-over dialog is shown and the game is
        // neither paused nor over.
        if (!gameOverDialog.isShown && !isGamePaused && !isGameOver && Input.GetKeyDown(KeyCode.Escape))
        {
            MainMenu_Button_Pause_OnClick();
        }
		// Each click casts a ray from the mouse through hcamera; the first hit collider decides
		// which button was pressed.
		Ray ray = hcamera.ScreenPointToRay(Input.mousePosition);
      if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0)) 
		{
        
			if(hit.collider.gameObject==Ok && Application.loadedLevel==4) {
				
				Play_ButtonClickSound();
				
				Application.LoadLevel(Application.loadedLevel+1);
				
			}
			
        }

		//create the ray ffor hcamera to check for hits on this script object gui for pause button
		 ray = hcamera.ScreenPointToRay(Input.mousePosition);
		
		// The same ray and hit are reused for the pause sprite and sound button checks below.
		if(Physics.Raycast (ray, out hit)&& Input.GetMouseButtonDown(0) ){// check if the hits collider is our pause button

			if(hit.collider.gameObject==pause_sprite)
			{
			
				Debug.DrawLine(transform.position,hit.point,Color.red);
	
				MainMenu_Button_Pause_OnClick();
				
			}

		}//endo of hit check for menu button pause

      
		if(Physics.Raycast (ray, out hit)&& Input.GetMouseButtonDown (0)){
			if (hit.collider.gameObject == soundButton) {
				// Muting clears the music clip; unmuting restores it and calls audio.Play to start
				// playback again.
				if (!soundOff) {
					
					this.BackGroundMusic.clip = null;
					soundButton.GetComponent<SpriteRenderer> ().sprite = soundButtonSprite2;
					soundOff=true;

				}
				else
				{
					this.BackGroundMusic.clip=this.backGroundmusic;
					audio.Play ();
					soundOff = false;
					soundButton.GetComponent<SpriteRenderer>().sprite = soundButtonSprite1;

				}
				
			}
			
		}

		
    }
  
    /// <summary>
    /// Clones the template GameObject and sets the clone's duration in seconds; the clone is the
    /// timer the level uses.
    /// </summary>
    GameTimer CreateGameTimer(int delay_)
    {
        GameObject temp = (GameObject)Instantiate(prefab_game_timer, Vector3.zero, Quaternion.identity);
        GameTimer gt = (GameTimer)temp.GetComponent("GameTimer");
        gt.SetTimeDuration(delay_);
        return gt;
    }

    /// <summary>
    /// gameGUI is drawn only while gamegui is true, and the cash and passenger labels only while
    /// font is true; each shown dialog gets a full-screen translucent backdrop first.
    /// </summary>
    void OnGUI()
    {
		if(gamegui)
		       gameGUI.OnGUI();
		GUI.skin=skin_font;
		if (font) {
		GUI.Label  (new Rect(Utils.getX(130),Utils.getY(73),200, 100),""+PlayerPrefs.GetInt("rupees")); //players cash in gameplay
		GUI.Label  (new Rect(Utils.getX(130),Utils.getY(122),200, 100),""+PlayerPrefs.GetInt("passengers"));
		}
        // GameTimer draws at depth 2; depth 1 puts these dialogs above the timer label.
        GUI.depth = 1;
        if (gameOverDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            gameOverDialog.OnGUI();
        }
        if (exitDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
          
            exitDialog.OnGUI();
        }
        if (restartDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);

            restartDialog.OnGUI();
        }
        
    }

    void LoadHintDialog()
    {
    }

    #region UnlockDialog
    void loadCarUnlockDialog()
    {
          
       
    }


    public void UnlockCar_Yes_OnClick()
    {



    }

    /// <summary>
    /// Hides the unlock dialog and plays the click sound.
    /// </summary>
    public void UnlockCar_No_OnClick()
    {
        unlockCarDialog.Hide();
        Play_ButtonClickSound();
    }

    int unlockedCash;
    int unlockedCoins;
    string unlockedName;
    //dialog unlock panels
    private Texture2D texture_dialog_carUnlock;
    private Texture2D texture_dialog_carHint;
    private Texture2D texture_Bike;
    private Texture2D texture_dialog_sureUnlock;
    private Texture2D texture_dialog_useit;
    //dialog unlock buttons
    private GUISkin button_Ok;
    private GUISkin button_Dismiss;
    private GUISkin button_UnlockIt;
    private GUISkin button_GetIt;
    private GUISkin button_UseIt;
    private GUISkin button_Later;
    //dialog unlock others
    private GUISkin skin_font_hint;
    private UnlockCarDialog unlockCarDialog;
    void GUI_CarUnlock()
    {
       
    }
    #endregion

    void Play_ButtonClickSound()
    {
        
        audio.PlayOneShot(sound_touch);
    }

    /// <summary>
    /// Tracks whether the music is muted so the sound button alternates between its two sprites.
    /// </summary>
    bool soundOff;
    public GameObject soundButton;
    

    AudioSource mainsource;
    AudioSource BackGroundMusic;
    public AudioClip backGroundmusic;

}
