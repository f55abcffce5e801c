/*
 * Shows a multiplier label with a draining bar: setting Multiple refills it, Update drains it over
 * Duration seconds, and when nearly empty the multiplier resets to 1, the panel leaves and
 * OnCrazyTimeOut fires. Enter appears only above 1, and Leave disables the component, stopping the
 * countdown.
 */
using UnityEngine;
using Holoville.HOTween;

public class P006CrazyModePanel : MonoBehaviour
{
    public delegate void EventCrazyTimeOut();
    public event EventCrazyTimeOut OnCrazyTimeOut;
    public UISprite Proccessing;
    public ParticleControl Effect;
    public UILabel MultipleLabel;
    public float Duration = 10f;
    protected int mMultiple = 1;
    protected float mTimeLeft;

    public int Multiple
    {
        // Reads as at least 1 even if a lower value was stored.
        get { return Mathf.Max(mMultiple, 1); }
        set
        {
            // Any assignment, including 1, refills the timer and bar.
            mMultiple = value;
            MultipleLabel.text = "X" + mMultiple.ToString();
            mTimeLeft = Duration;
            Proccessing.fillAmount = 1f;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (mMultiple > 1)
        {
            mTimeLeft -= Time.deltaTime;
            mTimeLeft = Mathf.Max(0f, mTimeLeft);
            Proccessing.fillAmount = mTimeLeft / Duration;
            // Fires slightly early: with Duration 10 it ends at 0.1 s left.
            if (Proccessing.fillAmount < 0.01f)
            {
                // Resetting to 1 stops this branch, so the event fires once.
                Multiple = 1;
                Leave(0.3f);
                Effect.Emit(0.5f);

                if (OnCrazyTimeOut != null)
                {
                    OnCrazyTimeOut();
                }
            }
        }
    }

    public void Enter()
    {
        if (Multiple <= 1)
            return;
        enabled = true;
        // Grows back from the size OnLeave shrinks it to.
        gameObject.transform.localScale = Vector3.one * 0.1f;
        TweenParms parms = new TweenParms();
        parms.Prop("localScale", Vector3.one);
        parms.Ease(EaseType.EaseOutBack);
        parms.OnComplete(() =>
        {
            Effect.Emit(0.5f);
        });
        HOTween.To(gameObject.transform, 0.2f, parms);

        WJNGUITools.FadeInChildren(gameObject, 0.3f, false, false);
    }

    public void Leave(float delay)
    {
        enabled = false;
        Invoke("OnLeave", delay);
    }

    protected void OnLeave()
    {
        WJNGUITools.FadeOutChildren(gameObject, 0.3f, false, false);
        TweenParms parms = new TweenParms();
        parms.Prop("localScale", Vector3.one * 0.1f);
        HOTween.To(gameObject.transform, 0.2f, parms);
        Effect.Stop();
    }
}
