using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The hearts left to the player. Each miss drops one: its sprite fades out.
/// </summary>
public class P006HeartPanel : MonoBehaviour
{
    public UISprite[] Hearts = new UISprite[0];
    protected int mHeartCount = 0;

    public int HeartCount
    {
        get { return mHeartCount; }
    }

    void Awake()
    {
        mHeartCount = Hearts.Length;
    }

    /// <summary>
    /// Drops the last heart still shown: it falls from its slot onto the missed goods and fades.
    /// With none left nothing changes.
    /// </summary>
    public void DropBlood(GameObject target)
    {
        if (mHeartCount <= 0)
        {
            return;
        }
        --mHeartCount;
        UISprite heart = Hearts[mHeartCount];
        HOTween.Kill(heart);
        Vector3 drop = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(target.transform.position));
        drop.z = heart.transform.position.z;
        TweenParms tp = new TweenParms();
        tp.Prop("alpha", 0f);
        HOTween.To(heart, 0.5f, tp);
        tp = new TweenParms();
        tp.Prop("position", drop);
        HOTween.To(heart.transform, 0.5f, tp);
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
}
