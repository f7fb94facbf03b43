// A stand-in for the Unity engine: the frame loop that the host drives, scene loading, time,
// input, screen, preferences, resources and logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side of the engine: it registers a builder for each scene and steps the frames.
	public static class Engine
	{
		public static Action<string> Print = Console.WriteLine;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<Component> started = new HashSet<Component>();
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static int? pendingLevel;
		internal static bool constructing;

		public static void Register(int index, string name, Action build) => scenes[index] = (name, build);

		public static void Reset()
		{
			Unload();
			scenes.Clear(); Resources.cache.Clear();
			pendingLevel = null;
			Time.time = Time.timeSinceLevelLoad = 0;
			Input.Clear();
			PlayerPrefs.values.Clear();
		}

		public static IEnumerable<GameObject> All => objects;
		static bool Runs(Behaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
		internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToArray();

		static IEnumerable<Behaviour> Running() =>
			Live().SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enabled).ToArray();

		internal static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies()
			.SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// A method of the type or its script bases by name, with any visibility; null when it has none.
		static MethodInfo Method(Type type, string methodName, int arguments)
		{
			if (methods.TryGetValue((type, methodName, arguments), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == arguments);
			return methods[(type, methodName, arguments)] = found;
		}

		// Calls a method of the component by name; false when it has none.
		internal static bool Call(Component c, string methodName, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), methodName, args.Length);
			if (m == null) return false;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		// Calls the named method on every component of the object; false when none has it.
		internal static bool Deliver(GameObject g, string methodName, params object[] args)
		{
			bool received = false;
			foreach (Component c in g.components.ToArray()) received |= Call(c, methodName, args);
			return received;
		}

		internal static bool Resume(Coroutine c)
		{
			if (!c.routine.MoveNext()) return false;
			// Any yielded value other than WaitForSeconds resumes next frame here, where Unity
			// would, for example, wait for a yielded coroutine to finish.
			c.wakeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}

		static void Unload()
		{
			foreach (GameObject g in objects.ToArray()) g.DestroyTree();
			coroutines.Clear(); started.Clear(); Physics.Clear();
		}

		public static void LoadNow(int index)
		{
			Unload();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].name;
			Time.timeSinceLevelLoad = 0;
			Print("load " + index + " " + scenes[index].name);
			scenes[index].build();
		}

		// A scene that is not in the build is refused with an error, as the engine does.
		internal static void RequestLoad(int index)
		{
			if (scenes.ContainsKey(index)) pendingLevel = index;
			else Debug.Log("Level " + index + " couldn't be loaded because it has not been added to the build settings");
		}

		internal static int IndexOf(string name) => scenes.Where(s => s.Value.name == name).Select(s => s.Key).DefaultIfEmpty(-1).First();

		// One frame: Start, Update, coroutines, sounds due, physics, OnGUI, then a requested load.
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			foreach (Behaviour b in Running())
				if (Runs(b) && started.Add(b)) Call(b, "Start");
			foreach (Behaviour b in Running())
				if (Runs(b) && started.Contains(b)) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (Time.time >= c.wakeAt - 0.0001f && coroutines.Contains(c) && !Resume(c)) coroutines.Remove(c);
			}
			foreach (AudioSource a in Live().SelectMany(g => g.components).OfType<AudioSource>()) a.Tick();
			// Unity steps physics before Update, but this stub steps it after Update and
			// coroutines. It also calls OnGUI once per frame, where Unity may call it several
			// times.
			Physics.Step();
			GUI.drawn.Clear();
			foreach (Behaviour b in Running().Where(b => Runs(b) && started.Contains(b)))
			{
				GUI.skin = null; GUI.enabled = true;
				Call(b, "OnGUI");
			}
			if (pendingLevel is int level) { pendingLevel = null; LoadNow(level); }
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(int index) => Engine.RequestLoad(index);
		public static void LoadLevel(string name) => Engine.RequestLoad(Engine.IndexOf(name));
		public static void OpenURL(string url) => Engine.Print("url " + url);
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		/// <summary>
		/// These are plain settable fields here, whereas in Unity width and height are read-only.
		/// </summary>
		public static int width = 800, height = 480;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message + "");
		/// <summary>
		/// These draw nothing, where Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Handheld
	{
		public static void Vibrate() => Engine.Print("vibrate");
	}

	// Declared only: the game keeps fields of these types.
	public class AndroidJavaObject { }
	public class AndroidJavaClass : AndroidJavaObject { }

	public enum KeyCode { None, Escape, Space, Return }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// The host sets these for each frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static readonly HashSet<string> keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];

		internal static void Clear()
		{
			mouseDown = mouseUp = false; keysDown.Clear(); keysUp.Clear(); axes.Clear();
			acceleration = Vector3.zero; touches = new Touch[0];
		}

		/// <summary>
		/// Only button 0 is reported here, whereas Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		/// <summary>
		/// An unknown key name just gives false here, where Unity throws an ArgumentException.
		/// </summary>
		public static bool GetKeyDown(string name) => keysDown.Contains(name.ToLowerInvariant());
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key.ToString().ToLowerInvariant());
		/// <summary>
		/// An axis never set reads 0 here, where Unity throws for an axis not set up in the Input
		/// Manager.
		/// </summary>
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	// Values live in memory; Save writes them to the file the host names, read again at its start.
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static string path;

		public static IEnumerable<string> Lines() => values.Select(v => v.Key + "=" + Format(v.Value));
		static string Format(object v) => Convert.ToString(v, CultureInfo.InvariantCulture);

		public static void Load(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
		}

		/// <summary>
		/// Writes only to the file named at Load and does nothing before Load sets a path, whereas
		/// Unity writes to the platform's own preference storage.
		/// </summary>
		public static void Save()
		{
			if (path != null)
				File.WriteAllLines(path, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + Format(v.Value)));
		}

		public static void DeleteAll() => values.Clear();
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	}

	// The game's art, sounds and skins are not in the repository: each load gives a blank
	// placeholder named by its path, the same one for the same path.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path, Type type)
		{
			if (Engine.constructing) throw new UnityException("Load is not allowed to be called from a MonoBehaviour constructor, call it in Awake or Start instead.");
			string key = type.Name + ":" + path;
			if (!cache.TryGetValue(key, out Object asset))
			{
				asset = type == typeof(GUISkin) ? new GUISkin(path) : (Object)Activator.CreateInstance(type);
				asset.name = path;
				cache[key] = asset;
			}
			return asset;
		}

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
	}
}
