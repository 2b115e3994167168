using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One glyph of a bitmap font, in font units with y up from the bottom of its line: v0 is its top-left
/// corner and v1 its bottom-right; uv0 and uv1 are the texture coordinates of the same corners.
/// </summary>
public class FontChar
{
	public Vector2 v0;
	public Vector2 v1;
	public Vector2 uv0;
	public Vector2 uv1;
	public int xAdvance;
	public Dictionary<char, int> kernings = new Dictionary<char, int> ();

	/// <summary>
	/// The adjustment before the next character, 0 when the font has none for the pair.
	/// </summary>
	public int GetKerning (char next)
	{
		int amount;
		kernings.TryGetValue (next, out amount);
		return amount;
	}
}
