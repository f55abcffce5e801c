// Stand-in for the NGUI UI library: a scroll view moves its content inside its panel's clip region.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public Movement movement = Movement.Horizontal;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    // Moves the content; the clip region moves back so it stays in place on screen.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
            p.clipOffset -= new Vector2(relative.x, relative.y);
    }

    // Brings the content back inside the clip region, at once or with a spring. True when it had to move.
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel p = panel;
        if (p == null || !p.hasClipping)
            return false;
        Bounds content = NGUIMath.CalculateRelativeWidgetBounds(transform);
        Bounds clip = p.clipBounds;
        Vector3 offset = new Vector3(
            ConstrainAxis(content.min.x, content.max.x, clip.min.x, clip.max.x, false),
            ConstrainAxis(content.min.y, content.max.y, clip.min.y, clip.max.y, true), 0f);
        if (movement == Movement.Horizontal)
            offset.y = 0f;
        else if (movement == Movement.Vertical)
            offset.x = 0f;
        if (offset.sqrMagnitude < 0.0001f)
            return false;
        if (instant)
            MoveRelative(offset);
        else
            SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
        return true;
    }

    // Offset along one axis that puts the content in the region; content smaller than the region
    // goes to its start (left, or top when fromMax).
    static float ConstrainAxis(float cMin, float cMax, float rMin, float rMax, bool fromMax)
    {
        if (cMax - cMin <= rMax - rMin)
            return fromMax ? rMax - cMax : rMin - cMin;
        if (cMin > rMin)
            return rMin - cMin;
        if (cMax < rMax)
            return rMax - cMax;
        return 0f;
    }

    // Called by UIDragScrollView when a touch on the content goes down or up: on release the
    // content springs back inside the clip region.
    public void Press(bool pressed)
    {
        if (!pressed)
            RestrictWithinBounds(false);
    }

    // Called by UIDragScrollView: moves the content by a drag of delta screen pixels.
    public void Drag(Vector2 delta)
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(transform);
        float adj = root != null ? root.pixelSizeAdjustment : 1f;
        Vector3 move = new Vector3(delta.x * adj, delta.y * adj, 0f);
        if (movement == Movement.Horizontal)
            move.y = 0f;
        else if (movement == Movement.Vertical)
            move.x = 0f;
        // A drag stops a running spring.
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null)
            sp.enabled = false;
        MoveRelative(move);
    }
}
