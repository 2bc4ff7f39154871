// Stand-in for the NGUI toolkit's controls and helpers: buttons and delegate lists that run their
// callbacks, child creation, progress bars, popup lists and centring a scroll view on a child.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }

    public static bool IsValid(List<EventDelegate> list) { return list != null && list.Any(d => d.callback != null); }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToList())
        {
            if (d.callback != null) d.callback();
        }
    }
}

public static class NGUITools
{
    /// <summary>
    /// Makes a bare child, whereas NGUI's AddChild also gives it the parent's layer and resets its
    /// local position, rotation and scale.
    /// </summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        go.transform.parent = parent.transform;
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component, new()
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    public static T AddMissingComponent<T>(GameObject go) where T : Component, new()
    {
        T c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.white;
    public float duration = 0.2f;
    public string normalSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    GameObject target;
    bool targetSet;

    /// <summary>Its own object when never set.</summary>
    public GameObject tweenTarget
    {
        get { return targetSet ? target : gameObject; }
        set { target = value; targetSet = true; }
    }

    /// <summary>
    /// Runs every callback even when the button is disabled, and never tints colours, unlike NGUI's
    /// button.
    /// </summary>
    void OnClick() { EventDelegate.Execute(onClick); }
}

public class UIProgressBar : MonoBehaviour
{
    public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public UIWidget foregroundWidget;
    public Transform thumb;
    public FillDirection fillDirection;
    float current;

    /// <summary>Runs onChange when it changes.</summary>
    public float value
    {
        get { return current; }
        set
        {
            float v = Mathf.Clamp(value, 0f, 1f);
            if (v == current) return;
            current = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIPopupList : MonoBehaviour
{
    public UIAtlas atlas;
    public Font trueTypeFont;
    public List<string> items = new List<string>();
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    /// <summary>Moves this object along x so the child is centred.</summary>
    public void CenterOn(Transform target)
    {
        // Jumps at once, on x only; NGUI springs the scroll view so the child ends at the panel's
        // centre.
        Vector3 position = transform.localPosition;
        transform.localPosition = new Vector3(-target.localPosition.x, position.y, position.z);
        if (onCenter != null) onCenter(target.gameObject);
    }
}
