// Stand-in for the NGUI user-interface plug-in (global namespace): widgets, labels, sprites, textures,
// panels, the UI root and camera, and NGUI's helpers. Widgets keep their real layout state (size, depth,
// colour, alpha, pivot, corners, anchors); labels measure their text with a fixed glyph metric (half an
// em for Latin, a full em for wide characters); panels keep their clip region and sort their widgets into
// draw calls and render queues. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }

    public bool isAnchored => leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target;

    /// <summary>Stretches this rect over the target: every side at the target's matching side.</summary>
    public void SetAnchor(GameObject go)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor.Set(t, 0f, 0f); rightAnchor.Set(t, 1f, 0f);
        bottomAnchor.Set(t, 0f, 0f); topAnchor.Set(t, 1f, 0f);
        UpdateAnchors();
    }

    /// <summary>Sides at the target's sides plus pixel offsets.</summary>
    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor.Set(t, 0f, left); rightAnchor.Set(t, 1f, right);
        bottomAnchor.Set(t, 0f, bottom); topAnchor.Set(t, 1f, top);
        UpdateAnchors();
    }

    public void UpdateAnchors() { if (isAnchored) OnAnchor(); }

    /// <summary>The middle points of the left, top, right and bottom sides in relativeTo's space.</summary>
    public virtual Vector3[] GetSides(Transform relativeTo)
    {
        Vector3 p = relativeTo != null ? relativeTo.InverseTransformPoint(transform.position) : transform.position;
        return new[] { p, p, p, p };
    }

    protected virtual void OnAnchor() { }

    protected virtual void Update() { UpdateAnchors(); }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    Color mColor = Color.white;
    Pivot mPivot = Pivot.Center;
    int mWidth = 100, mHeight = 100;

    public int depth { get; set; }
    public virtual Color color { get => mColor; set => mColor = value; }
    public override float alpha { get => mColor.a; set => mColor.a = value; }
    public virtual int minWidth => 2;
    public virtual int minHeight => 2;
    public virtual int width { get => mWidth; set => mWidth = Math.Max(value, minWidth); }
    public virtual int height { get => mHeight; set => mHeight = Math.Max(value, minHeight); }
    public Vector2 localSize => new Vector2(mWidth, mHeight);
    public Vector2 pivotOffset => NGUIMath.GetPivotOffset(mPivot);

    /// <summary>Changing the pivot keeps the widget where it is on screen (its transform moves).</summary>
    public Pivot pivot
    {
        get => mPivot;
        set
        {
            if (mPivot == value) return;
            Vector3 before = worldCorners[0];
            mPivot = value;
            Vector3 after = worldCorners[0];
            transform.position += before - after;
        }
    }

    /// <summary>Bottom-left, top-left, top-right, bottom-right, in the widget's own space.</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
            return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    public Vector3[] worldCorners => localCorners.Select(c => transform.TransformPoint(c)).ToArray();

    /// <summary>The nearest panel above the widget (itself included).</summary>
    public UIPanel panel => GetComponentInParent<UIPanel>();

    /// <summary>What the widget's geometry is drawn with; widgets with the same key share a draw call.
    /// A plain widget draws nothing (null).</summary>
    public virtual object drawKey => null;

    public void SetDimensions(int w, int h) { width = w; height = h; }

    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(s.x), Mathf.Sign(s.y), 1f);
    }

    public override Vector3[] GetSides(Transform relativeTo)
    {
        Vector3[] c = worldCorners;
        if (relativeTo != null) for (int i = 0; i < 4; i++) c[i] = relativeTo.InverseTransformPoint(c[i]);
        return new[] { (c[0] + c[1]) * 0.5f, (c[1] + c[2]) * 0.5f, (c[2] + c[3]) * 0.5f, (c[0] + c[3]) * 0.5f };
    }

    // Each anchored side follows its target's sides (lerped by relative, plus absolute pixels) in the
    // parent's space; a side without a target stays where it is. Size and position follow the sides.
    protected override void OnAnchor()
    {
        Transform parent = transform.parent;
        Vector3 pos = transform.localPosition;
        Vector2 po = pivotOffset;
        float lt = pos.x - po.x * mWidth, rt = lt + mWidth, bt = pos.y - po.y * mHeight, tt = bt + mHeight;
        lt = Side(leftAnchor, parent, true, lt);
        rt = Side(rightAnchor, parent, true, rt);
        bt = Side(bottomAnchor, parent, false, bt);
        tt = Side(topAnchor, parent, false, tt);
        mWidth = Math.Max(Mathf.RoundToInt(rt - lt), minWidth);
        mHeight = Math.Max(Mathf.RoundToInt(tt - bt), minHeight);
        transform.localPosition = new Vector3(Mathf.Lerp(lt, rt, po.x), Mathf.Lerp(bt, tt, po.y), pos.z);
    }

    static float Side(AnchorPoint a, Transform parent, bool horizontal, float current)
    {
        if (a.target == null) return current;
        UIRect rect = a.target.GetComponent<UIRect>();
        Vector3[] s = rect != null ? rect.GetSides(parent) : null;
        if (s == null)
        {
            Vector3 p = parent != null ? parent.InverseTransformPoint(a.target.position) : a.target.position;
            return (horizontal ? p.x : p.y) + a.absolute;
        }
        return horizontal ? Mathf.LerpUnclamped(s[0].x, s[2].x, a.relative) + a.absolute
                          : Mathf.LerpUnclamped(s[3].y, s[1].y, a.relative) + a.absolute;
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    float mFillAmount = 1f;

    public Type type { get; set; } = Type.Simple;
    public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
}

