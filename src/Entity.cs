/*
 * Plays legacy Animation clips by name and finds their end by polling in Update. A clip counts as
 * finished when it stops playing or its normalized time reaches the threshold given to
 * PlayAnimation; the name is then cleared and the two completion events and the virtual hook run,
 * in that order.
 */
using UnityEngine;
using System;

/// <summary>
/// @Class Entity
/// @brief Sprite Entity class - 主要用來處理Sprite Animation
/// </summary>
public class Entity : MonoBehaviour
{
	public delegate void AnimationCompleted();
    public delegate void AnimationCompletedWithName(string name);
	
    public event AnimationCompleted OnAnimationCompleted;
    public event AnimationCompletedWithName OnAnimationCompletedWithName;
	
    protected string mCurrentAnimationName = string.Empty;
    /// <summary>
    /// Fraction of the clip length that counts as finished; 0.9 with a 2-second clip ends it at 1.8
    /// seconds.
    /// </summary>
    protected float mMaxAniCompletedProcess = 0.9f;
    protected float mAnimationSpeed = 1f;
	
    public float AnimationSpeed
    {
        get
        {
            return mAnimationSpeed;
        }
        set
        {
            mAnimationSpeed = value;
            // Only the current clip is updated here; later clips get the speed in PlayAnimation.
            if(mCurrentAnimationName != string.Empty)
                animation[mCurrentAnimationName].speed = mAnimationSpeed;
        }
    }

    /// <summary>
    /// 偵測目前動畫是否已經播放進度已達目標值，若已完成，則觸發AnimationCompleted事件，最後再觸發OnNotifyAnimationCompleted函示。
    /// </summary>
    void Update ()
	{
        if(animation != null && mCurrentAnimationName != string.Empty)
        {
            if (!animation.IsPlaying(mCurrentAnimationName) || mMaxAniCompletedProcess <= (animation[mCurrentAnimationName].time / animation[mCurrentAnimationName].length))
			{
				// The name is cleared before the callbacks, so a handler may start the next clip
				// without it being cleared too.
				string aniName = mCurrentAnimationName;
            	mCurrentAnimationName = string.Empty;
                if (OnAnimationCompleted != null)
                    OnAnimationCompleted();
                if (OnAnimationCompletedWithName != null)
                    OnAnimationCompletedWithName(aniName);
				OnNotifyAnimationCompleted(aniName);
            }
        }
    }
    
    #region virtual func
	/// <summary>
	/// 當動畫結束時呼叫，需覆寫該函式以完成自訂功能。
	/// </summary>
	/// <param name='name'>
	/// 動畫名稱。
	/// </param>
	protected virtual void OnNotifyAnimationCompleted(string name)
	{
		
	}
	
	/// <summary>
	/// 播放對應名稱的動畫
	/// </summary>
	/// <param name='name'>
	/// 動畫名稱
	/// </param>
	/// <param name='fadelength'>
	/// Fade 過度時間長度（秒）
	/// </param>
	/// <param name='maxAniCompletedProcess'>
	/// 達目標值判斷動畫結束，建議只有當Animation勾選Play Current時，才需調整此數值才有意義。
	/// </param>
	/// <remarks>
	/// 結束時將由Update函式清除目前動畫名稱，並觸發事件：OnAnimationCompleted與OnAnimationCompletedWithName及呼叫OnNotifyAnimationCompleted。
	/// </remarks>
    public virtual void PlayAnimation(String name, float fadelength, float maxAniCompletedProcess = 0.9f)
    {
        // Plays once, using the Once wrap mode.
        PlayAnimation(name, WrapMode.Once, fadelength, maxAniCompletedProcess);
    }
    
    public virtual void PlayAnimation(String name, WrapMode wm, float fadelength, float maxAniCompletedProcess = 0.9f)
    {
        if(animation != null)
        {
            animation.CrossFade(name, fadelength);
            mMaxAniCompletedProcess = maxAniCompletedProcess;
            // Sets the wrap mode on the whole Animation component, not only this clip.
            animation.wrapMode = wm;
            animation[name].speed = mAnimationSpeed;
            mCurrentAnimationName = name;
        }
    }
    
	/// <summary>
	/// 停止目前動畫
	/// </summary>
    public virtual void StopAnimation()
    {
        // The name is not cleared, so the next Update sees the clip stopped and raises the
        // completion events.
        if(animation != null)
            animation.Stop();
    }
    #endregion
}
