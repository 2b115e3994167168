// The host's part: where the engine would load the scenes and feed them input, this loads level 0 and
// plays the game from typed commands until the input ends.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Scenes.Register ();
		Host.PrefsFile = "PlayerPrefs.txt";
		Host.LoadLevel (0);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Run (line);
		}
	}

	/// <summary>
	/// tap NAME: press and release over the active object of that name that a camera shows;
	/// move X Y: the pointer to that screen pixel; wait SECONDS: run that much game time.
	/// </summary>
	public static void Run (string line)
	{
		string[] words = line.Trim ().Split (new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words [0] : string.Empty;
		string rest = words.Length > 1 ? words [1].Trim () : string.Empty;
		float[] numbers = Array.ConvertAll (rest.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
			w => float.TryParse (w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN);
		if (command == "tap" && rest.Length > 0) {
			Tap (rest);
		} else if (command == "move" && numbers.Length == 2 && !float.IsNaN (numbers [0] + numbers [1])) {
			Host.Pointer (new Vector3 (numbers [0], numbers [1], 0), false, false);
		} else if (command == "wait" && numbers.Length == 1 && numbers [0] >= 0) {
			Host.Run (numbers [0]);
		} else if (command.Length > 0) {
			Console.WriteLine ("unknown command: " + line.Trim () + " (tap NAME, move X Y, wait SECONDS)");
		}
	}

	static void Tap (string name)
	{
		GameObject target = GameObject.Find (name);
		foreach (Camera cam in Camera.allCameras) {
			Vector3 point = target == null ? Vector3.zero : cam.WorldToScreenPoint (target.transform.position);
			if (target != null && point.z > 0 && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height) {
				point.z = 0;
				Host.Pointer (point, true, false);
				Host.Step ();
				Host.Pointer (point, false, true);
				Host.Step ();
				return;
			}
		}
		Console.WriteLine ("no object named " + name + " on screen");
	}
}
