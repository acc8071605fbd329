// Stand-in for NGUI's lists and scrolling: UITable and UIGrid lay out their children, UIScrollView moves
// its panel (transform one way, clip offset the other, so the content scrolls under a fixed view) when
// dragged, with momentum and a spring back into bounds, UIDragScrollView hands a widget's press and drag
// to a scroll view, SpringPanel eases a panel to a position over frames, UICenterOnChild springs a child
// to the view's centre. Drag deltas are in UI units (one per pixel at screen scale 1).
using System;
using System.Collections.Generic;
using UnityEngine;

static class NGUIContainer
{
    public static List<Transform> Children(Transform t, bool hideInactive)
    {
        var list = new List<Transform>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
        }
        return list;
    }

    public static void Shift(List<Transform> list, float dx, float dy)
    {
        foreach (Transform t in list) t.localPosition -= new Vector3(dx, dy, 0f);
    }
}

/// <summary>Lays its children out in a grid of <c>columns</c> per row (0: one row), each column as wide
/// and each row as high as the widest/highest child in it (by the widgets under the child); a child is
/// placed in its cell by cellAlignment, and the whole table about its origin by pivot.</summary>
public class UITable : MonoBehaviour
{
    public int columns = 0;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
    public bool hideInactive = true;
    public bool repositionNow = false;

    public List<Transform> GetChildList() => NGUIContainer.Children(transform, hideInactive);

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        int n = list.Count, cols = columns > 0 ? Math.Min(columns, n) : n;
        var b = new Bounds[n];
        var colWidth = new float[Math.Max(cols, 1)];
        var rowHeight = new float[cols > 0 ? (n + cols - 1) / cols : 0];
        for (int i = 0; i < n; i++)
        {
            b[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
            colWidth[i % cols] = Math.Max(colWidth[i % cols], b[i].size.x);
            rowHeight[i / cols] = Math.Max(rowHeight[i / cols], b[i].size.y);
        }
        Vector2 po = NGUIMath.GetPivotOffset(cellAlignment);
        float x = 0f, y = 0f;
        for (int i = 0; i < n; i++)
        {
            int c = i % cols, r = i / cols;
            if (c == 0 && r > 0) { x = 0f; y += rowHeight[r - 1]; }
            float left = x + (colWidth[c] - b[i].size.x) * po.x;
            float top = -y - (rowHeight[r] - b[i].size.y) * (1f - po.y);
            list[i].localPosition = new Vector3(left - b[i].min.x, top - b[i].max.y, list[i].localPosition.z);
            x += colWidth[c];
        }
        if (pivot != UIWidget.Pivot.TopLeft && n > 0)
        {
            Vector2 pv = NGUIMath.GetPivotOffset(pivot);
            Bounds all = NGUIMath.CalculateRelativeWidgetBounds(transform);
            NGUIContainer.Shift(NGUIContainer.Children(transform, false), all.size.x * pv.x, -all.size.y * (1f - pv.y));
        }
    }

    void Start() { Reposition(); }
    void LateUpdate() { if (repositionNow) Reposition(); }
}

/// <summary>Lays its children out in fixed cells, in lines of maxPerLine (0: one line) along the
/// arrangement's direction, then moves them all so the grid sits on its origin by pivot.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public bool hideInactive = false;
    public bool repositionNow = false;

    public List<Transform> GetChildList() => NGUIContainer.Children(transform, hideInactive);

    public void Reposition()
    {
        repositionNow = false;
        ResetPosition(GetChildList());
    }

    /// <summary>Closes the gap the child leaves: the others are laid out without it.</summary>
    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        if (!list.Remove(t)) return false;
        ResetPosition(list);
        return true;
    }

    void ResetPosition(List<Transform> list)
    {
        int maxA = 0, maxB = 0;
        for (int i = 0; i < list.Count; i++)
        {
            int a = maxPerLine > 0 ? i % maxPerLine : i, b = maxPerLine > 0 ? i / maxPerLine : 0;
            int col = arrangement == Arrangement.Horizontal ? a : b, row = arrangement == Arrangement.Horizontal ? b : a;
            list[i].localPosition = new Vector3(cellWidth * col, -cellHeight * row, list[i].localPosition.z);
            maxA = Math.Max(maxA, col); maxB = Math.Max(maxB, row);
        }
        if (pivot == UIWidget.Pivot.TopLeft) return;
        Vector2 pv = NGUIMath.GetPivotOffset(pivot);
        NGUIContainer.Shift(list, maxA * cellWidth * pv.x, -maxB * cellHeight * (1f - pv.y));
    }

    void Start() { Reposition(); }
    void Update() { if (repositionNow) Reposition(); }
}

/// <summary>Eases its panel's local position toward target each frame (NGUI's spring: a share of the
/// way per millisecond set by strength), keeping the clip region still on screen, and calls onFinished
/// when it arrives.</summary>
[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public static SpringPanel current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 before = transform.localPosition;
        int ms = Mathf.RoundToInt(Math.Min(Time.unscaledDeltaTime, 1f) * 1000f);
        Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Pow(1f - Mathf.Clamp01(strength * 0.001f), ms));
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) { after = target; enabled = false; }
        transform.localPosition = after;
        panel.clipOffset -= (Vector2)(after - before);
        if (done && onFinished != null)
        {
            current = this;
            onFinished();
            current = null;
        }
    }
}

