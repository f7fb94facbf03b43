/*
 * Drives a level stop by stop with NextStop and the waits after it. It checks pick-up, drop-off
 * and the fare, and the last passenger's game complete dialog with the next mode's unlock. It also
 * checks free mode timing, the time warning and the inside camera. Bar reads the width of the
 * loading2 bar.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PassengerTests
{
	// Each stop on the road lies 22 units, two seconds' full throttle of the first taxi, further on.
	static readonly string[] NextStop = { "axis Vertical 1", "wait 2", "axis Vertical 0" };

	/// <summary>
	/// DefaultIfEmpty makes a missing bar read as -1 instead of throwing.
	/// </summary>
	static float Bar() => GUI.drawn.Where(d => d.name == "GamePlay/loading2").Select(d => d.rect.width).DefaultIfEmpty(-1).First();

	[Fact]
	public void StoppingBesideAPassengerSeatsThemAfterTheBarAndTheWalk()
	{
		Session s = Session.Level();
		s.Do(NextStop).Do("wait 3");
		float bar = Bar();
		// Three seconds after stopping, the bar is only part filled.
		Assert.InRange(bar, 0, 100);
		// A short nudge forward and back keeps the taxi at the stop, and the bar goes on growing.
		s.Do("axis Vertical 1", "wait 0.2", "axis Vertical -1", "wait 0.2", "axis Vertical 0");
		Assert.True(Bar() > bar);
		// After 7.9 more seconds the walk has begun, and held throttle must not move the taxi off
		// 22 while the passenger walks.
		s.Do("wait 7.9", "axis Vertical 1", "wait 0.5");
		Assert.Contains("animation model walking animation", s.Out);
		Assert.Equal(22, Session.At("taxi1").z, 0);
		Assert.True(Session.Get("Passenger1").activeSelf);
		s.Do("axis Vertical 0", "wait 0.6");
		Assert.False(Session.Get("Passenger1").activeSelf);
		// Once the passenger is seated, the Indicator and the first drop-off show, but not the
		// second.
		Assert.True(Session.Get("Indicator").activeSelf && Session.Get("DropOff1").activeSelf);
		Assert.False(Session.Get("DropOff2").activeSelf);
	}

	[Fact]
	public void InTenPassengerModeTheTimerStartsAgainOnPickUp()
	{
		Session s = Session.Level("TenPassenger");
		s.Do(NextStop).Do("wait 7.3");
		// The timer reads 9 seconds just before seating and 0 half a second later, because the
		// pick-up restarts it.
		Assert.Equal("9/100", GUI.drawn.First(d => d.name.EndsWith("TimerSkin")).text);
		s.Do("wait 0.5");
		Assert.Equal("0/100", GUI.drawn.First(d => d.name.EndsWith("TimerSkin")).text);
	}

	[Theory]
	[InlineData("FivePassenger", 10)]
	[InlineData("TenPassenger", 15)]
	public void DroppingOffPaysTheFareAndFreesTheTaxiForTheNext(string mode, int fare)
	{
		Session s = Session.Level(mode);
		int passengers = PlayerPrefs.GetInt("passengers");
		// The first stop picks up and the second drops off. From 0 rupees this pays 10 in
		// FivePassenger or 15 in TenPassenger, and passengers drops by one.
		s.Do(NextStop).Do("wait 9").Do(NextStop).Do("wait 9");
		Assert.Equal((fare, passengers - 1), (PlayerPrefs.GetInt("rupees"), PlayerPrefs.GetInt("passengers")));
		Assert.True(Session.Get("Money").activeSelf);
		Assert.False(Session.Get("DropOff1").activeSelf || Session.Get("Indicator").activeSelf);
		s.Do(NextStop).Do("wait 9");
		Assert.False(Session.Get("Passenger2").activeSelf);
		Assert.True(Session.Get("DropOff2").activeSelf);
	}

	[Theory]
	[InlineData("FivePassenger", "UnlockTenPassengerMode", "TenPassenger")]
	[InlineData("TenPassenger", "UnlockFreePassengerMode", "FreeMode")]
	[InlineData("FreeMode", null, null)]
	public void TheLastPassengerCompletesTheGameAndUnlocksTheNextMode(string mode, string unlock, string next)
	{
		Session s = Session.Level(mode);
		// Both unlock keys are cleared and one passenger is left, so only this mode's completion
		// can set "yes".
		PlayerPrefs.SetString("UnlockTenPassengerMode", "");
		PlayerPrefs.SetString("UnlockFreePassengerMode", "");
		PlayerPrefs.SetInt("passengers", 1);
		s.Do(NextStop).Do("wait 9").Do(NextStop).Do("wait 9");
		Assert.True(s.Drawn("Game Over/gamecomplete dialog"));
		Assert.Equal(PlayerPrefs.GetInt("rupees") + "", GUI.drawn.First(d => d.kind == "label" && d.name.EndsWith("Leaderboard")).text);
		Assert.Equal(new[] { unlock == "UnlockTenPassengerMode" ? "yes" : "", unlock == "UnlockFreePassengerMode" ? "yes" : "" },
			new[] { PlayerPrefs.GetString("UnlockTenPassengerMode"), PlayerPrefs.GetString("UnlockFreePassengerMode") });
		// FreeMode unlocks nothing, so there is no next mode to open.
		if (next == null) return;
		s.Press("Button_Menu");
		Assert.Contains("load 2 Car Selection Scene", s.Print("wait 0.1", "tap Play", "wait 0.3", "tap " + next, "wait 0.1"));
	}

	[Fact]
	public void FreeModeTimesTheGameFromTheLevelsLoad()
	{
		// Thirty seconds are played before the restart, so "21 sec" shows that timing starts from
		// the reloaded level.
		Session s = Session.Level("FreeMode").Do("wait 30", "tap PauseSprite", "tap Restart");
		s.Press("Button_Yes");
		PlayerPrefs.SetInt("passengers", 1);
		s.Do("wait 0.1").Do(NextStop).Do("wait 9").Do(NextStop).Do("wait 9");
		Assert.Equal("21 sec", PlayerPrefs.GetString("time"));
	}

	[Fact]
	public void TheWarningShowsAtTheTimeLimitUntilDismissed()
	{
		Session s = Session.Level("TenPassenger");
		s.Do("wait 79.5");
		Assert.False(Session.Get("Warning").activeSelf);
		s.Do("wait 1");
		Assert.True(Session.Get("Warning").activeSelf);
		// The Warning appears between 79.5 and 80.5 seconds and stays up until it is sent
		// deactivate.
		s.Do("wait 1", "send Warning deactivate", "wait 1");
		Assert.False(Session.Get("Warning").activeSelf);
	}

	[Fact]
	public void TheInsideCameraIsOffForThePickUpAndTheDropOff()
	{
		Session s = Session.Level();
		GameObject inside = Session.Get("InsideCamera");
		// The inside camera is off 8.2 seconds after each stop and back on 0.8 seconds later, at
		// both the pick-up and the drop-off.
		s.Do(NextStop).Do("wait 8.2");
		Assert.False(inside.activeSelf);
		s.Do("wait 0.8");
		Assert.True(inside.activeSelf);
		s.Do(NextStop).Do("wait 8.2");
		Assert.False(inside.activeSelf);
		s.Do("wait 0.8");
		Assert.True(inside.activeSelf);
	}
}
