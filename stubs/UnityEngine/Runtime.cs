// Stand-in for the game engine's runtime services (UnityEngine 4.x): time, input, physics queries,
// settings, levels, logging and the script attributes. What a player would see is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>Scaled game time; the fixed step inside FixedUpdate.</summary>
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return Host.Frame; } }
		public static float time { get { return (float)Host.time; } }
	}

	/// <summary>The pointer and its button, as the host sets them for one frame.</summary>
	public static class Input
	{
		internal static bool down, up;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
	}

	public static class Physics
	{
		/// <summary>The nearest collider box that the ray meets in front of its origin.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Host.Live<Collider> ()) {
				float near = 0, far = float.PositiveInfinity;
				Vector3 min = c.Min, max = c.Max;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3 && near <= far; i++) {
					if (d [i] == 0) {
						if (o [i] < lo [i] || o [i] > hi [i]) {
							far = -1;
						}
						continue;
					}
					float t1 = (lo [i] - o [i]) / d [i], t2 = (hi [i] - o [i]) / d [i];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (near <= far && near < hitInfo.distance) {
					hitInfo.collider = c;
					hitInfo.distance = near;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Application
	{
		public static string absoluteURL = string.Empty;

		public static void OpenURL (string url) { Console.WriteLine ("OpenURL: " + url); }

		/// <summary>Level n, which the host builds, replaces the scene at the end of this frame.</summary>
		public static AsyncOperation LoadLevelAsync (int index)
		{
			Host.pendingLevel = index;
			return new AsyncOperation ();
		}
	}

	/// <summary>In memory, and kept in the file that the host names (a line per key) between runs.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints;
		public static bool HasKey (string key) { return Ints.ContainsKey (key); }
		public static int GetInt (string key, int defaultValue = 0) { int v; return Ints.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { Ints [key] = value; Save (); }
		public static void DeleteAll () { Ints.Clear (); Save (); }

		static Dictionary<string, int> Ints {
			get {
				if (ints == null) {
					ints = new Dictionary<string, int> ();
					if (Host.PrefsFile != null && File.Exists (Host.PrefsFile)) {
						foreach (string line in File.ReadAllLines (Host.PrefsFile)) {
							int at = line.LastIndexOf ('=');
							ints [line.Substring (0, at)] = int.Parse (line.Substring (at + 1), CultureInfo.InvariantCulture);
						}
					}
				}
				return ints;
			}
		}

		static void Save ()
		{
			if (Host.PrefsFile != null) {
				File.WriteAllLines (Host.PrefsFile, ints.Select (p => p.Key + "=" + p.Value.ToString (CultureInfo.InvariantCulture)));
			}
		}
	}

	public static class Screen
	{
		public static int width { get { return 320; } }
		public static int height { get { return 480; } }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log (object message) { Console.WriteLine (message ?? "Null"); }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
	}

	public sealed class AsyncOperation : YieldInstruction
	{
	}

	public sealed class SerializeField : Attribute
	{
	}

	public sealed class HideInInspector : Attribute
	{
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent (Type type) { }
	}
}
