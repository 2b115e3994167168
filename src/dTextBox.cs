/*
 * Renders a bitmap-font string as one mesh of quads, one quad per character slot up to maxLength,
 * in the editor as well as in play. Each property setter stores a value, records the stale part in
 * updateFlag and calls Update_Mesh. Update_Mesh then rebuilds only that part: text layout, buffer
 * size, colors or anchor shift. Start parses the font and allocates the buffers, and the other
 * update paths need both to exist. Calculate_Offset turns the anchor and the measured text size
 * into the start offset that layout and anchor updates share.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
[AddComponentMenu("Framework2D/TextBox")]
public class dTextBox : MonoBehaviour
{
    /// <summary>
    /// Selects which part Update_Mesh rebuilds. Setters set it just before the call, and
    /// Update_Mesh resets it to none.
    /// </summary>
    enum UpdateFlags
    {
        none,
        text,
        length,
        color,
        anchor,
    }

//  Public Variables
    public bool PixelPerfect
    {
        // Only switching the mode on triggers a relayout; switching it off keeps the current mesh.
        set
        {
            if (pixelPerfect != value)
            {
                pixelPerfect = value;

                if (pixelPerfect)
                {
                    updateFlag = UpdateFlags.text;
                    Update_Mesh();
                }
            }
        }
        get { return pixelPerfect; }
    }
    public Camera RenderCamera
    {
        set
        {
            if (renderCamera != value)
            {
                renderCamera = value;

                if (pixelPerfect)
                {
                    updateFlag = UpdateFlags.text;
                    Update_Mesh();
                }
            }
        }
        get { return renderCamera; }
    }
    public int TabSize
    {
        set
        {
            if (tabSize != value)
            {
                // Rebuilds the tab replacement as tabSize spaces (2 gives two spaces), then
                // relayouts so existing tabs take the new width.
                tabSize = value;

                tabSpaces = string.Empty;
                for (int i = 0; i < tabSize; i++)
                {
                    tabSpaces += " ";
                }

                updateFlag = UpdateFlags.text;
                Update_Mesh();
            }
        }
        get { return tabSize; }
    }

    public Material FontMaterial
    {
        set
        {
            if (fontMaterial != value)
            {
                fontMaterial = value;
                GetComponent<MeshRenderer>().sharedMaterial = fontMaterial;
            }
        }
        get { return fontMaterial; }
    }
    public string Text
    {
        set
        {
            if (text != value)
            {
                text = value;
                updateFlag = UpdateFlags.text;
                Update_Mesh();
            }
        }
        get { return text; }
    }
    public TextAsset font
    {
        set
        {
            if (fontFile != value)
            {
                fontFile = value;

                // The font must be parsed before Update_Mesh, because the layout reads
                // currentFont. The buffers are (re)allocated too, since a box started without a
                // font has none.
                currentFont = fontParser.ParseFontFile(fontFile);

                // The length path also rebuilds the triangles and colors, and then calls
                // Update_Text.
                updateFlag = UpdateFlags.length;
                Update_Mesh();
            }
        }
        get { return fontFile; }
    }

    public float FontSize
    {
        set
        {
            if (fontSize != value)
            {
                fontSize = value;
                updateFlag = UpdateFlags.text;
                Update_Mesh();
            }
        }
        get { return fontSize; }
    }
    public int MaxLength
    {
        set
        {
            if (maxLength != value)
            {
                maxLength = value;

                // A new slot count needs fresh vertex, UV, color and triangle arrays, not just new
                // positions.
                updateFlag = UpdateFlags.length;
                Update_Mesh();
            }
        }
        get { return maxLength; }
    }

    public bool IsGradient
    {
        set
        {
            if (isGradient != value)
            {
                isGradient = value;
                updateFlag = UpdateFlags.color;
                Update_Mesh();
            }
        }
        get { return isGradient; }
    }

    public Color TopColor
    {
        set
        {
            if (topColor != value)
            {
                topColor = value;
                updateFlag = UpdateFlags.color;
                Update_Mesh();
            }
        }
        get { return topColor; }
    }
    public Color BottomColor
    {
        set
        {
            if (bottomColor != value)
            {
                bottomColor = value;
                updateFlag = UpdateFlags.color;
                Update_Mesh();
            }
        }
        get { return bottomColor; }
    }

    public TextAnchor Anchor
    {
        set
        {
            if (anchor != value)
            {
                anchor = value;
                // The anchor path shifts the existing vertices by the change in offset instead of
                // laying out the text again.
                updateFlag = UpdateFlags.anchor;
                Update_Mesh();
            }
        }
        get { return anchor; }
    }

    public bool IsKerning
    {
        set
        {
            if (isKerning != value)
            {
                isKerning = value;

                // Kerning changes the advances, so the whole text is laid out again.
                updateFlag = UpdateFlags.text;
                Update_Mesh();
            }
        }
        get { return isKerning; }
    }

//  Private Variables - Unity
    private static dFontParser fontParser = new dFontParser();

    /// <summary>
    /// Text as set. The mesh is built from parseText, a filtered copy with tabs expanded.
    /// </summary>
    [SerializeField]
    private string text = string.Empty;
    private string parseText;
    /// <summary>
    /// Replacement for each tab, kept in step with tabSize by the setter and by Initialize.
    /// </summary>
    private string tabSpaces = "    ";

    //  font
    [SerializeField]
    private TextAsset fontFile;
    [SerializeField]
    private float fontSize = 12;
    [SerializeField]
    private bool isGradient;
    [SerializeField]
    private Material fontMaterial;
    [SerializeField]
    private Camera renderCamera;
    /// <summary>
    /// Number of quads in the mesh. Characters past this count are not drawn, and each newline and
    /// each space from an expanded tab uses a slot.
    /// </summary>
    [SerializeField]
    private int maxLength = 15;
    [SerializeField]
    private bool isKerning = false;

    //  Color
    [SerializeField]
    private Color topColor = Color.white;
    [SerializeField]
    private Color bottomColor = Color.white;

    //  Alignment
    [SerializeField]
    private TextAnchor anchor = TextAnchor.LowerLeft;

    //  tab setting
    [SerializeField]
    private int tabSize = 4;


    //  Pixel Perfect
    [SerializeField]
    private bool pixelPerfect = false;

    //  Update Flag
    private UpdateFlags updateFlag = UpdateFlags.none;

//  Private Variables - System
    private float pixelToUnit = dUtility.PIXEL_UNIT; //  1/32
    /// <summary>
    /// Anchor offset in world units, computed by Calculate_Offset and added to every glyph vertex.
    /// </summary>
    private Vector2 offset = Vector2.zero;

    private dFont currentFont;
    private Mesh mesh;

    private Vector3[] vertices;
    private Vector2[] uvs;
    private Color[] colors;
    private float fontScale;

    private void Awake()
    {
        //  Setup Mesh
        MeshFilter mf = GetComponent<MeshFilter>();
        // The mesh is kept on the MeshFilter, so the box reuses it; a new mesh is made only when
        // none is assigned.
        mesh = mf.sharedMesh;

        if (mesh == null)
        {
            mesh = new Mesh();
            mf.sharedMesh = mesh;
        }
    }
    private void Start()
    {
        // Without a font nothing is allocated. Assigning the font later parses it and builds the
        // buffers.
        if (fontFile == null)
        {
            return;
        }

        currentFont = fontParser.ParseFontFile(fontFile);
        Update_MaxLength();

        mesh.RecalculateBounds();
    }

    /// <summary>
    /// Copies every setting straight into the fields and rebuilds the tab string without touching
    /// the mesh, so the mesh matches these settings only after a length rebuild.
    /// </summary>
    private void Initialize(
        string _text,
        int _maxLength,
        int _tabSize,
        TextAsset _font,
        float _fontSize,
        Material _fontMaterial,
        Camera _renderCamera,
        Color _topColor,
        Color _bottomColor,
        TextAnchor _anchor,
        bool _isGradient,
        bool _pixelPerfect,
        bool _isKerning)
    {
        text = _text;
        maxLength = _maxLength;
        fontFile = _font;
        fontSize = _fontSize;
        fontMaterial = _fontMaterial;
        renderCamera = _renderCamera;
        topColor = _topColor;
        bottomColor = _bottomColor;
        anchor = _anchor;
        isGradient = _isGradient;
        isKerning = _isKerning;
        pixelPerfect = _pixelPerfect;
        tabSize = _tabSize;

        tabSpaces = string.Empty;
        for (int i = 0; i < tabSize; i++)
        {
            tabSpaces += " ";
        }
    }

//  Private Variables - Function
    public void Update_Mesh()
    {
        // Runs at most one rebuild per call, chosen by updateFlag. With none it changes nothing,
        // and either way the flag ends as none.
        if (updateFlag == UpdateFlags.text)
        {
            Update_Text();
        }
        else if (updateFlag == UpdateFlags.length)
        {
            Update_MaxLength();
        }
        else if (updateFlag == UpdateFlags.color)
        {
            Update_Colors();
        }
        else if (updateFlag == UpdateFlags.anchor)
        {
            Update_Anchor();
        }

        updateFlag = UpdateFlags.none;

        return;
    }

    private void Update_Text()
    {
        // parseText is the text after RemoveUnsupportedCharacters and tab expansion, so slot i
        // follows parseText[i], not text[i].
        parseText = currentFont.RemoveUnsupportedCharacters(text);
        parseText = parseText.Replace("\t", tabSpaces);

        float charOffsetX = 0;
        float charOffsetY = 0;

        // Must run after parseText is set, because the offset is measured from the filtered text.
        Calculate_Offset();

        // fontScale is current only because Calculate_Offset just ran. For example, fontSize 24
        // with a 48-pixel font gives 0.5 × 1/32 = 0.015625 world units per font pixel.
        float scale = fontScale * pixelToUnit;

        //  Update Mesh
        for (int i = 0; i < maxLength; i++)
        {
            //  Text
            if (i < parseText.Length)
            {
                // Every slot up to maxLength is written on each pass. Shorter text therefore
                // leaves no stale glyphs, and text beyond maxLength is cut off.
                char curChar = parseText[i];
                if (curChar == '\n')//  New Line
                {
                    // A newline resets x and moves down one scaled line height. Its own slot
                    // collapses like an unused one, so no earlier glyph stays drawn there.
                    charOffsetX = 0;
                    charOffsetY -= (currentFont.lineHeight * scale);
                    vertices[i * 4] = vertices[i * 4 + 1] = vertices[i * 4 + 2] = vertices[i * 4 + 3] = Vector3.zero;
                    uvs[i * 4] = uvs[i * 4 + 1] = uvs[i * 4 + 2] = uvs[i * 4 + 3] = Vector2.zero;
                }
                else
                {
                    // Quad corners are 0 at (v0.x, v0.y), 1 at (v1.x, v0.y), 2 at (v0.x, v1.y) and
                    // 3 at (v1.x, v1.y). Each corner is scaled and shifted by the anchor offset
                    // and the pen position, and the UV corners follow the same order.
                    FontChar fChar = currentFont.GetChar(curChar);

                    //  Update Mesh
                    //  Vertex
                    vertices[i * 4] = new Vector3(offset.x + charOffsetX + fChar.v0.x * scale, offset.y + charOffsetY + fChar.v0.y * scale, 0);
                    vertices[i * 4 + 1] = new Vector3(offset.x + charOffsetX + fChar.v1.x * scale, offset.y + charOffsetY + fChar.v0.y * scale, 0);
                    vertices[i * 4 + 2] = new Vector3(offset.x + charOffsetX + fChar.v0.x * scale, offset.y + charOffsetY + fChar.v1.y * scale, 0);
                    vertices[i * 4 + 3] = new Vector3(offset.x + charOffsetX + fChar.v1.x * scale, offset.y + charOffsetY + fChar.v1.y * scale, 0);

                    //  UV
                    uvs[i * 4] = new Vector2(fChar.uv0.x, fChar.uv0.y);
                    uvs[i * 4 + 1] = new Vector2(fChar.uv1.x, fChar.uv0.y);
                    uvs[i * 4 + 2] = new Vector2(fChar.uv0.x, fChar.uv1.y);
                    uvs[i * 4 + 3] = new Vector2(fChar.uv1.x, fChar.uv1.y);

                    //  OffsetX
                    charOffsetX += fChar.xAdvance * scale;
                    
                    //  Kerning
                    if (isKerning && currentFont.isKerning && i < parseText.Length - 1)
                    {
                        // Kerning for the pair with the next character is added after the advance,
                        // and only when both the box and the font enable it. The last character
                        // has no pair.
                        charOffsetX += fChar.GetKerning(parseText[i + 1]) * scale;
                    }
                }
            }
                //  Empty Space
            else
            {
                // Unused slots collapse to a single point with zero UVs, so they draw nothing.
                vertices[i * 4] = vertices[i * 4 + 1] = vertices[i * 4 + 2] = vertices[i * 4 + 3] = Vector3.zero;
                uvs[i * 4] = uvs[i * 4 + 1] = uvs[i * 4 + 2] = uvs[i * 4 + 3] = Vector2.zero;
            }
        }

        // Only positions and UVs are pushed here; colors and triangles come from Update_MaxLength
        // and Update_Colors.
        mesh.vertices = vertices;
        mesh.uv = uvs;

        return;
    }
    private void Update_Anchor()
    {
        // Shifts by the difference between the new and old offsets: going from (0, -0.5) to (-2,
        // -0.5) moves every vertex 2 units left. The offset is measured from the last parseText,
        // so that text must be current.
        Vector2 oldOffset = offset;
        Calculate_Offset();
        oldOffset = offset - oldOffset;
        Vector3 vOffset = new Vector3(oldOffset.x, oldOffset.y, 0);

        int vCount = mesh.vertexCount;
        for (int i = 0; i < vCount; i++)
        {
            vertices[i] += vOffset;
        }

        mesh.vertices = vertices;

        return;
    }
    private void Update_MaxLength()
    {
        // Clearing first drops the old triangles, so smaller arrays can be assigned without
        // indices pointing past the vertices.
        mesh.Clear();
        // Four vertices and six indices per slot; maxLength 15 gives 60 vertices and 90 indices.
        int vCount = maxLength*4;

        vertices = new Vector3[vCount];
        uvs = new Vector2[vCount];
        colors = new Color[vCount];

        int[] tris = new int[maxLength * 6];

        //  Init Vertices
        Update_Text();
        // Without a gradient both rows take topColor. This local hides the field of the same name.
        Color bottomColor = isGradient ? this.bottomColor : topColor;
        for (int i = 0; i < maxLength; i++)
        {
            //  Init Color
            colors[i * 4] = colors[i * 4 + 1] = topColor;
            // Corners 0 and 1 share the v0.y edge and take topColor, while 2 and 3 take the bottom
            // color. Triangles 0-1-3 and 2-0-3 split each quad along the diagonal from corner 0 to
            // corner 3.
            colors[i * 4 + 2] = colors[i * 4 + 3] = bottomColor;

            //  Init Triangle
            tris[i * 6] = i * 4;
            tris[i * 6 + 1] = i * 4 + 1;
            tris[i * 6 + 2] = i * 4 + 3;
            tris[i * 6 + 3] = i * 4 + 2;
            tris[i * 6 + 4] = i * 4;
            tris[i * 6 + 5] = i * 4 + 3;
        }
        mesh.triangles = tris;
        mesh.colors = colors;

        return;
    }
    private void Update_Colors()
    {
        // Rewrites the colors in place, four at a time. It relies on the buffers from
        // Update_MaxLength, so the array length is maxLength × 4.
        Color bottomColor = isGradient ? this.bottomColor : topColor;

        int vCount = colors.Length;
        for (int i = 0; i < vCount; i += 4)
        {
            colors[i] = colors[i + 1] = topColor;
            colors[i + 2] = colors[i + 3] = bottomColor;
        }

        mesh.colors = colors;
    }

    private void Calculate_Offset()
    {
        // Also sets fontScale, which Update_Text reads right after calling this method.
        fontScale = fontSize / currentFont.size;

        float scale = fontScale * pixelToUnit;

        Vector2 textSize;
        // The size is in font pixels, measured from parseText, and the anchor is applied before
        // scaling to world units.
        currentFont.Calculate_Size(isKerning, parseText, out textSize);

        float charHeight = currentFont.lineHeight;

        // Left, center and right set x to 0, minus half the width or minus the full width. Upper,
        // middle and lower set y to minus one line height plus 0, half or all of the text height.
        // With textSize (100, 40) and lineHeight 20, MiddleCenter gives (-50, 0) before scaling.
        switch (anchor)
        {
            case TextAnchor.LowerLeft:
                {
                    offset.x = 0;
                    offset.y = textSize.y - charHeight;
                    break;
                }
            case TextAnchor.MiddleLeft:
                {
                    offset.x = 0;
                    offset.y = textSize.y / 2 - charHeight;
                    break;
                }
            case TextAnchor.UpperLeft:
                {
                    offset.x = 0;
                    offset.y = 0 - charHeight;
                    break;
                }
            case TextAnchor.LowerCenter:
                {
                    offset.x = -textSize.x / 2;
                    offset.y = textSize.y - charHeight;
                    break;
                }
            case TextAnchor.MiddleCenter:
                {
                    offset.x = -textSize.x / 2;
                    offset.y = textSize.y / 2 - charHeight;
                    break;
                }
            case TextAnchor.UpperCenter:
                {
                    offset.x = -textSize.x / 2;
                    offset.y = 0 - charHeight;
                    break;
                }
            case TextAnchor.LowerRight:
                {
                    offset.x = -textSize.x;
                    offset.y = textSize.y - charHeight;
                    break;
                }
            case TextAnchor.MiddleRight:
                {
                    offset.x = -textSize.x;
                    offset.y = textSize.y / 2 - charHeight;
                    break;
                }
            case TextAnchor.UpperRight:
                {
                    offset.x = -textSize.x;
                    offset.y = 0 - charHeight;
                    break;
                }
            default:
                {
                    offset = Vector2.zero;
                    break;
                }
        }

        // Converts the pixel offset to world units; (-50, 0) at scale 0.015625 becomes (-0.78125,
        // 0).
        offset *= scale;

        return;
    }
}
