using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Counts down each frame and raises OnTimeOver once when the time drops below zero.
/// </summary>
public class P006Clock : MonoBehaviour
{
    public delegate void EventTimeOver();
    public event EventTimeOver OnTimeOver;
    public UILabel TimeText;
    protected bool mIsCompleted = false;
    protected float mCountDownTime = 10;

    public float CountDownTime
    {
        get { return mCountDownTime; }
        set
        {
            // A new time from zero up clears the finished flag; Update's lowering below zero keeps
            // it, so OnTimeOver fires once.
            if (value >= 0)
                mIsCompleted = false;
            mCountDownTime = value;
            TimeText.text = Mathf.Max(0, (int)mCountDownTime).ToString();
            // Red tint grows as time runs out. With a game length of 30 and 15 left, ratio is 0.5,
            // and G and B are 0.5/3 ≈ 0.17.
            float ratio = mCountDownTime > 0 ? mCountDownTime : 0;
            ratio /= float.Parse(PropertiesTemplate.Tem("P006GameDuration").Value);
            TimeText.color = new Color(1f, ratio / 3f, ratio / 3f, 1f);
        }
    }

    public void Enter()
    {
        Transform tr = gameObject.transform;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(tr);
        TweenParms parms = new TweenParms();
        parms.Prop("localPosition", new Vector3(tr.localPosition.x, -bounds.size.y / 2 - 20, tr.localPosition.z));
        parms.Ease(EaseType.EaseOutBack);
        HOTween.To(tr, 0.3f, parms);
    }

    public void Leave(float delay)
    {
        Transform tr = gameObject.transform;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(tr);
        TweenParms parms = new TweenParms();
        parms.Prop("localPosition", new Vector3(tr.localPosition.x, bounds.size.y / 2, tr.localPosition.z));
        parms.Delay(delay);
        HOTween.To(tr, 0.3f, parms);
    }

    void Update()
    {
        CountDownTime -= Time.deltaTime;
        if (CountDownTime < 0 && !mIsCompleted)
        {
            mIsCompleted = true;
            if (OnTimeOver != null)
                OnTimeOver();
        }
    }
}
