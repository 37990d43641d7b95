// Stand-in for Unity's engine (UnityEngine): Application with the frame loop that the Unity player runs, and Time,
// Input, Resources, Debug, Random and Mathf. Not the engine: the start drives the frames and sets the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public static class Application {

		public static string persistentDataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "fleas");

		public static string loadedLevelName;

		internal static List<GameObject> destroyQueue = new List<GameObject> ();

		private static bool levelLoading;

		private static double now;

		// Every object of the scene is destroyed at the end of the frame.
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			levelLoading = true;
		}

		// The start's hook: an empty scene at time 0.
		internal static void NewScene ()
		{
			GameObject.scene.Clear ();
			destroyQueue.Clear ();
			loadedLevelName = null;
			levelLoading = false;
			now = 0;
			Time.time = 0;
			Input.Clear ();
		}

		// The start's hook: one frame of the player, with the input that it delivers before the updates.
		internal static void Frame (float seconds, Action input = null)
		{
			now += seconds;
			Time.time = (float)now;
			foreach (MonoBehaviour script in Scripts (false)) {
				script.started = true;
				script.Call ("Start", null);
			}
			if (input != null)
				input ();
			foreach (string message in new[] { "Update", "LateUpdate", "OnGUI" })
				foreach (MonoBehaviour script in Scripts (true))
					script.Call (message, null);
			if (levelLoading)
				destroyQueue.AddRange (GameObject.scene);
			levelLoading = false;
			foreach (GameObject go in destroyQueue.ToArray ())
				GameObject.DestroyNow (go);
			destroyQueue.Clear ();
			Input.Clear ();
		}

		private static List<MonoBehaviour> Scripts (bool started)
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject go in GameObject.scene.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component component in go.components)
						if (component is MonoBehaviour script && script.started == started)
							scripts.Add (script);
			return scripts;
		}
	}

	public static class Time {

		public static float time;
	}

	public static class Input {

		public static Vector3 mousePosition { get; private set; }

		private static bool mouseDown;

		private static KeyCode? key;

		private static List<Touch> touches = new List<Touch> ();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown (KeyCode keyCode)
		{
			return key == keyCode;
		}

		// The start's hook: a tap for one frame. A finger touch reaches the mouse too, as Unity simulates it.
		internal static void Tap (Vector3 position, bool finger)
		{
			mousePosition = position;
			mouseDown = true;
			if (finger)
				touches.Add (new Touch { position = position, phase = TouchPhase.Began });
		}

		internal static void Press (KeyCode keyCode)
		{
			key = keyCode;
		}

		internal static void Clear ()
		{
			mouseDown = false;
			key = null;
			touches.Clear ();
		}
	}

	public static class Resources {

		// Reads Resources/PATH.prefab beside the program: the root on the first line, a child on each further one; a line
		// is a name, then component classes, each followed by its field=value words.
		public static Object Load (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".prefab");
			if (!File.Exists (file))
				return null;
			GameObject root = null;
			foreach (string line in File.ReadAllLines (file)) {
				string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				GameObject go = new GameObject (words [0], false);
				if (root)
					go.transform.parent = root.transform;
				else
					root = go;
				Component component = null;
				for (int i = 1; i < words.Length; i++) {
					string[] setting = words [i].Split ('=', 2);
					if (setting.Length == 1) {
						component = go.AddComponent (Type.GetType (words [i], true));
					} else {
						System.Reflection.FieldInfo field = component.GetType ().GetField (setting [0]);
						field.SetValue (component, Convert.ChangeType (setting [1], field.FieldType, CultureInfo.InvariantCulture));
					}
				}
			}
			return root;
		}
	}

	public static class Debug {

		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Random {

		private static System.Random generator = new System.Random ();

		public static float Range (float min, float max)
		{
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public static class Mathf {

		public static int CeilToInt (float f)
		{
			return (int)Math.Ceiling (f);
		}

		public static int Max (int a, int b)
		{
			return Math.Max (a, b);
		}
	}
}
