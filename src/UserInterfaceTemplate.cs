/*
 * Builds NGUI widgets at runtime under a given parent: labels, plain widgets, atlas sprites,
 * sliders and popup lists, using the shared _Atlas and _Font. Created children get a UIAnchor tied
 * to the parent that re-runs each update, and sprites and labels take the parent's depth plus one
 * so they draw above it. Every parent passed in must carry a UIWidget, since depth and size are
 * read from it. SetAnchors then adjusts the offsets on an anchor made here.
 */
using UnityEngine;


public class UserInterfaceTemplate : MonoBehaviour
{
    public UIAtlas _Atlas;
    public Font _Font;
    public void AddButton(GameObject _Obj)
    {
        // An existing collider is kept; only a missing one is created and sized to the widget.
        if (_Obj.GetComponent<BoxCollider>() == null)
        {
            AddBoxCollider(_Obj);
        }
        UIButton _Button = _Obj.AddComponent<UIButton>();
        // The listener resets the button colours on every click; the analytics listener is added
        // once, so each click is reported once.
        EventDelegate.Add(_Button.onClick, delegate { _Obj.GetComponent<UIButton>().ResetColorParametrs(); Debug.Log(_Obj.name + " pressed"); });
        _Button.AMAnaliticsListenOnClickEvent(_Obj.name);
    }
    public GameObject CreateLabel(GameObject parent, string name, string text)
    {
        GameObject Obj = NGUITools.AddChild(parent);
        Obj.name = name;
        UILabel label = Obj.AddComponent<UILabel>();
        label.trueTypeFont = _Font;
        label.text = text;
        label.depth = parent.GetComponent<UIWidget>().depth + 1;

        // Zero offsets on every side stretch the label over the parent, and ShrinkContent scales
        // the 100-point font down until the text fits.
        label.SetAnchor(parent,0,0,0,0);

        label.overflowMethod = UILabel.Overflow.ShrinkContent;
        label.fontSize = 100;
        return Obj;
    }
    public void AddLabel(GameObject widget, string text)
    {
        UILabel label = widget.AddComponent<UILabel>();
        label.trueTypeFont = _Font;
        label.text = text;
        label.SetAnchor(widget, 0, 0, 0, 0);
        label.overflowMethod = UILabel.Overflow.ShrinkContent;
        label.fontSize = 100;
        label.depth = widget.GetComponent<UIWidget>().depth + 1;
    }
    public GameObject CreateWidget(GameObject parent   ,string name)
    {
        GameObject Obj = NGUITools.AddChild(parent);
        Obj.name = name;
        UIWidget Widget = Obj.AddComponent<UIWidget>();
        // Copies the parent's size and depth, so the widget overlays the parent at the same depth
        // rather than above it.
        Widget.width = parent.GetComponent<UIWidget>().width;
        Widget.height = parent.GetComponent<UIWidget>().height;
        Widget.depth = parent.GetComponent<UIWidget>().depth;

        UIAnchor _Anchor = Obj.AddComponent<UIAnchor>();
        // runOnlyOnce false keeps the object repositioned against the parent every update, so
        // later moves of the parent carry over.
        _Anchor.runOnlyOnce = false;
        _Anchor.container = parent;

        return Obj;
    }
    public GameObject CreateWidget(GameObject parent, string name, int width, int height)
    {
        GameObject Obj = NGUITools.AddChild(parent);
        Obj.name = name;
        UIWidget _Widget = Obj.AddComponent<UIWidget>();
        _Widget.width = width;
        _Widget.height = height;
        _Widget.depth = parent.GetComponent<UIWidget>().depth;

        UIAnchor _Anchor = Obj.AddComponent<UIAnchor>();
        _Anchor.runOnlyOnce = false;
        _Anchor.container = parent;

        return Obj;
    }
    public void AddBoxCollider(GameObject _Obj)
    {
        // Needs a UIWidget on the object; the collider takes the widget's width and height with
        // zero depth, and autoResizeBoxCollider keeps it in step with later size changes.
        _Obj.AddComponent<BoxCollider>();
        _Obj.GetComponent<UIWidget>().autoResizeBoxCollider = true; ;
        _Obj.GetComponent<BoxCollider>().size = new Vector3(_Obj.GetComponent<UIWidget>().width, _Obj.GetComponent<UIWidget>().height, 0);

    }
    public GameObject CreateSprite(GameObject parent, string name, string sprite)
    {
        GameObject Obj = NGUITools.AddChild(parent);
        Obj.name = name;
        UISprite _Sprite = Obj.AddComponent<UISprite>();
        _Sprite.atlas = _Atlas;
        // On a missing sprite the widget keeps its default size and the warning names the sprite.
        if (_Atlas.GetSprite(sprite) != null)
        {
            _Sprite.spriteName = sprite;
            // Uses the native size of the atlas sprite, so a 64 by 32 entry gives a 64 by 32
            // widget.
            _Sprite.width = Obj.GetComponent<UISprite>().GetAtlasSprite().width;
            _Sprite.height = Obj.GetComponent<UISprite>().GetAtlasSprite().height;
        }
        else
        {
            Debug.LogWarning("MAD UI WARNING: Sprite with name " + sprite + " isn't found");
        }

        _Sprite.depth = parent.GetComponent<UIWidget>().depth + 1;

        UIAnchor _Anchor = Obj.AddComponent<UIAnchor>();
        _Anchor.runOnlyOnce = false;
        _Anchor.container = parent;
        return Obj;

    }
    public GameObject CreateSprite(GameObject parent, string name, string sprite, int width, int height)
    {
        GameObject Obj = NGUITools.AddChild(parent);
        Obj.name = name;
        UISprite _Sprite = Obj.AddComponent<UISprite>();
        _Sprite.atlas = _Atlas;
        if (_Atlas.GetSprite(sprite) != null)
        {
            _Sprite.spriteName = sprite;
            // Here the given width and height replace the atlas size.
            _Sprite.width = width;
            _Sprite.height = height;
        }
        else
        {
            Debug.LogWarning("MAD UI WARNING: Sprite with name " + sprite + " isn't found");
        }
        _Sprite.depth = parent.GetComponent<UIWidget>().depth + 1;

        UIAnchor _Anchor = Obj.AddComponent<UIAnchor>();
        _Anchor.runOnlyOnce = false;
        _Anchor.container = parent;
        return Obj;

    }
    public GameObject CreateSprite(GameObject parent, string name, string sprite, bool isBasedOnWidth, bool isBasedOnHeight, int size)
    {
        GameObject Obj = NGUITools.AddChild(parent);
        Obj.name = name;
        UISprite _Sprite = Obj.AddComponent<UISprite>();
        _Sprite.atlas = _Atlas;
        if (_Atlas.GetSprite(sprite) != null)
        {
            _Sprite.spriteName = sprite;
            _Sprite.width = Obj.GetComponent<UISprite>().GetAtlasSprite().width;
            _Sprite.height = Obj.GetComponent<UISprite>().GetAtlasSprite().height;
        }
        else
        {
            Debug.LogWarning("MAD UI WARNING: Sprite with name " + sprite + " isn't found");
        }
        _Sprite.depth = parent.GetComponent<UIWidget>().depth + 1;

        // Both flags true or both false only logs a warning, and creation continues.
        if (isBasedOnHeight && isBasedOnWidth || !isBasedOnHeight && !isBasedOnWidth)
        {
            Debug.LogWarning("MAD UI WARNING: Check creation params of " + name);
        }
        // The flag chooses which side takes size, and the aspect lock sets the other. With both
        // flags set, the height block runs last, so the sprite ends up BasedOnHeight with width
        // and height both set to size.
        if (isBasedOnWidth)
        {
            _Sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            _Sprite.width = size;
        }
        if (isBasedOnHeight)
        {
            _Sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            _Sprite.height = size;

        }

        UIAnchor _Anchor = Obj.AddComponent<UIAnchor>();
        _Anchor.runOnlyOnce = false;
        _Anchor.container = parent;
        return Obj;

    }


