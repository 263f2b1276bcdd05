// The host's driver for the stand-in engine (Unity is not on these machines): it loads scenes that
// the host registers by name, runs frames, gives clicks, keys, axes and the mouse, and keeps every
// printed line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Driver
	{
		public const float FrameTime = 0.02f;

		/// <summary>Every line that the game printed, in order.</summary>
		public static readonly List<string> Lines = new List<string>();

		/// <summary>What IMGUI drew in the last frame, one line each.</summary>
		public static readonly List<string> Drawn = new List<string>();

		public static bool HasQuit { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> dying = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string sceneToLoad;
		static double time;
		static int frame;
		static bool clicking;
		static float clickX, clickY;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Forgets input, saved prefs, printed lines and the platform, as a new start.</summary>
		public static void Reset()
		{
			Lines.Clear();
			Input.held.Clear();
			Input.down.Clear();
			Input.axes.Clear();
			Input.mousePosition = Vector3.zero;
			PlayerPrefs.DeleteAll();
			Application.platform = RuntimePlatform.LinuxPlayer;
			Time.timeScale = 1;
			HasQuit = false;
		}

		public static IEnumerable<GameObject> Objects => objects.ToArray();

		/// <summary>Takes an object and its children out of the scene: it gets no messages.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject o in go.Hierarchy()) objects.Remove(o);
			return go;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			dying.Clear();
			routines.Clear();
			Physics.Clear();
			sceneToLoad = null;
			Application.loadedLevelName = name;
			if (scenes.TryGetValue(name, out Action build)) build();
			foreach (GameObject go in Active().ToArray()) Awake(go);
			Print("scene " + name);
		}

		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
		public static void Press(string key) { if (Input.held.Add(key)) Input.down.Add(key); }
		public static void Release(string key) { Input.held.Remove(key); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		/// <summary>Pixels from the bottom left.</summary>
		public static void SetMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }

		/// <summary>One frame with KEY held.</summary>
		public static void Tap(string key)
		{
			bool held = Input.held.Contains(key);
			Press(key);
			Frame();
			if (!held) Release(key);
		}

		/// <summary>One frame with a click at pixel X,Y from the top left.</summary>
		public static void Click(float x, float y)
		{
			clicking = true;
			clickX = x;
			clickY = y;
			Frame();
			clicking = false;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			foreach (MonoBehaviour mb in Behaviours()) Start(mb);
			// FixedUpdate runs exactly once per frame, with the same deltaTime of 0.02 times
			// timeScale. In Unity, fixed steps keep their own clock and can run zero or several
			// times in one frame.
			Send(Behaviours(), "FixedUpdate");
			Physics.Step(Time.deltaTime);
			Send(Behaviours(), "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.gameObject.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (frame > r.frame && time + 1e-6 >= r.resumeAt && !Step(r)) routines.Remove(r);
			}
			Drawn.Clear();
			Send(Behaviours(), "OnGUI");
			HashSet<GameObject> gone = new HashSet<GameObject>(dying.SelectMany(go => go.Hierarchy()));
			objects.RemoveAll(gone.Contains);
			dying.Clear();
			Input.down.Clear();
			time += Time.deltaTime;
			frame++;
			if (sceneToLoad != null) LoadScene(sceneToLoad);
		}

		internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy);

		static MonoBehaviour[] Behaviours() => Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		static void Start(MonoBehaviour mb)
		{
			if (mb.started || !Alive(mb)) return;
			mb.started = true;
			Send(mb, "Start");
		}

		static void Awake(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Send(mb, "Awake");
		}

		static bool Alive(MonoBehaviour mb) => !mb.gameObject.destroyed && mb.isActiveAndEnabled;

		static void Send(MonoBehaviour[] behaviours, string message)
		{
			foreach (MonoBehaviour mb in behaviours)
			{
				Start(mb);
				Send(mb, message);
			}
		}

		/// <summary>Calls the method of that name, private ones too, on each live behaviour.</summary>
		internal static void Send(GameObject go, string message, object argument)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Send(mb, message, argument);
		}

		static void Send(MonoBehaviour mb, string message, params object[] arguments)
		{
			if (!Alive(mb)) return;
			(Type, string) key = (mb.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, arguments, CultureInfo.InvariantCulture);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		/// <summary>Runs a coroutine to its next yield; WaitForSeconds counts scaled time.</summary>
		static bool Step(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			r.frame = frame;
			r.resumeAt = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}

		internal static void Destroy(GameObject go)
		{
			foreach (GameObject o in go.Hierarchy()) o.destroyed = true;
			dying.Add(go);
		}

		/// <summary>
		/// Clones the hierarchy with its components' field values; references into the original
		/// hierarchy point to the copies. The clone gets Awake at once.
		/// </summary>
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject clone = Clone(original, null, copies);
			clone.name = original.name + "(Clone)";
			// The root clone is always made active, unlike Unity, where a clone of an inactive
			// object stays inactive. Children keep the active flags Clone copied.
			clone.SetActive(true);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component c in copies.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Transform) && t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(c) is Object value && copies.TryGetValue(value, out Object copy)) field.SetValue(c, copy);
			foreach (GameObject go in clone.Hierarchy().Where(o => o.activeInHierarchy).ToArray()) Awake(go);
			return clone;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag };
			go.SetActive(original.activeSelf);
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			copies[original] = go;
			copies[original.transform] = go.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)c.Copy();
				copy.gameObject = go;
				if (copy is MonoBehaviour mb) mb.started = false;
				go.components.Add(copy);
				copies[c] = copy;
			}
			foreach (Transform child in original.transform.children.ToArray()) Clone(child.gameObject, go.transform, copies);
			return go;
		}

		internal static void Print(string line)
		{
			Lines.Add(line);
			Console.WriteLine(line);
		}

		internal static void Draw(string what, Rect r)
		{
			Drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.##} {2:0.##} {3:0.##} {4:0.##}", what, r.x, r.y, r.width, r.height));
		}

		/// <summary>True once, for the first button drawn under this frame's click.</summary>
		internal static bool Clicked(Rect r)
		{
			if (!clicking || !r.Contains(clickX, clickY)) return false;
			clicking = false;
			return true;
		}

		internal static void LoadAtFrameEnd(string name) { sceneToLoad = name; }
	}
}