public class UISprite : UIBasicSprite
{
    // Sprites come from an atlas: they all share its material.
    static readonly object s_Atlas = new object();

    public string spriteName { get; set; } = "";
    public override object drawKey => s_Atlas;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
    public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    public override object drawKey => mainTexture;

    /// <summary>Sizes the widget to the part of the texture its uvRect shows.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mainTexture == null) return;
        width = Mathf.RoundToInt(mainTexture.width * uvRect.width);
        height = Mathf.RoundToInt(mainTexture.height * uvRect.height);
    }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    string mText = "";
    int mFontSize = 16, mSpacingX, mSpacingY;
    Overflow mOverflow = Overflow.ShrinkContent;
    Font mFont;

    public string text { get => mText; set { mText = value ?? ""; ProcessText(); } }
    public int fontSize { get => mFontSize; set { mFontSize = Math.Max(value, 1); ProcessText(); } }
    public int spacingX { get => mSpacingX; set { mSpacingX = value; ProcessText(); } }
    public int spacingY { get => mSpacingY; set { mSpacingY = value; ProcessText(); } }
    public Overflow overflowMethod { get => mOverflow; set { mOverflow = value; ProcessText(); } }
    public Font trueTypeFont { get => mFont; set { mFont = value; ProcessText(); } }
    public Color effectColor { get; set; } = Color.black;
    public Color gradientTop { get; set; } = Color.white;
    public Color gradientBottom { get; set; } = new Color(0.7f, 0.7f, 0.7f);
    public bool applyGradient { get; set; }
    public override object drawKey => mFont;

    /// <summary>Width and height of the text as printed (encoding symbols removed, lines wrapped).</summary>
    public Vector2 printedSize { get { UpdateNGUIText(); return NGUIText.CalculatePrintedSize(mText); } }

    /// <summary>Sets NGUIText's settings (size, spacing, wrap width) to this label's.</summary>
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFontSize;
        NGUIText.spacingX = mSpacingX;
        NGUIText.spacingY = mSpacingY;
        NGUIText.regionWidth = mOverflow == Overflow.ResizeFreely ? int.MaxValue : width;
    }

    // The dynamic font gets the text's characters; a resizing label takes the size of its text.
    void ProcessText()
    {
        if (mFont != null) mFont.RequestCharactersInTexture(mText);
        if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
        Vector2 size = printedSize;
        if (mOverflow == Overflow.ResizeFreely) width = Mathf.CeilToInt(size.x);
        height = Mathf.CeilToInt(size.y);
    }
}

/// <summary>NGUI's text measuring with the settings of the label that called UpdateNGUIText.</summary>
public static class NGUIText
{
    static readonly Regex s_Symbols = new Regex(@"\[(-|/?[bius]|/?sub|/?sup|/?c|url=[^\]]*|/url|[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|[0-9a-fA-F]{2})\]");

    public static int fontSize = 16;
    public static float spacingX, spacingY;
    public static int regionWidth = int.MaxValue;

    public static string StripSymbols(string text) => text == null ? "" : s_Symbols.Replace(text, "");

    static float GetGlyphWidth(char c) => c < 0x1100 ? fontSize * 0.5f : fontSize;