    public GameObject CreateSlider(GameObject parent, string name, string backSprite, string thumbSprite, string foregroundSprite, bool isBasedOnWidth, bool isBasedOnHeight, int size, UIProgressBar.FillDirection direction, float startingValue)
    {
        GameObject Obj = CreateSprite(parent, name, backSprite, isBasedOnWidth, isBasedOnHeight, size);
        // Height-based, so the thumb's height matches the back sprite's height.
        GameObject Thumb = CreateSprite(Obj, "Thumb", thumbSprite, false, true, Obj.GetComponent<UISprite>().height);
        GameObject Foreground;
        // Without a foreground sprite name, a plain UIWidget the size of the back becomes the
        // slider's fill target.
        if (foregroundSprite != string.Empty)
        {
            Foreground = CreateSprite(Obj, "Foreground", foregroundSprite, Obj.GetComponent<UISprite>().width, Obj.GetComponent<UISprite>().height);
        }
        else
        {
            Foreground = CreateWidget(Obj, "Foreground", Obj.GetComponent<UISprite>().width, Obj.GetComponent<UISprite>().height);
        }
        UISlider _Slider = Obj.AddComponent<UISlider>();
        // Disabling the thumb's anchor stops it snapping back to the parent each update, so the
        // slider can move it.
        Thumb.GetComponent<UIAnchor>().enabled = false;
        _Slider.foregroundWidget = Foreground.GetComponent<UIWidget>();
        _Slider.thumb = Thumb.transform;
        _Slider.fillDirection = direction;
        _Slider.value = startingValue;
        EventDelegate.Add(_Slider.onChange, delegate { Debug.Log(name + "'s value was changed to " + _Slider.value); });
        // Only the thumb gets a collider here, so the thumb is the touch target.
        AddBoxCollider(Thumb);
        return Obj;
    }
    public void AddPopupList(GameObject _Obj, string[] Options)
    {
        UIPopupList _Popup = _Obj.AddComponent<UIPopupList>();
        _Popup.atlas = _Atlas;
        _Popup.trueTypeFont = _Font;
        for (int i = 0; i < Options.Length; i++)
        {
            // Items are appended in the given order after any already in the list.
            _Popup.items.Add(Options[i]);
        }
    }
    public void SetAnchors(GameObject _Obj, float pixelX, float pixelY, float relativeX, float relativeY)
    {
        // Needs the UIAnchor added by the Create methods; pixel offsets are in pixels, and
        // relative offsets are fractions of the container's size.
        UIAnchor _A = _Obj.GetComponent<UIAnchor>();
        _A.pixelOffset.x = pixelX;
        _A.pixelOffset.y = pixelY;
        _A.relativeOffset.x = relativeX;
        _A.relativeOffset.y = relativeY;
    }

}
