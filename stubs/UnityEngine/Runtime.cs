// Stand-in for the Unity engine (not the engine itself): the frame loop, scene loading, input,
// screen, time, PlayerPrefs, Resources and sound state, written from the game's callers. The start
// (host/) registers its scenes and assets here and drives the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static string pendingLevel;

		// Scene builders by name, as Application.LoadLevel names them.
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static string SceneName;
		public static bool QuitRequested;

		public static GameObject[] Roots { get { return roots.ToArray(); } }

		public static void LoadLevel(string name)
		{
			foreach (GameObject go in roots.ToArray()) go.DestroyNow();
			roots.Clear();
			pendingDestroys.Clear();
			pendingLevel = null;
			SceneName = name;
			Scenes[name]();
		}

		internal static List<GameObject> AllSceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray()) AddTree(go, list);
			return list;
		}

		static void AddTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) AddTree(child.gameObject, list);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in AllSceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		// Calls a frame method of one behaviour, with its Start once before anything else of its own.
		static void Call(MonoBehaviour b, string method)
		{
			if (!Runs(b)) return;
			if (!b.started)
			{
				b.started = true;
				System.Reflection.MethodInfo start = Messages.Find(b.GetType(), "Start", null);
				if (start != null) Messages.Invoke(b, start, null);
				if (!Runs(b)) return;
			}
			if (method == "Start") return;
			System.Reflection.MethodInfo m = Messages.Find(b.GetType(), method, null);
			if (m == null || m.GetParameters().Length != 0) return;
			if (method == "OnGUI") GUI.ResetState();
			Messages.Invoke(b, m, null);
		}

		static void Phase(string method)
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, method);
		}

		public static void RunFrame()
		{
			Time.time += Time.deltaTime;
			GL.quads.Clear();
			Phase("Start");
			// FixedUpdate and the physics step run once each frame, with Time.deltaTime fixed at
			// 0.02, where Unity runs them zero or more times per frame by real elapsed time.
			Phase("FixedUpdate");
			Physics.Step();
			Phase("Update");
			Phase("LateUpdate");
			foreach (MonoBehaviour b in Behaviours())
				if (b.GetComponent<Camera>() != null) Call(b, "OnPostRender");
			int glBeforeGui = GL.quads.Count;
			bool input = GUI.BeginFrame();
			Phase("OnGUI");
			if (input)
			{
				// A click or slider value is taken in the event pass; the screen shows the repaint.
				GL.quads.RemoveRange(glBeforeGui, GL.quads.Count - glBeforeGui);
				GUI.BeginFrame();
				Phase("OnGUI");
			}
			foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray())
				if (d.Value <= Time.time + 1e-4f)
				{
					pendingDestroys.Remove(d);
					if (d.Key) d.Key.DestroyNow();
				}
			Input.EndFrame();
			if (pendingLevel != null) LoadLevel(pendingLevel);
		}
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;
		public static float time;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 acceleration;

		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static bool GetButton(string name) { return held.Contains(name) || down.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// Set by the start: an axis or a held button stays until changed, a press lasts one frame.
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetButton(string name, bool on)
		{
			if (on && !held.Contains(name)) down.Add(name);
			if (on) held.Add(name); else held.Remove(name);
		}
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void Reset() { axes.Clear(); held.Clear(); down.Clear(); keysDown.Clear(); acceleration = Vector3.zero; }
		internal static void EndFrame() { down.Clear(); keysDown.Clear(); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Application
	{
		public static void Quit() { EngineHost.QuitRequested = true; }
		public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }
	}

	public static class Random
	{
		/// <summary>
		/// Fixed seed 1: every run draws the same sequence, where Unity seeds its generator
		/// differently each run.
		/// </summary>
		static System.Random random = new System.Random(1);
		public static float value { get { return (float)random.NextDouble(); } }
	}

	public static class PlayerPrefs
	{
		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity-standin", "playerprefs.json");
				return path;
			}
		}

		static Dictionary<string, string> Read()
		{
			string path = FilePath;
			if (!File.Exists(path)) return new Dictionary<string, string>();
			return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
		}

		public static string GetString(string key)
		{
			string v;
			return Read().TryGetValue(key, out v) ? v : string.Empty;
		}
		public static void SetString(string key, string value)
		{
			Dictionary<string, string> all = Read();
			all[key] = value;
			string path = FilePath;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			// Every SetString rewrites the file at once, where Unity keeps prefs in memory and
			// writes them on Save or quit.
			File.WriteAllText(path, JsonSerializer.Serialize(all));
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Set by the start: a GameObject registered here is a prefab, out of the scene.
		public static void Register(string name, Object asset)
		{
			asset.name = name;
			GameObject go = asset as GameObject;
			if (go != null)
			{
				go.isAsset = true;
				EngineHost.roots.Remove(go);
			}
			assets[name] = asset;
		}

		public static Object Load(string name) { Object o; return assets.TryGetValue(name, out o) ? o : null; }
		public static T Load<T>(string name) where T : Object
		{
			T found = Load(name) as T;
			// A missing Texture2D gives a new 256 by 256 texture, where Unity returns null for any
			// missing asset.
			if (found == null && typeof(T) == typeof(Texture2D)) found = (T)(Object)new Texture2D(256, 256) { name = name };
			return found;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// isPlaying stays true until Stop, as no clip plays; Unity's turns false when a clip ends.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}
}
