/*
 * Runs the car selection screen. Start fills the per-car price and stat tables and reads the
 * player's cash and coins from PlayerPrefs. Each frame, OnGUI draws the balances, the animated
 * steering and engine bars, the lock icon and the next, previous, back and play buttons. The
 * dialog handlers wired in InitializeDialogs change unlock state and balances. Unlock state is
 * stored per car in PlayerPrefs under "car" plus the one-based index, where 0 or a missing key
 * means locked. enableGUI turns the main buttons off while a dialog waits for an answer, and at
 * most one dialog is drawn per frame.
 */
using UnityEngine;

public class CarSelectionSceneScript : MonoBehaviour 
{
	public GUISkin skin_button_buycash;
	public GUISkin skin_button_buycoins;
	public GUISkin skin_button_next;
	public GUISkin skin_button_prev;
	public GUISkin skin_button_back;
	public GUISkin skin_button_play;
	public GUISkin skin_tapToUnlock;
	
	public Texture2D box_coins;
	public Texture2D box_cash; 
	public Texture2D box_specs;
	public Texture2D bar_steering;
	public Texture2D bar_engine;
	public Texture2D bar_steering_back;
	public Texture2D bar_engine_back;
	public Texture2D texture_lockedStrip;
	public Texture2D texture_lock;
	public Texture2D texture_carselect;
	public Texture2D texture_background;
	
	public GameObject[] cars;
	/// <summary>
	/// Static tables indexed by car position. Start fills them, and checkCarUnlock reads them
	/// without filling them, so Start has to have run before that method is called.
	/// </summary>
	public static int[] cashValues;
	public static int[] coinValues;
	public static int[] carScoreValues;
	public static int[] carSteerValues;
	public static int[] carEngineValues;
	public static int[] steerValues;
	public static int[] engineValues;
	public static int[] isFourWheelDrive;
	
	/// <summary>
	/// currentIndex is the car shown and priced. previousIndex holds the car being hidden during a
	/// switch.
	/// </summary>
	int currentIndex, previousIndex;
	/// <summary>
	/// Start widths for the bar animation, seeded from the outgoing car whenever the selection
	/// changes.
	/// </summary>
	float oldSteerValue,oldEngineValue;
	
	int totalCoins, totalCash;
	int dialogIndex;
	private bool isCurrentCarLocked;
	/// <summary>
	/// Copied into GUI.enabled at the top of OnGUI. It is false while the unlock dialog is open and
	/// waiting.
	/// </summary>
	private bool enableGUI;
	
	private NoCoinsDialog  noCoinsDialog;
	private NotEnoughCashDialog notEnoughCashDialog;
	private NotEnoughCoinsDialog notEnoughCoinsDialog;
	private UnlockCarDialog unlockCarDialog;
	public GameObject texture_loading;
	public AudioClip sound_touch;
	public AudioClip sound_carselect;
	
	private Timer time;

	public GameObject Loading;
	private bool hasNewLevelLoaded;
	
