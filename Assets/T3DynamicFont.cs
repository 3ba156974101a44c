/*
 * Builds a text mesh from a Unity dynamic font. PrintText requests glyphs, optionally strips color
 * tags and wraps lines, lays out one quad per visible character around the chosen anchor, adds
 * shadow or outline copies, and uploads the result through CrateMesh. Commit registers the
 * component in a static list keyed by font name before printing. OnFontChanged then re-commits
 * every component sharing that font when the font texture is rebuilt. The text setter also appends
 * to a running string whose glyphs are re-requested on each rebuild until ClearStringBuffer
 * empties it. CalculatePrintedSize returns half sizes, which GetPivotOffset's caller and
 * GetLineWidth double back.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode, RequireComponent(typeof(MeshRenderer)), RequireComponent(typeof(MeshFilter))]
public class T3DynamicFont : MonoBehaviour {

    [SerializeField, HideInInspector]
    public Font _Font;
    /// <summary>
    /// Extra horizontal advance added after every glyph, both in layout and in width measurement.
    /// </summary>
    [SerializeField, Range(-10, 100), HideInInspector]
    public int _SpacingX;
    /// <summary>
    /// Extra gap between lines; each newline advances by _FontSize plus this value.
    /// </summary>
    [SerializeField, Range(-10, 100), HideInInspector]
    public int _SpacingY;
    [SerializeField, HideInInspector]
    public bool _FontSplitLine;
    /// <summary>
    /// Wrap limit compared against summed glyph advances (including _SpacingX) in MakeSplitLine; it
    /// is only used when _FontSplitLine is set.
    /// </summary>
    [SerializeField, HideInInspector]
    public int _FontSplitLineWidth;
    /// <summary>
    /// When set, MakeSplitLine truncates at the first overflow and appends two dots instead of
    /// breaking lines.
    /// </summary>
    [SerializeField, HideInInspector]
    public bool _FontSplitLineCut;
    /// <summary>
    /// Enables ParseTag, so &lt;c:RRGGBB&gt;...&lt;/c&gt; runs are colored per glyph.
    /// </summary>
    [SerializeField, HideInInspector]
    public bool _FontTag;
    [SerializeField, HideInInspector]
    public FontStyle _FontStyle;

    [SerializeField, HideInInspector]
    public Color _Color = Color.white;
    [SerializeField, Range(12, 300), HideInInspector]
    public int _FontSize = 24;
    [SerializeField, HideInInspector]
    public Vector2 _EffectShadowBias = Vector2.zero;
    [SerializeField, HideInInspector]
    public int _EffectWidth = 1;
    [SerializeField, HideInInspector]
    public Color _EffectColor = Color.white;
    public enum Effect { None, Shadow, Outline }
    [SerializeField, HideInInspector]
    public Effect _EffectStyle;

    /// <summary>
    /// The horizontal part decides Align and the x pivot, and the vertical part decides the y pivot
    /// in GetPivotOffset; the three Left_ values skip per-line Align.
    /// </summary>
    public enum AlignAnchor { Left_T, Top, Right_T, Left_C, Center, Right_C, Left_B, Bottom, Right_B };
    [SerializeField, HideInInspector]
    public AlignAnchor _Anchor = AlignAnchor.Center;

    #region free..

    [SerializeField, HideInInspector]
    private string _Text = string.Empty;
    /// <summary>
    /// The setter does not rebuild the mesh, so Commit or PrintText must follow. Each assignment
    /// also appends to _strSum, which keeps growing until ClearStringBuffer.
    /// </summary>
    public string text
    {
        get 
	    { 
		    return _Text;
	    }
        set
        {
            _Text = value;
            _strSum += _Text;
        }
    }

    #endregion

    #region interface

    /// <summary>
    /// Afterwards, glyph requests cover only DEFAULT_STRING and texts assigned from then on.
    /// </summary>
    public void ClearStringBuffer()
    {
        _strSum = string.Empty;
    }

    #endregion

    #region runtime data

    /// <summary>
    /// Vertical baseline shift set by RecalculateDynamicOffset and subtracted from every glyph's y
    /// in PrintText.
    /// </summary>
    private float _fOffset;
    /// <summary>
    /// Half-size of the printed block as returned by CalculatePrintedSize, kept for GetLineWidth.
    /// </summary>
    private Vector2 _CalculateSize;
    private MeshFilter _mf;
    private Mesh _mesh;
    private string _strFontName;
    private static Shader _shader;
    private string _strShowText = string.Empty;
    private List<Vector3> _listVert = new List<Vector3>();
    private List<Vector2> _listUV = new List<Vector2>();
    private List<Color32> _listColor = new List<Color32>();
    private Color32[] _aBasicColor = new Color32[4];
    /// <summary>
    /// One color run from ParseTag. iStart and iEnd are inclusive indices in the tag-stripped text,
    /// and the Fix fields count newlines that MakeSplitLine inserted before or inside the run.
    /// aColor holds one color per quad vertex.
    /// </summary>
    public class STTag
    {
        public int iStart;
        public int iEnd;
        public int iStartFix;
        public int iEndFix;
        public Color32[] aColor = new Color32[4];
    }
    private List<STTag> _listTag = new List<STTag>();
    /// <summary>
    /// Every string ever assigned through text, concatenated; it is requested together with
    /// DEFAULT_STRING so those glyphs are kept in the font texture.
    /// </summary>
    private string _strSum = string.Empty;

    /// <summary>
    /// Y position of the current line during PrintText; afterwards it holds the total height read
    /// by GetLineHeight.
    /// </summary>
    private float _fLineWidht;
    /// <summary>
    /// Font size at the last glyph request in RecalculateDynamicOffset, so that request repeats
    /// only when _FontSize changes.
    /// </summary>
    private int _FontSizeLast;
    #endregion

    /// <summary>
    /// Caches the MeshFilter and forces normal style before any layout. With no font nothing else
    /// happens; serialized text is printed right away.
    /// </summary>
    void Awake()
    {
        _mf = GetComponent<MeshFilter>();
        _FontStyle = FontStyle.Normal;
    
        if (null == _Font)
            return;
        ChangeFont();
        if (_Font.material != this.renderer.sharedMaterial)
        {
            this.renderer.sharedMaterial = _Font.material;
        }
        if (null != _Text && _Text.Length != 0)
        {
            Commit();
        }
    }

    /// <summary>
    /// Unregisters this component from its font's list and drops destroyed entries. Without a font
    /// a fresh empty STFont is used, so both loops do nothing. The mesh is DontSave and created
    /// here, so it is destroyed explicitly.
    /// </summary>
    void OnDestroy()
    {
        STFont stf = (null != _Font) ? FindData() : new STFont();
        for (int i=0; i<stf.list.Count; i++)
        {
            if(this == stf.list[i])
            {
                stf.list.RemoveAt(i);
                break;
            }
        }

        for (int i = 0; i < stf.list.Count; i++)
        {
            T3DynamicFont dff = stf.list[i];
            if(null == dff)
            {
                stf.list.RemoveAt(i);
            }
        }
        if (null != _mesh)
        {
            _mesh.Clear();
            Object.DestroyImmediate(_mesh);
        }
    }

    /// <summary>
    /// Puts the font's own material on the renderer and switches that shared material to the
    /// T3/Dynamic Font shader, which changes it for every renderer using this font's material. The
    /// shader lookup is cached in a static field shared by all instances. _Font must not be null.
    /// </summary>
    public void ChangeFont()
    {
        if (_Font.material != this.renderer.sharedMaterial)
        {
            this.renderer.sharedMaterial = _Font.material;
        }

        if (null == _shader)
        {
            _shader = Shader.Find("T3/Dynamic Font");
        }
        if (this.renderer.sharedMaterial.shader != _shader)
        {
            this.renderer.sharedMaterial.shader = _shader;
        }
    }

    #region STFont

    /// <summary>
    /// Registry entry listing the components currently drawing with one font.
    /// </summary>
    private class STFont
    {
        public List<T3DynamicFont> list = new List<T3DynamicFont>();
    }

    /// <summary>
    /// Keyed by font name, so two fonts with the same name share one list.
    /// </summary>
    private static Dictionary<string, STFont> _dicFont = new Dictionary<string,STFont>();

    #endregion

    /// <summary>
    /// If the font changed since the last commit, this component is removed from the old name's
    /// list. It is then added once to the current font's list before the mesh is rebuilt. A null
    /// font leaves everything unchanged.
    /// </summary>
    public void Commit()
    {
        if (null == _Font)
            return;

        STFont stf = null;
        if (_strFontName != _Font.name)
        {
            if (null != _strFontName && _dicFont.ContainsKey(_strFontName))
            {
                stf = _dicFont[_strFontName];
                for (int i=0; i<stf.list.Count; i++)
                {
                    if (this == stf.list[i])
                    {
                        stf.list.RemoveAt(i);
                        break;
                    }
                }
            }
            _strFontName = _Font.name;
        }
        stf = FindData();

        T3DynamicFont dff = null;
        for (int i=0; i<stf.list.Count; i++)
        {
            if(this == stf.list[i])
            {
                dff = stf.list[i];
                break;
            }
        }
        if (null == dff) 
        {
            stf.list.Add(this);
        }

        PrintText();
    }

    /// <summary>
    /// Returns the list for _Font.name, creating and storing an empty one on first use.
    /// </summary>
    private STFont FindData()
    {
        STFont stf = null;
        if (!_dicFont.ContainsKey(_Font.name))
        {
            stf = new STFont();
            _dicFont.Add(_Font.name, stf);
        }
        else
        {
            stf = _dicFont[_Font.name];
        }

        return stf;
    }

    /// <summary>
    /// Characters requested along with the text on every glyph request.
    /// </summary>
    static string DEFAULT_STRING = @"abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789`~!@#$%^&*()_+|-=[]{};':,./<>?""\";
    /// <summary>
    /// A zero _FontSize falls back to the size of the first characterInfo entry, or 10 if there is
    /// none. The rebuild callback is attached only around this request, so a texture rebuild during
    /// it re-commits every component using this font.
    /// </summary>
    void UpdateFont()
    {
        if (_FontSize == 0)
        {
            _FontSize = _Font.characterInfo.Length > 0 ? _Font.characterInfo[0].size : 10;
        }

        _Font.textureRebuildCallback = OnFontChanged;
        _Font.RequestCharactersInTexture(DEFAULT_STRING + _Text, _FontSize, _FontStyle);
        _Font.textureRebuildCallback = null;
    }

    /// <summary>
    /// Turns each group of four vertices into two triangles, (i, i+1, i+2) and (i+2, i+3, i), so 8
    /// vertices give 12 indices. The mesh is reused and cleared between prints. Nothing happens
    /// until Awake has cached the MeshFilter.
    /// </summary>
    private void CrateMesh()
    {
        if (null != _mf)
        {
            int lenIdx = (_listVert.Count / 2) * 3;
            int[] arrIdx = new int[lenIdx];

            int idx = 0;
            for (int i = 0; i < _listVert.Count; i += 4)
            {
                arrIdx[idx++] = i;
                arrIdx[idx++] = i + 1;
                arrIdx[idx++] = i + 2;

                arrIdx[idx++] = i + 2;
                arrIdx[idx++] = i + 3;
                arrIdx[idx++] = i;
            }

            if (null == _mesh)
            {
                _mesh = new Mesh();
            }
            else
            {
                _mesh.Clear();
            }
            // Keeps the generated mesh out of saved scenes; Awake rebuilds it from the serialized
            // text.
            _mesh.hideFlags = HideFlags.DontSave;
            _mesh.vertices = _listVert.ToArray();
            _mesh.uv = _listUV.ToArray();
            _mesh.colors32 = _listColor.ToArray();
            _mesh.triangles = arrIdx;
            _mesh.RecalculateBounds();
            _mf.mesh = _mesh;
        }
    }

    private void Align(int indexOffset, int x, int lineWidth)
    {
        int size = _FontSize;
        if (size > 0)
        {
            float off = 0;

            switch (_Anchor)
            {
                case AlignAnchor.Top:
                case AlignAnchor.Center:
                case AlignAnchor.Bottom:
                    off = Mathf.RoundToInt(lineWidth - x * _FontSize / 2);
                    if (off < 0)
                    {
                        off = 0;
                    }
                    off /= _FontSize;
                    break;
                default:
                    off = Mathf.RoundToInt((lineWidth - x * _FontSize / 2) * 2);
                    if (off < 0)
                    {
                        off = 0;
                    }
                    off /= _FontSize;
                    break;
            }

            for (int i = indexOffset; i < _listVert.Count; i++)
            {
                Vector3 v = _listVert[i];
                v.x += off;
                _listVert[i] = v;
            }
        }
    }

    /// <summary>
    /// Measures in glyph units. Width is the widest line of summed advances plus _SpacingX, and
    /// height is one line height plus _SpacingY per line. Control characters and glyphs the font
    /// lacks are skipped. Both values are halved when _FontSize is positive: size 24, spacing 4 and
    /// two lines give y = (28+28)*0.5 = 28.
    /// </summary>
    private Vector2 CalculatePrintedSize()
    {
        Vector2 size = Vector2.zero;

        int ilen = 0;
        if(null != _strShowText)
        {
            ilen = _strShowText.Length;
        }
        int maxX = 0;
        int tempX = 0;
        int maxY = 0;
        int lineHeight = _FontSize;
        int offY = (lineHeight + _SpacingY);

        CharacterInfo ch;
        for (int idx = 0; idx < ilen; ++idx)
        {
            char c = _strShowText[idx];
            if (c == '\n')
            {
                if (tempX > maxX) maxX = tempX;
                tempX = 0;
                maxY += offY;
                continue;
            }
            if (c < ' ') continue;

            if (_Font.GetCharacterInfo(c, out ch, _FontSize, _FontStyle) == false) continue;
            tempX += (int)(_SpacingX + ch.width);
        }

        float oop = (lineHeight > 0) ? 0.5f : 1f;
        size.x = ((tempX > maxX) ? tempX : maxX) * oop;
        size.y = (maxY + offY) * oop;

        return size;
    }

    /// <summary>
    /// The vertical term is _FontSize*0.65*yMax/_fOffset for the reference glyph; size 24, yMax 18
    /// and offset 24 give 11.7. The x part is 0, half or all of the half-width for left, centered
    /// and right anchors. The y part moves down by 0, half or all of the half-height for top,
    /// center and bottom anchors.
    /// </summary>
    private Vector2 GetPivotOffset(ref Vector2 CalculateSize, CharacterInfo infoChar)
    {
        float offdDynamic = _FontSize * 0.65f / ((float)_fOffset / infoChar.vert.yMax);

        switch (_Anchor)
        {
            case AlignAnchor.Left_T:
                return new Vector2(0f, offdDynamic);
            case AlignAnchor.Left_C:
                return new Vector2(0f, -CalculateSize.y / 2f + offdDynamic);
            case AlignAnchor.Left_B:
                return new Vector2(0f, -CalculateSize.y + offdDynamic);
            case AlignAnchor.Top:
                return new Vector2(CalculateSize.x / 2f, offdDynamic);
            default:
                return new Vector2(CalculateSize.x / 2f, -CalculateSize.y / 2f + offdDynamic);
            case AlignAnchor.Bottom:
                return new Vector2(CalculateSize.x / 2f, -CalculateSize.y + offdDynamic);
            case AlignAnchor.Right_T:
                return new Vector2(CalculateSize.x, offdDynamic);
            case AlignAnchor.Right_C:
                return new Vector2(CalculateSize.x, -CalculateSize.y / 2f + offdDynamic);
            case AlignAnchor.Right_B:
                return new Vector2(CalculateSize.x, -CalculateSize.y + offdDynamic);
        }
    }

    /// <summary>
    /// Repeats the glyph request when _FontSize differs from the last one, then sets _fOffset to
    /// _FontSize plus ch.vert.yMax and reports whether it changed. ch is a default CharacterInfo
    /// here, so its yMax is 0 and the offset equals _FontSize. An infinite offset is left as it is.
    /// </summary>
    public bool RecalculateDynamicOffset()
    {
        CharacterInfo ch = new CharacterInfo();

        if (!float.IsInfinity(_fOffset))
        {
            if (_FontSizeLast != _FontSize)
            {
                _Font.textureRebuildCallback = OnFontChanged;
                _Font.RequestCharactersInTexture(DEFAULT_STRING + _strSum, _FontSize, _FontStyle);
                _Font.textureRebuildCallback = null;
                _FontSizeLast = _FontSize;
            }

            float newOffset = _FontSize + ch.vert.yMax;
            if (!object.Equals(_fOffset, newOffset))
            {
                _fOffset = newOffset;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Unity calls this when the font texture is rebuilt, which moves glyphs and invalidates their
    /// UVs. It re-requests the glyphs and re-commits every component registered under this font
    /// name, this one included.
    /// </summary>
    void OnFontChanged()
    {
        _Font.RequestCharactersInTexture(DEFAULT_STRING + _strSum, _FontSize, _FontStyle);

        if (_dicFont.ContainsKey(_Font.name))
        {
            STFont stf = _dicFont[_Font.name];
            for (int i=0; i<stf.list.Count; i++)
            {
                stf.list[i].Commit();
            }
        }
    }

    /// <summary>
    /// Undoes the halving in CalculatePrintedSize and applies the transform's x scale.
    /// </summary>
    public int GetLineWidth()
    {
        return (int)((_CalculateSize.x + _SpacingX) * this.transform.localScale.x * 2.0f);
    }

    public int GetLineHeight()
    {
        return (int)_fLineWidht;
    }

    /// <summary>
    /// Returns the advance (glyph width plus _SpacingX) and the height (glyph size plus _SpacingY)
    /// of one character. The result is zero when the font has no info for it at the current size
    /// and style.
    /// </summary>
    public Vector2 GetCharInfo(char c)
    {
        CharacterInfo ch;
        if(_Font.GetCharacterInfo(c,out ch, _FontSize, _FontStyle))
        {
            int cx = (int)(_SpacingX + ch.width);
            int cy = _SpacingY + ch.size;
            return new Vector2(cx, cy);
        }

        return new Vector2(0, 0);
    }

    /// <summary>
    /// Eight hex digits are read as RRGGBBAA and any other length as RRGGBB with alpha 255, so
    /// ff8800 gives (255,136,0,255). Non-hex input throws, which ParseTag catches.
    /// </summary>
    private static Color32 GetColor32(string strValue)
    {
        uint rgb = uint.Parse(strValue, System.Globalization.NumberStyles.HexNumber | System.Globalization.NumberStyles.AllowHexSpecifier);
        if(strValue.Length == 8)
        {
            byte r = (byte)((rgb >> 24) & 0xff);
            byte g = (byte)((rgb >> 16) & 0xff);
            byte b = (byte)((rgb >> 8) & 0xff);
            byte a = (byte)((rgb) & 0xff);

            return new Color32(r, g, b, a);
        }
        byte r2 = (byte)((rgb >> 16) & 0xff);
        byte g2 = (byte)((rgb >> 8) & 0xff);
        byte b2 = (byte)((rgb) & 0xff);

        return new Color32(r2, g2, b2, 255);
    }

    /// <summary>
    /// Sums character advances and, once the sum exceeds iWidth, breaks after the overflowing
    /// character, so that character stays on the line. With width 50 and advances of 20, the break
    /// comes after the third character (60 &gt; 50). In cut mode the result is the text up to that
    /// character plus two dots, and the loop ends. Existing newlines reset the count.
    /// </summary>
    public string MakeSplitLine(string strText, int iWidth, bool bCut)
    {
        string strRt = string.Empty;
        string strSpilt = string.Empty;
        int iLen = 0;

        int iOffset = 0;
        for (int j = 0; j < strText.Length; j++)
        {
            strSpilt += strText[j];
            Vector2 v2 = GetCharInfo(strText[j]);
            iLen += (int)v2.x;

            if (iLen > iWidth)
            {
                if (bCut)
                {
                    strRt = strSpilt + "..";
                    strSpilt = string.Empty;
                    j = strText.Length;
                }
                else
                {
                    strRt += strSpilt + "\n";
                    strSpilt = string.Empty;

                    iLen = 0;
                    // Each inserted newline shifts tag runs that start later by one and lengthens
                    // a run containing j by one, keeping them aligned with the new string.
                    if(_FontTag)
                    {
                        for(int i=iOffset; i<_listTag.Count; i++)
                        {
                            STTag st = _listTag[i];
                            if(j < st.iStart)
                            {
                                st.iStartFix++;
                                st.iEndFix++;
                            }
                            else if(st.iStart <= j && st.iEnd >= j)
                            {
                                st.iEndFix++;
                            }
                        }
                    }
                }
            }
            else if (strText[j] == '\n')
            {
                iLen = 0;
            }
        }

        strRt += strSpilt;
        return strRt;
    }

    /// <summary>
    /// Removes each &lt;x:VALUE&gt; opening tag and the next four-character closing tag after it,
    /// recording color runs for c tags. For example, ab&lt;c:ff0000&gt;cd&lt;/c&gt;e becomes abcde
    /// with a run from 2 to 3. The list is cleared first. Any exception, such as a malformed tag or
    /// bad hex, stops parsing and returns the string stripped so far.
    /// </summary>
    public static string ParseTag(string strRet, ref List<STTag> listTag)
    {
        if (null == strRet)
        {
            Debug.Log("ParseTag strRet null");
            return string.Empty;
        }
        if (0 == strRet.Length)
        {
            return strRet;
        }

        int iStart = 0;
        int iExpected = 0;
        listTag.Clear();
        try
        {

            while (true)
            {
                // 검색
                iStart = strRet.IndexOf("<", iExpected);
                if (-1 == iStart)
                {
                    break;
                }
                // Reading iStart+1 and iStart+2 throws when '<' is among the last two characters,
                // which ends the parse through the catch.
                char c = (strRet.ToCharArray())[iStart + 1];
                char split = (strRet.ToCharArray())[iStart + 2];

                if (split == ':')
                {
                    // end 검색
                    iExpected = strRet.IndexOf(">", iStart);
                    // <c:RRGGBBAA>을 no Tag 값으로 만든다
                    string strValue = strRet.Substring(iStart + 3, iExpected - (iStart + 3));
                    iExpected++;

                    // After this removal, iStart is the index of the first colored character in
                    // the stripped text.
                    strRet = strRet.Remove(iStart, iExpected - iStart);

                    STTag st = new STTag();
                    listTag.Add(st);
                    st.iStart = iStart;

                    // Only c tags keep their record; other letters are removed from the list, but
                    // their tag text is still stripped.
                    switch (c)
                    {
                        case 'b':
                        default:
                            listTag.Remove(st);
                            break;
                        case 'c':
                            Color32 clr = GetColor32(strValue);
                            for (int j = 0; j < 4; ++j)
                            {
                                st.aColor[j] = clr;
                            }
                            break;
                    }

                    // 검색
                    iExpected = strRet.IndexOf("<", iStart);
                    if (-1 == iExpected)
                    {
                        break;
                    }
                    // /c를 없앤다
                    // <c에서 iExpectExpected에는 '<'의 인덱스가 들어있으므로 c3개까지 총 4개의 글짜를 없앤다
                    strRet = strRet.Remove(iExpected, 4);
                    // The last colored character is the one just before the removed closing tag.
                    st.iEnd = iExpected - 1;

                    iExpected--;
                    if (0 > iExpected)
                    {
                        iExpected = 0;
                    }
                }
                else
                {
                    // '<' 인식 못하고 지날림
                    iExpected = iStart + 1;
                }
            }
        }
        catch
        {
        }

        return strRet;

    }

    /// <summary>
    /// Order matters: the offset and glyph requests come first, then tag parsing, whose indices
    /// refer to the stripped text. Wrapping follows and adjusts those indices, and measuring runs
    /// on the final string. Each visible character then adds four vertices, UVs and colors, lines
    /// are aligned as they end, effect copies are added, and the mesh is rebuilt.
    /// </summary>
    public void PrintText()
    {
        RecalculateDynamicOffset();

        UpdateFont();

        /// <b>한글</b>한글한글<c:Color>한글한글한글하글<c:RRGGBBAA>한글한글한글한글</c>

        #region tag

        if (_FontTag)
        {
            _strShowText = ParseTag(_Text, ref _listTag);
        }
        else 
        {
            _strShowText = _Text;
        }


        #endregion

        #region out line

        if (_FontSplitLine)
        {
            _strShowText = MakeSplitLine(_strShowText, _FontSplitLineWidth, _FontSplitLineCut);
        }
        #endregion

        _listVert.Clear();
        _listUV.Clear();
        _listColor.Clear();

        CharacterInfo FirstCharacter;
        // The glyph 'a' supplies the yMax used for the vertical pivot.
        _Font.GetCharacterInfo('a', out FirstCharacter, _FontSize, _FontStyle);
        int lineHeight = _FontSize;
        _CalculateSize = CalculatePrintedSize();
        // Half-width times font size, the integer width that Align compares each line against.
        int calWidth_Width = Mathf.RoundToInt(_CalculateSize.x * _FontSize);
        int offY = (lineHeight + _SpacingY);
        Vector2 scale = Vector2.one;
        Vector3 pos = Vector3.zero;
        Vector3 end = Vector3.zero;


        int iIndexOffset = _listVert.Count;
        int maxX = 0;
        int tempX = 0;
        _fLineWidht = 0;

        int iTagOffset = 0;
        // Doubled because _CalculateSize holds half sizes; it is subtracted from every vertex.
        Vector2 offset = GetPivotOffset(ref _CalculateSize, FirstCharacter) * 2;

        for (int iBasicColor = 0; iBasicColor < 4; ++iBasicColor)
        {
            _aBasicColor[iBasicColor] = (Color32)_Color;
        }

        for (int idx = 0; idx < _strShowText.Length; ++idx)
        {
            char c = _strShowText[idx];

            if (c == '\n')
            {
                // Before the newline is consumed, the finished line is aligned, and the next
                // line's vertices start after it.
                if (tempX > maxX) maxX = tempX;
                if (AlignAnchor.Left_T != _Anchor && AlignAnchor.Left_C != _Anchor && AlignAnchor.Left_B != _Anchor)
                {
                    Align(iIndexOffset, tempX, calWidth_Width);
                    iIndexOffset = _listVert.Count;
                }
                tempX = 0;
                _fLineWidht += offY;
                continue;
            }
            if (c < ' ') continue;

            CharacterInfo ch;
            if (_Font.GetCharacterInfo(_strShowText[idx], out ch, _FontSize, _FontStyle) == false) continue;

            // The top edge sits yMax above a baseline that lies _fOffset below the line's y; y
            // runs negative downward.
            pos.x = scale.x * (tempX + ch.vert.xMin);
            pos.y = -scale.y * (_fLineWidht - ch.vert.yMax + _fOffset);

            end.x = pos.x + scale.x * ch.vert.width;
            end.y = pos.y - scale.y * ch.vert.height;

            tempX += _SpacingX + (int)ch.width;
            // Corners go top-right, top-left, bottom-left, bottom-right, matching the triangle
            // order in CrateMesh.
            _listVert.Add(new Vector3(end.x - offset.x, pos.y - offset.y));
            _listVert.Add(new Vector3(pos.x - offset.x, pos.y - offset.y));
            _listVert.Add(new Vector3(pos.x - offset.x, end.y - offset.y));
            _listVert.Add(new Vector3(end.x - offset.x, end.y - offset.y));

            // Flipped glyphs are stored rotated in the font texture, so the UV corners are
            // permuted to fit the same vertex order.
            if (ch.flipped)
            {
                _listUV.Add(new Vector2(ch.uv.xMin, ch.uv.yMax));
                _listUV.Add(new Vector2(ch.uv.xMin, ch.uv.yMin));
                _listUV.Add(new Vector2(ch.uv.xMax, ch.uv.yMin));
                _listUV.Add(new Vector2(ch.uv.xMax, ch.uv.yMax));
            }
            else
            {
                _listUV.Add(new Vector2(ch.uv.xMax, ch.uv.yMin));
                _listUV.Add(new Vector2(ch.uv.xMin, ch.uv.yMin));
                _listUV.Add(new Vector2(ch.uv.xMin, ch.uv.yMax));
                _listUV.Add(new Vector2(ch.uv.xMax, ch.uv.yMax));
            }


            #region tag_color

            // Tags are in text order, so the search resumes at the last matching tag; characters
            // outside every run get _Color.
            if (_FontTag)
            {
                bool bColorFind = false;
                for (int i = iTagOffset; i < _listTag.Count; i++)
                {
                    STTag st = _listTag[i];
                    if (st.iStart + st.iStartFix <= idx && st.iEnd + st.iEndFix >= idx)
                    {
                        bColorFind = true;
                        iTagOffset = i;
                        _listColor.AddRange(st.aColor);
                        break;
                    }
                }

                if (!bColorFind)
                {
                    _listColor.AddRange(_aBasicColor);
                }
            }
            else 
            {
                _listColor.AddRange(_aBasicColor);
            }

            #endregion
        }
        // Adds the last line's height so _fLineWidht becomes the total height.
        _fLineWidht += lineHeight;
        if (AlignAnchor.Left_T != _Anchor && AlignAnchor.Left_C != _Anchor && AlignAnchor.Left_B != _Anchor)
        {
            // The last line has no trailing newline, so it is aligned here if it produced any
            // vertices.
            if (iIndexOffset < _listVert.Count)
            {
                Align(iIndexOffset, tempX, calWidth_Width);
                iIndexOffset = _listVert.Count;
            }
        }


        #region shadow

        int idxStart = 0;
        int idxEnd = _listVert.Count;
        
        // Shadow leaves two copies of every quad. Outline runs eight passes, each shifting the
        // copies appended by the pass before it. This leaves eight outline copies followed by one
        // copy of the text in place, nine in all.
        switch (_EffectStyle)
        {
            case Effect.Shadow:
                ApplyShadow(ref _listVert, ref _listUV, ref _listColor, idxStart, idxEnd, _EffectShadowBias.x, _EffectShadowBias.y);
                break;
            case Effect.Outline:
                for (int i = 0; i < 8; ++i)
                {
                    int vX = OUTLINE_OFFSET[i, 0];
                    int vY = OUTLINE_OFFSET[i, 1];
                    ApplyShadow(ref _listVert, ref _listUV, ref _listColor, idxStart, idxEnd, vX * _EffectWidth, vY * _EffectWidth);
                    idxStart = idxEnd;
                    idxEnd = _listVert.Count;
                }
                break;
        }
        #endregion

        CrateMesh();
    }
    /// <summary>
    /// Eight neighbor directions, diagonals first and then sides, scaled by _EffectWidth.
    /// </summary>
    private int[,] OUTLINE_OFFSET = new int[,] { { 1, -1 }, { -1, -1 }, { -1, 1 }, { 1, 1 }, { 1, 0 }, { 0, 1 }, { -1, 0 }, { 0, -1 } };
    /// <summary>
    /// For each vertex in [start, end), appends an unchanged copy at the end, then moves the
    /// original by (x, y) and paints it _EffectColor. The effect quads therefore come earlier in
    /// the index order than the text quads appended after them.
    /// </summary>
    void ApplyShadow(ref List<Vector3> listVerts, ref List<Vector2> listUVs, ref List<Color32> listCols, int start, int end, float x, float y)
    {
        Color32 col = _EffectColor;

        for (int i = start; i < end; ++i)
        {
            listVerts.Add(listVerts[i]);
            listUVs.Add(listUVs[i]);
            listCols.Add(listCols[i]);

            Vector3 v = listVerts[i];
            v.x += x;
            v.y += y;
            listVerts[i] = v;
            listCols[i] = col;
        }
    }

    /// <summary>
    /// A negative FontCnt returns the very last vertex. Otherwise it returns the first (top-right)
    /// vertex of quad number FontCnt, counted over all quads including effect copies. Out of range
    /// or empty gives zero.
    /// </summary>
    public Vector3 GetFontPos(int FontCnt = -1)
    {
        if (null == _listVert)
        {
            return Vector3.zero;
        }
        if (0 > FontCnt && 0 < _listVert.Count)
        {
            return _listVert[_listVert.Count - 1];
        }
        else
        {
            int cnt = 0;
            for (int i = 0; i < _listVert.Count; i += 4)
            {
                if (FontCnt == cnt)
                {
                    return _listVert[i];
                }
                cnt++;
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Passes this component to static helpers together with the given index or text.
    /// </summary>
    public void SetGameText(int iIndex) { AMiscGame.SetGameText(this, iIndex); }
    public void SetTextDynamic(string strText) { AMisc.SetTextDynamic(this, strText); }
    public void SetTextDynamic(string strText, Color color) { AMisc.SetTextDynamic(this, strText, color); }
}
