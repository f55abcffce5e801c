/*
 * Drives a draggable spray item. Enter and Leave slide it along local Y to 0 or -160 over 0.3
 * seconds, both with the same sound. PlayEffect and StopEffect start and stop its particle emitter
 * together with a second sound.
 */
using UnityEngine;
using Holoville.HOTween;

public class P007Insecticide : DragItem
{
    public ParticleControl Effect;
	
    public void PlayEffect()
    {
        Common.PlaySoundEffect("P007:1012");
        Effect.Emit(0f);
    }

    public void StopEffect()
    {
        Common.StopSoundEffect("P007:1012");
        Effect.Stop();
    }

    public void Enter()
    {
        var tran = this.gameObject.transform;

        var parms = new TweenParms();
        // Only Y changes. X and Z are read at call time, so the slide keeps the item's current
        // horizontal placement.
        parms.Prop("localPosition", new Vector3(tran.localPosition.x, 0f, tran.localPosition.z));
        parms.Ease(EaseType.EaseOutBack);
        HOTween.To(tran, 0.3f, parms);

        Common.PlaySoundEffect("P007:1010");
    }

    public void Leave()
    {
        var tran = this.gameObject.transform;
			
        var parms = new TweenParms();
        // No ease is set here, so the slide out does not get the EaseOutBack overshoot used by
        // Enter.
        parms.Prop("localPosition", new Vector3(tran.localPosition.x, -160f, tran.localPosition.z));	        

        HOTween.To(tran, 0.3f, parms);

        Common.PlaySoundEffect("P007:1010");
    }
}
