// Small working replacement of the NGUI controls, tween and helpers that src/ calls (not NGUI).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A call to make: a callback, or a method named on a target script.</summary>
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    Callback mCallback;

    public EventDelegate(Callback callback) { mCallback = callback; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public void Execute()
    {
        if (mCallback != null) mCallback();
        else if (target != null) Engine.Call(target, methodName, null);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public Color defaultColor = Color.white;
    /// <summary>
    /// The hover and pressed colours are only stored in this stub; NGUI's UIButton tints its target
    /// with them while hovered or pressed.
    /// </summary>
    public Color hover = new Color(0.88f, 0.78f, 0.59f);
    public Color pressed = new Color(0.72f, 0.64f, 0.48f);

    void OnClick() { EventDelegate.Execute(onClick); }
}

public class UIProgressBar : MonoBehaviour
{
    public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

    public FillDirection fillDirection;
    public UIWidget foregroundWidget;
    public Transform thumb;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] float mValue = 1f;

    /// <summary>0..1; a change runs onChange.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            // Here a change only stores the value and runs onChange; NGUI's UIProgressBar also
            // resizes the foreground widget and moves the thumb.
            if (v == mValue) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIAnchor : MonoBehaviour
{
    public GameObject container;
    public bool runOnlyOnce = true;
    public Vector2 pixelOffset;
    public Vector2 relativeOffset;
}

/// <summary>Lays its active children out in a column when enabled, then switches itself off.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;

    void Update()
    {
        Reposition();
        enabled = false;
    }

    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -cellHeight * row++, 0);
    }
}

public class UIPopupList : MonoBehaviour
{
    public UIAtlas atlas;
    public Font trueTypeFont;
    public List<string> items = new List<string>();
}

/// <summary>Moves the object's local position from 'from' to 'to' over duration, or back.</summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    [SerializeField] float factor;
    int direction;

    public void PlayForward() { direction = 1; }
    public void PlayReverse() { direction = -1; }

    void Update()
    {
        if (direction == 0) return;
        factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
        transform.localPosition = Vector3.Lerp(from, to, factor);
        if (factor == 0f || factor == 1f) direction = 0;
    }
}

public static class NGUITools
{
    /// <summary>
    /// This stub only parents the new object; NGUI's AddChild also gives it the parent's layer and
    /// resets its local position, rotation and scale.
    /// </summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>Both ends included.</summary>
    public static int RandomRange(int min, int max)
    {
        return UnityEngine.Random.Range(min, max + 1);
    }
}
