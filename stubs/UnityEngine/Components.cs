// Stand-in for the game engine's built-in components and assets (UnityEngine 4.x). Renderers, meshes,
// materials, sprites and sounds only hold their values; a TextMesh prints each text it is given.
using System;

namespace UnityEngine
{
	/// <summary>A non-kinematic body moves by its velocity each fixed step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>Radians a second about its axis.</summary>
		public Vector3 angularVelocity;
		public bool isKinematic;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	}

	/// <summary>A box of the given size (times the scale) around its transform; always a trigger.</summary>
	public class Collider : Component
	{
		/// <summary>
		/// Unity's base Collider has no size; BoxCollider holds it.
		/// </summary>
		public Vector3 size = Vector3.one;

		internal Vector3 Min { get { return transform.position - Extents; } }
		internal Vector3 Max { get { return transform.position + Extents; } }
		Vector3 Extents {
			get {
				Vector3 s = Vector3.Scale (size, transform.lossyScale) * 0.5f;
				return new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z));
			}
		}
	}

	/// <summary>An orthographic camera over the whole screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		float forcedAspect;

		public float aspect {
			get { return forcedAspect > 0 ? forcedAspect : (float)Screen.width / Screen.height; }
			set { forcedAspect = value; }
		}

		public static Camera main {
			get {
				foreach (Camera cam in allCameras) {
					if (cam.tag == "MainCamera") {
						return cam;
					}
				}
				return null;
			}
		}

		public static Camera[] allCameras {
			get { return Host.Live<Camera> ().ToArray (); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Quaternion r = transform.rotation;
			return transform.position
				+ r * Vector3.right * ((p.x / Screen.width * 2 - 1) * orthographicSize * aspect)
				+ r * Vector3.up * ((p.y / Screen.height * 2 - 1) * orthographicSize)
				+ r * Vector3.forward * p.z;
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 l = Quaternion.Inverse (transform.rotation) * (p - transform.position);
			return new Vector3 ((l.x / (orthographicSize * aspect) + 1) / 2 * Screen.width, (l.y / orthographicSize + 1) / 2 * Screen.height, l.z);
		}

		public Ray ScreenPointToRay (Vector3 p)
		{
			return new Ray (ScreenToWorldPoint (new Vector3 (p.x, p.y, 0)), transform.forward);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material material {
			// Unity hands each renderer its own copy of the material, but here the shared material
			// itself is returned, so a change reaches every renderer that shares it.
			get { return sharedMaterial ?? (sharedMaterial = new Material ()); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class TextMesh : Component
	{
		string shown = string.Empty;

		/// <summary>Each text it is given is printed with the object's name, as a player would read it.</summary>
		public string text {
			get { return shown; }
			set {
				shown = value;
				Console.WriteLine (name + ": " + value);
			}
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		Color[] cols = new Color[0];
		int[] tris = new int[0];

		public Vector3[] vertices { get { return (Vector3[])verts.Clone (); } set { verts = (Vector3[])value.Clone (); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone (); } set { uvs = (Vector2[])value.Clone (); } }
		public Color[] colors { get { return (Color[])cols.Clone (); } set { cols = (Color[])value.Clone (); } }
		public int[] triangles { get { return (int[])tris.Clone (); } set { tris = (int[])value.Clone (); } }
		public int vertexCount { get { return verts.Length; } }

		public void Clear ()
		{
			verts = new Vector3[0];
			uvs = new Vector2[0];
			cols = new Color[0];
			tris = new int[0];
		}

		/// <summary>
		/// It does nothing here, while Unity recomputes the mesh bounds from its vertices.
		/// </summary>
		public void RecalculateBounds ()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class TextAsset : Object
	{
		public TextAsset (string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// No sound plays in this stub, while Unity plays the clip.
		/// </summary>
		public void Play () { }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		LowerLeft, LowerCenter, LowerRight
	}
}
