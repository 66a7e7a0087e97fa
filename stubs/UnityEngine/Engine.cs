// Stand-in for Unity's engine services (Application, Time, Input, Screen, SystemInfo, Resources,
// Debug, RenderSettings, WWW) and its built-in components. Rendering, audio output and physics
// are not rebuilt: cameras, renderers, materials, lights, particles, colliders and audio sources
// hold their state; what the host sets (input, screen, system language) is what they report.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		static string level = "";
		static string pendingLevel;
		internal static List<string> loadedLevels = new List<string>();
		internal static List<string> openedURLs = new List<string>();
		internal static bool quitCalled;
		internal static SystemLanguage language = SystemLanguage.English;
		internal static string dataPath;

		internal static void Reset()
		{
			level = ""; pendingLevel = null; loadedLevels.Clear(); openedURLs.Clear(); quitCalled = false;
			language = SystemLanguage.English; targetFrameRate = -1;
		}

		public static int targetFrameRate = -1;
		public static string loadedLevelName { get { return level; } }
		public static SystemLanguage systemLanguage { get { return language; } }

		/// Where fgStorage keeps its file; the host may point it elsewhere.
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null) dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-persistent");
				System.IO.Directory.CreateDirectory(dataPath);
				return dataPath;
			}
		}

		// Unity loads the level at the end of the frame; outside a frame it loads at once.
		public static void LoadLevel(string name)
		{
			pendingLevel = name;
			if (!UnityHost.Stepping) FinishLoad();
		}

		internal static void FinishLoad()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			UnityHost.UnloadScene();
			level = name;
			loadedLevels.Add(name);
		}

		public static void OpenURL(string url) { openedURLs.Add(url); }
		public static void Quit() { quitCalled = true; }
	}

	public static class Time
	{
		public static float deltaTime, time, realtimeSinceStartup;
		public static float timeScale = 1;
		internal static int frameCount;

		// A new start of the game; the device's real-time clock goes on.
		internal static void Reset() { deltaTime = 0; time = 0; timeScale = 1; }

		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began = 0, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static HashSet<string> buttons = new HashSet<string>(), buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector3 accelerationValue;
		internal static Touch[] touchList = new Touch[0];

		internal static void Reset()
		{
			keysDown.Clear(); buttons.Clear(); buttonsDown.Clear(); buttonsUp.Clear(); axes.Clear();
			accelerationValue = Vector3.zero; touchList = new Touch[0];
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
		public static bool GetButtonUp(string name) { return buttonsUp.Contains(name); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static Vector3 acceleration { get { return accelerationValue; } }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return touchList; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		internal static int screenWidth, screenHeight;
		internal static float screenDpi;
		public static int sleepTimeout;
		internal static void Reset() { screenWidth = 1280; screenHeight = 720; screenDpi = 320; sleepTimeout = SleepTimeout.SystemSetting; }
		static Screen() { Reset(); }
		public static int width { get { return screenWidth; } }
		public static int height { get { return screenHeight; } }
		public static float dpi { get { return screenDpi; } }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; internal set; } = "";
		public static string operatingSystem { get; internal set; } = "";
	}

	public enum SystemLanguage
	{
		Arabic = 1, Dutch = 9, English = 10, French = 14, German = 15, Hungarian = 18, Italian = 21,
		Polish = 24, Portuguese = 25, Russian = 30, Spanish = 34, Swedish = 35, Turkish = 37, Unknown = 42,
	}

	public static class Resources
	{
		// What the host registered under the path (UnityHost.AddResource), else null, as Unity
		// returns for a missing asset.
		public static Object Load(string path)
		{
			Object asset;
			return UnityHost.resources.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public static class Debug
	{
		internal static List<string> logged = new List<string>();
		public static void Log(object message) { logged.Add("" + message); }
		public static void LogWarning(object message) { logged.Add("Warning: " + message); }
		public static void LogError(object message) { logged.Add("Error: " + message); }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public int eventMask = -1;

		// The enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}
	}

	public class AudioClip : Object { }
	public class Mesh : Object { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset;
		internal Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string property, float value) { floats[property] = value; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool isVisible { get; internal set; } = true;
		Material[] materialList;

		public Material[] materials
		{
			get { if (materialList == null) materialList = new Material[] { new Material() }; return materialList; }
			set { materialList = value; }
		}

		public Material material { get { return materials[0]; } set { materials = new Material[] { value }; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Light : Behaviour
	{
		public float intensity = 1, range = 10;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = new Color(1, 1, 1, 1);
		public bool enableEmission = true;
		internal bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		internal List<AudioClip> oneShots = new List<AudioClip>();
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
	}
}
