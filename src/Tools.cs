/*
 * Extension helpers for colours, hierarchy activation, single-axis world positions and NGUI
 * buttons, including analytics hooks that forward clicks to EventManager.
 */
using UnityEngine;
using FenriVo;

public static class Tools 
{
 /// <summary>
 /// Parses six hex digits after dropping any '#': "#FF8000" gives 255, 128 and 0, and so Color(1,
 /// 0.502, 0, 1). Alpha is always 1, extra characters are ignored, and fewer than six digits throw
 /// from Substring. The ref receiver writes the result back into the caller's Color.
 /// </summary>
 public static void HexToColor(this ref Color c, string hex)
    {
        hex = hex.Replace ("#", string.Empty);
        int r = int.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        int g = int.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        int b = int.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        c = new Color(r/255f,g/255f,b/255f,1f);
    }

    public static void SetActiveWithChildren(this GameObject obj, bool state)
    {
        if (state)
        {
            obj.SetActive(true);
            if (obj.transform.childCount != 0)
            {
                // Recurses so that every descendant gets its own active flag set, not just the
                // root.
                foreach(Transform o in obj.transform)
                {
                    SetActiveWithChildren(o.gameObject, true);
                }
            }
        }
        else
        {
            obj.SetActive(false);
            if (obj.transform.childCount != 0)
            {
                foreach(Transform o in obj.transform)
                {
                    SetActiveWithChildren(o.gameObject, false);
                }
            }
        }
    }

    public static void SetPositionX(this Transform t, float newX)
    {
        // Transform.position returns a Vector3 struct, so the whole vector is rebuilt and assigned
        // back.
        t.position = new Vector3(newX, t.position.y, t.position.z);
    }

    public static void SetPositionY(this Transform t, float newY)
    {
        t.position = new Vector3(t.position.x, newY, t.position.z);
    }
    public static void SetPositionZ(this Transform t, float newZ)
    {
        t.position = new Vector3(t.position.x, t.position.y, newZ);
    }

    public static float GetPositionX(this Transform t)
    {
        return t.position.x;
    }
    
    public static float GetPositionY(this Transform t)
    {
        return t.position.y;
    }
    
    public static float GetPositionZ(this Transform t)
    {
        return t.position.z;
    }
    public static void ResetColorParametrs(this UIButton b)
    {
        b.defaultColor = Color.white;
        b.hover = Color.white;
        b.pressed = Color.white;
        b.disabledColor = Color.white;
    }
    public static void AMAnaliticsListenOnClickEvent(this UIButton b, string name)
    {
        // Add appends, so calling this twice reports each click twice.
        EventDelegate.Add(b.onClick, delegate {
            EventManager.ButtonClick (name);
           });
    }
    public static void AMAnaliticsListenInAppEnterEvent(this UIButton b)
    {
        // Sends the shop event at the moment of the call.
        EventManager.InappShopButtonClick();
    }
}
