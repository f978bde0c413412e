// Stand-in for the NGUI user-interface library (not served by any registry): widgets keep their
// values, buttons, sliders and toggles run their callbacks, and tweens move values over the frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public int depth;
    public int width;
    public float alpha { get => color.a; set => color.a = value; }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget { }

/// <summary>
/// Only holds cellWidth and never lays its children out, unlike NGUI's grid, which positions them
/// in cells on Reposition.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;
}

public class EventDelegate
{
    public delegate void Callback();
    Callback callback;

    public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate { callback = callback }); }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToArray()) d.callback();
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
}

/// <summary>A button that is not enabled takes no click.</summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    bool clickable = true;
    public bool isEnabled { get => enabled && clickable; set => clickable = value; }
}

/// <summary>A change of value runs onChange once the widget has started; before, it is the starting value.</summary>
public class UIValueWidget<T> : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    T current;

    public T value
    {
        get => current;
        set
        {
            if (Equals(current, value)) return;
            current = value;
            if (started) EventDelegate.Execute(onChange);
        }
    }
}

/// <summary>
/// The value is not clamped to 0..1 here, unlike NGUI's slider, which clamps it.
/// </summary>
public class UISlider : UIValueWidget<float> { }

public class UIToggle : UIValueWidget<bool> { }

public static class NGUITools
{
    /// <summary>A copy of the prefab under the parent.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // The copy keeps the prefab's local position, rotation and scale, whereas NGUI's AddChild
        // resets them to zero, identity and one and copies the parent's layer.
        var go = Engine.Clone(prefab);
        go.transform.parent = parent.transform;
        Engine.Wake(go);
        return go;
    }
}

/// <summary>Moves a value from its start to its end over duration seconds of frames, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, BounceOut }
    public Method method = Method.Linear;
    public float duration = 1;
    float factor;

    public void ResetToBeginning()
    {
        factor = 0;
        Sample(0);
    }

    public void PlayForward() { enabled = true; }

    protected void Update()
    {
        factor = duration > 0 ? Math.Min(1, factor + Engine.deltaTime / duration) : 1;
        Sample(factor);
        if (factor >= 1) enabled = false;
    }

    void Sample(float t)
    {
        switch (method)
        {
            case Method.EaseIn: t = 1 - (float)Math.Cos(t * Math.PI / 2); break;
            case Method.EaseOut: t = (float)Math.Sin(t * Math.PI / 2); break;
            case Method.BounceOut: t = Bounce(t); break;
        }
        OnUpdate(t);
    }

    static float Bounce(float t)
    {
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
        if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
        return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
    }

    protected abstract void OnUpdate(float t);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float t) { var e = Vector3.Lerp(from, to, t); transform.localRotation = Quaternion.Euler(e.x, e.y, e.z); }
}

public class TweenScale : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

public class TweenColor : UITweener
{
    public Color from, to;
    protected override void OnUpdate(float t) { GetComponent<UIWidget>().color = Color.Lerp(from, to, t); }
}

public class TweenAlpha : UITweener
{
    public float from, to;
    protected override void OnUpdate(float t) { GetComponent<UIWidget>().alpha = from + (to - from) * t; }
}
