/*
 * Drives a legacy ParticleEmitter through a delay, emit and finish state machine advanced in
 * Update, and can destroy the object once emission ends. Awake starts in the delay state with
 * emission off, so with the default StartDelayTime of 0, emission begins on the first Update. The
 * two Emit overloads restart the timers; one of them skips the delay.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleEmitter))]
public class ParticleControl : MonoBehaviour
{
    public float StartDelayTime;
    /// <summary>
    /// Seconds between finishing and destruction, used only when IsAutoDestroy is true.
    /// </summary>
    public float DestoryDelay = 2.0f;
    /// <summary>
    /// Emission length in seconds; values under 0.01 mean it emits until Stop.
    /// </summary>
    public float EmitTime;
    public bool  IsAutoDestroy = true;

    public enum ParticleState
    {
        ParticleStateStart,
        ParticleStateEmitting,
        ParticleStateFinish
    };

    protected float mCurrentDelayTime;
    protected float mCurrentEmitTime;
    protected ParticleEmitter mEmitter;
    protected ParticleState mState;

    void Awake()
    {
        mCurrentDelayTime = 0;
        mCurrentEmitTime = 0;
        mEmitter = GetComponent<ParticleEmitter>();
        mEmitter.emit = false;
        mState = ParticleState.ParticleStateStart;
    }

    public void Emit(float duration)
    {
        mCurrentEmitTime = 0;
        EmitTime = duration;
        mEmitter.emit = true;
        mState = ParticleState.ParticleStateEmitting;
    }

    /// <summary>
    /// Update keeps emission off while the delay accumulates and turns it on once the delay has
    /// elapsed.
    /// </summary>
    public void Emit(float delay, float duration)
    {
        mCurrentEmitTime = 0;
        EmitTime = duration;
        StartDelayTime = delay;
        mCurrentDelayTime = 0;
        mState = ParticleState.ParticleStateStart;
    }

    public void Stop()
    {
        // Update ignores the finish state, so stopping this way never auto-destroys the object.
        mState = ParticleState.ParticleStateFinish;
        mEmitter.emit = false;
    }

    void Update()
    {
        switch (mState)
        {
            case ParticleState.ParticleStateStart:
                {
                    if (mCurrentDelayTime < StartDelayTime)
                    {
                        mCurrentDelayTime += Time.deltaTime;
                        mEmitter.emit = false;
                    }
                    else
                    {
                        mEmitter.emit = true;
                        mState = ParticleState.ParticleStateEmitting;
                    }
                    break;
                }
            case ParticleState.ParticleStateEmitting:
                {
                    if (EmitTime < 0.01f) break; // infinite
                    // Time accumulates per frame; for example, EmitTime 1 at 60 fps finishes after
                    // about 60 frames.
                    if (mCurrentEmitTime < EmitTime)
                    {
                        mCurrentEmitTime += Time.deltaTime;
                    }
                    else
                    {
                        mState = ParticleState.ParticleStateFinish;
                        mEmitter.emit = false;
                        if (IsAutoDestroy == true)
                        {
                            Destroy(this.gameObject, DestoryDelay);
                        }
                    }
                    break;
                }
        }

    }
}
