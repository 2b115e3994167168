// Stand-in for the game engine's player loop (UnityEngine 4.x): the host registers its levels, loads one and
// runs frames of 0.02 s. Messages (Awake, Start, Update, FixedUpdate, OnTriggerEnter, OnTriggerExit),
// Invoke, coroutines, physics steps and trigger events run here as the engine runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float Frame = 0.02f;
		/// <summary>The builders of the levels, by build index; each creates its scene's objects.</summary>
		public static readonly List<Action> Levels = new List<Action> ();
		/// <summary>The file that PlayerPrefs are kept in between runs; none keeps them in memory only.</summary>
		public static string PrefsFile;

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public double at;
			public float rate;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator steps;
			public object waitingFor;
			public double at;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>> ();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		internal static double time;
		internal static int pendingLevel = -1;
		static double fixedTime;
		static int frameCount;
		static bool loading;

		/// <summary>Replaces the scene with level n. Awake runs once the whole level is built, as a scene loads.</summary>
		public static void LoadLevel (int n)
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				go.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			behaviours.Clear ();
			invokes.Clear ();
			routines.Clear ();
			doomed.Clear ();
			touching.Clear ();
			pendingLevel = -1;
			loading = true;
			try {
				Levels [n] ();
			} finally {
				loading = false;
			}
			Awaken ();
		}

		/// <summary>Sets the pointer for the next frame, with a press or a release of its button.</summary>
		public static void Pointer (Vector3 position, bool down, bool up)
		{
			Input.mousePosition = position;
			Input.down = down;
			Input.up = up;
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / Frame); i > 0; i--) {
				Step ();
			}
		}

		/// <summary>One frame: Start, fixed steps, Update, Invoke, coroutines, then destroys and level loads.</summary>
		public static void Step ()
		{
			frameCount++;
			Time.deltaTime = Frame * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				if (IsLive (b) && !b.started) {
					b.started = true;
					Call (b, "Start");
				}
			}
			for (fixedTime += Time.deltaTime; fixedTime > Frame / 2; fixedTime -= Frame) {
				FixedStep ();
			}
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				if (IsLive (b) && b.started) {
					Call (b, "Update");
				}
			}
			foreach (Invocation i in invokes.OrderBy (i => i.at).ToArray ()) {
				if (invokes.Contains (i) && i.at <= time + 1e-6) {
					if (i.rate > 0) {
						i.at += i.rate;
					} else {
						invokes.Remove (i);
					}
					Call (i.owner, i.name);
				}
			}
			// A routine that yields anything but null, WaitForSeconds or WaitForFixedUpdate, such
			// as a Coroutine or an AsyncOperation, is never resumed in this stub, unlike Unity,
			// which resumes it once that coroutine ends or that operation is done.
			Resume (r => r.waitingFor == null ? r.frame < frameCount : r.waitingFor is WaitForSeconds && r.at <= time + 1e-6);
			foreach (KeyValuePair<Object, double> d in doomed.ToArray ()) {
				if (d.Value <= time + 1e-6) {
					doomed.Remove (d);
					DestroyNow (d.Key);
				}
			}
			Input.down = Input.up = false;
			if (pendingLevel >= 0) {
				LoadLevel (pendingLevel);
			}
		}

		static void FixedStep ()
		{
			Time.deltaTime = Frame;
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				if (IsLive (b) && b.started) {
					Call (b, "FixedUpdate");
				}
			}
			// Bodies move only by their velocity and spin, with no gravity and no collisions,
			// unlike Unity's physics.
			foreach (Rigidbody body in Live<Rigidbody> ()) {
				if (!body.isKinematic) {
					body.position += body.velocity * Frame;
					float spin = body.angularVelocity.magnitude * Frame / Mathf.Deg2Rad;
					if (spin > 0) {
						body.rotation = Quaternion.AngleAxis (spin, body.angularVelocity) * body.rotation;
					}
				}
			}
			Triggers ();
			Resume (r => r.waitingFor is WaitForFixedUpdate);
			Time.deltaTime = Frame * Time.timeScale;
		}

		/// <summary>Both objects get OnTriggerEnter when two active boxes start to overlap, OnTriggerExit when they stop.</summary>
		static void Triggers ()
		{
			List<Collider> live = Live<Collider> ();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < live.Count; i++) {
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live [i], b = live [j];
					Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
					// Any two live colliders on different objects are tested by their boxes alone,
					// with no Rigidbody or trigger flag needed, unlike Unity, which sends trigger
					// messages only when one of the pair is a trigger and one has a Rigidbody.
					if (a.gameObject != b.gameObject && aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z) {
						now.Add (Tuple.Create (a, b));
					}
				}
			}
			foreach (Tuple<Collider, Collider> pair in now) {
				if (!touching.Contains (pair)) {
					SendTrigger ("OnTriggerEnter", pair.Item1, pair.Item2);
					SendTrigger ("OnTriggerEnter", pair.Item2, pair.Item1);
				}
			}
			foreach (Tuple<Collider, Collider> pair in touching) {
				if (!now.Contains (pair)) {
					SendTrigger ("OnTriggerExit", pair.Item1, pair.Item2);
					SendTrigger ("OnTriggerExit", pair.Item2, pair.Item1);
				}
			}
			touching = now;
		}

		static void SendTrigger (string message, Collider self, Collider other)
		{
			foreach (Component c in self.gameObject.components.ToArray ()) {
				if (!IsLive (self) || !IsLive (other)) {
					return;
				}
				if (c is MonoBehaviour) {
					Call ((MonoBehaviour)c, message, other);
				}
			}
		}

		static bool IsLive (Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
		}

		internal static List<T> Live<T> () where T : Component
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) {
					if (c is T && IsLive (c)) {
						found.Add ((T)c);
					}
				}
			}
			return found;
		}

		internal static void Register (Component c)
		{
			if (c is MonoBehaviour) {
				behaviours.Add ((MonoBehaviour)c);
			}
		}

		/// <summary>Awake for every script of an active object that has not had it yet, in the order they were added.</summary>
		internal static void Awaken ()
		{
			if (loading) {
				return;
			}
			foreach (MonoBehaviour b in behaviours.ToArray ()) {
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					Call (b, "Awake");
				}
			}
		}

		/// <summary>A deactivated object's coroutines stop.</summary>
		internal static void StopRoutines ()
		{
			routines.RemoveAll (r => r.owner.destroyed || !r.owner.gameObject.activeInHierarchy);
		}

		internal static Coroutine StartRoutine (MonoBehaviour owner, IEnumerator steps, string name)
		{
			Routine r = new Routine { owner = owner, steps = steps, name = name };
			if (steps != null && Advance (r)) {
				routines.Add (r);
			}
			return new Coroutine ();
		}

		static void Resume (Func<Routine, bool> ready)
		{
			foreach (Routine r in routines.ToArray ()) {
				if (routines.Contains (r) && ready (r) && !Advance (r)) {
					routines.Remove (r);
				}
			}
		}

		static bool Advance (Routine r)
		{
			try {
				if (!r.steps.MoveNext ()) {
					return false;
				}
			} catch (Exception e) {
				Report (e);
				return false;
			}
			r.waitingFor = r.steps.Current;
			r.frame = frameCount;
			WaitForSeconds wait = r.waitingFor as WaitForSeconds;
			r.at = wait == null ? 0 : time + wait.seconds;
			return true;
		}

		internal static void Doom (Object obj, float delay)
		{
			doomed.Add (new KeyValuePair<Object, double> (obj, time + delay));
		}

		static void DestroyNow (Object obj)
		{
			// Neither branch sends OnDisable or OnDestroy to the scripts it destroys, unlike
			// Unity, which sends them.
			if (obj is Component) {
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove ((Component)obj);
			} else if (obj is GameObject && !obj.destroyed) {
				GameObject go = (GameObject)obj;
				foreach (Transform child in go.transform.children.ToArray ()) {
					DestroyNow (child.gameObject);
				}
				go.destroyed = true;
				go.components.ForEach (c => c.destroyed = true);
				go.transform.parent = null;
				objects.Remove (go);
			}
			behaviours.RemoveAll (b => b.destroyed);
			invokes.RemoveAll (i => i.owner.destroyed);
			StopRoutines ();
		}

		internal static GameObject Clone (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (source.name);
			copy.tag = source.tag;
			if (parent == null || !source.activeSelf) {
				copy.SetActive (false);
			}
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					map [c] = copy.AddComponent (c.GetType ());
				}
			}
			foreach (Transform child in source.transform.children) {
				Clone (child.gameObject, copy.transform, map);
			}
			return copy;
		}

		internal static void CopyFields (Object source, Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType (); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Every instance field is copied, private and unserialized ones included, and
					// only arrays are duplicated, so a List or other reference object is shared
					// with the original, unlike Unity, which copies only serialized fields and
					// gives a serialized list its own copy.
					f.SetValue (copy, Remap (f.GetValue (source), map));
				}
			}
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue ((Object)value, out mapped)) {
				return mapped;
			}
			Array array = value as Array;
			if (array == null) {
				return value;
			}
			array = (Array)array.Clone ();
			for (int i = 0; i < array.Length; i++) {
				array.SetValue (Remap (array.GetValue (i), map), i);
			}
			return array;
		}

		/// <summary>Calls a message by name, found on the class or its bases, private ones too. What it throws is printed.</summary>
		internal static object Call (MonoBehaviour target, string name, params object[] args)
		{
			MethodInfo method = Find (target.GetType (), name, args.Length);
			if (method == null) {
				return null;
			}
			try {
				return method.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
				return null;
			}
		}

		static MethodInfo Find (Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if (methods.TryGetValue (key, out found)) {
				return found;
			}
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == argCount);
			}
			return methods [key] = found;
		}

		static void Report (Exception e)
		{
			string at = (e.StackTrace ?? string.Empty).Split ('\n') [0].Trim ();
			Console.WriteLine (e.GetType ().Name + ": " + e.Message + " " + at);
		}
	}
}
