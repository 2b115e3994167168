// Stand-in for the game engine's object model (UnityEngine 4.x): objects, components, scripts and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public string name {
			get { Component c = this as Component; return (object)c != null ? c.gameObject.name : objectName; }
			set { Component c = this as Component; if ((object)c != null) c.gameObject.name = value; else objectName = value; }
		}

		/// <summary>A destroyed object equals null, as in the engine.</summary>
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }

		public static void Destroy (Object obj, float delay = 0) { Host.Doom (obj, delay); }

		/// <summary>Copies a hierarchy with its components; references inside it point to the copies. The copy is active.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			// Only a GameObject original works here, since a component fails the cast; the copy
			// keeps the source's name and is always activated, unlike Unity, which also clones
			// from a component and returns the copied component, adds "(Clone)" to the name and
			// leaves a copy of an inactive original inactive.
			GameObject copy = Host.Clone ((GameObject)original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					Host.CopyFields (pair.Key, pair.Value, map);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive (true);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;
		Transform trans;

		public GameObject (string name)
		{
			this.name = name;
			Host.objects.Add (this);
			trans = new Transform { owner = this };
			components.Add (trans);
		}

		public Transform transform { get { return trans; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value) {
				return;
			}
			// Neither OnEnable nor OnDisable is sent, unlike Unity.
			active = value;
			if (value) {
				Host.Awaken ();
			} else {
				Host.StopRoutines ();
			}
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.owner = this;
			components.Add (c);
			Host.Register (c);
			if (activeInHierarchy) {
				Host.Awaken ();
			}
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					return (T)c;
				}
			}
			return null;
		}

		/// <summary>This object's and its active descendants' components of the type, as the engine's default.</summary>
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T> ();
			Collect (this, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, List<T> found) where T : Component
		{
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components) {
				if (c is T && !c.destroyed) {
					found.Add ((T)c);
				}
			}
			foreach (Transform child in go.transform.children) {
				Collect (child.gameObject, found);
			}
		}

		public void SendMessage (string methodName)
		{
			// An object with no script that has the method gets no error here, unlike Unity's
			// default SendMessage, which logs one.
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour) {
					Host.Call ((MonoBehaviour)c, methodName);
				}
			}
		}

		public static GameObject Find (string name)
		{
			// Only a plain name matches, unlike Unity's Find, which also takes a path of names
			// joined by slashes.
			foreach (GameObject go in Host.objects) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public T GetComponent<T> () where T : Component { return owner.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () where T : Component { return owner.GetComponentsInChildren<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.invokes.Add (new Host.Invocation { owner = this, name = methodName, at = Host.time + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName)
		{
			Host.invokes.RemoveAll (i => i.owner == this && i.name == methodName);
		}

		public bool IsInvoking (string methodName)
		{
			return Host.invokes.Exists (i => i.owner == this && i.name == methodName);
		}

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartRoutine (this, routine, null); }

		public Coroutine StartCoroutine (string methodName)
		{
			return Host.StartRoutine (this, (IEnumerator)Host.Call (this, methodName), methodName);
		}

		public void StopCoroutine (string methodName)
		{
			Host.routines.RemoveAll (r => r.owner == this && r.name == methodName);
		}
	}

	/// <summary>Position and rotation compose with the parent's.</summary>
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the local values.</summary>
		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter keeps the world position, rotation and scale instead.
			set {
				if ((object)parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if ((object)value != null) {
					value.children.Add (this);
				}
			}
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); } }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale (parent.lossyScale, localPosition); }
			set {
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 v = Quaternion.Inverse (parent.rotation) * (value - parent.position), s = parent.lossyScale;
					localPosition = new Vector3 (v.x / s.x, v.y / s.y, v.z / s.z);
				}
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}
}
