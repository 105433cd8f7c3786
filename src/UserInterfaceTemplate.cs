/*
 * Builds NGUI widgets at runtime as children of an existing widget, using one shared atlas and
 * font. Every creator except CreateLabel adds a UIAnchor with runOnlyOnce off, so the child keeps
 * following its parent. Each creator reads the parent's UIWidget for depth or size, so the parent
 * must carry a UIWidget or a subclass such as UISprite. Sprites and labels get the parent's depth
 * plus one and draw above it, while plain widgets share its depth. CreateSlider chains the sprite
 * and widget creators into one control, and SetAnchors later moves anything that carries a
 * UIAnchor.
 */
using System;
using UnityEngine;

public class UserInterfaceTemplate : MonoBehaviour
{

    public UIAtlas _Atlas;
    public Font _Font;

    public void AddButton(GameObject _Obj)
    {
        // UIButton needs a collider to receive clicks, so one sized to the widget is added unless
        // the object already has a BoxCollider.
        if(_Obj.GetComponent<BoxCollider>() == null)
        {
            AddBoxCollider(_Obj);
        }
        UIButton UIButton1 = _Obj.AddComponent<UIButton>();
        // The click handler first resets the button colours, then reports the click under the
        // object's name for analytics, then logs it.
        EventDelegate.Add(UIButton1.onClick, new EventDelegate.Callback(() =>
        {
            Tools.ResetColorParametrs(_Obj.GetComponent<UIButton>());
            Tools.AMAnaliticsListenOnClickEvent(_Obj.GetComponent<UIButton>(), _Obj.name);
            Debug.Log(_Obj.name + " pressed");
        }
        ));
    }

    public GameObject CreateLabel
        (GameObject parent, string name, string text)
    {
        // The new label fills the parent through zero-offset anchors on all four sides. A font
        // size of 100 with ShrinkContent starts large and lets NGUI shrink the text until it fits
        // that area.
        GameObject label = NGUITools.AddChild(parent);
        label.name = name;
        UILabel widget = label.AddComponent<UILabel>();

        widget.trueTypeFont = _Font;
        widget.text = text;
        widget.depth = parent.GetComponent<UIWidget>().depth + 1;
        widget.SetAnchor(parent, 0, 0, 0, 0);
        widget.overflowMethod = UILabel.Overflow.ShrinkContent;
        widget.fontSize = 100;
        return label;
    }

    public void AddLabel
        (GameObject widget, string text)
    {
        // Puts the label on the given object itself rather than on a new child, with the same font
        // and fit settings as CreateLabel.
        UILabel label = widget.AddComponent<UILabel>();

        label.trueTypeFont = _Font;
        label.text = text;
        label.SetAnchor(widget, 0, 0, 0, 0);
        label.overflowMethod = UILabel.Overflow.ShrinkContent;
        label.fontSize = 100;
        label.depth = widget.GetComponent<UIWidget>().depth + 1;
    }

    public GameObject CreateWidget(GameObject parent, string name)
    {
        // Copies the parent's size and depth, so the new child starts as an invisible layer the
        // same size as its parent.
        GameObject widget = NGUITools.AddChild(parent);
        widget.name = name;
        UIWidget widget_c = widget.AddComponent<UIWidget>();
        widget_c.width = parent.GetComponent<UIWidget>().width;
        widget_c.height = parent.GetComponent<UIWidget>().height;
        widget_c.depth = parent.GetComponent<UIWidget>().depth;
        UIAnchor anchor_c = widget.AddComponent<UIAnchor>();
        anchor_c.runOnlyOnce = false;
        anchor_c.container = parent;
        return widget;
    }

