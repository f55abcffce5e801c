// Stand-in for the NGUI UI library: the base widget (a sized, coloured rectangle with a pivot and depth).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(value, 0); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(value, 0); }
    }

    // The four corners in the widget's own space: bottom left, top left, top right, bottom right.
    public Vector3[] localCorners
    {
        get
        {
            // Where the pivot sits in the rectangle: 0 left or bottom, 1 right or top.
            int i = (int)mPivot;
            float x0 = -(i % 3) * 0.5f * mWidth;
            float y0 = -(1f - (i / 3) * 0.5f) * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return new Vector3[] {
                new Vector3(x0, y0, 0f),
                new Vector3(x0, y1, 0f),
                new Vector3(x1, y1, 0f),
                new Vector3(x1, y0, 0f),
            };
        }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    // Sizes the widget to its content; a plain widget has none.
    public virtual void MakePixelPerfect()
    {
    }
}
