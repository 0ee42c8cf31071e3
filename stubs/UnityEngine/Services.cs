// Stand-in for the engine's services: Time (a fixed frame time), Application (scene loads,
// platform and language, URLs opened are recorded), Screen, Input, PlayerPrefs kept in a file,
// Resources (blank placeholders for missing art), Handheld, Caching, SystemInfo, and the
// attributes and enums the scripts name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;

		public static float timeScale
		{
			get { return scale; }
			set { scale = Math.Max(0f, value); }
		}

		public static float deltaTime { get { return Engine.frameTime * scale; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.frameTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return Engine.time; } }
		public static float realtimeSinceStartup { get { return Engine.realTime; } }
		public static float timeSinceLevelLoad { get { return Engine.time; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Korean;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static string version { get; set; } = "1.0";

		/// <summary>Where the game's files are kept (PlayerPrefs, the cache): GAME_DATA_DIR, else ./.gamedata.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Directory.GetCurrentDirectory(), ".gamedata");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>
		/// dataPath is the same folder as persistentDataPath here; in Unity the two are different
		/// places.
		/// </summary>
		public static string dataPath { get { return persistentDataPath; } }

		public static string temporaryCachePath
		{
			get
			{
				string dir = Path.Combine(persistentDataPath, "cache");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>The URLs the game asked the phone to open, in order.</summary>
		public static List<string> openedURLs = new List<string>();

		public static bool quitRequested { get; private set; }

		internal static void Reset()
		{
			openedURLs.Clear();
			quitRequested = false;
		}

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("[Application] OpenURL " + url);
		}

		/// <summary>
		/// Quit only records the request and the process keeps running, unlike Unity, which closes
		/// the player outside the editor.
		/// </summary>
		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("[Application] Quit");
		}

		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }

		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.requestLoad(index, null);
		}

		public static void LoadLevel(string name)
		{
			Engine.requestLoad(Engine.sceneIndex(name), null);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation operation = new AsyncOperation();
			Engine.requestLoad(index, operation);
			return operation;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return LoadLevelAsync(Engine.sceneIndex(name));
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static int sleepTimeout { get; set; }
		public static float dpi { get { return 320f; } }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	/// <summary>The phone's keys and touches: nothing is pressed unless Input.PressKey says so for a frame.</summary>
	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static int pressedFrame = -1;

		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;
		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; }

		/// <summary>The key counts as pressed (down and up) during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			if (pressedFrame != Engine.frameCount + 1)
				pressed.Clear();
			pressedFrame = Engine.frameCount + 1;
			pressed.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return pressedFrame == Engine.frameCount && pressed.Contains(key);
		}

		/// <summary>
		/// GetKeyUp and GetKey answer exactly as GetKeyDown here, so a key is held only for the
		/// frame it goes down, unlike Unity, which tells press, hold and release apart.
		/// </summary>
		public static bool GetKeyUp(KeyCode key)
		{
			return GetKeyDown(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return GetKeyDown(key);
		}

		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetMouseButton(int button) { return false; }

		public static Touch GetTouch(int index)
		{
			throw new ArgumentOutOfRangeException("index", "Index out of bounds: no touch is down");
		}
	}

	/// <summary>Kept in playerprefs.txt under Application.persistentDataPath, one "type key value" a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, object> data
		{
			get
			{
				if (values == null || loadedFrom != file)
				{
					loadedFrom = file;
					values = new Dictionary<string, object>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							string[] parts = line.Split(new[] { ' ' }, 3);
							if (parts.Length < 3)
								continue;
							string key = Uri.UnescapeDataString(parts[1]);
							string raw = Uri.UnescapeDataString(parts[2]);
							if (parts[0] == "i")
								values[key] = int.Parse(raw);
							else if (parts[0] == "f")
								values[key] = float.Parse(raw, System.Globalization.CultureInfo.InvariantCulture);
							else
								values[key] = raw;
						}
					}
				}
				return values;
			}
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in data)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string raw = pair.Value is float ? ((float)pair.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
				lines.Add(type + " " + Uri.EscapeDataString(pair.Key) + " " + Uri.EscapeDataString(raw));
			}
			File.WriteAllLines(file, lines);
		}

		/// <summary>
		/// Every set rewrites the whole file at once, unlike Unity, which keeps changes in memory
		/// until Save or quit.
		/// </summary>
		static void set(string key, object value)
		{
			data[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) { set(key, value); }
		public static void SetFloat(string key, float value) { set(key, value); }
		public static void SetString(string key, string value) { set(key, value ?? string.Empty); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return data.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return data.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return data.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key) { return data.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (data.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			data.Clear();
			Save();
		}
	}

	/// <summary>Art is not here: every load gives a blank placeholder of the type asked for.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(GameObject));
		}

		/// <summary>
		/// A path that doesn't exist still gives a placeholder here, unlike Unity, which returns
		/// null.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			return Placeholder.Make(path, type);
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Placeholder.Make(path, typeof(T));
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// The operation is finished at once, unlike Unity, where the unload runs over later
			// frames.
			return new AsyncOperation { finished = true };
		}
	}

	/// <summary>A blank asset of a type: a prefab holds an object with that component.</summary>
	public static class Placeholder
	{
		public static Object Make(string name, Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Object))
				return Engine.CreateAsset(name);
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject asset = Engine.CreateAsset(name);
				return asset.GetComponent(type) ?? asset.AddComponent(type);
			}
			Object obj = (Object)Activator.CreateInstance(type, true);
			obj.name = name;
			return obj;
		}
	}

	public static class Handheld
	{
		/// <summary>The movies the game played, in order; each ends at once.</summary>
		public static List<string> playedMovies = new List<string>();

		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			playedMovies.Add(path);
			Debug.Log("[Handheld] movie " + path);
			return true;
		}

		public static bool PlayFullScreenMovie(string path, Color bgColor)
		{
			return PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full);
		}

		public static void ClearShaderCache()
		{
		}

		public static void Vibrate()
		{
		}
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }

		/// <summary>
		/// Nothing is deleted here, unlike Unity, which removes the cached downloads.
		/// </summary>
		public static bool CleanCache()
		{
			return true;
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
		public static bool supportsImageEffects { get { return true; } }
		public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
		public static string deviceModel { get { return "Stand-in phone"; } }
		public static int systemMemorySize { get { return 2048; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// min and max are dropped here, while Unity's RangeAttribute keeps them in its min and max
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		Japanese = 22,
		Korean = 23,
		Unknown = 42
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum DeviceOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		FaceUp,
		FaceDown
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation
	}

	public enum FullScreenMovieControlMode
	{
		Full,
		Minimal,
		CancelOnInput,
		Hidden
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
		KeypadDivide = 267,
		KeypadMultiply = 268,
		KeypadMinus = 269,
		KeypadPlus = 270,
		KeypadEnter = 271,
		Menu = 319
	}
}
