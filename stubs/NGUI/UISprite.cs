// Stand-in for the NGUI UI library: a widget showing one named sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
    }

    protected UIAtlas mAtlas;
    protected string mSpriteName;
    protected Type mType = Type.Simple;
    protected float mFillAmount = 1f;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public Type type
    {
        get { return mType; }
        set { mType = value; }
    }

    // Part of the sprite shown when filled, 0 to 1.
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    // Takes the size of the sprite in its atlas.
    public override void MakePixelPerfect()
    {
        UISpriteData sd = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
        if (sd == null)
            return;
        SetDimensions(sd.width, sd.height);
    }
}
