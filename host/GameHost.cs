// The host's commands: each typed line becomes frames of player input at 30 frames a second.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Host
{
	public class GameHost
	{
		/// <summary>
		/// Each Engine.Step advances time by this much, and Frames rounds a duration to whole
		/// steps, so 0.5 seconds is 15 steps and 0.01 seconds rounds to none.
		/// </summary>
		const float Frame = 1f / 30;

		public GameHost(int width = 800, int height = 480, string prefsFile = "playerprefs.txt")
		{
			Engine.Reset();
			Screen.width = width;
			Screen.height = height;
			PlayerPrefs.Load(prefsFile);
			Scenes.Register();
			Engine.LoadNow(0);
		}

		/// <summary>
		/// Several objects may share a name. Ordering by activeInHierarchy descending puts an
		/// active one first, so an inactive one is picked only when no active one has the name. No
		/// match throws, and Program prints that as an error.
		/// </summary>
		static GameObject Named(string name) =>
			Engine.All.Where(g => g.name == name).OrderByDescending(g => g.activeInHierarchy).FirstOrDefault()
			?? throw new ArgumentException("no object " + name);

		static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		// The camera above the object in the hierarchy, else the main camera.
		static Camera CameraOf(GameObject g)
		{
			for (Transform t = g.transform; t != null; t = t.parent)
				if (t.GetComponent<Camera>() is Camera c) return c;
			return Camera.main;
		}

		// A screen point counted from the top left, as GUI rects and the click command are.
		static Vector2 ScreenPoint(GameObject g)
		{
			Vector3 p = CameraOf(g).WorldToScreenPoint(g.transform.position);
			// WorldToScreenPoint counts y up from the bottom, so on a 480-high screen a point 100
			// up becomes 380 down.
			return new Vector2(p.x, Screen.height - p.y);
		}

		public static void Frames(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.Step(Frame);
		}

		/// <summary>
		/// Takes a top-left point and flips it back for mousePosition. It then runs three frames so
		/// mouseDown and mouseUp are each seen for exactly one frame, followed by a frame with
		/// neither.
		/// </summary>
		static void Press(Vector2 point)
		{
			Input.mousePosition = new Vector3(point.x, Screen.height - point.y, 0);
			Input.mouseDown = true;
			Engine.Step(Frame);
			Input.mouseDown = false;
			Input.mouseUp = true;
			Engine.Step(Frame);
			Input.mouseUp = false;
			Engine.Step(Frame);
		}

		static string Whole(float f) => ((int)Math.Round(f)).ToString();

		// Runs one command; false once the player quits.
		public bool Run(string line)
		{
			// Words split on single spaces, so a name that contains spaces is rebuilt in rest. A
			// blank line gives the empty word and does nothing.
			string[] w = line.Trim().Split(' ');
			string rest = string.Join(" ", w.Skip(1));
			switch (w[0])
			{
				case "": break;
				case "tap": Press(ScreenPoint(Named(rest))); break;
				case "click": Press(new Vector2(Number(w[1]), Number(w[2]))); break;
				case "key":
					// GetKeyDown lowercases the name it is asked for, so a key typed here matches
					// only in lowercase, for example key escape.
					Input.keysDown.Add(rest); Engine.Step(Frame); Input.keysDown.Clear();
					Input.keysUp.Add(rest); Engine.Step(Frame); Input.keysUp.Clear();
					Engine.Step(Frame);
					break;
				// An axis keeps its value across later commands until it is set again.
				case "axis": Input.axes[w[1]] = Number(w[2]); break;
				case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); break;
				case "wait": Frames(Number(w[1])); break;
				case "send":
					// The fourth word becomes an int when it parses as one, a bool for exactly
					// true or false, and otherwise stays a string. So send Car Pause true passes
					// true, and with no fourth word the argument is null.
					object arg = w.Length < 4 ? null : int.TryParse(w[3], out int i) ? i : w[3] == "true" || w[3] == "false" ? bool.Parse(w[3]) : (object)w[3];
					Named(w[1]).SendMessage(w[2], arg);
					break;
				case "gui":
					foreach (GUIDrawn d in GUI.drawn)
						Engine.Print(d.kind + " " + Whole(d.rect.x) + "," + Whole(d.rect.y) + "," + Whole(d.rect.width) + "," + Whole(d.rect.height)
							+ " " + d.name + (d.text == null ? "" : " \"" + d.text + "\"") + (d.enabled ? "" : " disabled"));
					break;
				// Only the bare word lists the scene; show with a name falls through to the next
				// case.
				case "show" when w.Length == 1:
					Engine.Print("scene " + Application.loadedLevel + " " + Application.loadedLevelName);
					foreach (GameObject g in Engine.All.Where(g => g.activeInHierarchy))
						Engine.Print(g.name + " " + g.transform.position);
					break;
				case "show":
					GameObject o = Named(rest);
					string sprite = o.GetComponent<SpriteRenderer>()?.sprite?.name;
					Vector2 screen = sprite == null ? default : ScreenPoint(o);
					Engine.Print(o.name + " position " + o.transform.position + " rotation " + o.transform.eulerAngles + " scale " + o.transform.localScale
						+ (o.activeInHierarchy ? " active" : " inactive")
						+ (sprite == null ? "" : " sprite " + sprite + " screen " + Whole(screen.x) + "," + Whole(screen.y)));
					break;
				case "prefs":
					foreach (string p in PlayerPrefs.Lines()) Engine.Print(p);
					break;
				case "quit": PlayerPrefs.Save(); return false;
				default: Engine.Print("unknown command " + w[0]); break;
			}
			return true;
		}
	}
}
