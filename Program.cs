// The start: plays the Unity player's part. It builds the game scene (a Unity scene file is not written) and plays it
// from commands, one a line on standard input, printing the screen after each. The argument `resume` continues the
// saved game, as the main menu's Continue does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program {

	public static void Main (string[] args)
	{
		Build (Array.IndexOf (args, "resume") >= 0);
		string line;
		while (Application.loadedLevelName != "MainMenu" && (line = Console.ReadLine ()) != null)
			Console.Write (Command (line));
	}

	// An empty scene, then GameMain, the HUD and the GameHelper object with every public field wired, and its timers.
	public static GameHelper Build (bool resume)
	{
		Application.NewScene ();
		new GameObject ("GameMain").AddComponent<GameMain> ().bResumeGame = resume;
		GameObject hud = new GameObject ("HUD");
		GameObject camera = Child (hud, "Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		GameObject helperObject = new GameObject ("GameHelper");
		// FingerScript first, so that a tap is counted before GameHelper's Update reckons the accuracy.
		helperObject.AddComponent<FingerScript> ();
		GameHelper helper = helperObject.AddComponent<GameHelper> ();
		foreach (FieldInfo field in typeof(GameHelper).GetFields ()) {
			if (field.FieldType == typeof(UILabel)) {
				field.SetValue (helper, Child (hud, field.Name).AddComponent<UILabel> ());
			} else if (field.Name.StartsWith ("fleaTimer")) {
				GameObject timerObject = new GameObject (field.Name);
				TimerClass timer = timerObject.AddComponent<TimerClass> ();
				timer.TimerID = field.Name [field.Name.Length - 1] - '0';
				timer.Target = helperObject;
				field.SetValue (helper, timerObject);
			} else if (field.FieldType == typeof(GameObject)) {
				field.SetValue (helper, Child (hud, field.Name));
			}
		}
		Button (hud, "PauseButton", helperObject, "OnPause");
		Button (hud, "PlayButton", helperObject, "OnMainPlayButton", "OnPlayPressed");
		Button (hud, "SoundButton", helperObject, "OnActivateSound");
		Button (hud, "MenuButton", helperObject, "QuitToMainMenu");
		return helper;
	}

	static GameObject Child (GameObject parent, string name)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	static void Button (GameObject hud, string name, GameObject target, params string[] functionNames)
	{
		GameObject button = Child (hud, name);
		foreach (string functionName in functionNames) {
			UIButtonMessage message = button.AddComponent<UIButtonMessage> ();
			message.target = target;
			message.functionName = functionName;
		}
	}

	// wait SECONDS | click NAME | tap [NAME] | touch [NAME] | key NAME: runs at least one frame, then gives the screen.
	public static string Command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		string name = words.Length > 1 ? words [1] : null;
		GameObject target = name == null ? null : GameObject.Find (name);
		int frames = 1;
		Action input = null;
		switch (words [0]) {
		case "wait":
			frames = Math.Max (1, (int)Math.Round (double.Parse (name, CultureInfo.InvariantCulture) / 0.1));
			break;
		case "click":
			if (!target)
				return "no " + name + "\n";
			input = () => target.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
			break;
		case "tap":
		case "touch":
			if (name != null && !target)
				return "no " + name + "\n";
			input = () => {
				Input.Tap (target ? target.transform.position : Vector3.zero, words [0] == "touch");
				if (target)
					target.SendMessage ("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			};
			break;
		case "key":
			input = () => Input.Press (Enum.Parse<KeyCode> (name));
			break;
		default:
			return "commands: wait SECONDS, click NAME, tap [NAME], touch [NAME], key NAME\n";
		}
		for (int i = 0; i < frames && Application.loadedLevelName != "MainMenu"; i++)
			Application.Frame (0.1f, i == 0 ? input : null);
		return Screen ();
	}

	// Each active label as `name: text`, then the names of the other active objects.
	static string Screen ()
	{
		StringBuilder screen = new StringBuilder (string.Format (CultureInfo.InvariantCulture, "--- {0:0.0} s\n", Time.time));
		if (Application.loadedLevelName != null)
			screen.Append ("scene: " + Application.loadedLevelName + "\n");
		List<string> others = new List<string> ();
		foreach (GameObject go in GameObject.FindObjectsOfType (typeof(GameObject))) {
			UILabel label = go.GetComponent<UILabel> ();
			AudioSource sound = go.GetComponent<AudioSource> ();
			if (label)
				screen.Append (go.name + ": " + label.text + "\n");
			else
				others.Add (go.name + (sound && sound.mute ? " (muted)" : ""));
		}
		return screen.Append (string.Join (", ", others) + "\n").ToString ();
	}
}