	/// <summary>
	/// Same as the overload above, but with an explicit size instead of the parent's.
	/// </summary>
	public GameObject CreateWidget(GameObject parent, string name, int width, int height)
    {
        GameObject widget = NGUITools.AddChild(parent);
        widget.name = name;
        UIWidget widget_c = widget.AddComponent<UIWidget>();
        widget_c.width = width;
        widget_c.height = height;
        widget_c.depth = parent.GetComponent<UIWidget>().depth;
        UIAnchor anchor_c = widget.AddComponent<UIAnchor>();
        anchor_c.runOnlyOnce = false;
        anchor_c.container = parent;
        return widget;
    }

    /// <summary>
    /// The object must already carry a UIWidget. The collider starts at the widget's width and
    /// height with zero depth, and autoResizeBoxCollider keeps it matched when the widget is
    /// resized.
    /// </summary>
    public void AddBoxCollider(GameObject _Obj)
    {
        _Obj.AddComponent<BoxCollider>();
        _Obj.GetComponent<UIWidget>().autoResizeBoxCollider = true;
        _Obj.GetComponent<BoxCollider>().size = new Vector3(_Obj.GetComponent<UIWidget>().width, _Obj.GetComponent<UIWidget>().height, 0);
    }

    public GameObject CreateSprite(GameObject parent, string name, string sprite)
    {
        GameObject widget = NGUITools.AddChild(parent);
        widget.name = name;
        UISprite sprite_c = widget.AddComponent<UISprite>();
        sprite_c.atlas = _Atlas;
        // If the atlas has no such sprite, only a warning is logged and the sprite stays at its
        // default size. The warning prints the object name, not the sprite name.
        if (_Atlas.GetSprite(sprite) != null)
        {
            sprite_c.spriteName = sprite;
            sprite_c.width = widget.GetComponent<UISprite>().GetAtlasSprite().width;
            sprite_c.height = widget.GetComponent<UISprite>().GetAtlasSprite().height;
        }
        else
        {
            Debug.LogWarning("MAD UI WARNING: Sprite with name " + name + " isn't found");
        }
        sprite_c.depth = parent.GetComponent<UIWidget>().depth + 1;
        UIAnchor anchor_c = widget.AddComponent<UIAnchor>();
        anchor_c.runOnlyOnce = false;
        anchor_c.container = parent;
        return widget;
    }

    public GameObject CreateSprite(GameObject parent, string name, string sprite, int width, int height)
    {
        GameObject widget = NGUITools.AddChild(parent);
        widget.name = name;
        UISprite sprite_c = widget.AddComponent<UISprite>();
        sprite_c.atlas = _Atlas;
        // The explicit size is applied only when the atlas sprite exists.
        if (_Atlas.GetSprite(sprite) != null)
        {
            sprite_c.spriteName = sprite;
            sprite_c.width = width;
            sprite_c.height = height;
        }
        else
        {
            Debug.LogWarning("MAD UI WARNING: Sprite with name " + name + " isn't found");
        }
        sprite_c.depth = parent.GetComponent<UIWidget>().depth + 1;
        UIAnchor anchor_c = widget.AddComponent<UIAnchor>();
        anchor_c.runOnlyOnce = false;
        anchor_c.container = parent;
        return widget;
    }

    /// <summary>
    /// Starts at the atlas sprite's native size and then fixes one side to size, locking the aspect
    /// ratio to that side. For example, a 100x50 atlas sprite created with size 200 based on width
    /// ends up 200 wide, with NGUI keeping the height at half the width.
    /// </summary>
    public GameObject CreateSprite
        (GameObject parent, string name, string sprite,
         bool isBasedOnWidth, bool isBasedOnHeight, int size)
    {
        GameObject widget = NGUITools.AddChild(parent);
        widget.name = name;
        UISprite sprite_c = widget.AddComponent<UISprite>();
        sprite_c.atlas = _Atlas;
        if (_Atlas.GetSprite(sprite) != null)
        {
            sprite_c.spriteName = sprite;
            sprite_c.width = widget.GetComponent<UISprite>().GetAtlasSprite().width;
            sprite_c.height = widget.GetComponent<UISprite>().GetAtlasSprite().height;
        }
        else
        {
            Debug.LogWarning("MAD UI WARNING: Sprite with name " + name + " isn't found");
        }
        sprite_c.depth = parent.GetComponent<UIWidget>().depth + 1;

        // The object can't be based on width and height simultaneously
        if (isBasedOnHeight && isBasedOnWidth || !isBasedOnHeight && !isBasedOnWidth)
        {
            Debug.LogWarning("MAD UI WARNING: Check creation params of " + name);
        }

        // If both flags are set, the height block runs last, so BasedOnHeight wins. If neither is
        // set, the native atlas size is kept. In both cases the warning above is logged.
        if (isBasedOnWidth)
        {
            sprite_c.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            sprite_c.width = size;
        }

        if (isBasedOnHeight)
        {
            sprite_c.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            sprite_c.height = size;
        }

        UIAnchor anchor_c = widget.AddComponent<UIAnchor>();
        anchor_c.runOnlyOnce = false;
        anchor_c.container = parent;
        return widget;
    }

