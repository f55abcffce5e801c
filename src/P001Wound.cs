/*
 * A wound with a "dreg" object that must be cleared before the wound can be sprayed. Init gives
 * the dreg a convex trigger MeshCollider for hit tests and creates a transparent arrow sprite
 * under "UI Root". RefreshPrompt keeps that sprite over the dreg. ShowDregPrompt bobs it and fades
 * it in, and HideDregPrompt fades it out. The dreg counts as cleared when it is missing or
 * inactive, so SetIsClearDreg just toggles its active state.
 */
using UnityEngine;
using System;

public class P001Wound : P001Disease
{
    public GameObject Dreg;
    public P001TweezersType Type = P001TweezersType.P001TweezersTypeWood;
    protected UISprite mDregPrompt;
    protected Holoville.HOTween.Core.ABSTweenComponent mDregPromptTweenComponent;
    protected Holoville.HOTween.Core.ABSTweenComponent mFadeInTweenComponent;

    protected override void Init()
    {
        InitDreg();

        // the prompt is a sprite instead of normal gameobject.
        mDregPrompt = NGUITools.AddSprite(GameObject.Find("UI Root"), Resources.Load("UI/P001/Atlas/P001UI", typeof(UIAtlas)) as UIAtlas, "tip001");
        mDregPrompt.MakePixelPerfect();
        mDregPrompt.name = "Ignore me~";
        // Starts fully transparent; ShowDregPrompt fades it to alpha 1.
        mDregPrompt.color = new Color(1, 1, 1, 0);
        mDregPrompt.pivot = UIWidget.Pivot.Top;
    }

    protected override void RefreshPrompt()
    {
        base.RefreshPrompt();

        if (Dreg != null)
        {
            // Projects the dreg to screen with the scene camera, then back to world with the UI
            // camera, so the sprite sits over the dreg on screen. Setting z to 0 keeps it on the
            // UI plane.
            Vector3 prompt_pos = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(Dreg.transform.position));
            prompt_pos.z = 0;
            mDregPrompt.transform.position = prompt_pos;
        }
    }

    protected void InitDreg()
    {
        if (Dreg != null)
        {
            MeshCollider collider = Dreg.AddComponent<MeshCollider>();
            collider.isTrigger = true;
            collider.convex = true;
        }
    }

    public void ShowDregPrompt()
    {
        RefreshPrompt();

        // Kills any earlier bob loop or fade-out so repeated calls do not stack tweens.
        if (mDregPromptTweenComponent != null)
        {
            mDregPromptTweenComponent.Kill();
            mDregPromptTweenComponent = null;
        }

        // The prompt is animated only when DiseaseCollider exists.
        if (DiseaseCollider != null)
        {
            Holoville.HOTween.Sequence aniSeq = new Holoville.HOTween.Sequence();
            Vector3 pos = mDregPrompt.transform.localPosition;
            // The bob moves down 15 over 0.6 s and back over 0.6 s, repeating (loops = -1) until
            // HideDregPrompt kills it.
            aniSeq.Append(Holoville.HOTween.HOTween.To(mDregPrompt.transform, 0.6f, new Holoville.HOTween.TweenParms().Prop("localPosition", pos + new Vector3(0.0f, -15.0f, 0.0f))));
            aniSeq.Append(Holoville.HOTween.HOTween.To(mDregPrompt.transform, 0.6f, new Holoville.HOTween.TweenParms().Prop("localPosition", pos)));
            aniSeq.loops = -1;
            mDregPromptTweenComponent = aniSeq;
            mDregPromptTweenComponent.PlayForward();

            // FadeIn
            Holoville.HOTween.TweenParms param = new Holoville.HOTween.TweenParms();
            param.Prop("color", new Color(1, 1, 1, 1));
            mFadeInTweenComponent = Holoville.HOTween.HOTween.To(mDregPrompt, 0.3f, param);
        }
    }

    public void HideDregPrompt()
    {
        if (mDregPromptTweenComponent != null)
        {
            mDregPromptTweenComponent.Kill();
            mDregPromptTweenComponent = null;
        }

        // Both the bob and the fade-in are killed first, so the fade-out alone controls the alpha.
        if (mFadeInTweenComponent != null)
        {
            mFadeInTweenComponent.Kill();
            mFadeInTweenComponent = null;
        }

        // FadeOut
        Holoville.HOTween.TweenParms param = new Holoville.HOTween.TweenParms();
        param.Prop("color", new Color(1, 1, 1, 0));
        // The fade-out is stored in mDregPromptTweenComponent, so a later ShowDregPrompt kills it
        // before bobbing.
        mDregPromptTweenComponent = Holoville.HOTween.HOTween.To(mDregPrompt, 0.3f, param);
    }

    public bool IsClearDreg()
    {
        // A wound without a dreg is always clear, so it can be sprayed right away.
        return Dreg == null || !Dreg.gameObject.activeInHierarchy;
    }

    public void SetIsClearDreg(bool isClear)
    {
        if (Dreg != null)
        {
            Dreg.gameObject.SetActive(!isClear);
            if (!isClear)
            {
                // When the dreg is restored, it grows from 1% to full size over 0.1 s.
                Dreg.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                Holoville.HOTween.TweenParms param = new Holoville.HOTween.TweenParms();
                param.Prop("localScale", new Vector3(1, 1, 1));
                Holoville.HOTween.HOTween.To(Dreg.gameObject.transform, 0.1f, param);
            }
        }
    }

    public bool IsHitDreg(Vector3 screenPoint)
    {
        return WJUtils.IsScreenPointHitGameObject(screenPoint, Dreg, false);
    }
}
