/*
 * Runs a dig sequence for a shovel entity. Setting State to Take grows a hidden soil mound, plays
 * a clip, disables the collider and spawns a dig effect. Setting it to Placed shrinks the mound
 * and spawns a second effect above the hole. When a clip reports completion, its name is mapped
 * back to a state, which moves to TakeOver or PlacedOver and re-enables the collider. Start fills
 * the clip table and creates the mound, so State must not be set to Take or Placed before Start
 * has run. Enter slides the shovel in and then bobs it endlessly; Leave kills those tweens and
 * slides it out.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class P007Shovel : Entity
{
    public GameObject Hole;

    public bool IsUsed;

    public GameObject TriggerPoint;

    /// <summary>
    /// Holds clip names only for the two states that play a clip; the setter's indexer lookup
    /// relies on Start having added them.
    /// </summary>
    protected Dictionary<P007ShovelState, string> mAnimations = new Dictionary<P007ShovelState, string>();

    protected P007ShovelState mState = P007ShovelState.None;

    public P007ShovelState State
    {
        get
        {
            return mState;
        }
        set
        {
            // Assigning the current state again does nothing, so each tween, clip and effect
            // starts once per change.
            if (mState != value)
            {
                mState = value;
                // Any state other than Take and Placed only stores the value.
                switch (mState)
                {
                    case P007ShovelState.Take:
                        TweenParms parms = new TweenParms();
                        parms.Prop("localScale", Vector3.one);
                        // The soil starts growing 0.5 seconds after the clip begins, reaching
                        // scale 1 over 0.15 seconds.
                        parms.Delay(0.5f);
                        HOTween.To(mSoil.transform, 0.15f, parms);
                        PlayAnimation(mAnimations[mState], 0.1f, 0.9f);

                        // The collider stays off while the clip plays; OnNotifyAnimationCompleted
                        // turns it back on.
                        this.GetComponent<Collider>().enabled = false;

                        AddParticleEffect("dig01", "earth");
                        break;
                    case P007ShovelState.Placed:
                        parms = new TweenParms();
                        parms.Prop("localScale", Vector3.one * 0.0001f);
                        HOTween.To(mSoil.transform, 0.15f, parms);
                        PlayAnimation(mAnimations[mState], 0.1f, 0.9f);

                        this.GetComponent<Collider>().enabled = false;

                        // The effect is placed at the hole's local position, then raised 0.2 units
                        // on Y.
                        AddParticleEffect("dig02", Hole.name).transform.localPosition += new Vector3(0f, 0.2f, 0f);
                        break;
                }
            }
        }
    }

    protected override void OnNotifyAnimationCompleted(string name)
    {			
        // Performs a reverse lookup from clip name to state. The first match is handled and the
        // loop exits; names not in the table are ignored.
        foreach (var pair in mAnimations)
        {
            if (pair.Value == name)
            {
                switch (pair.Key)
                {
                    case P007ShovelState.Take:
                        // The setter does nothing for TakeOver or PlacedOver, so only the collider
                        // re-enable follows.
                        State = P007ShovelState.TakeOver;
                        this.GetComponent<Collider>().enabled = true;
                        break;
                    case P007ShovelState.Placed:
                        State = P007ShovelState.PlacedOver;
                        this.GetComponent<Collider>().enabled = true;
                        break;
                }
                break;
            }
        }
    }

    void Start()
    {
        mAnimations.Add(P007ShovelState.Take, "sc_shovel-001");
        mAnimations.Add(P007ShovelState.Placed, "sc_shovel_002");

        // 트리거 포인트 가져오기
        TriggerPoint = GameObject.Find("bd");

        // 트리거 포인트 밑에 흙 만들어주기. 
        GameObject bd = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "bd");
        // The mound starts at scale 0.0001, effectively invisible, until Take tweens it to 1.
        // Copying bd's layer keeps it rendered by the same camera as bd.
        Object res = Resources.Load("Entity/Prefab/sc_field_earth_01");
        mSoil = Object.Instantiate(res) as GameObject;
        mSoil.transform.parent = bd.transform;
        mSoil.transform.localPosition = Vector3.zero;
        mSoil.transform.localRotation = Quaternion.identity;
        mSoil.transform.localScale = Vector3.one * 0.0001f;
        mSoil.layer = bd.layer;
    }

    protected GameObject mSoil;

    protected Sequence mAniSeq;

    public void PlayFloat()
    {
        mAniSeq = new Sequence();

        // Both targets are captured now: up 0.2 on Y, then back to the start position. For
        // example, a start Y of 1 gives 1.2 and then 1, which is a 0.6-second cycle.
        mAniSeq.Append(HOTween.To(gameObject.transform, 0.3f, new TweenParms().Prop("localPosition", gameObject.transform.localPosition + new Vector3(0f, 0.2f, 0f))));
        mAniSeq.Append(HOTween.To(gameObject.transform, 0.3f, new TweenParms().Prop("localPosition", gameObject.transform.localPosition)));

        // Setting loops to -1 repeats the sequence until StopFloat kills it.
        mAniSeq.loops = -1;
        mAniSeq.PlayForward();
    }

    public void StopFloat()
    {
        // Does nothing if PlayFloat never ran.
        if (mAniSeq != null)
            mAniSeq.Kill();
    }

    public void Enter()
    {
        var tran = this.gameObject.transform;

        var parms = new TweenParms();
        // The shovel slides to x = 5 with overshoot, and the floating bob starts only once it
        // arrives.
        parms.Prop("localPosition", new Vector3(5f, tran.localPosition.y, tran.localPosition.z));
        parms.Ease(EaseType.EaseOutBack);
		parms.OnComplete(() => {
            PlayFloat();
        });
        HOTween.To(tran, 0.6f, parms);

        Common.PlaySoundEffect("P007:1006");
    }

    public void Leave()
    {
        var tran = this.gameObject.transform;

        // Kills tweens targeting this transform, so a running Enter slide cannot complete and
        // start floating after Leave.
        HOTween.Kill(tran);

        var parms = new TweenParms();
        parms.Prop("localPosition", new Vector3(9f, tran.localPosition.y, tran.localPosition.z));

        HOTween.To(tran, 0.6f, parms);

        Common.PlaySoundEffect("P007:1006");
    }

    protected GameObject AddParticleEffect(string particleName, string goName)
    {
        GameObject effectOwner = GameObject.Find(goName);
        // The resource path repeats the name; for example, dig01 loads Particles/dig01/dig01.
        Object res = Resources.Load("Particles/" + particleName + "/" + particleName);
        GameObject effect = Object.Instantiate(res) as GameObject;

        // The owner is found by name in the whole scene. The effect becomes the owner's sibling at
        // the owner's local position, so it does not inherit the owner's own rotation or scale.
        effect.transform.parent = effectOwner.transform.parent;
        effect.layer = effectOwner.layer;
        effect.transform.localPosition = effectOwner.transform.localPosition;
        effect.transform.localRotation = Quaternion.identity;
        effect.transform.localScale = Vector3.one;

        return effect;
    }
}
