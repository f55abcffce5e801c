// Stand-in for the NGUI UI library: bounds of widgets and screen to UI conversions.
using UnityEngine;

public static class NGUIMath
{
    // Bounds of the enabled widgets under t (t included), in t's own space; empty at the origin when
    // there are none.
    public static Bounds CalculateRelativeWidgetBounds(Transform t)
    {
        bool found = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        UIWidget[] widgets = t != null ? t.GetComponentsInChildren<UIWidget>() : new UIWidget[0];
        foreach (UIWidget w in widgets)
        {
            if (!w.enabled)
                continue;
            foreach (Vector3 corner in w.localCorners)
            {
                Vector3 p = t.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (!found)
                {
                    min = max = p;
                    found = true;
                }
                else
                {
                    min = Vector3.Min(min, p);
                    max = Vector3.Max(max, p);
                }
            }
        }
        Bounds b = new Bounds((min + max) * 0.5f, Vector3.zero);
        b.SetMinMax(min, max);
        return b;
    }

    // A screen point in the space of the given transform, through the UI camera.
    public static Vector2 ScreenToPixels(Vector2 pos, Transform relativeTo)
    {
        Camera cam = UICamera.mainCamera;
        if (cam == null || relativeTo == null)
            return pos;
        Vector3 world = cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));
        return relativeTo.InverseTransformPoint(world);
    }
}
