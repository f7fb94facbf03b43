/*
 * Level selection menu: a click or touch is tested against four buttons with Mybutton.HitChecker.
 * The five-passenger, ten-passenger and free modes store Mode/MaxEarning as 0/0, 1/1 or 0/2 plus a
 * level number, then load "Car Selection Scene". Ten and free modes require their unlock pref to
 * equal "yes", otherwise a LevelLockedDialog opens, and button input is ignored while it shows.
 */
using UnityEngine;

public class LevelSelectionSceneScript: MonoBehaviour
{
    LevelLockedDialog dialog;
    public AudioClip sound_touch;
	
    // Use this for initialization
	private RaycastHit hit;
    void Start()
    {
		
        dialog = new LevelLockedDialog();
        dialog.sound_click += Play_ButtonClickSound;
        Screen.orientation=ScreenOrientation.LandscapeLeft;

    }
	public GameObject fivepassenger,tenpassenger,freemode,backButton;
    // Update is called once per frame
	public GameObject loading ;
    void Update()
    {

        if (!dialog.isShown)
        {
            if (Input.GetMouseButtonDown(0) || isTouchDown() )
            {
				// Saving before LoadLevel ensures the chosen mode prefs are on disk when the
				// gameplay scene reads them.
				if(Mybutton.HitChecker(fivepassenger))

                {
                    Play_ButtonClickSound();
                    PlayerPrefs.SetInt("Mode", 0);
                    PlayerPrefs.SetInt("MaxEarning", 0);
					loading.SetActive(true);
					PlayerPrefs.SetInt("level",4);
					PlayerPrefs.Save();
                    Application.LoadLevel("Car Selection Scene");


                }
				if(Mybutton.HitChecker(backButton))
					
				{
					Play_ButtonClickSound();
					
					Application.LoadLevel(0);
					
				}
			if(Mybutton.HitChecker(tenpassenger))

                {
                    Play_ButtonClickSound();
                    if (PlayerPrefs.GetString("UnlockTenPassengerMode") == "yes")
                    {
                        PlayerPrefs.SetInt("Mode", 1);
                        PlayerPrefs.SetInt("MaxEarning", 1);
						loading.SetActive(true);
						PlayerPrefs.SetInt("level",5);
						PlayerPrefs.Save();
                        Application.LoadLevel("Car Selection Scene");

                    }
                    else
                    {
                        dialog.Show();
                    }
                }
				if(Mybutton.HitChecker(freemode))

                {
                    Play_ButtonClickSound();
                    if (PlayerPrefs.GetString("UnlockFreePassengerMode") == "yes")
                    {
                        PlayerPrefs.SetInt("Mode", 0);
                        PlayerPrefs.SetInt("MaxEarning",2);
						loading.SetActive(true);
						PlayerPrefs.SetInt("level",6);
						PlayerPrefs.Save();
						
                        Application.LoadLevel("Car Selection Scene");
                    }
                    else
                    {
                        dialog.Show();
                    }
                }
            }
        }
    }

    /// <summary>
    /// While the locked dialog is shown only the dialog is drawn, with GUI enabled for its buttons.
    /// </summary>
    void OnGUI()
    {
        if (dialog.isShown)
        {
            GUI.enabled = false;
        }

        if (dialog.isShown)
        {
            GUI.enabled = true;
            dialog.OnGUI();
        }
    }


    /// <summary>
    /// Maps an x from an 800-wide layout to the screen: 400 on a 1280-wide screen gives 640.
    /// </summary>
    float getX(float valX)
    {

        float changeX = (valX / 800) * 100;


        return (changeX / 100) * Screen.width;
    }


    float getY(float valY)
    {

        float changeY = (valY / 480) * 100;
        return (changeY / 100) * Screen.height;
    }


    /// <summary>
    /// Only the first touch counts, and only on the frame it begins.
    /// </summary>
    bool isTouchDown()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                return true;
            }
        }

        return false;
    }
    bool isTouchMoved()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                return true;
            }
        }

        return false;
    }
    void Play_ButtonClickSound()
    {
        audio.PlayOneShot(sound_touch);
    }
}
