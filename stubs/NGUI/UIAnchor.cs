// Stand-in for the NGUI UI library: puts an object at a side or corner of the screen, through the UI camera.
// It places the object once and turns itself off; enabling it again places it again.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Side side = Side.Center;
    // Offset in screen pixels.
    public Vector2 pixelOffset = Vector2.zero;

    protected virtual void Update()
    {
        Camera cam = UICamera.mainCamera;
        if (cam == null)
            return;

        float w = Screen.width;
        float h = Screen.height;
        Vector3 v = new Vector3(w * 0.5f, h * 0.5f, 0f);
        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft)
            v.x = 0f;
        else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight)
            v.x = w;
        if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight)
            v.y = h;
        else if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight)
            v.y = 0f;

        v.x += pixelOffset.x;
        v.y += pixelOffset.y;
        // Keeps the object's depth in front of the camera.
        v.z = cam.WorldToScreenPoint(transform.position).z;
        transform.position = cam.ScreenToWorldPoint(v);
        enabled = false;
    }
}
