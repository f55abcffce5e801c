using UnityEngine;

/// <summary>
/// Show and hide the tool bar.
/// </summary>
public class P004ToolBar : MonoBehaviour
{
    /// <summary>
    /// The stick tool
    /// </summary>
    public P004Stick Stick;

    /// <summary>
    /// The scissor tool
    /// </summary>
    public P004Scissor Scissor;

    /// <summary>
    /// Show the tool bar
    /// </summary>
    public void Enter()
    {
        var tr = this.gameObject.transform;
        var parms1 = new Holoville.HOTween.TweenParms();
        // x goes to 0 after a 1 second delay; the sound below plays at once, before the bar moves.
        parms1.Prop("localPosition", new Vector3(0, tr.localPosition.y, tr.localPosition.z));
        parms1.Delay(1f);
        parms1.Ease(Holoville.HOTween.EaseType.EaseOutBack);
        Holoville.HOTween.HOTween.To(tr, 0.3f, parms1);

        Common.PlaySoundEffect("P004:1010");
    }

    /// <summary>
    /// Hide the tool bar
    /// </summary>
    public void Leave()
    {
        var tr = this.gameObject.transform;
        // Bounds are measured each call, so the hidden offset tracks the widget width; a wider bar
        // slides further right.
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(tr);
        var parms1 = new Holoville.HOTween.TweenParms();
        parms1.Prop("localPosition", new Vector3(bounds.size.x, tr.localPosition.y, tr.localPosition.z));
        Holoville.HOTween.HOTween.To(tr, 0.3f, parms1);

        Common.PlaySoundEffect("P004:1010");
    }
}
