// Stand-in for NGUI's input and events: UICamera sends the events of a touch (OnPress, OnDrag, OnClick)
// to the object under it as NGUI does, by SendMessage; the host or a test makes the touch with
// UICamera.Touch, which reaches an object only through an enabled collider, like NGUI's raycast.
// UIEventListener turns those events into delegates; UISlider, UIToggle and UIInput keep their value
// and run their onChange delegates when it changes.
using System.Collections.Generic;
using UnityEngine;

public partial class UICamera
{
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj);
    }

    /// <summary>Host input: a touch put down on go at pos, moved by each of drags in turn, then lifted;
    /// one that did not move is a click. False when go has no enabled collider to catch it.</summary>
    public static bool Touch(GameObject go, Vector2 pos, params Vector2[] drags)
    {
        Collider c = go != null ? go.GetComponent<Collider>() : null;
        if (c == null || !c.enabled || !go.activeInHierarchy) return false;
        currentTouch = new MouseOrTouch { pos = pos, current = go };
        hoveredObject = go;
        Notify(go, "OnPress", true);
        foreach (Vector2 d in drags)
        {
            currentTouch.delta = d;
            currentTouch.pos = new Vector2(currentTouch.pos.x + d.x, currentTouch.pos.y + d.y);
            Notify(go, "OnDrag", d);
        }
        Notify(go, "OnPress", false);
        if (drags.Length == 0) Notify(go, "OnClick", null);
        return true;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { onClick?.Invoke(gameObject); }
    void OnPress(bool pressed) { onPress?.Invoke(gameObject, pressed); }
    void OnDrag(Vector2 delta) { onDrag?.Invoke(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

/// <summary>A value from 0 to 1; dragging across the slider's widget moves it by the share of the
/// widget's width dragged. A filled foreground shows it as its fill amount.</summary>
public class UISlider : MonoBehaviour
{
    public static UISlider current;

    public UIWidget foregroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    public float value
    {
        get => mValue;
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            if (foregroundWidget is UIBasicSprite sprite && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = v;
            if (current != null || !isActiveAndEnabled) return;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }

    void OnDrag(Vector2 delta)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (enabled && w != null) value += delta.x / w.width;
    }
}

/// <summary>An on/off switch flipped by a click while enabled; switching one on in a group switches the
/// others of that group off. Before Start the value is startsActive.</summary>
public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group = 0;
    public UIWidget activeSprite;
    public bool startsActive = false;
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive, mStarted;

    public bool value
    {
        get => mStarted ? mIsActive : startsActive;
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        mStarted = true;
        mIsActive = !startsActive;
        Set(startsActive);
    }

    void OnClick() { if (enabled) value = !value; }

    void Set(bool state)
    {
        if (mIsActive == state) return;
        if (group != 0 && state)
            foreach (UIToggle t in list.ToArray())
                if (t != null && t != this && t.group == group) t.Set(false);
        mIsActive = state;
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        if (current != null) return;
        current = this;
        EventDelegate.Execute(onChange);
        current = null;
    }
}

/// <summary>A text field: its value (cut to characterLimit when one is set) is shown on its label, and
/// a change runs onChange.</summary>
public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public int characterLimit = 0;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";

    public string value
    {
        get => mValue;
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (mValue == v) return;
            mValue = v;
            if (label != null) label.text = v;
            if (current != null) return;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}
