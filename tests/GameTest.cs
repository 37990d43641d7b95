/*
 * The constructor points saves at a fresh random folder, captures the console and builds the
 * scene, and Dispose undoes the first two. Play feeds commands to Program.Command and returns the
 * last screen, Label reads a named label's text, and Logged counts whole log lines. Tests run one
 * at a time because the scene, clock, console and save path are static.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays the scene that the start builds, from an empty scene, with its saves in a temporary folder and the
// log lines captured.
public abstract class GameTest : IDisposable {

	protected GameHelper helper;

	protected readonly StringWriter log = new StringWriter ();

	private readonly TextWriter console = Console.Out;

	protected GameTest ()
	{
		// Invariant culture keeps formatted numbers, such as 1,234, the same on every machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		Console.SetOut (log);
		helper = Program.Build (false);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		if (Directory.Exists (Application.persistentDataPath))
			Directory.Delete (Application.persistentDataPath, true);
	}

	protected static string SaveFile {
		get { return Path.Combine (Application.persistentDataPath, "iFlea.dat"); }
	}

	protected static string Play (params string[] commands)
	{
		string screen = "";
		foreach (string command in commands)
			screen = Program.Command (command);
		return screen;
	}

	protected static string Label (string name)
	{
		return GameObject.Find (name).GetComponent<UILabel> ().text;
	}

	protected int Logged (string line)
	{
		// Anchoring each line, with an optional carriage return, keeps a line that merely contains
		// the text from counting.
		return Regex.Matches (log.ToString (), "^" + Regex.Escape (line) + "\r?$", RegexOptions.Multiline).Count;
	}
}
