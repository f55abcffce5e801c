/*
 * A toolbar holding the four treatment tools that slides in from the right. Start places it at
 * plus its widget width and at once tweens it to x = 0 over 0.6 s. LeaveToolBar measures the width
 * again and slides back out. Both moves play the same sound.
 */
using Holoville.HOTween;
using UnityEngine;

public class P001ToolBar : MonoBehaviour
{
    public P001ToolItem Shampoo;
    public P001ToolItem Syringe;
    public P001ToolItem Spray;
    public P001ToolItem Tweezers;

    void Start()
    {
        Transform trans = gameObject.transform;
        // Bounds are measured at call time, so child size at that moment sets the slide distance.
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(trans);
        trans.localPosition = new Vector3(bounds.size.x, trans.localPosition.y, trans.localPosition.z);

        EnterToolBar();
    }

    public void EnterToolBar()
    {
        Transform trans = gameObject.transform;
        TweenParms param = new TweenParms();
        param.Prop("localPosition", new Vector3(0, trans.localPosition.y, trans.localPosition.z));
        HOTween.To(trans, 0.6f, param);

        Common.PlaySoundEffect("P001:1002");
    }

    public void LeaveToolBar()
    {
        Transform trans = gameObject.transform;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(trans);
        TweenParms param = new TweenParms();
        param.Prop("localPosition", new Vector3(bounds.size.x, trans.localPosition.y, trans.localPosition.z));
        HOTween.To(trans, 0.6f, param);

        Common.PlaySoundEffect("P001:1002");
    }
}
