/*
 * Measures level time as Time.timeSinceLevelLoad minus a start mark and the total paused time, and
 * signals when a set duration has elapsed. StartTime resets and starts counting; Pause records
 * when a pause began, and Resume adds that span to the paused total. Each OnGUI shows the seconds
 * against a 100 or 500 limit, chosen by the Mode and MaxEarning prefs, and calls Toggle; when the
 * duration is reached and the game is not over, it sends SetGameOverWithCrash(2) to the object
 * tagged "GamePlay", ending the level as a crash.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour
{

    /// <summary>
    /// Copy of the current whole seconds, refreshed on every OnGUI call.
    /// </summary>
    static public int UniversalTime;
    
    /// <summary>
    /// Level time, in seconds, at which counting started; Increment and Decrement shift it.
    /// </summary>
    private double start;
    /// <summary>
    /// Elapsed seconds at the last time Toggle returned true.
    /// </summary>
    private double startTime;
    private double seconds;
    
    private bool isStarted;
    private double start_paused_seconds;
    private double paused_seconds;
    public bool isPaused;

    float timeDelay;
    float offsetx;

    #region Gameplay_Texture
    public Texture2D texture_gameplay_timebar_clock;
    public Texture2D texture_gameplay_timebar;
    public Texture2D texture_gameplay_timerbar_back;
    #endregion
    #region Gameplay_Rect
    Rect timebar_rect;
    public GUISkin TimerShow;
    #endregion

    #region GameTimer_Awake
    void Awake()
    {
        texture_gameplay_timebar_clock = (Texture2D)Resources.Load("GamePlay/timebar_clock", typeof(Texture2D));
        texture_gameplay_timebar = (Texture2D)Resources.Load("GamePlay/timebar", typeof(Texture2D));
        texture_gameplay_timerbar_back = (Texture2D)Resources.Load("GamePlay/timebar_back", typeof(Texture2D));
        TimerShow= (GUISkin)Resources.Load("GUISkins/Game Play/TimerSkin", typeof(GUISkin));
        timebar_rect = new Rect(Utils.getX(522.0f), Utils.getY(22.0f), Utils.getX(texture_gameplay_timebar.width), Utils.getX(texture_gameplay_timebar.height));
        
    }
    #endregion
	public bool isComplete=true;
    public void ResetTime()
    {
        timebar_rect.width = Utils.getX(texture_gameplay_timebar.width);
        start = Time.timeSinceLevelLoad;
    }

    /// <summary>
    /// seconds is only recomputed by GetElapsedTime or Toggle, so the label shows the value from
    /// the last such call.
    /// </summary>
    void OnGUI()
    {
        GUI.depth = 2;
        GUI.skin = TimerShow;
        TimerShow.label.fontSize = (int)(Utils.getX(22.0f));
        UniversalTime = (int)seconds;
		// Once time-up has been signalled isComplete is false, which hides the time label.
		if (isComplete) {
			if (PlayerPrefs.GetInt ("Mode") == 1 && PlayerPrefs.GetInt ("MaxEarning") != 2) {
				GUI.Label (new Rect (Utils.getX (620), Utils.getY (170), Utils.getX (100), Utils.getY (60)), "" + (int)seconds + "/100");
				GUI.Label (new Rect (Utils.getX (550), Utils.getY (170), Utils.getX (100), Utils.getY (60)), (" Time"));
			}
			else if (PlayerPrefs.GetInt ("MaxEarning") != 2)
			{
				GUI.Label (new Rect (Utils.getX (620), Utils.getY (170), Utils.getX (100), Utils.getY (60)), "" + (int)seconds + "/500");
				GUI.Label (new Rect (Utils.getX (550), Utils.getY (170), Utils.getX (100), Utils.getY (60)), (" Time"));
			}
			
		}
		
		
		// Toggle is evaluated first, so it still updates seconds even after the game is over.
		if (Toggle () && !GamePlayScript.isGameOver) {
			isComplete=false;
			GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("SetGameOverWithCrash",2);
		}
    }
    /// <summary>
    /// To reset time
    /// </summary>
    public void reset()
    {
        ResetTime();
        isStarted = false;
        isPaused = false;
        start_paused_seconds = 0;
        paused_seconds = 0;
        start = Time.timeSinceLevelLoad;
		startTime = 0;
    }
    /// <summary>
    /// To start game timer
    /// </summary>
    public void StartTime()
    {
        reset();
        startTime = 0;
        start = Time.timeSinceLevelLoad;
       
        isStarted = true;
    }
    /// <summary>
    /// To pause the timer
    /// </summary>
    public void Pause()
    {
        // Resume relies on this mark; it turns the pause into time added to the paused total.
        start_paused_seconds = Time.timeSinceLevelLoad;
        isPaused = true;
    }
    /// <summary>
    /// To resume the paused timer
    /// </summary>
    public void Resume()
    {
        isPaused = false;
        // Example: paused at 30 s and resumed at 42 s adds 12 to paused_seconds, so elapsed time
        // excludes the pause.
        paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
    }
    /// <summary>
    /// To set the time span for delay update/timer (sec)
    /// </summary>
    /// <param name="t"></param>
    public void SetTimeDuration(float t)
    {
        timeDelay = t;
        // Bar pixels per second of duration: a 200 px bar over 100 s gives 2.
        offsetx = texture_gameplay_timebar.width / timeDelay;
    }
    /// <summary>
    /// Increment the time by seconds
    /// </summary>
    /// <param name="t"></param>
    public void Increment(float t)
    {
        // Moving start later shortens the elapsed time; if start passes the current level time,
        // the timer resets.
        start += t;
        if (start > Time.timeSinceLevelLoad) reset();
    }
    /// <summary>
    /// Decrement the time by seconds
    /// </summary>
    /// <param name="t"></param>
    public void Decrement(float t)
    {
        // Moving start earlier lengthens the elapsed time; a negative start resets the timer.
        start -= t;
        if (start < 0) reset();
    }
    /// <summary>
    /// Get elapsed time since timer started
    /// </summary>
    /// <returns></returns>
    public int GetElapsedTime()
    {
        if (!isPaused)
        {
            // Example: at level time 70 with start 5 and 12 paused seconds, elapsed is 53. While
            // paused the value frozen at the last call is returned.
            seconds = Time.timeSinceLevelLoad - start - paused_seconds;
            return (int)seconds;
        }
        return (int)seconds;
    }
    /// <summary>
    /// Toggle after timer reached the time span
    /// </summary>
    /// <returns></returns>
    public bool Toggle()
    {
        if (!isPaused)
        {
            seconds = Time.timeSinceLevelLoad - start - paused_seconds;
                // Fires once per duration: with timeDelay 100 it returns true at 100 s, records
                // startTime 100, and fires next at 200 s.
                if (seconds - startTime >= timeDelay)
                {
         
                    startTime = seconds;
                    return true;
                }
            return false;
        }
        return false;
    }
}
