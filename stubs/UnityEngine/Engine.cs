// Stand-in for Unity's application, time, input and saved prefs (Unity is not on these machines),
// and for its Java bridge, which has no Java here and prints each call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) => Driver.LoadAtFrameEnd(name);
		public static void OpenURL(string url) => Driver.Print("open " + url);

		public static void Quit()
		{
			Driver.Print("quit");
			Driver.HasQuit = true;
		}
	}

	public static class Screen
	{
		public static int width => 1920;
		public static int height => 1080;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { A, D, S, W, Space, Escape, Mouse1 }

	/// <summary>Keys are held by name ("Space", "joystick button 0") until released; a key is down in the first frame it is held.</summary>
	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>();
		internal static readonly HashSet<string> down = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		public static bool GetMouseButton(int button) => held.Contains("Mouse" + button);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
	}

	/// <summary>Kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static bool HasKey(string key) => ints.ContainsKey(key);
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) => Driver.Print(message?.ToString());
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct LayerMask
	{
		/// <summary>The stand-in has no named layers, and Unity gives 0 for names that are not layers.</summary>
		public static int GetMask(params string[] layerNames) => 0;
	}

	/// <summary>No Java here: each call prints "java CLASS.METHOD(ARG, ARG)".</summary>
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args) => Print(methodName, args);

		public T Call<T>(string methodName, params object[] args)
		{
			Print(methodName, args);
			return default;
		}

		/// <summary>An AndroidJavaObject result is an object of the same class.</summary>
		public T CallStatic<T>(string methodName, params object[] args)
		{
			Print(methodName, args);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default;
		}

		void Print(string methodName, object[] args) => Driver.Print("java " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")");
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
