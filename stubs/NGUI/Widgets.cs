// Stand-in for the NGUI toolkit's widgets: the members the scripts call, holding what the code sets.
// Anchors keep their targets and offsets; laying out and drawing are the renderer's part and are not
// rebuilt.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = (int)Mathf.Floor(absolute + 0.5f);
        }
    }

    public float alpha = 1f;
    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint { relative = 1 };
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint { relative = 1 };

    /// <summary>
    /// Empty here; in NGUI it refreshes the anchors' cached targets.
    /// </summary>
    public void ResetAnchors() { }

    public void SetAnchor(Transform t)
    {
        leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
    }

    /// <summary>
    /// Only stores targets and offsets; NGUI also resets and updates the anchors so the rectangle
    /// moves.
    /// </summary>
    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        SetAnchor(go.transform);
        leftAnchor.Set(0, left);
        bottomAnchor.Set(0, bottom);
        rightAnchor.Set(1, right);
        topAnchor.Set(1, top);
    }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    public int depth;
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public AspectRatioSource keepAspectRatio;
    public float aspectRatio = 1f;
    public bool autoResizeBoxCollider;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;

    public UISpriteData GetAtlasSprite() { return atlas == null ? null : atlas.GetSprite(spriteName); }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    public string text = "";
    public Font trueTypeFont;
    public Overflow overflowMethod;
    public int fontSize = 16;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : UIRect
{
    public float width;
    public float height;
}

public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    /// <summary>
    /// NGUI adds a root when it is enabled and drops it when disabled; here a root joins on Awake
    /// and is pruned only after it is destroyed, when another root wakes.
    /// </summary>
    void Awake()
    {
        list.RemoveAll(r => !r);
        list.Add(this);
    }
}

public class UIAnchor : MonoBehaviour
{
    public bool runOnlyOnce = true;
    public GameObject container;
    public Vector2 pixelOffset;
    public Vector2 relativeOffset;
}

public class SpringPanel : MonoBehaviour { }

public static class Localization
{
    public static string language { get; set; }
}
