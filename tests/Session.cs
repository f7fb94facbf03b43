using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the host, as a player types it, with what it printed.
public class Session
{
	public readonly List<string> Out = new List<string>();
	public readonly GameHost Host;
	public readonly string Prefs = Path.GetTempFileName();

	public Session(int width = 800, int height = 480, string keep = null)
	{
		Engine.Print = Out.Add;
		if (keep != null) Prefs = keep; else File.Delete(Prefs);
		Host = new GameHost(width, height, Prefs);
	}

	public Session Do(params string[] commands)
	{
		foreach (string c in commands) Host.Run(c);
		return this;
	}

	// What the commands print, and only that.
	public List<string> Print(params string[] commands)
	{
		int from = Out.Count;
		Do(commands);
		return Out.Skip(from).ToList();
	}

	// Clicks the middle of the GUI button last drawn with this skin.
	public List<string> Press(string skin)
	{
		Rect r = GUI.drawn.Last(d => d.kind == "button" && d.name.EndsWith(skin)).rect;
		return Print(System.FormattableString.Invariant($"click {r.x + r.width / 2} {r.y + r.height / 2}"));
	}

	public bool Drawn(string name) => GUI.drawn.Any(d => d.name != null && d.name.EndsWith(name));

	// Into a level through the menus, as a player gets there, with every mode unlocked.
	public static Session Level(string mode = "FivePassenger", string car = "taxi1")
	{
		Session s = new Session();
		PlayerPrefs.SetString("UnlockTenPassengerMode", "yes");
		PlayerPrefs.SetString("UnlockFreePassengerMode", "yes");
		PlayerPrefs.SetInt("car2", 1);
		s.Do("wait 0.1", "tap Play", "wait 0.3", "tap " + mode, "wait 0.1");
		if (car == "taxi2") s.Press("next");
		s.Press("play");
		s.Do("wait 0.1");
		return s;
	}

	public static Vector3 At(string name) => Get(name).transform.position;

	public static GameObject Get(string name) => Engine.All.OrderByDescending(g => g.activeInHierarchy).First(g => g.name == name);
}
