using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// A hammer that knocks the mended boards in. With a TargetPosition it is dragged there (a finger
/// shows the way to PromptPosition) and knocks on arriving; without one it knocks where it is when
/// touched. After the knock its surface turns white, as when the stage is skipped, and it reports
/// OnCompleted once.
/// </summary>
public class P002Hammer : DragObject
{
    public delegate void EventCompleted();

    public event EventCompleted OnCompleted;

    public GameObject TargetPosition;

    public GameObject PromptPosition;

    protected FingerPromptObject mPrompt;

    void Start()
    {
        TouchEffectPositionBy = new Vector3(0, 0.1f, 0);
        TouchEffectScaleBy = Vector3.zero;
        TouchEffectRotationBy = Vector3.zero;
        if (PromptPosition != null)
        {
            mPrompt = new FingerPromptObject();
            mPrompt.ShowPromptObjectToObject(gameObject, PromptPosition, Vector3.zero, Vector3.zero);
        }
    }

    protected override void OnNotifyPress(bool isPressed)
    {
        if (isPressed)
        {
            if (mPrompt != null)
            {
                mPrompt.HidePrompt();
            }
            if (TargetPosition == null)
            {
                Knock();
                return;
            }
        }
        base.OnNotifyPress(isPressed);
    }

    protected override void OnNotifyDrag(Vector2 delta, bool is2D = true)
    {
        base.OnNotifyDrag(delta, is2D);
        Vector2 dis = Camera.main.WorldToScreenPoint(transform.position) - Camera.main.WorldToScreenPoint(TargetPosition.transform.position);
        if (dis.magnitude < 60)
        {
            enabled = false;
            RemoveEventFocus();
            HOTween.Kill(transform);
            TweenParms parms = new TweenParms();
            parms.Prop("position", TargetPosition.transform.position);
            parms.Prop("rotation", TargetPosition.transform.rotation);
            parms.Prop("localScale", TargetPosition.transform.localScale);
            parms.OnComplete(Knock);
            HOTween.To(transform, 0.2f, parms);
        }
    }

    /// <summary>
    /// Lifts the hammer and strikes: the blow lands after 0.5s, when the knock sound (delayed by
    /// its template) plays.
    /// </summary>
    protected void Knock()
    {
        enabled = false;
        RemoveEventFocus();
        GetComponent<Collider>().enabled = false;
        Common.PlaySoundEffect("P002:1012");

        Vector3 pos = transform.localPosition;
        TweenParms parms = new TweenParms();
        parms.Prop("localPosition", pos + new Vector3(0, 0.2f, 0));
        parms.OnComplete(() =>
        {
            TweenParms strike = new TweenParms();
            strike.Prop("localPosition", pos);
            strike.Ease(EaseType.Linear);
            strike.OnComplete(OnKnocked);
            HOTween.To(transform, 0.2f, strike);
        });
        HOTween.To(transform, 0.3f, parms);
    }

    protected void OnKnocked()
    {
        GameObject surface = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "pasted__polySurface5");
        surface.renderer.material.color = Color.white;
        if (OnCompleted != null)
            OnCompleted();
    }
}