/// <summary>Scrolls the content of its panel: dragging moves the panel along the movement axes while
/// its clip offset moves back, so the view stays put and the content slides under it. On release the
/// content keeps its momentum (unless dragEffect is None) and is brought back inside the view: at once
/// with Momentum, by a SpringPanel with MomentumAndSpring.</summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }
    public enum DragEffect { None, Momentum, MomentumAndSpring }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public float momentumAmount = 35f;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    Vector3 mMomentum;
    bool mPressed, mDragStarted;

    public UIPanel panel => GetComponent<UIPanel>();
    public bool isDragging => mPressed && mDragStarted;
    public bool canMoveHorizontally => movement != Movement.Vertical;
    public bool canMoveVertically => movement != Movement.Horizontal;

    /// <summary>Bounds of the content's widgets in the panel's space.</summary>
    public Bounds bounds => NGUIMath.CalculateRelativeWidgetBounds(transform);

    bool restricts => restrictWithinPanel && panel.clipping != UIDrawCall.Clipping.None;

    Vector3 Axes(Vector3 v) => new Vector3(canMoveHorizontally ? v.x : 0f, canMoveVertically ? v.y : 0f, 0f);

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        panel.clipOffset -= (Vector2)relative;
    }

    /// <summary>How far the content must move to lie inside the view (or cover it, when larger).</summary>
    public Vector3 ConstrainOffset()
    {
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        return Axes(new Vector3(Constrain(b.min.x, b.max.x, clip.x, clip.z), Constrain(b.min.y, b.max.y, clip.y, clip.w), 0f));
    }

    static float Constrain(float min, float max, float centre, float size)
    {
        float lo = centre - size * 0.5f, hi = centre + size * 0.5f, extra = (max - min) - size;
        if (extra > 0f) { lo -= extra; hi += extra; }
        return (min < lo ? lo - min : 0f) - (max > hi ? max - hi : 0f);
    }

    public bool RestrictWithinBounds(bool instant)
    {
        Vector3 c = ConstrainOffset();
        if (c.sqrMagnitude <= 0.1f) return false;
        if (!instant && dragEffect == DragEffect.MomentumAndSpring)
        {
            Vector3 pos = transform.localPosition + c;
            SpringPanel.Begin(gameObject, new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z), 8f);
        }
        else
        {
            MoveRelative(c);
            mMomentum = Vector3.zero;
        }
        return true;
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    /// <summary>Scrolls to the content's contentPivot corner (top-left: the start of the list).</summary>
    public void ResetPosition()
    {
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y);
    }

    /// <summary>Scrolls so the view shows the content from x = 0 (left) to 1 (right), y = 0 (top) to 1.</summary>
    public void SetDragAmount(float x, float y)
    {
        DisableSpring();
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y) return;
        Vector4 clip = panel.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x), oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
        MoveRelative(Axes(new Vector3(clip.x - ox, clip.y - oy, 0f)));
    }

    /// <summary>NGUI places the view from its scroll bars here; this stand-in has none, so the view stays
    /// where it is and its content bounds are read afresh on their next use.</summary>
    public void UpdatePosition() { }

    public void Press(bool pressed)
    {
        if (pressed)
        {
            mPressed = true;
            mDragStarted = false;
            mMomentum = Vector3.zero;
            DisableSpring();
            return;
        }
        if (!mPressed) return;
        mPressed = false;
        if (restricts) RestrictWithinBounds(dragEffect == DragEffect.None);
        if (mDragStarted)
        {
            mDragStarted = false;
            onDragFinished?.Invoke();
        }
    }

    /// <summary>The pressed touch moved by delta. Past the bounds a spring view follows at half speed.</summary>
    public void Drag(Vector2 delta)
    {
        if (!mPressed) return;
        if (!mDragStarted)
        {
            mDragStarted = true;
            onDragStarted?.Invoke();
        }
        Vector3 offset = Axes(delta);
        mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
        if (dragEffect == DragEffect.MomentumAndSpring && restricts && ConstrainOffset().magnitude > 1f)
        {
            offset *= 0.5f;
            mMomentum *= 0.5f;
        }
        MoveRelative(offset);
        if (restricts && dragEffect != DragEffect.MomentumAndSpring) RestrictWithinBounds(true);
    }

    // After release the content glides on with its momentum, which dies away (NGUI's SpringDampen).
    void LateUpdate()
    {
        if (mPressed || dragEffect == DragEffect.None || mMomentum.magnitude <= 0.0001f) return;
        float damp = 1f - 9f * 0.001f, total = Mathf.Pow(damp, Mathf.RoundToInt(Math.Min(Time.unscaledDeltaTime, 1f) * 1000f));
        Vector3 move = mMomentum * ((total - 1f) / (float)Math.Log(damp)) * 0.06f;
        mMomentum *= total;
        MoveRelative(move);
        if (restricts) RestrictWithinBounds(false);
    }
}

/// <summary>Hands the press and drag of this object (a widget with a collider) to a scroll view: the
/// one set, or else the nearest above.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    UIScrollView target => scrollView != null ? scrollView : GetComponentInParent<UIScrollView>();

    void OnPress(bool pressed) { if (enabled && target != null) target.Press(pressed); }
    void OnDrag(Vector2 delta) { if (enabled && target != null) target.Drag(delta); }
}

/// <summary>Springs the scroll view above it so that a child lands in the centre of the view.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;

    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target)
    {
        UIScrollView sv = GetComponentInParent<UIScrollView>();
        if (target == null || sv == null) return;
        Transform pt = sv.transform;
        Vector4 clip = sv.panel.finalClipRegion;
        Vector3 offset = pt.InverseTransformPoint(target.position) - new Vector3(clip.x, clip.y, 0f);
        if (!sv.canMoveHorizontally) offset.x = 0f;
        if (!sv.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        centeredObject = target.gameObject;
        SpringPanel.Begin(sv.gameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
    }
}
