/*
 * Checks scene parts through a level or the menus. It covers traffic braking and the checkpoint
 * loop, the wheel meshes, and skid marks and smoke with the brake sound. It also covers the
 * light's rise, scaling to the screen's aspect, and messages sent to the Money, Loading and
 * Mainpivot objects. F formats floats with at most two decimals in the invariant culture, so scale
 * checks compare strings.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneComponentTests
{
	[Fact]
	public void TrafficBrakesForTheTaxiAheadAndLoopsThroughItsCheckpoints()
	{
		Session s = Session.Level().Do("wait 2");
		float z = Session.At("TrafficCar").z;
		s.Do("wait 1");
		// With the taxi ahead, the traffic car stays put and all four wheels hold a brake torque
		// of 30.
		Assert.Equal(z, Session.At("TrafficCar").z);
		Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(30, Session.Get("TrafficWheel" + i).GetComponent<WheelCollider>().brakeTorque));
		s.Do("axis Vertical 1");
		List<int> shown = new List<int>();
		// Samples every half second, for at most 80 samples, and records each change of active
		// checkpoint until five are seen; Single throws unless exactly one checkpoint is active.
		for (int t = 0; t < 80 && shown.Count < 5; t++)
		{
			int now = Enumerable.Range(1, 4).Single(i => Session.Get("Checkpoint" + i).activeSelf);
			if (shown.LastOrDefault() != now) shown.Add(now);
			s.Do("wait 0.5");
		}
		// After the taxi drives off, the car runs through checkpoints 1 to 4 and back to 1, and
		// its brakes are released.
		Assert.Equal(new[] { 1, 2, 3, 4, 1 }, shown);
		Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(0, Session.Get("TrafficWheel" + i).GetComponent<WheelCollider>().brakeTorque));
	}

	[Fact]
	public void WheelMeshesSitOnTheGroundAndHangOffIt()
	{
		Session s = Session.Level();
		// At rest the tyre centre sits at 0.4; after the turn and drive it sits 0.01 below its
		// wheel object.
		Assert.Equal(0.4f, Session.At("TyreFL").y, 3);
		s.Do("axis Vertical 1", "axis Horizontal 1", "wait 1.3", "axis Horizontal 0", "wait 1.5", "axis Vertical 0", "wait 0.1");
		Assert.Equal(Session.At("WheelFL").y - 0.01f, Session.At("TyreFL").y, 3);
	}

	[Fact]
	public void SkidMarksAndTheBrakeSoundFollowASharpTurn()
	{
		Session s = Session.Level();
		s.Do("axis Vertical 1", "wait 0.5");
		Assert.False(Session.Get("SkidFL").activeSelf || Session.Get("SmokeFL").activeSelf);
		// Turning at speed starts the brake sound and shows skid and smoke; straightening again
		// stops both.
		Assert.Contains("sound Sounds/brake", s.Print("axis Horizontal 1", "wait 0.3"));
		Assert.True(Session.Get("SkidFL").activeSelf && Session.Get("SmokeRR").activeSelf);
		Assert.Contains("stop Sounds/brake", s.Print("axis Horizontal 0", "wait 0.3"));
		Assert.False(Session.Get("SkidFL").activeSelf || Session.Get("SmokeRR").activeSelf);
	}

	[Fact]
	public void TheLightBrightensFromDarkToItsLimit()
	{
		Session s = Session.Level();
		Light light = Session.Get("Directional Light").GetComponent<Light>();
		// Intensity starts below 0.01, passes 0.03 after one second and settles just above 0.9
		// after 41 seconds.
		Assert.InRange(light.intensity, 0.001f, 0.01f);
		s.Do("wait 1");
		Assert.InRange(light.intensity, 0.03f, 0.04f);
		s.Do("wait 40");
		Assert.InRange(light.intensity, 0.9f, 0.9011f);
	}

	static string F(float f) => f.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);

	static (string, string, string) Scaled(int width, int height)
	{
		// The logo's scale is read in the main menu, and the Platform's scale and x are read in
		// car selection.
		Session s = new Session(width, height).Do("wait 0.1");
		float logo = Session.Get("Logo").transform.localScale.x;
		s.Do("tap Play", "wait 0.3", "tap FivePassenger", "wait 0.1");
		Transform platform = Session.Get("Platform").transform;
		return (F(logo), F(platform.localScale.x), F(platform.localPosition.x));
	}

	[Fact]
	public void SpritesAndObjectsRescaleToTheScreensAspect()
	{
		// At 800 by 480 the logo keeps a scale of 1; at 1280 by 720 the logo scale, platform scale
		// and platform x all grow.
		Assert.Equal(("1", "1.04", "2.08"), Scaled(800, 480));
		Assert.Equal(("1.07", "1.11", "2.22"), Scaled(1280, 720));
	}

	[Fact]
	public void TheMoneyIndicationPlaysTheCashSoundAndHides()
	{
		Session s = Session.Level();
		// Two stops with nine-second waits complete a fare, so Money is active.
		s.Do("axis Vertical 1", "wait 2", "axis Vertical 0", "wait 9", "axis Vertical 1", "wait 2", "axis Vertical 0", "wait 9");
		Assert.True(Session.Get("Money").activeSelf);
		Assert.Contains("sound Sounds/cash", s.Print("send Money Soundplay"));
		s.Do("send Money Remove");
		Assert.False(Session.Get("Money").activeSelf);
	}

	[Fact]
	public void TheLoadingObjectLoadsTheStoredLevel()
	{
		Session s = Session.Level();
		// With levelno at 2, levelload loads scene 2, car selection.
		PlayerPrefs.SetInt("levelno", 2);
		Assert.Contains("load 2 Car Selection Scene", s.Print("send Loading levelload", "wait 0.1"));
	}

	[Fact]
	public void ThePivotTurnsTheCameraBackAndFront()
	{
		Session s = Session.Level();
		s.Do("send Mainpivot SetcameraFlag");
		// SetcameraFlag turns the pivot to 180 degrees, and SetCameraFlagfront turns it back to 0.
		Assert.Equal(180, Session.Get("Mainpivot").transform.eulerAngles.y, 1);
		s.Do("send Mainpivot SetCameraFlagfront");
		Assert.Equal(0, Session.Get("Mainpivot").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void DrivingIntoTheTrafficCarLogsTheContactAndLeavingIt()
	{
		Session s = Session.Level().Do("wait 2");
		// Reversing into the traffic car prints the contact line, and driving away prints "Exit
		// Stay".
		Assert.Contains("Body     Collider     TrafficCar    traffic", s.Print("axis Vertical -1", "wait 2.2", "axis Vertical 0"));
		Assert.Contains("Exit Stay", s.Print("axis Vertical 1", "wait 1"));
	}
}
