// The host: registers the scenes in build order, runs 30 frames a second of game time and feeds
// the frame loop one typed command a line: wait, tap, down, move, up, key, type, show, quit.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Point sets these to the resolved spot, and Run reads them only after Point has returned
	/// true.
	/// </summary>
	static float x, y;

	public static void Start (string scene)
	{
		Scenes.Register ();
		Engine.Boot (scene, Environment.GetEnvironmentVariable ("DATA_PATH") ?? "save");
		Engine.Frame ();
	}

	public static void Wait (float seconds)
	{
		// At 30 frames a second, "wait 0.5" runs 15 frames; a very short wait still runs one
		// frame, and the loop stops early once the engine has quit.
		for (int i = 0; i < Math.Max (1, (int)Math.Round (seconds * 30)) && !Engine.Quit; i++) {
			Engine.Frame ();
		}
	}

	static bool Point (string[] w)
	{
		if (w.Length >= 3) {
			x = float.Parse (w [1], CultureInfo.InvariantCulture);
			y = float.Parse (w [2], CultureInfo.InvariantCulture);
			return true;
		}
		// A single argument is taken as an object's name and resolves to its position; a bare
		// command gets null and the message below.
		Vector3? p = w.Length == 2 ? Engine.Locate (w [1]) : null;
		if (p == null) {
			Console.WriteLine ("nothing named " + (w.Length > 1 ? w [1] : "") + " to tap");
			return false;
		}
		x = p.Value.x;
		y = p.Value.y;
		return true;
	}

	// Runs one command; false when the run should end.
	public static bool Run (string line)
	{
		string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return true;
		}
		switch (w [0]) {
		case "wait":
			Wait (float.Parse (w [1], CultureInfo.InvariantCulture));
			break;
		case "tap":
			// The press and the release go on separate frames, so the game's scripts see the touch
			// begin and end one frame apart.
			if (Point (w)) {
				Engine.Pointer (x, y, true, false);
				Engine.Frame ();
				Engine.Pointer (x, y, false, true);
				Engine.Frame ();
			}
			break;
		case "down":
		case "move":
		case "up":
			if (Point (w)) {
				Engine.Pointer (x, y, w [0] == "down", w [0] == "up");
				Engine.Frame ();
			}
			break;
		case "key":
			if (!Engine.Key (w [1])) {
				Console.WriteLine ("no key " + w [1]);
			}
			Engine.Frame ();
			break;
		case "type":
			// Substring(4) drops the word "type" and keeps the rest of the line, inner spaces
			// included.
			Engine.Type (line.Trim ().Substring (4).Trim ());
			Engine.Frame ();
			break;
		case "show":
			Console.Write (Engine.Show ());
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine ("commands: wait SECONDS, tap X Y, tap NAME, down X Y, move X Y, up X Y, key NAME, type TEXT, show, quit");
			break;
		}
		// Every command, quit aside, returns false once the engine has quit, which ends the loop
		// in Main.
		return !Engine.Quit;
	}

	static void Main (string[] args)
	{
		Start (args.Length > 0 ? args [0] : "logo");
		string line;
		while (!Engine.Quit && (line = Console.ReadLine ()) != null && Run (line)) {
		}
	}
}