    /// <summary>Printed width of one line (no line breaks in it).</summary>
    static float LineWidth(string line)
    {
        float w = 0f;
        foreach (char c in line) w += GetGlyphWidth(c) + spacingX;
        return line.Length > 0 ? w - spacingX : 0f;
    }

    /// <summary>The printed lines: symbols removed, split at line breaks and wherever a line would pass
    /// regionWidth.</summary>
    static List<string> WrapLines(string text)
    {
        var lines = new List<string>();
        foreach (string raw in StripSymbols(text).Split('\n'))
        {
            var line = new StringBuilder();
            float w = 0f;
            foreach (char c in raw)
            {
                float g = GetGlyphWidth(c);
                if (line.Length > 0 && w + spacingX + g > regionWidth)
                {
                    lines.Add(line.ToString()); line.Clear(); w = 0f;
                }
                w += (line.Length > 0 ? spacingX : 0f) + g;
                line.Append(c);
            }
            lines.Add(line.ToString());
        }
        return lines;
    }

    public static float finalLineHeight => fontSize + spacingY;

    /// <summary>The text with a line break wherever a line would pass regionWidth (symbols removed); it always fits.</summary>
    public static bool WrapText(string text, out string finalText)
    {
        finalText = string.Join("\n", WrapLines(text));
        return true;
    }

    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        List<string> lines = WrapLines(text);
        return new Vector2(lines.Max(LineWidth), lines.Count * fontSize + (lines.Count - 1) * spacingY);
    }
}

/// <summary>One batch of a panel's geometry: consecutive widgets (by depth) that share a material.</summary>
public class UIDrawCall
{
    public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }

    public object key;
    public int renderQueue;
    public int depthStart, depthEnd;
    public List<UIWidget> widgets = new List<UIWidget>();
}

public class UIPanel : UIRect
{
    /// <summary>Panels that are enabled, in the order they were enabled.</summary>
    public static readonly List<UIPanel> list = new List<UIPanel>();

    float mAlpha = 1f;
    int mDepth;

    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public int startingRenderQueue = 3000;
    public List<UIDrawCall> drawCalls = new List<UIDrawCall>();
    readonly List<MonoBehaviour> mSorts = new List<MonoBehaviour>();

    public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
    public int depth { get => mDepth; set => mDepth = value; }
    public Vector2 clipOffset { get; set; }
    /// <summary>Centre (x, y) and size (z, w) of the clip region, before the offset.</summary>
    public Vector4 baseClipRegion { get; set; } = new Vector4(0f, 0f, 300f, 200f);
    public bool hasClipping => clipping == UIDrawCall.Clipping.SoftClip || clipping == UIDrawCall.Clipping.TextureMask;

    /// <summary>The clip region moved by the clip offset; without clipping, the whole screen.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            Vector2 size = GetViewSize();
            if (clipping == UIDrawCall.Clipping.None) return new Vector4(0f, 0f, size.x, size.y);
            Vector4 r = baseClipRegion;
            return new Vector4(r.x + clipOffset.x, r.y + clipOffset.y, size.x, size.y);
        }
    }

    public float width => GetViewSize().x;
    public float height => GetViewSize().y;

    public Vector2 GetViewSize() =>
        clipping != UIDrawCall.Clipping.None ? new Vector2(baseClipRegion.z, baseClipRegion.w) : new Vector2(Screen.width, Screen.height);

    /// <summary>The camera that draws this panel's layer, a UI camera (with UICamera) first.</summary>
    public Camera anchorCamera =>
        FindObjectsOfType<Camera>().OrderBy(c => c.GetComponent<UICamera>() == null).FirstOrDefault(c => c.isActiveAndEnabled && (c.cullingMask & (1 << gameObject.layer)) != 0);

    /// <summary>Registers a component whose UpdateSortUI is called when the panel's render queue or
    /// draw call count changes (effects drawn between panels).</summary>
    public void addUISort(MonoBehaviour sorter) { if (sorter != null && !mSorts.Contains(sorter)) mSorts.Add(sorter); }
    public void removeUISort(MonoBehaviour sorter) { mSorts.Remove(sorter); }

    /// <summary>Rebuilds every panel's draw calls and render queues now.</summary>
    public new void Refresh() { UpdateAll(); }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }

    // Once a frame, by the first enabled panel.
    void LateUpdate()
    {
        list.RemoveAll(p => p == null);
        if (list.Count > 0 && list[0] == this) UpdateAll();
    }

    // Panels are drawn by depth; each starts its render queue after the previous one's draw calls, and
    // a panel with sorted effects keeps two more queues for them.
    static void UpdateAll()
    {
        list.RemoveAll(p => p == null);
        int rq = 3000;
        foreach (UIPanel p in list.OrderBy(p => p.mDepth).ToList())
        {
            int start = p.startingRenderQueue, count = p.drawCalls.Count;
            p.startingRenderQueue = rq;
            p.FillDrawCalls();
            rq += p.drawCalls.Count + (p.mSorts.Count > 0 ? 2 : 0);
            if (start != p.startingRenderQueue || count != p.drawCalls.Count)
                foreach (MonoBehaviour s in p.mSorts.ToArray())
                    if (s != null) s.SendMessage("UpdateSortUI");
        }
    }

    void FillDrawCalls()
    {
        drawCalls.Clear();
        IEnumerable<UIWidget> widgets = GetComponentsInChildren<UIWidget>()
            .Where(w => w.enabled && w.drawKey != null && w.panel == this).OrderBy(w => w.depth);
        foreach (UIWidget w in widgets)
        {
            UIDrawCall last = drawCalls.Count > 0 ? drawCalls[drawCalls.Count - 1] : null;
            if (last == null || !ReferenceEquals(last.key, w.drawKey))
            {
                last = new UIDrawCall { key = w.drawKey, renderQueue = startingRenderQueue + drawCalls.Count, depthStart = w.depth };
                drawCalls.Add(last);
            }
            last.depthEnd = w.depth;
            last.widgets.Add(w);
        }
    }
}

