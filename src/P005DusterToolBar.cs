using UnityEngine;

/// <summary>
/// Show and hide the duster tool bar.
/// </summary>
public class P005DusterToolBar : MonoBehaviour
{
    /// <summary>
    /// Show the tool bar
    /// </summary>
    public void Enter()
    {
        // Only y changes, to 83 in local units; x and z keep their current values so the bar
        // slides straight up.
        var pos = this.gameObject.transform.localPosition;
        pos.y = 83;
        var parms1 = new Holoville.HOTween.TweenParms();
        parms1.Prop("localPosition", pos);
        parms1.Ease(Holoville.HOTween.EaseType.EaseOutBack);
        Holoville.HOTween.HOTween.To(this.gameObject.transform, 0.3f, parms1);

        Common.PlaySoundEffect("P005:1002");
    }

    /// <summary>
    /// Hide the tool bar
    /// </summary>
    public void Leave()
    {
        var pos = this.gameObject.transform.localPosition;
        // Mirrors Enter at -83 without an ease, so hiding has no overshoot.
        pos.y = -83;
        var parms1 = new Holoville.HOTween.TweenParms();
        parms1.Prop("localPosition", pos);
        Holoville.HOTween.HOTween.To(this.gameObject.transform, 0.3f, parms1);

        Common.PlaySoundEffect("P005:1002");
    }
}