	/// <summary>
	/// Finds the highest-indexed locked car that the given cash and coins can buy, stores its name,
	/// prices and stats under checkCarUnlock_ keys and returns its name. When no car qualifies, it
	/// returns an empty string after resetting those keys. Index 0 is never tested because the loop
	/// stops at 1. Example: cash 60, coins 0 and car2 still locked gives i = 1 passing 60 &gt;= 50
	/// and 0 &gt;= 0, so the result is "bus2".
	/// </summary>
	public static string checkCarUnlock(int cash, int coins)
	{ 
		string result = string.Empty; 
		PlayerPrefs.SetString( "checkCarUnlock_Name", string.Empty );
		PlayerPrefs.SetInt( "checkCarUnlock_Cash", 0 );
		PlayerPrefs.SetString( "checkCarUnlock_Coins", string.Empty );
		
		for( int i = cashValues.Length - 1; i > 0; i-- )
		{ 
			if( ( cash >= cashValues[i] ) &&
				( coins >= coinValues[i] ) &&
				(PlayerPrefs.GetInt("car" + (i + 1)) < 1) )
			{ 
				result = "bus" + ( i + 1 ); 
				PlayerPrefs.SetString("checkCarUnlock_Name", result);
				PlayerPrefs.SetInt("checkCarUnlock_Cash",cashValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_Coins",coinValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_car",i+1);
				PlayerPrefs.SetString("checkCarUnlock_selected_car", result);
				PlayerPrefs.SetInt("checkCarUnlock_steer",steerValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_engine",engineValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_carscore",carScoreValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_fourwheeldrive",isFourWheelDrive[i]);
				PlayerPrefs.Save();
				break; 
			}
		}
		PlayerPrefs.Save();
		return result; 
	}
	void Start () 
	{
		// Dialogs are built first so their handlers are attached before any OnGUI call can show
		// them.
		InitializeDialogs();
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		
		oldSteerValue=oldEngineValue=0;
		
		// The first car is forced unlocked so the default choice can always be played.
		PlayerPrefs.SetInt("car1", 1 );
		PlayerPrefs.Save();
		
		isCurrentCarLocked = false;
		
		// Needs a scene object named Timer. Its elapsed seconds drive the bar lerp in OnGUI.
		time = (Timer)(GameObject.Find("Timer").GetComponent("Timer"));
		time.Start();
		
		// Only the current car model stays active; each switch toggles exactly two of them.
		for( int i = 0; i < cars.Length; i++ )
			cars[i].SetActive(false);
		
		cars[0].SetActive(true);
		
		currentIndex = previousIndex = 0;
		// Every per-car table gets this length and is indexed with the same currentIndex as cars.
		int numberOfCars = 2;
		cashValues = new int[ numberOfCars ];
		coinValues = new int[ numberOfCars ];
		carScoreValues = new int[ numberOfCars ]; 
		steerValues = new int[ numberOfCars ]; 
		engineValues = new int[ numberOfCars ]; 
		carSteerValues = new int[ numberOfCars ]; 
		carEngineValues = new int[ numberOfCars ]; 
		
		// Balances are read once here and then held in these fields. The unlock handler deducts
		// from them and writes them back.
		totalCash = PlayerPrefs.GetInt("rupees");
		totalCoins = PlayerPrefs.GetInt("coins");

		cashValues[0] = 0;
		cashValues[1] = 50;
		
		coinValues[0] = 0;
		coinValues[1] = 0;
		
		steerValues[0] = 17;
		steerValues[1] = 17;
		
		engineValues[0] = 1;
		engineValues[1] = 12;

		carScoreValues[0] = 250;
		carScoreValues[1] = 500;

		// These values feed only the drawn steering bar. steerValues is what gets saved for the
		// game.
		carSteerValues[0] = 20;		
		carSteerValues[1] = 30;		

		// The engine bar shows the same number that is saved for the game.
		carEngineValues[0] = engineValues[0];
		carEngineValues[1] = engineValues[1];
		
		// Read by checkCarUnlock alongside the other tables; the play button does not save it.
		isFourWheelDrive = new int[]{ 0, 0, 1 };
		
		// Label font size goes through the same Utils.getY scaling as the layout rectangles.
		skin_button_play.label.fontSize = (int) Utils.getY( 22 );
		skin_button_play.label.fontStyle = FontStyle.Normal;

		skin_button_back.label.fontSize = (int) Utils.getY( 22 );
		skin_button_back.label.fontStyle = FontStyle.Normal;
		
		enableGUI = true;
	}
	
	private void InitializeDialogs(){
		noCoinsDialog = new NoCoinsDialog();
		noCoinsDialog.NoCoins_Button_Later_OnClick += new NoCoinsDialog.OnClickEvent(NoCoins_Button_Later_OnClick);
		noCoinsDialog.NoCoins_Button_Morecoins_OnClick += new NoCoinsDialog.OnClickEvent(NoCoins_Button_Morecoins_OnClick);
		
		notEnoughCashDialog = new NotEnoughCashDialog();
		// The cash dialog's OK reuses the later handler, which hides the no-coins dialog and sets
		// enableGUI back to true.
		notEnoughCashDialog.NoCash_Button_Ok_OnClick += new NotEnoughCashDialog.OnClickEvent(NoCoins_Button_Later_OnClick);
		
		// No handlers are attached to this dialog here.
		notEnoughCoinsDialog = new NotEnoughCoinsDialog();

		unlockCarDialog = new UnlockCarDialog();
		unlockCarDialog.UnlockCar_Yes_OnClick += new UnlockCarDialog.OnClickEvent(UnlockCar_Yes_OnClick);
		unlockCarDialog.UnlockCar_No_OnClick += new UnlockCarDialog.OnClickEvent(UnlockCar_No_OnClick);
	}
	
	private void NoCoins_Button_Morecoins_OnClick(){
		Play_ButtonClickSound();
		enableGUI = true;
		texture_loading.SetActive(true);
		// Loads scene index 3 with the loading overlay shown.
		Application.LoadLevel(3);
	}
	
	private void NoCoins_Button_Later_OnClick(){
		Play_ButtonClickSound();
		noCoinsDialog.Hide();
		enableGUI = true;
	}

	/// <summary>
	/// Buys the current car if the cash balance covers its price. It marks the car unlocked, clears
	/// the lock flag, deducts cash and coins, and saves both balances clamped at 0. Only cash is
	/// compared; both coin prices are 0 in Start. Otherwise the unlock dialog closes and the
	/// not-enough-cash dialog opens with enableGUI still false, and that dialog's OK handler
	/// restores it.
	/// </summary>
	private void UnlockCar_Yes_OnClick(){
		
		Play_ButtonClickSound();
		if( totalCash >= cashValues[currentIndex] )
		{
			PlayerPrefs.SetInt("car" + ( currentIndex + 1 ), 1 );
			isCurrentCarLocked = false;
			unlockCarDialog.Hide();
			enableGUI = true;
			totalCash -= cashValues[currentIndex];
			totalCoins -= coinValues[currentIndex];
			PlayerPrefs.SetInt("rupees", totalCash < 0 ? 0 : totalCash);
			PlayerPrefs.SetInt("coins", totalCoins < 0 ? 0 : totalCoins );
			PlayerPrefs.Save();
		}
		else
		{ 
			unlockCarDialog.Hide();
			if (totalCash < cashValues[currentIndex]){
				notEnoughCashDialog.Show();
			}
		}
	}
	
	private void UnlockCar_No_OnClick(){
		Play_ButtonClickSound();
		unlockCarDialog.Hide();
		enableGUI = true;
	}
	
	void Update()
	{
		// Escape returns to scene 1 with the loading overlay shown.
		if( Input.GetKeyDown("escape") )
		{ 
			texture_loading.SetActive(true);
			Application.LoadLevel(1);
		}	
	}
	
	void OnGUI()
	{ 
		// Applies to every control drawn below until a dialog branch overrides it.
		GUI.enabled = enableGUI;

		GUI.DrawTexture( 
			new Rect( 
				Screen.width - Utils.getX( box_cash.width ), 
				Utils.getY( 60 ), 
				Utils.getX( box_cash.width ), 
				Utils.getY( box_cash.height ) ), 
			box_cash );

		// Second copy of the cash box, shifted 590 scaled units left of the first.
		GUI.DrawTexture( 
			new Rect( 
				Screen.width - Utils.getX( box_cash.width + 590 ), 
				Utils.getY( 60 ), 
				Utils.getX( box_cash.width ), 
				Utils.getY( box_cash.height ) ),
			box_cash );
		
		GUI.DrawTexture( new Rect( Utils.getX( 25 ), 
		                           Utils.getY( 410 ),
		                           Utils.getX( bar_steering_back.width-2 ), 
		                           Utils.getY( bar_steering_back.height ) ), 
		                           bar_steering_back ); 

		GUI.DrawTexture( new Rect( Utils.getX( 25 ), 
		                           Utils.getY( 350 ),
		                           Utils.getX( bar_engine_back.width - 2 ), 
		                           Utils.getY( bar_engine_back.height ) ), 
		                           bar_engine_back ); 

		// The bar width lerps from oldSteerValue to value × getX(width + 40) / 40, so a value of
		// 40 fills getX(width + 40) and a value of 20 fills half of it. Mathf.Lerp clamps t, so
		// once the timer reaches 1 the bar stays at the target.
		GUI.DrawTexture( new Rect( Utils.getX( 30 ), 
		                           Utils.getY( 411 ), 
		                           Mathf.Lerp( oldSteerValue, 
		                                       carSteerValues[ currentIndex ] * 
		                                       Utils.getX( bar_steering.width + 40 ) / 40, 
		                                       time.GetElapsedSeconds() ), 
		                           Utils.getY( bar_steering.height - 2 ) ), 
		                           bar_steering );

		// Same animation for the engine value, using the engine bar's width.
		GUI.DrawTexture( new Rect( Utils.getX( 30 ), 
		                           Utils.getY( 351 ), 
		                           Mathf.Lerp( oldEngineValue, carEngineValues[ currentIndex ] * Utils.getX( bar_engine.width + 40 ) / 40, 
		                                       time.GetElapsedSeconds()), 
		                           Utils.getY( bar_engine.height - 2 ) ),
		                           bar_engine );

		if( isCurrentCarLocked )
		{ 
			GUI.DrawTexture( new Rect( Utils.getX( 430 ), 
			                           Utils.getY( 260 ),
			                           Utils.getX( texture_lock.width ), 
			                           Utils.getY( texture_lock.height ) ),
			                           texture_lock );
		}
		
		// Next is hidden on the last car, so currentIndex never passes cars.Length - 1.
		if( currentIndex != cars.Length - 1 )
		{ 
			GUI.skin = skin_button_next;
			
			if( GUI.Button( 
				new Rect( 
					Utils.getX(720),
					Utils.getY(270), 
					Utils.getX( skin_button_next.button.normal.background.width ), 
					Utils.getY( skin_button_next.button.normal.background.height ) ), 
				string.Empty ) )
			{ 
				Play_ButtonClickSound();

				// Resetting the timer restarts the bar lerp from the start widths seeded just
				// below.
				time.reset();
				// Seeds both start widths from the outgoing car's values, each scaled by the
				// steering bar width divided by 100.
				oldSteerValue = carSteerValues[ currentIndex ] * Utils.getX( bar_steering.width ) / 100;
				oldEngineValue = carEngineValues[ currentIndex ] * Utils.getX( bar_steering.width ) / 100;
				previousIndex = currentIndex;
				currentIndex ++;
				 
				cars[ currentIndex ].SetActive(true);
				cars[ previousIndex ].SetActive(false);
				
				isCurrentCarLocked = false;
				// A missing key reads as 0, so any car not yet bought shows as locked.
				if (PlayerPrefs.GetInt( "car" + ( currentIndex + 1 ), 0) == 0)
				{ 
					isCurrentCarLocked = true; 
				}
			}
		}
		// Previous is hidden on the first car, so the index never goes below 0.
		if( currentIndex != 0 )
		{ 
			GUI.skin = skin_button_prev;

			if( GUI.Button( 
				new Rect( 
					Utils.getX( 200 ), 
					Utils.getY( 270 ), 
					Utils.getX( skin_button_prev.button.normal.background.width ), 
					Utils.getY( skin_button_prev.button.normal.background.height ) ), 
				string.Empty ) )
			{ 
				Play_ButtonClickSound();
					

				// Same steps as the next branch, with the index moving down.
				time.reset();
				oldSteerValue = carSteerValues[ currentIndex ] * Utils.getX( bar_steering.width ) / 100;
				oldEngineValue = carEngineValues[ currentIndex ] * Utils.getX( bar_steering.width ) / 100;
				previousIndex = currentIndex;
				currentIndex--;
				
				cars[ currentIndex ].SetActive( true );
				cars[ previousIndex ].SetActive( false );
				
				isCurrentCarLocked = false; 
				
				if ( PlayerPrefs.GetInt( "car" + ( currentIndex + 1 ), 0) == 0 )
				{ 
					isCurrentCarLocked = true;
				}
			}
		}

		GUI.skin = skin_button_back;

		// Back leaves for scene 1 without saving a selection.
		if( GUI.Button( 
			new Rect( 
				Utils.getX( 270 ),
				Screen.height - Utils.getY( 110 ), 
				Utils.getX( skin_button_back.button.normal.background.width ), 
				Utils.getY( skin_button_back.button.normal.background.height ) ), 
			string.Empty ) )
		{ 
			Play_ButtonClickSound();
			Application.LoadLevel( 1 );
		}
		
		GUI.skin = skin_button_play;

		if( GUI.Button( 
			new Rect( 
				Screen.width - Utils.getX( 180 ), 
				Screen.height - Utils.getY( 110 ),
				Utils.getX( skin_button_play.button.normal.background.width ), 
				Utils.getY( skin_button_play.button.normal.background.height ) ), 
			string.Empty ) )
		{ 
			Play_ButtonClickSound();
			Debug.Log("car is selected");
			Debug.Log( PlayerPrefs.GetInt("level" ) );
			
			// A locked car cannot start a level; the main GUI is disabled and the purchase prompt
			// opens instead.
			if( isCurrentCarLocked )
			{ 
				enableGUI = false;
				unlockCarDialog.Show();
			}
			else
			{ 
				// The chosen car is identified by its GameObject name. Steer, engine and score
				// come from the tables, and the scene loaded is the index held by the level key,
				// or 0 if it is absent.
				PlayerPrefs.SetString( "selected_car", cars[currentIndex].name );
				PlayerPrefs.SetInt( "steer", steerValues[currentIndex] );
				PlayerPrefs.SetInt( "engine", engineValues[currentIndex] );
				PlayerPrefs.SetInt( "carscore", carScoreValues[currentIndex] );
				PlayerPrefs.Save();
				
				Application.LoadLevel( PlayerPrefs.GetInt( "level" ) );
			}
		}
		
		GUI.skin = skin_button_play;
		// Shows the in-memory cash balance, which already includes any purchase made this session.
		GUI.Label( 
			new Rect( 
				Screen.width - Utils.getX( 100 ),
				Utils.getY( 59 ), 
				Utils.getX( 220 ),
				Utils.getY( 200 ) ), 
			totalCash + string.Empty );

		GUI.skin = skin_button_back;
		// Bold is set every frame on the shared skin, replacing the Normal style set in Start.
		skin_button_back.label.fontStyle = FontStyle.Bold;
		
		// Price of the car currently shown.
		GUI.Label( 
			new Rect( 
				Utils.getX( 90 ), 
				Utils.getY( 60 ), 
				Utils.getX( 85 ), 
				Utils.getY( 150 ) ), 
			" " + cashValues[currentIndex] );

		// At most one dialog is drawn per frame, in this priority. The later branches force
		// GUI.enabled on so the dialog's own buttons respond while enableGUI keeps the main
		// buttons off.
		if( noCoinsDialog.isShown ){
			noCoinsDialog.OnGUI(); 
		}else if( notEnoughCashDialog.isShown ){
			GUI.enabled = true;
			notEnoughCashDialog.OnGUI(); 
		}else if ( notEnoughCoinsDialog.isShown ){ 
			GUI.enabled = true;
			notEnoughCoinsDialog.OnGUI(); 
		}else if( unlockCarDialog.isShown ){
			GUI.enabled = true;
			unlockCarDialog.OnGUI(); 
		}
	}
	
	private void Play_ButtonClickSound(){
		audio.PlayOneShot( sound_touch );
	}
}