	/// <summary>
	/// Returns the background object, which carries the UISlider and is sized by the width or
	/// height flags. The thumb is scaled to the background's height, and the foreground fill is
	/// either a sprite or an empty widget at the background's full size.
	/// </summary>
	public GameObject CreateSlider
        (GameObject parent, string name, string backSprite,
         string thumbSprite, string foregroundSprite, bool isBasedOnWidth,
         bool isBasedOnHeight, int size, UIProgressBar.FillDirection direction,
         float startingValue)
    {
        GameObject background = CreateSprite(parent, name, backSprite,
                                             isBasedOnWidth, isBasedOnHeight, size);
        GameObject thumb = CreateSprite(background, "Thumb", thumbSprite, false, true,
                                        background.GetComponent<UISprite>().height);
        GameObject foreground;
        // Only an exactly empty string selects the plain widget foreground. Any other value is
        // looked up in the atlas.
        if (foregroundSprite != String.Empty)
        {
            foreground = CreateSprite(background, "Foreground", foregroundSprite,
                                      background.GetComponent<UISprite>().width,
                                      background.GetComponent<UISprite>().height);
        }
        else
        {
            foreground = CreateWidget(background, "Foreground",
                                      background.GetComponent<UISprite>().width,
                                      background.GetComponent<UISprite>().height);
        }
        UISlider slider = background.AddComponent<UISlider>();

        // The thumb's UIAnchor would otherwise pin it back to the background every frame, undoing
        // the position UISlider gives it.
        thumb.GetComponent<UIAnchor>().enabled = false;

        slider.foregroundWidget = foreground.GetComponent<UIWidget>();
        slider.thumb = thumb.transform;
        slider.fillDirection = direction;
        slider.value = startingValue;

        EventDelegate.Add(slider.onChange, () =>
        {
            Debug.Log(name + "'s value was changed to " + slider.value);
        });

        // The collider goes on the thumb, so dragging is picked up there.
        AddBoxCollider(thumb);

        return background;
    }

    public void AddPopupList(GameObject _Obj, string[] Options)
    {
        UIPopupList pop = _Obj.AddComponent<UIPopupList>();
        pop.atlas = _Atlas;
        pop.trueTypeFont = _Font;
        // Options are appended in order after any items the popup list already holds.
        for (int i = 0; i < Options.Length; i++)
        {
            pop.items.Add(Options[i]);
        }
    }

	/// <summary>
	/// Needs the UIAnchor that CreateWidget and CreateSprite add; CreateLabel adds none. The
	/// relative offset is a fraction of the container's size, added to the pixel offset.
	/// </summary>
	public void SetAnchors(GameObject _Obj, float pixelX, float pixelY, float relativeX, float relativeY)
    {
        UIAnchor anch = _Obj.GetComponent<UIAnchor>();
        anch.pixelOffset.x = pixelX;
        anch.pixelOffset.y = pixelY;
        anch.relativeOffset.x = relativeX;
        anch.relativeOffset.y = relativeY;
    }
}
