// Stand-in for the NGUI UI library: a panel groups widgets, with its own depth and clip region.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    protected int mDepth = 0;
    protected Vector4 mClipRegion = Vector4.zero;
    protected Vector2 mClipOffset = Vector2.zero;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    // Centre (x, y) and size (z, w) of the visible area in the panel's space; no size means no clipping.
    public Vector4 baseClipRegion
    {
        get { return mClipRegion; }
        set { mClipRegion = value; }
    }

    // Shift of the clip region, kept opposite to the panel's moves so the region stays in place on screen.
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    public bool hasClipping
    {
        get { return mClipRegion.z > 0f && mClipRegion.w > 0f; }
    }

    // The clip region in the panel's space, offset included.
    public Bounds clipBounds
    {
        get
        {
            return new Bounds(new Vector3(mClipRegion.x + mClipOffset.x, mClipRegion.y + mClipOffset.y, 0f),
                new Vector3(mClipRegion.z, mClipRegion.w, 0f));
        }
    }
}
