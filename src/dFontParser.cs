using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Reads the plain text format of the common bitmap font generator: its info, common, char and kerning
/// lines.
/// </summary>
public class dFontParser
{
	public dFont ParseFontFile (TextAsset fontFile)
	{
		dFont font = new dFont ();
		float scaleW = 1;
		float scaleH = 1;
		foreach (string line in fontFile.text.Split ('\n')) {
			string[] tokens = line.Split (new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			if (tokens.Length == 0) {
				continue;
			}
			Dictionary<string, int> values = new Dictionary<string, int> ();
			foreach (string token in tokens) {
				string[] pair = token.Split ('=');
				int value;
				if (pair.Length == 2 && int.TryParse (pair [1], out value)) {
					values [pair [0]] = value;
				}
			}
			if (tokens [0] == "info") {
				// The generator writes a negative size when it matches the character height.
				font.size = Math.Abs (values ["size"]);
			} else if (tokens [0] == "common") {
				font.lineHeight = values ["lineHeight"];
				scaleW = values ["scaleW"];
				scaleH = values ["scaleH"];
			} else if (tokens [0] == "char") {
				font.chars [(char)values ["id"]] = ReadChar (values, font.lineHeight, scaleW, scaleH);
			} else if (tokens [0] == "kerning") {
				FontChar first = font.GetChar ((char)values ["first"]);
				if (first != null) {
					first.kernings [(char)values ["second"]] = values ["amount"];
					font.isKerning = true;
				}
			}
		}
		return font;
	}

	/// <summary>
	/// The file measures y down from the top of the line and of the texture; the glyph's corners are
	/// turned to y up from the bottom of the line, and its uvs to y up from the bottom of the texture.
	/// </summary>
	FontChar ReadChar (Dictionary<string, int> values, int lineHeight, float scaleW, float scaleH)
	{
		int x = values ["x"];
		int y = values ["y"];
		int width = values ["width"];
		int height = values ["height"];
		int top = lineHeight - values ["yoffset"];
		FontChar fontChar = new FontChar ();
		fontChar.v0 = new Vector2 (values ["xoffset"], top);
		fontChar.v1 = new Vector2 (values ["xoffset"] + width, top - height);
		fontChar.uv0 = new Vector2 (x / scaleW, 1 - y / scaleH);
		fontChar.uv1 = new Vector2 ((x + width) / scaleW, 1 - (y + height) / scaleH);
		fontChar.xAdvance = values ["xadvance"];
		return fontChar;
	}
}
