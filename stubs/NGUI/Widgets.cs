// Small working replacement of the NGUI widgets that src/ calls (not NGUI): widgets keep alpha,
// colour, depth, size and anchors as values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public void Set(Transform target, float relative, int absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = absolute;
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    /// <summary>Anchors all four sides to the target's edges.</summary>
    public void SetAnchor(Transform target)
    {
        leftAnchor.Set(target, 0f, 0);
        rightAnchor.Set(target, 1f, 0);
        bottomAnchor.Set(target, 0f, 0);
        topAnchor.Set(target, 1f, 0);
    }

    /// <summary>Anchors the sides to the target's edges with pixel offsets.</summary>
    public void SetAnchor(GameObject target, int left, int bottom, int right, int top)
    {
        SetAnchor(target.transform);
        leftAnchor.absolute = left;
        bottomAnchor.absolute = bottom;
        rightAnchor.absolute = right;
        topAnchor.absolute = top;
    }
}

public class UIWidget : UIRect
{
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;
    [SerializeField] AspectRatioSource mKeep;
    [SerializeField] float mAspect = 1f;
    public int depth;
    public bool autoResizeBoxCollider;

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }

    /// <summary>With the aspect kept on one side, setting that side sizes the other.</summary>
    public AspectRatioSource keepAspectRatio
    {
        get { return mKeep; }
        set { mKeep = value; mAspect = mWidth / (float)mHeight; }
    }

    public int width
    {
        get { return mWidth; }
        set
        {
            mWidth = value;
            if (mKeep == AspectRatioSource.BasedOnWidth) mHeight = (int)Math.Round(value / mAspect);
            Resized();
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            mHeight = value;
            if (mKeep == AspectRatioSource.BasedOnHeight) mWidth = (int)Math.Round(value * mAspect);
            Resized();
        }
    }

    void Resized()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (autoResizeBoxCollider && box != null) box.size = new Vector3(mWidth, mHeight, 0);
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

[Serializable]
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

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    /// <summary>
    /// A plain field here, so any value is kept; NGUI clamps fillAmount to 0..1 and shows it only
    /// on a sprite of the Filled type.
    /// </summary>
    public float fillAmount = 1f;

    public UISpriteData GetAtlasSprite() { return atlas != null ? atlas.GetSprite(spriteName) : null; }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    public string text = "";
    public Font trueTypeFont;
    public Overflow overflowMethod;
    public int fontSize = 16;
}

public class UIPanel : UIRect
{
    /// <summary>
    /// A plain field here; NGUI's UIPanel clamps alpha to 0..1 and fades every widget it draws.
    /// </summary>
    public float alpha = 1f;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}
