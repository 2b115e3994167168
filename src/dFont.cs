using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A parsed bitmap font: its native size, line height and glyphs.
/// </summary>
public class dFont
{
	public int size;
	public int lineHeight;
	public bool isKerning;
	public Dictionary<char, FontChar> chars = new Dictionary<char, FontChar> ();

	public FontChar GetChar (char c)
	{
		FontChar fontChar;
		chars.TryGetValue (c, out fontChar);
		return fontChar;
	}

	/// <summary>
	/// Keeps the characters the font has, newlines (the layout breaks lines on them) and tabs (expanded
	/// to spaces afterwards).
	/// </summary>
	public string RemoveUnsupportedCharacters (string text)
	{
		StringBuilder kept = new StringBuilder ();
		foreach (char c in text) {
			if (c == '\n' || c == '\t' || chars.ContainsKey (c)) {
				kept.Append (c);
			}
		}
		return kept.ToString ();
	}

	/// <summary>
	/// In font units: x is the widest line's advance, with kerning when asked, and y the number of lines
	/// times lineHeight.
	/// </summary>
	public void Calculate_Size (bool isKerning, string text, out Vector2 size)
	{
		float width = 0;
		float lineWidth = 0;
		int lines = 1;
		for (int i = 0; i < text.Length; i++) {
			if (text [i] == '\n') {
				lines++;
				lineWidth = 0;
				continue;
			}
			FontChar fontChar = GetChar (text [i]);
			lineWidth += fontChar.xAdvance;
			if (isKerning && this.isKerning && i < text.Length - 1) {
				lineWidth += fontChar.GetKerning (text [i + 1]);
			}
			if (lineWidth > width) {
				width = lineWidth;
			}
		}
		size = new Vector2 (width, lines * lineHeight);
	}
}
