// Stand-in for the NGUI UI library: passes the touches on an object to a scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    // The scroll view to drive; the one in the parents when not set.
    public UIScrollView scrollView;

    UIScrollView target
    {
        get { return scrollView != null ? scrollView : NGUITools.FindInParents<UIScrollView>(transform); }
    }

    protected virtual void OnPress(bool pressed)
    {
        UIScrollView sv = target;
        if (sv != null && sv.enabled)
            sv.Press(pressed);
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        UIScrollView sv = target;
        if (sv != null && sv.enabled)
            sv.Drag(delta);
    }
}
