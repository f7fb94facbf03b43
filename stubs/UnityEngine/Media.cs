// A stand-in for the Unity engine: cameras, art, sound, animation, light and the immediate-mode GUI.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		/// <summary>
		/// Every texture reports 100 by 50 here, whatever its image. Unity reports the real pixel
		/// size.
		/// </summary>
		public int width = 100, height = 50;
	}

	public class Texture2D : Texture { }

	public class Sprite : Object
	{
		public Rect rect = new Rect(0, 0, 100, 50);
	}

	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string clip = "";
		public string playing;
		/// <summary>
		/// An unknown name creates a new state here. Unity's indexer gives null for a clip the
		/// component does not hold.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
		public bool Play() => Play(clip);
		/// <summary>
		/// Only prints and records the name, and always returns true. Unity plays the clip and
		/// returns false when it cannot.
		/// </summary>
		public bool Play(string name)
		{
			if (playing != name) Engine.Print("animation " + gameObject.name + " " + name);
			playing = name;
			return true;
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		AudioClip sourceClip;
		bool playing, pending;
		float playAt;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;

		// Setting the clip stops what plays, as the engine does.
		public AudioClip clip { get => sourceClip; set { Stop(); sourceClip = value; } }
		public bool isPlaying => playing && Time.time >= playAt;

		public void Play() => PlayDelayed(0);
		public void PlayDelayed(float delay)
		{
			playing = clip != null;
			playAt = Time.time + delay;
			pending = playing && delay > 0;
			if (playing && !pending) Engine.Print("sound " + clip.name);
		}
		public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) Engine.Print("sound " + oneShot.name); }
		public void Stop() { if (isPlaying) Engine.Print("stop " + sourceClip.name); playing = pending = false; }

		internal void Tick()
		{
			if (pending && Time.time >= playAt) { pending = false; Engine.Print("sound " + clip.name); }
		}
	}

	// A plain orthographic camera: the screen's height spans twice orthographicSize.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => allCameras.FirstOrDefault(c => c.tag == "MainCamera");
		public static Camera[] allCameras => Engine.Live().SelectMany(g => g.components).OfType<Camera>().Where(c => c.enabled).ToArray();

		float UnitsPerPixel => orthographicSize * 2 / Screen.height;

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 offset = new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, 0);
			return new Ray(transform.position + transform.rotation * offset, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(Screen.width / 2f + local.x / UnitsPerPixel, Screen.height / 2f + local.y / UnitsPerPixel, local.z);
		}
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		/// <summary>
		/// Each new style state holds a texture here. In Unity a new GUIStyleState has no
		/// background.
		/// </summary>
		public Texture2D background = new Texture2D { name = "placeholder" };
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle();
		public GUISkin(string name) { this.name = name; }
	}

	// What one OnGUI pass drew, for the host to print.
	public class GUIDrawn
	{
		public string kind, name, text;
		public Rect rect;
		public bool enabled;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static bool enabled = true;
		public static int depth;
		public static readonly List<GUIDrawn> drawn = new List<GUIDrawn>();

		static void Record(string kind, Rect rect, string name, string text) =>
			drawn.Add(new GUIDrawn { kind = kind, rect = rect, name = name, text = text, enabled = enabled });

		// True in the frame where a click is released inside the rect.
		public static bool Button(Rect rect, string text)
		{
			Record("button", rect, skin?.name, text);
			return enabled && Input.mouseUp && rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void Label(Rect rect, string text) => Record("label", rect, skin?.name, text);
		public static void DrawTexture(Rect rect, Texture image) => Record("texture", rect, image?.name, null);
		public static void DrawTextureWithTexCoords(Rect rect, Texture image, Rect texCoords) => Record("texture", rect, image?.name, null);
	}
}