public class UIRoot : MonoBehaviour
{
}

public partial class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public GameObject current;
    }

    static readonly List<UICamera> list = new List<UICamera>();
    static Camera s_CurrentCamera;
    Camera mCam;

    /// <summary>The object under the pointer, as NGUI's event system finds it (set by the host).</summary>
    public static GameObject hoveredObject;
    /// <summary>The touch being processed (set by the host's input).</summary>
    public static MouseOrTouch currentTouch;

    /// <summary>The camera of the last event; before any event, the first enabled UI camera's.</summary>
    public static Camera currentCamera
    {
        get
        {
            if (s_CurrentCamera != null) return s_CurrentCamera;
            UICamera ui = list.FirstOrDefault(c => c != null && c.isActiveAndEnabled && c.cachedCamera != null);
            return ui != null ? ui.cachedCamera : null;
        }
        set => s_CurrentCamera = value;
    }

    public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }
}

public static class NGUITools
{
    /// <summary>Puts the object and everything under it on the layer.</summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
    }
}

public static class NGUIMath
{
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        float x = pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom ? 0.5f
                : pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight ? 1f : 0f;
        float y = pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right ? 0.5f
                : pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight ? 1f : 0f;
        return new Vector2(x, y);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans) => CalculateRelativeWidgetBounds(trans, trans);

    /// <summary>Bounds of the active widgets under content, in relativeTo's space (zero when none).</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        var b = new Bounds(Vector3.zero, Vector3.zero);
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled) continue;
            foreach (Vector3 c in w.worldCorners)
            {
                Vector3 p = relativeTo.InverseTransformPoint(c);
                if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
                else b.Encapsulate(p);
            }
        }
        return b;
    }
}

/// <summary>NGUI's localization: the host sets the table of the current language.</summary>
public static class Localization
{
    static Dictionary<string, string> s_Table = new Dictionary<string, string>();

    public static string language { get; private set; } = "";

    public static void Set(string languageName, Dictionary<string, string> dictionary)
    {
        language = languageName;
        s_Table = dictionary ?? new Dictionary<string, string>();
    }

    public static bool Exists(string key) => key != null && s_Table.ContainsKey(key);

    /// <summary>The text for the key, or the key itself when the table has none.</summary>
    public static string Get(string key) => key != null && s_Table.TryGetValue(key, out string v) ? v : key;
}

/// <summary>NGUI's growable list with a public size field.</summary>
public class BetterList<T>
{
    public T[] buffer = new T[0];
    public int size = 0;

    public T this[int i] { get => buffer[i]; set => buffer[i] = value; }

    public void Add(T item)
    {
        if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, buffer.Length * 2));
        buffer[size++] = item;
    }

    public void Clear() { size = 0; }

    public T[] ToArray()
    {
        var result = new T[size];
        Array.Copy(buffer, result, size);
        return result;
    }
}
