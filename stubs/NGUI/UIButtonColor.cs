// Stand-in for the NGUI UI library: tints a target widget by the button state (normal, hover, pressed, disabled).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    // The widget's object to tint; the button's own object when not set.
    public GameObject tweenTarget;
    public Color hover = new Color(0.88f, 1f, 0.98f, 1f);
    public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);
    public Color disabledColor = Color.grey;

    // The widget's colour in the normal state, taken the first time the state changes.
    protected Color mDefaultColor = Color.white;
    protected bool mDefaultKnown = false;

    public virtual bool isEnabled
    {
        get { return enabled; }
    }

    protected UIWidget targetWidget
    {
        get
        {
            GameObject go = tweenTarget != null ? tweenTarget : gameObject;
            return go.GetComponent<UIWidget>();
        }
    }

    public virtual void SetState(State state, bool instant)
    {
        UIWidget w = targetWidget;
        if (w == null)
            return;
        if (!mDefaultKnown)
        {
            mDefaultKnown = true;
            mDefaultColor = w.color;
        }
        switch (state)
        {
            case State.Hover: w.color = hover; break;
            case State.Pressed: w.color = pressed; break;
            case State.Disabled: w.color = disabledColor; break;
            default: w.color = mDefaultColor; break;
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (isEnabled)
            SetState(isPressed ? State.Pressed : State.Normal, false);
    }

    protected virtual void OnHover(bool isOver)
    {
        if (isEnabled)
            SetState(isOver ? State.Hover : State.Normal, false);
    }
}
