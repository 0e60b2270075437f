// Part of the Unity engine stand-in (not the real engine): UI graphics (Graphic, Text, Image, RawImage), mesh helpers.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    [Serializable]
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector4 uv0, uv1, uv2, uv3;
        public static UIVertex simpleVert = new UIVertex { position = Vector3.zero, normal = Vector3.back, tangent = new Vector4(1f, 0f, 0f, -1f), color = new Color32(255, 255, 255, 255) };
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
        public float leading;
    }

    public struct UICharInfo
    {
        public Vector2 cursorPos;
        public float charWidth;
    }

    // Plain layout: every character is a fixed-width cell (0.5 x fontSize), a line is 1.15 x fontSize x lineSpacing high,
    // lines break at '\n' and, with wrapping, at the last space that fits the width. One quad per character (blanks and
    // rich-text tags get a collapsed quad), as Unity's generator did.
    public sealed class TextGenerator
    {
        readonly List<UILineInfo> m_Lines = new List<UILineInfo>();
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<UICharInfo> m_Chars = new List<UICharInfo>();
        public IList<UILineInfo> lines => m_Lines;
        public IList<UIVertex> verts => m_Verts;
        public IList<UICharInfo> characters => m_Chars;
        public int lineCount => m_Lines.Count;
        public int characterCount => m_Chars.Count;
        public int characterCountVisible { get; private set; }
        public int vertexCount => m_Verts.Count;
        public int fontSizeUsedForBestFit { get; private set; }
        public Rect rectExtents { get; private set; }

        internal const float CharWidth = 0.5f, LineHeight = 1.15f;
        static readonly Regex s_Tag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);

        internal static bool[] TagMask(string s, bool richText)
        {
            var m = new bool[s.Length];
            if (richText) foreach (Match t in s_Tag.Matches(s)) for (int i = t.Index; i < t.Index + t.Length; i++) m[i] = true;
            return m;
        }

        internal void Populate(string s, int fontSize, float lineSpacing, TextAnchor anchor, bool wrap, bool richText, Rect rect, Color color)
        {
            m_Lines.Clear(); m_Verts.Clear(); m_Chars.Clear(); characterCountVisible = 0; fontSizeUsedForBestFit = fontSize;
            s = s ?? "";
            float cw = fontSize * CharWidth, lh = fontSize * LineHeight * lineSpacing;
            var tag = TagMask(s, richText);
            // Break into lines: (start, end) index ranges of s, end exclusive, not counting the '\n'.
            var ranges = new List<int[]>();
            int maxCols = wrap && rect.width > 0f && cw > 0f ? Math.Max(1, (int)(rect.width / cw)) : int.MaxValue;
            int start = 0;
            while (true)
            {
                int nl = s.IndexOf('\n', start); int end = nl < 0 ? s.Length : nl;
                int ls = start, cols = 0, lastSpace = -1;
                for (int i = start; i < end; i++)
                {
                    if (tag[i]) continue;
                    if (s[i] == ' ') lastSpace = i;
                    if (++cols > maxCols && i > ls)
                    {
                        int br = lastSpace > ls ? lastSpace + 1 : i;
                        ranges.Add(new[] { ls, br }); ls = br; lastSpace = -1; cols = 0;
                        for (int k = ls; k <= i; k++) if (!tag[k]) cols++;
                    }
                }
                ranges.Add(new[] { ls, end });
                if (nl < 0) break;
                start = nl + 1;
            }
            int Visible(int a, int b) { int n = 0; for (int i = a; i < b; i++) if (!tag[i]) n++; return n; }
            float totalH = ranges.Count * lh;
            int h = (int)anchor % 3, v = (int)anchor / 3;
            float top = v == 0 ? rect.yMax : v == 1 ? rect.center.y + totalH / 2f : rect.yMin + totalH;
            Color32 c32 = color;
            float maxW = 0f;
            for (int li = 0; li < ranges.Count; li++)
            {
                int a = ranges[li][0], b = ranges[li][1];
                float y = top - li * lh, w = Visible(a, b) * cw;
                maxW = Math.Max(maxW, w);
                float x = h == 0 ? rect.xMin : h == 1 ? rect.center.x - w / 2f : rect.xMax - w;
                m_Lines.Add(new UILineInfo { startCharIdx = a, height = (int)Math.Ceiling(lh), topY = y, leading = 0f });
                int lineEnd = li + 1 < ranges.Count ? ranges[li + 1][0] : s.Length;
                for (int i = a; i < lineEnd; i++)
                {
                    bool blank = i >= b || tag[i] || char.IsWhiteSpace(s[i]);
                    m_Chars.Add(new UICharInfo { cursorPos = new Vector2(x, y), charWidth = i >= b || tag[i] ? 0f : cw });
                    if (blank) { for (int k = 0; k < 4; k++) m_Verts.Add(Vert(x, y, c32)); }
                    else
                    {
                        characterCountVisible++;
                        m_Verts.Add(Vert(x, y, c32)); m_Verts.Add(Vert(x + cw, y, c32));
                        m_Verts.Add(Vert(x + cw, y - lh, c32)); m_Verts.Add(Vert(x, y - lh, c32));
                    }
                    if (i < b && !tag[i]) x += cw;
                }
            }
            rectExtents = new Rect(rect.xMin, top - totalH, maxW, totalH);
        }

        static UIVertex Vert(float x, float y, Color32 c) { var u = UIVertex.simpleVert; u.position = new Vector3(x, y, 0f); u.color = c; return u; }
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();

        public VertexHelper() { }
        public int currentVertCount => m_Verts.Count;
        public int currentIndexCount => m_Indices.Count;
        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
        public void Dispose() { Clear(); }

        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = m_Verts[i];
        public void SetUIVertex(UIVertex vertex, int i) => m_Verts[i] = vertex;

        public void AddVert(UIVertex v) => m_Verts.Add(v);
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { var v = UIVertex.simpleVert; v.position = position; v.color = color; v.uv0 = uv0; m_Verts.Add(v); }
        public void AddVert(Vector3 position, Color32 color, Vector4 uv0, Vector4 uv1, Vector3 normal, Vector4 tangent)
            => m_Verts.Add(new UIVertex { position = position, color = color, uv0 = uv0, uv1 = uv1, normal = normal, tangent = tangent });
        public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = m_Verts.Count;
            for (int i = 0; i < 4; i++) m_Verts.Add(verts[i]);
            AddTriangle(start, start + 1, start + 2); AddTriangle(start + 2, start + 3, start);
        }
        public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
        {
            int start = m_Verts.Count;
            if (verts != null) m_Verts.AddRange(verts);
            if (indices != null) foreach (var i in indices) m_Indices.Add(start + i);
        }
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null) return;
            int start = m_Verts.Count;
            m_Verts.AddRange(verts);
            for (int i = 0; i < verts.Count; i++) m_Indices.Add(start + i);
        }
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null) return;
            stream.Clear();
            foreach (var i in m_Indices) stream.Add(m_Verts[i]);
        }
    }

    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }
    public abstract class Graphic : UIBehaviour
    {
        protected Color m_Color = Color.white;
        protected Material m_Material;
        [NonSerialized] bool m_RebuildPosted;
        CanvasRenderer m_CanvasRenderer;

        public List<UIVertex> LastMesh = new List<UIVertex>(); // host-only: triangle stream of the last mesh rebuild (after mesh effects)

        public static Material defaultGraphicMaterial => s_Default ?? (s_Default = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" });
        static Material s_Default;

        public virtual Color color { get => m_Color; set { if (m_Color.Equals(value)) return; m_Color = value; SetVerticesDirty(); } }
        public virtual Material defaultMaterial => defaultGraphicMaterial;
        public virtual Material material { get => m_Material != null ? m_Material : defaultMaterial; set { m_Material = value; SetMaterialDirty(); } }
        public virtual Material materialForRendering => material;
        public virtual Texture mainTexture => null;
        public virtual bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public CanvasRenderer canvasRenderer
        {
            get { if (m_CanvasRenderer == null) m_CanvasRenderer = GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); return m_CanvasRenderer; }
        }
        /// <summary>
        /// Always -1 here, the value Unity reports for a graphic that is not drawn; for a drawn
        /// graphic Unity gives the renderer's depth in the canvas.
        /// </summary>
        public int depth => -1;

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        /// <summary>
        /// Both are empty here, so no layout or material rebuild is queued, unlike Unity, which
        /// registers the graphic for those rebuilds.
        /// </summary>
        public virtual void SetLayoutDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty()
        {
            if (m_RebuildPosted) return;
            m_RebuildPosted = true;
            Host.Post(Rebuild);
        }
        public virtual void SetNativeSize() { }
        public virtual void Rebuild(CanvasUpdate executing) => Rebuild();

        // What Unity does at canvas update: fill the mesh, then let every IMeshModifier on the object change it.
        void Rebuild()
        {
            m_RebuildPosted = false;
            if (this == null || !IsActive()) return;
            using (var vh = new VertexHelper())
            {
                OnPopulateMesh(vh);
                foreach (var m in GetComponents<IMeshModifier>())
                {
                    try { m.ModifyMesh(vh); }
                    catch (Exception e) { Debug.LogException(e, this); }
                }
                vh.GetUIVertexStream(LastMesh);
            }
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            var rt = rectTransform; if (rt == null) return;
            Rect r = rt.rect; Color32 c = color;
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0f, 0f));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1f, 1f));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1f, 0f));
            vh.AddTriangle(0, 1, 2); vh.AddTriangle(2, 3, 0);
        }

        // No animation: the target value is applied at once (to the CanvasRenderer, as Unity does; Graphic.color is untouched).
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            Color cur = canvasRenderer.GetColor();
            canvasRenderer.SetColor(new Color(useRGB ? targetColor.r : cur.r, useRGB ? targetColor.g : cur.g, useRGB ? targetColor.b : cur.b, useAlpha ? targetColor.a : cur.a));
        }
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);

        protected override void OnEnable() { base.OnEnable(); SetAllDirty(); }
    }

    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
        public bool isMaskingGraphic { get; set; }
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        Font m_Font;
        int m_FontSize = 14;
        FontStyle m_FontStyle;
        TextAnchor m_Alignment = TextAnchor.UpperLeft;
        float m_LineSpacing = 1f;
        readonly TextGenerator m_Generator = new TextGenerator();

        public virtual string text
        {
            get => m_Text;
            set
            {
                if (string.IsNullOrEmpty(value)) { if (string.IsNullOrEmpty(m_Text)) return; m_Text = ""; }
                else { if (m_Text == value) return; m_Text = value; }
                SetVerticesDirty(); SetLayoutDirty();
                Host.RaiseTextChanged(this, m_Text);
            }
        }
        public Font font { get => m_Font; set { if (m_Font == value) return; m_Font = value; SetAllDirty(); } }
        public int fontSize { get => m_FontSize; set { if (m_FontSize == value) return; m_FontSize = value; SetVerticesDirty(); } }
        public FontStyle fontStyle { get => m_FontStyle; set { m_FontStyle = value; SetVerticesDirty(); } }
        public TextAnchor alignment { get => m_Alignment; set { if (m_Alignment == value) return; m_Alignment = value; SetVerticesDirty(); } }
        public float lineSpacing { get => m_LineSpacing; set { m_LineSpacing = value; SetVerticesDirty(); } }
        public bool supportRichText { get; set; } = true;
        /// <summary>
        /// Best fit, its size limits, alignByGeometry and verticalOverflow are only stored:
        /// cachedTextGenerator and preferredHeight never read them, so text is never resized or
        /// truncated as Unity would do, and fontSizeUsedForBestFit always equals fontSize.
        /// </summary>
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public bool alignByGeometry { get; set; }
        public HorizontalWrapMode horizontalOverflow { get; set; } = HorizontalWrapMode.Wrap;
        public VerticalWrapMode verticalOverflow { get; set; } = VerticalWrapMode.Truncate;
        public float pixelsPerUnit => 1f;
        /// <summary>
        /// Always null here; Unity returns the font's texture when a font is set.
        /// </summary>
        public override Texture mainTexture => null;

        Rect LayoutRect { get { var rt = rectTransform; return rt != null ? rt.rect : new Rect(0f, 0f, 0f, 0f); } }

        public TextGenerator cachedTextGenerator
        {
            get { m_Generator.Populate(m_Text, m_FontSize, m_LineSpacing, m_Alignment, horizontalOverflow == HorizontalWrapMode.Wrap, supportRichText, LayoutRect, color); return m_Generator; }
        }
        public TextGenerator cachedTextGeneratorForLayout => cachedTextGenerator;

        public virtual float preferredWidth
        {
            get
            {
                var tag = TextGenerator.TagMask(m_Text, supportRichText);
                int best = 0, cur = 0;
                for (int i = 0; i < m_Text.Length; i++) { if (m_Text[i] == '\n') cur = 0; else if (!tag[i]) best = Math.Max(best, ++cur); }
                return best * m_FontSize * TextGenerator.CharWidth;
            }
        }
        public virtual float preferredHeight
        {
            get
            {
                var r = LayoutRect;
                m_Generator.Populate(m_Text, m_FontSize, m_LineSpacing, m_Alignment, horizontalOverflow == HorizontalWrapMode.Wrap, supportRichText, new Rect(0f, 0f, r.width, 0f), color);
                return m_Generator.lineCount * m_FontSize * TextGenerator.LineHeight * m_LineSpacing;
            }
        }
        public virtual float minWidth => 0f;
        public virtual float minHeight => 0f;

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
            var gen = cachedTextGenerator;
            var quad = new UIVertex[4];
            for (int i = 0; i + 3 < gen.verts.Count; i += 4)
            {
                for (int k = 0; k < 4; k++) quad[k] = gen.verts[i + k];
                toFill.AddUIVertexQuad(quad);
            }
        }

        public override void SetNativeSize() { var rt = rectTransform; if (rt != null) rt.sizeDelta = new Vector2(preferredWidth, preferredHeight); }
        /// <summary>
        /// Appends the text after the usual name and type, which Unity's Text does not do.
        /// </summary>
        public override string ToString() => name + " (UnityEngine.UI.Text): " + m_Text;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
        public enum OriginHorizontal { Left = 0, Right = 1 }
        public enum OriginVertical { Bottom = 0, Top = 1 }

        Sprite m_Sprite, m_OverrideSprite;
        float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; set { if (m_OverrideSprite == value) return; m_OverrideSprite = value; SetAllDirty(); } }
        public Sprite activeSprite => overrideSprite;
        /// <summary>
        /// Type, the fill settings, preserveAspect and useSpriteMesh are only stored: Image keeps
        /// Graphic's single quad over the rect with UVs 0 to 1, whereas Unity builds sliced, tiled
        /// or filled geometry from them.
        /// </summary>
        public Type type { get; set; } = Type.Simple;
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount { get => m_FillAmount; set { float v = Mathf.Clamp01(value); if (v == m_FillAmount) return; m_FillAmount = v; SetVerticesDirty(); } }
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }
        public bool fillCenter { get; set; } = true;
        public bool preserveAspect { get; set; }
        public bool useSpriteMesh { get; set; }
        public float alphaHitTestMinimumThreshold { get; set; }
        public float pixelsPerUnitMultiplier { get; set; } = 1f;
        public override Texture mainTexture => overrideSprite != null ? overrideSprite.texture : null;
        public bool hasBorder => overrideSprite != null && overrideSprite.border.sqrMagnitude > 0f;
        public float preferredWidth => overrideSprite != null ? overrideSprite.rect.width : 0f;
        public float preferredHeight => overrideSprite != null ? overrideSprite.rect.height : 0f;

        public override void SetNativeSize()
        {
            var s = overrideSprite; var rt = rectTransform;
            if (s == null || rt == null) return;
            rt.anchorMax = rt.anchorMin;
            // Uses the sprite's pixel size directly, without the division by pixelsPerUnit that
            // Unity applies.
            rt.sizeDelta = new Vector2(s.rect.width, s.rect.height);
            SetAllDirty();
        }
        public override string ToString() => name + " (UnityEngine.UI.Image): " + (overrideSprite != null ? overrideSprite.name : "no sprite");
    }

    public class RawImage : MaskableGraphic
    {
        Texture m_Texture;
        Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);
        public Texture texture { get => m_Texture; set { if (m_Texture == value) return; m_Texture = value; SetAllDirty(); } }
        /// <summary>
        /// uvRect only marks the vertices dirty; RawImage keeps Graphic's quad with UVs 0 to 1,
        /// whereas Unity maps the quad's UVs to this rect.
        /// </summary>
        public Rect uvRect { get => m_UVRect; set { if (m_UVRect == value) return; m_UVRect = value; SetVerticesDirty(); } }
        public override Texture mainTexture => m_Texture;
        public override void SetNativeSize()
        {
            var rt = rectTransform; if (m_Texture == null || rt == null) return;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(m_Texture.width * m_UVRect.width, m_Texture.height * m_UVRect.height);
        }
    }

    [ExecuteInEditMode]
    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        Graphic m_Graphic;
        protected Graphic graphic { get { if (m_Graphic == null) m_Graphic = GetComponent<Graphic>(); return m_Graphic; } }
        protected override void OnEnable() { base.OnEnable(); if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); base.OnDisable(); }
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
