using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Runs the example's scenes as the program does, from a fresh install, and reads what they print.</summary>
static class Game
{
	static StringWriter output = new StringWriter ();

	public static string Output { get { return output.ToString (); } }

	/// <summary>Starts the program at the preloader; level 1 is the game, which the preloader loads after 2.5 s.</summary>
	public static void Launch (int level = 1, bool firstLaunch = true)
	{
		output = new StringWriter ();
		Console.SetOut (output);
		if (firstLaunch) {
			PlayerPrefs.DeleteAll ();
			GlobalClass.SoundVoulme = 1;
		}
		Time.timeScale = 1;
		UnityEngine.Random.seed = 7;
		Scenes.Register ();
		Host.LoadLevel (0);
		Host.Run (level == 1 ? 2.6f : Host.Frame);
	}

	public static void Do (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	/// <summary>Taps Play and waits until the ship has flown in and the waves have started.</summary>
	public static void Play ()
	{
		Do ("tap Play", "wait 1.5");
	}

	/// <summary>Kills the ship and waits for the game-over screen.</summary>
	public static void Die ()
	{
		PlayerController.GetInstance ().ApplyDamage (1000);
		Do ("wait 2.1");
	}

	public static T Get<T> (string name) where T : Component
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	public static int Count (string text)
	{
		return (Output.Length - Output.Replace (text, string.Empty).Length) / text.Length;
	}

	public static T[] Active<T> (Func<T, bool> which) where T : Component
	{
		return PoolManager.GetInstance ().GetComponentsInChildren<T> ().Where (which).ToArray ();
	}

	public static Vector3 OnScreen (string name, Camera cam)
	{
		Vector3 point = cam.WorldToScreenPoint (GameObject.Find (name).transform.position);
		return new Vector3 (point.x, point.y, 0);
	}
}
