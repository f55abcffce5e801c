/*
 * Moves a worm back and forth between two scene paths, starting after a random delay. While it is
 * marked harmful, its movement pauses, it swells to 1.3 times its size, and its remaining time
 * drains each frame. When that time drops below zero, it raises OnTriggerDeath once, stops all its
 * tweens, shrinks and deactivates itself, and shows a particle burst on the UI layer.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Path;

public class P007Worm : MonoBehaviour
{
    public delegate void EeventTriggerDeath(P007Worm sender);

    public event EeventTriggerDeath OnTriggerDeath;

    protected bool mIsHarmful;

    protected Tweener mCurTweener;

    protected Tweener mHarmfulTweener;

    /// <summary>
    /// This is seconds of accumulated harmful exposure left. It is never restored when harm stops,
    /// so separate short exposures add up.
    /// </summary>
    protected float mHp = 0.3f;

    void Start()
    {
        // The integer Random.Range excludes its maximum, so this invokes MovePath1 or MovePath2
        // after a 0 to 5 second delay.
        Invoke("MovePath" + Random.Range(1, 3), Random.Range(0f, 5f));
    }

    void Update()
    {
        if (mIsHarmful)
        {
            mHp -= Time.deltaTime;

            // At 60 fps each frame removes about 0.0167, so roughly 18 to 19 harmful frames push
            // the value below zero.
            if (mHp < 0f)
            {
                if (OnTriggerDeath != null)
                    OnTriggerDeath(this);

                // Clearing the flag and disabling the component make this block run only once, so
                // the event fires once.
                mIsHarmful = false;
                enabled = false;

                if (mCurTweener != null)
                {
                    mCurTweener.Kill();
                    mCurTweener = null;
                }

                if (mHarmfulTweener != null)
                    mHarmfulTweener.Kill();

                mHarmfulTweener = null;

                TweenParms parms = new TweenParms();
                parms.Prop("localScale", Vector3.one * 0.01f);
                // The worm shrinks to 0.01 over 0.3 seconds, and only then is the object
                // deactivated.
                parms.OnComplete(() => {
                    gameObject.SetActive(false);
                });
                HOTween.To(gameObject.transform, 0.3f, parms);

                ShowParticleEffect("done-little");
            }
        }
    }

    protected void ShowParticleEffect(string particleName)
    {
        GameObject effect = Resources.Load("Particles/" + particleName + "/" + particleName) as GameObject;
        effect = NGUITools.AddChild(GameObject.Find("UI Root"), effect);
        if (effect.GetComponent<ParticleControl>() == null)
            effect.AddComponent<ParticleControl>();
        ParticleControl particleControl = effect.GetComponent<ParticleControl>();
        particleControl.EmitTime = 1f;

        // The worm's world position is taken to screen space through the main camera, then into
        // the UI camera's world space. Z is flattened so the effect sits on the UI plane.
        Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(gameObject.transform.position));
        pos.z = 0;
        effect.transform.position = pos;
    }

    public void SetIsHarmful(bool isHarmful)
    {
        mIsHarmful = isHarmful;

        // After death the flag is still stored, but the tweens that Update already killed are left
        // alone.
        if (!IsDeath())
        {
            if (mCurTweener != null)
            {
                if (isHarmful)
                    mCurTweener.Pause();
                else
                    mCurTweener.Play();
            }

            if (mHarmfulTweener != null)
                mHarmfulTweener.Kill();

            mHarmfulTweener = null;

            var scl = Vector3.one;
            // This keeps the facing sign set by the path methods. For example, a scale X of -1
            // targets (-1.3, 1.3, 1.3) while harmful and (-1, 1, 1) otherwise.
            scl.x = gameObject.transform.localScale.x < 0f ? -1f : 1f;

            var parms = new TweenParms();
            parms.Prop("localScale", scl * (mIsHarmful ? 1.3f : 1f));

            mHarmfulTweener = HOTween.To(gameObject.transform, 0.3f, parms);
        }
    }

    public bool IsDeath()
    {
        return mHp < 0f;
    }
		
    protected void MovePath1()
    {
        // Negative X mirrors the worm for this path's direction.
        gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
        // Each path's completion starts the other, so the worm shuttles between them until killed.
        MovePath("WormPath1", () => { MovePath2(); });
    }

    protected void MovePath2()
    {
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        MovePath("WormPath2", ()  => { MovePath1(); });
    }

    protected void MovePath(string pathName, TweenDelegate.TweenCallback callback)
    {
        // The path is looked up by object name in the scene.
        HOPath path = GameObject.Find(pathName).GetComponent<HOPath>();

        TweenParms tp = new TweenParms();
        tp.Prop("position", path.MakePlugVector3Path());
        tp.Ease(EaseType.Linear);
        tp.OnComplete(callback);

        // Each leg takes 18 seconds at linear speed. The tweener is kept so SetIsHarmful can pause
        // or resume it and death can kill it.
        mCurTweener = HOTween.To(gameObject.transform, 18f, tp);
    }
}
