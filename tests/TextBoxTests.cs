/*
 * Builds text boxes from a small bitmap font held in a string and checks the meshes they produce:
 * one quad of four vertices per character slot, placed by the font's offsets, advances, kerning
 * and the box's anchor, with texture coordinates taken from the character rectangles. Make
 * launches the preloader scene, attaches the box with its private font and text fields set by
 * reflection, steps one frame so the engine starts it, and then sets the font size; later property
 * changes rebuild the mesh at once.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class TextBoxTests
{
	// Size 10, line height 10, a 100x50 texture; A and B with a kerning pair, and the space.
	const string Font = "info face=\"Test Font\" size=10\r\ncommon lineHeight=10 base=8 scaleW=100 scaleH=50\r\n"
		+ "char id=65 x=10 y=20 width=6 height=8 xoffset=1 yoffset=2 xadvance=7\r\n"
		+ "char id=66 x=20 y=0 width=5 height=10 xoffset=0 yoffset=0 xadvance=6\r\n"
		+ "char id=32 x=0 y=0 width=0 height=0 xoffset=0 yoffset=10 xadvance=4\r\n"
		+ "kerning first=65 second=66 amount=-2\r\n";
	const float Unit = 1f / 32;

	/// <summary>A text box as a scene holds it, set going by the engine, at font size 10 (one font unit is 1/32).</summary>
	static dTextBox Make (string text, bool fontAtStart = true)
	{
		Game.Launch (0);
		GameObject go = new GameObject ("TextBox");
		go.AddComponent<MeshFilter> ();
		go.AddComponent<MeshRenderer> ();
		dTextBox box = go.AddComponent<dTextBox> ();
		if (fontAtStart) {
			// Setting the private fields before the first step mimics values saved in a scene.
			typeof(dTextBox).GetField ("fontFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (box, new TextAsset (Font));
		}
		typeof(dTextBox).GetField ("text", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (box, text);
		Host.Step ();
		if (!fontAtStart) {
			// This path gives the font after the box has started, and it must produce the same
			// mesh.
			box.font = new TextAsset (Font);
		}
		box.FontSize = 10;
		return box;
	}

	static Mesh MeshOf (dTextBox box)
	{
		return box.GetComponent<MeshFilter> ().sharedMesh;
	}

	static void AssertAt (Vector3 expected, Vector3 actual)
	{
		Assert.Equal (expected.x, actual.x, 4);
		Assert.Equal (expected.y, actual.y, 4);
	}

	[Fact]
	public void TheTextBecomesOneQuadACharacterFromTheFont ()
	{
		dTextBox box = Make ("AB");
		Vector3[] v = MeshOf (box).vertices;
		Vector2[] uv = MeshOf (box).uv;
		// For A, x runs from xoffset 1 to 1 + 6 = 7 and y from 8 down to 0, and its texture
		// rectangle gives u = 10/100 = 0.1 to 16/100 = 0.16 and v = 1 - 20/50 = 0.6 down to 1 -
		// 28/50 = 0.44.
		Assert.Equal (60, v.Length);
		AssertAt (new Vector3 (1, 8, 0) * Unit, v [0]);
		AssertAt (new Vector3 (7, 8, 0) * Unit, v [1]);
		AssertAt (new Vector3 (1, 0, 0) * Unit, v [2]);
		AssertAt (new Vector3 (7, 0, 0) * Unit, v [3]);
		AssertAt (new Vector3 (0.1f, 0.6f, 0), new Vector3 (uv [0].x, uv [0].y, 0));
		AssertAt (new Vector3 (0.16f, 0.44f, 0), new Vector3 (uv [3].x, uv [3].y, 0));
		// B starts at A's advance of 7 and ends at 7 + 5 = 12; slots beyond the text stay at zero.
		AssertAt (new Vector3 (7, 10, 0) * Unit, v [4]);
		AssertAt (new Vector3 (12, 0, 0) * Unit, v [7]);
		Assert.Equal (Vector3.zero, v [8]);
		Assert.Equal (new[] { 0, 1, 3, 2, 0, 3 }, MeshOf (box).triangles [0..6]);

		box.Text = "BA";
		AssertAt (new Vector3 (0, 10, 0) * Unit, MeshOf (box).vertices [0]);
		Assert.Equal (MeshOf (box).vertices, MeshOf (Make ("BA", false)).vertices);

		Game.Launch ();
		Assert.Equal (new Vector3 (14 * 8, 0, 0) * (12f / 8 * Unit), Game.Get<MeshFilter> ("Title").sharedMesh.vertices [55]);
	}

	[Fact]
	public void LayoutFollowsAnchorsNewlinesKerningTabsAndSupportedCharacters ()
	{
		dTextBox box = Make ("AB");
		// The line is 13 wide (advances 7 + 6) and 10 high, so MiddleCenter moves it left by 6.5
		// and down by 5, while LowerRight moves it left by 13.
		box.Anchor = TextAnchor.UpperLeft;
		AssertAt (new Vector3 (7, 0, 0) * Unit, MeshOf (box).vertices [4]);
		box.Anchor = TextAnchor.MiddleCenter;
		AssertAt (new Vector3 (7 - 6.5f, 5, 0) * Unit, MeshOf (box).vertices [4]);
		box.Anchor = TextAnchor.LowerRight;
		AssertAt (new Vector3 (12 - 13, 0, 0) * Unit, MeshOf (box).vertices [7]);

		box.Anchor = TextAnchor.LowerLeft;
		box.Text = "AB\nB";
		// A newline takes a slot of its own without a quad, and earlier lines are raised by one
		// line height of 10.
		AssertAt (new Vector3 (7, 20, 0) * Unit, MeshOf (box).vertices [4]);
		AssertAt (new Vector3 (0, 10, 0) * Unit, MeshOf (box).vertices [12]);
		box.Text = "A\nB";
		Assert.Equal (Vector3.zero, MeshOf (box).vertices [4]);

		box.Text = "A?B";
		// An unsupported character adds neither a quad nor an advance, so B takes the second slot
		// and kerning between A and B still applies, giving 7 - 2 = 5.
		AssertAt (new Vector3 (7, 10, 0) * Unit, MeshOf (box).vertices [4]);
		box.IsKerning = true;
		AssertAt (new Vector3 (5, 10, 0) * Unit, MeshOf (box).vertices [4]);
		box.IsKerning = false;

		box.TabSize = 2;
		box.Text = "A\tB";
		// TabSize 2 expands the tab into two spaces of advance 4, so B starts at 7 + 4 + 4 = 15,
		// and font size 20 doubles every position.
		AssertAt (new Vector3 (15, 10, 0) * Unit, MeshOf (box).vertices [12]);
		box.FontSize = 20;
		AssertAt (new Vector3 (30, 20, 0) * Unit, MeshOf (box).vertices [12]);
	}

	[Fact]
	public void MaximumLengthSizesTheBuffersAndColoursFollowTheGradient ()
	{
		dTextBox box = Make ("AB");
		// MaxLength 1 sizes the buffers for one quad: four vertices and six indices.
		box.MaxLength = 1;
		Assert.Equal (4, MeshOf (box).vertexCount);
		Assert.Equal (6, MeshOf (box).triangles.Length);

		Color red = new Color (1, 0, 0), blue = new Color (0, 0, 1);
		box.TopColor = red;
		box.BottomColor = blue;
		// Without the gradient every vertex takes the top colour; with it the top pair gets the
		// top colour and the bottom pair the bottom colour.
		Assert.Equal (new[] { red, red, red, red }, MeshOf (box).colors);
		box.IsGradient = true;
		Assert.Equal (new[] { red, red, blue, blue }, MeshOf (box).colors);
	}
}
