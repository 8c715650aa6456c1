// Stand-in for the Unity engine's services: time, input, screen, camera, application, scenes, prefs, resources,
// audio, particles, sprites, textures and the debug log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, unscaledTime;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { None, Escape, Space, Return }

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only one key is kept per frame, unlike Unity, which tracks each key on its own, so
		/// GetKeyDown is true for at most one key in a frame.
		/// </summary>
		internal static KeyCode pressed, down;
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && down == key; }
		internal static void BeginFrame() { down = pressed; pressed = KeyCode.None; }
		internal static void EndFrame() { down = KeyCode.None; }
		internal static void Clear() { pressed = down = KeyCode.None; mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message + ""); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		static void Write(string line)
		{
			Host.logs.Add(line);
			Console.WriteLine(line);
		}
	}

	/// <summary>
	/// Only these few languages exist here; Unity's enum lists many more.
	/// </summary>
	public enum SystemLanguage { English, ChineseSimplified, ChineseTraditional, Japanese, Unknown }

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		/// <summary>
		/// No progress value is kept, unlike Unity's AsyncOperation, whose progress stays at 0.9
		/// while allowSceneActivation is false.
		/// </summary>
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage { get { return Host.systemLanguage; } }
		public static string version { get { return Host.version; } }

		// The scene activates at the end of a frame once allowSceneActivation is true.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			Host.loads.Add(op);
			return op;
		}
		public static void Quit() { Host.quit = true; PlayerPrefs.Save(); }
		public static void OpenURL(string url) { Host.urls.Add(url); }
	}

	// Kept in the file Host.prefsPath names (none: memory only), read on first use.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (Host.prefsPath != null && File.Exists(Host.prefsPath))
					foreach (string line in File.ReadAllLines(Host.prefsPath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}

		internal static void Drop() { values = null; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			if (Host.prefsPath == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values)
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(Host.prefsPath, lines);
		}
	}

	// A prefab the host registered, else a blank placeholder named after the path (missing art).
	public static class Resources
	{
		public static Object Load(string path) { return Load<Object>(path); }

		public static T Load<T>(string path) where T : Object
		{
			Object o;
			if (Host.prefabs.TryGetValue(path, out o) && o is T) return (T)o;
			// For a path the host never registered, an AudioClip or GameObject request gets a new
			// blank object here, where Unity's Resources.Load returns null.
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (typeof(T) == typeof(AudioClip)) o = new AudioClip { name = name };
			else if (typeof(T).IsAssignableFrom(typeof(GameObject))) o = Host.NewPrefab(path, name);
			else return null;
			Host.prefabs[path] = o;
			return (T)o;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.live)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		// Orthographic: the screen's height spans twice orthographicSize.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Camera rotation and perspective are ignored, unlike Unity, which uses the full
			// camera matrices.
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}
	}

	public class AudioClip : Object { }

	// A device: what plays is recorded in Host.sounds.
	public class AudioSource : Behaviour
	{
		AudioClip current;
		public float volume = 1;
		bool playing, paused;

		public AudioClip clip
		{
			get { return current; }
			set { if (value != current) { current = value; playing = false; } }
		}
		/// <summary>
		/// A clip never ends here, so isPlaying stays true until Stop or Pause; in Unity it turns
		/// false when a non-looping clip finishes.
		/// </summary>
		public bool isPlaying { get { return playing && !paused; } }
		public void Play()
		{
			paused = false;
			if (current == null) return;
			playing = true;
			Host.sounds.Add("music " + current.name);
		}
		public void Stop() { playing = false; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		public void PlayOneShot(AudioClip c) { if (c != null) Host.sounds.Add(c.name); }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float simulated;
		/// <summary>
		/// Only the simulated time is recorded; no particles are made.
		/// </summary>
		public void Simulate(float t, bool withChildren, bool restart) { simulated = restart ? t : simulated + t; }
	}

	public class SpriteRenderer : Behaviour
	{
		public Color color = Color.white;
	}

	public enum TextureFormat { RGB24, RGBA32 }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public bool applied;
		/// <summary>
		/// The format and mipmap arguments are ignored and no pixels are stored.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		// The screen can be read only while the frame is drawn (end-of-frame coroutines); else Unity logs an error.
		public void ReadPixels(Rect source, int x, int y)
		{
			if (!Host.drawing) Debug.LogError("ReadPixels called outside the drawing frame");
			applied = false;
		}
		public void Apply() { applied = true; }
	}
}
