/*
 * Starts levels through Session.Level and checks the play scene. It covers which taxi is active
 * for the chosen car, the mode's timer text and the HUD. It also covers the pause, restart and
 * main menu dialogs, the sound button, steering by the stored driving style, and the time-up game
 * over. Positions are compared through Session.At on the taxi and camera transforms.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	/// <summary>
	/// FirstOrDefault gives null when no timer text is drawn, which is what the FreeMode case
	/// expects.
	/// </summary>
	static string Timer() => GUI.drawn.Where(d => d.name == "GUISkins/Game Play/TimerSkin").Select(d => d.text).FirstOrDefault();

	[Theory]
	[InlineData("FivePassenger", "taxi1", "/500")]
	[InlineData("TenPassenger", "taxi2", "/100")]
	[InlineData("FreeMode", "taxi2", null)]
	public void StartShowsTheChosenTaxiWithTheModesTimerAndTheHud(string mode, string car, string limit)
	{
		Session s = Session.Level(mode, car);
		Assert.Contains("sound Sounds/gameplay music", s.Out);
		Assert.True(Session.Get(car).activeSelf);
		Assert.False(Session.Get(car == "taxi1" ? "taxi2" : "taxi1").activeSelf);
		s.Do("wait 2");
		// After two seconds the text is the whole seconds played over the mode's limit, so
		// FivePassenger reads "2/500".
		Assert.Equal(limit == null ? null : "2" + limit, Timer());
		Assert.True(s.Drawn("Button_Pause"));
		// The first Button_Menu text starts at "0", and the second repeats the stored passengers
		// value.
		Assert.Equal(new[] { "0", PlayerPrefs.GetInt("passengers") + "" }, GUI.drawn.Where(d => d.name == "GUISkins/Game Play/Button_Menu").Select(d => d.text));
		// The camera's z gap behind the taxi is taken at rest and must match, to the nearest unit,
		// after two seconds of throttle and three of coasting.
		float behind = Session.At(car).z - Session.At("Main Camera").z;
		s.Do("axis Vertical 1", "wait 2", "axis Vertical 0", "wait 3");
		Assert.Equal(behind, Session.At(car).z - Session.At("Main Camera").z, 0);
	}

	[Fact]
	public void TheVerticalAxisDrivesTheTaxiFasterWithTheStrongerEngine()
	{
		Session.Level().Do("axis Vertical 1", "wait 1", "axis Vertical 0");
		float slow = Session.At("taxi1").z;
		Session.Level(car: "taxi2").Do("axis Vertical 1", "wait 1", "axis Vertical 0", "wait 1");
		Assert.True(Session.At("taxi2").z > slow && slow > 5);
		// A fresh taxi1 run with one more second after release must end at the same z to one
		// decimal, so that second adds no distance.
		Session.Level().Do("axis Vertical 1", "wait 1", "axis Vertical 0", "wait 1");
		Assert.Equal(slow, Session.At("taxi1").z, 1);
	}

	[Theory]
	[InlineData(0, "axis Horizontal 1")]
	[InlineData(1, "tilt 1")]
	public void TheStoredDrivingStyleSteers(int steering, string steer)
	{
		Session s = Session.Level();
		// The other style is stored first, so holding the wrong input for half a second must leave
		// the heading at 0.
		PlayerPrefs.SetInt("steering", 1 - steering);
		s.Do("axis Vertical 1", steer, "wait 0.5");
		Assert.Equal(0, Session.Get("taxi1").transform.eulerAngles.y);
		PlayerPrefs.SetInt("steering", steering);
		s.Do("wait 0.5");
		// Once the matching style is stored, the same held input turns the taxi 20 to 60 degrees
		// within half a second.
		Assert.InRange(Session.Get("taxi1").transform.eulerAngles.y, 20, 60);
	}

	[Theory]
	[InlineData("tap PauseSprite")]
	[InlineData("click 740 35")]
	public void PauseStopsTheTaxiAndTheTimerUntilResume(string pause)
	{
		Session s = Session.Level();
		// 2.2 seconds of driving put the timer at "2/500" before the pause.
		s.Do("axis Vertical 1", "wait 2.2", pause);
		Assert.True(Session.Get("PauseDialog").activeSelf);
		Assert.False(s.Drawn("Button_Pause"));
		float z = Session.At("taxi1").z;
		s.Do("wait 10");
		// Ten paused seconds change neither the taxi's z nor the timer.
		Assert.Equal((z, "2/500"), (Session.At("taxi1").z, Timer()));
		s.Do("tap Resume");
		Assert.False(Session.Get("PauseDialog").activeSelf);
		s.Do("wait 1");
		// With the throttle still held, one second after resume the taxi gains more than 10 units
		// and the timer ticks to 3.
		Assert.True(Session.At("taxi1").z > z + 10);
		Assert.Equal("3/500", Timer());
	}

	[Fact]
	public void RestartAsksAndReloadsTheLevel()
	{
		Session s = Session.Level();
		s.Do("tap PauseSprite", "tap Restart");
		Assert.True(s.Drawn("Dialog_Restart") && !Session.Get("PauseDialog").activeSelf);
		s.Press("Button_No");
		Assert.True(!s.Drawn("Dialog_Restart") && Session.Get("PauseDialog").activeSelf);
		s.Do("tap Restart");
		Assert.Contains("load 4 Level 1", s.Press("Button_Yes"));
	}

	[Fact]
	public void MainMenuAsksAndCountsTowardsTheRateDialog()
	{
		Session s = Session.Level();
		s.Do("tap PauseSprite", "tap MainMenu");
		Assert.True(s.Drawn("Dialog_Exit") && !Session.Get("PauseDialog").activeSelf);
		s.Press("Button_No");
		Assert.True(!s.Drawn("Dialog_Exit") && Session.Get("PauseDialog").activeSelf);
		s.Do("tap MainMenu");
		Assert.Contains("load 0 Main Menu", s.Press("Button_Yes"));
		// Leaving through the exit dialog sets rateus to 1 and ad_flag to 2.
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("rateus"), PlayerPrefs.GetInt("ad_flag")));
		// A second level, left through the same dialog, is followed by the rate dialog in the main
		// menu.
		s.Do("wait 0.1", "tap Play", "wait 0.3", "tap FivePassenger", "wait 0.1");
		s.Press("play");
		s.Do("wait 0.1", "tap PauseSprite", "tap MainMenu");
		s.Press("Button_Yes");
		s.Do("wait 0.1");
		Assert.True(s.Drawn("Dialog_RateUs"));
	}

	[Fact]
	public void SoundButtonStopsAndRestartsTheMusic()
	{
		Session s = Session.Level();
		Assert.Contains("stop Sounds/gameplay music", s.Print("tap SoundButton"));
		Assert.Equal("Main Menu/sound2", Session.Get("SoundButton").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("sound Sounds/gameplay music", s.Print("tap SoundButton"));
		Assert.Equal("Main Menu/sound1", Session.Get("SoundButton").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void TimeUpStopsTheTaxiAndShowsTheGameOverDialog()
	{
		Session s = Session.Level("TenPassenger");
		// TenPassenger's limit is 100 seconds: at 99 nothing has fired yet, and the next 1.2
		// seconds must print vibrate, the LEVEL_FAIL ad and the engine stop.
		s.Do("wait 99");
		Assert.DoesNotContain("vibrate", s.Out);
		var shown = s.Print("wait 1.2");
		// Filtering to those three lines ignores any other output between them but still checks
		// their order.
		Assert.Equal(new[] { "vibrate", "ad LEVEL_FAIL", "stop Sounds/engine" }, shown.Where(new[] { "vibrate", "ad LEVEL_FAIL", "stop Sounds/engine" }.Contains));
		// Summing both taxis' z catches a move by either one.
		float z = Session.At("taxi2").z + Session.At("taxi1").z;
		s.Do("axis Vertical 1", "wait 1");
		Assert.Equal(z, Session.At("taxi2").z + Session.At("taxi1").z);
		Assert.True(s.Drawn("Game Over/timeup dialog"));
		// The two Leaderboard labels read "0" and the 100-second limit.
		Assert.Equal(new[] { "0", "100 sec" }, GUI.drawn.Where(d => d.kind == "label" && d.name.EndsWith("Leaderboard")).Select(d => d.text));
		Assert.Contains("leaderboard", s.Press("Button_Leaderboard"));
		Assert.Contains("load 5 Level 2", s.Press("Button_Restart"));
		// The restarted level is left to run past its 100-second limit before Button_Menu is
		// pressed.
		s.Do("wait 100.1");
		Assert.Contains("load 0 Main Menu", s.Press("Button_Menu"));
		Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
	}
}
