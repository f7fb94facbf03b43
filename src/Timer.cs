/*
 * Measures time since level load minus time spent paused. Unity calls Start, which resets it and
 * marks it running. pause and resume add each paused span to paused_seconds, so elapsed values
 * leave it out. Toggle returns true once per timeDelay period, each time moving its mark startTime
 * to the current elapsed time.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	private bool isStarted=false;
	private bool isPaused=false;
	
	private double start = -1;
	private double startTime = -1;
	
	private double seconds = -1;

	private double start_paused_seconds = -1;
	private double paused_seconds = -1;

	private float timeDelay;
	
	public void reset()
	{
		isStarted=false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused=false;
		start=Time.timeSinceLevelLoad;
		startTime = 0;
	}
	public void Start()
	{
		reset();
		startTime=0;
		start=Time.timeSinceLevelLoad;
		isStarted=true;
		isPaused=false;
	}
	public void pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused=true;
	}
	public void resume()
	{
		isPaused=false;
		paused_seconds += Time.timeSinceLevelLoad-start_paused_seconds;
	}

	public void SetTimeDuration(float t)
	{
		timeDelay=t;
	}
	/// <summary>
	/// Moves start later, which shortens elapsed time by t; if start passes the current time, reset
	/// makes elapsed time begin again at zero. Decrement lengthens it and resets if start drops
	/// below zero.
	/// </summary>
	public void Increment(float t)
	{
		start+=t;
		if(start>Time.timeSinceLevelLoad)
		{
			reset();
		}
	}
	public void Decrement(float t)
	{
		start-=t;
		if(start<0)
		{
			reset();
		}
	}
	public int GetElapsedTime()
	{
		// While paused, returns the seconds value last computed by a getter or Toggle, so the
		// reading stays frozen.
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start-paused_seconds;
			return (int)seconds;
		}
		else
		{
			return (int)seconds;
		}

	}
	public float GetElapsedSeconds()
	{
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start-paused_seconds;
			return (float)seconds;
		}
		else
		{
			return (float)seconds;
		}
	}
	public bool Toggle()
	{
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start-paused_seconds;
			// Example with timeDelay 0.2: at elapsed 0.25 it fires and sets startTime to 0.25, so
			// the next true comes at 0.45 or later; a late frame pushes later periods back instead
			// of catching up.
			if((seconds-startTime) >= timeDelay)
			{
				startTime = seconds;
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
		
}
