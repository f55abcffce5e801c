/*
 * Sends OnAnyAnimationCompleteMethod to EventTarget, with this GameObject as argument, when the
 * Animation turns from playing to stopped. Update polls for this each frame. PauseCheckOnce
 * forgets the playing state and skips checks for a short delay.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class WJAnimationEventDelegate : MonoBehaviour {
	public GameObject EventTarget = null;
	public string OnAnyAnimationCompleteMethod = null;

	bool m_isPlaying = false;
	bool m_pauseCheck = false;

	void Update () {
		if (m_pauseCheck || EventTarget == null || string.IsNullOrEmpty (OnAnyAnimationCompleteMethod) ) {
			return;
		}

		// Fires only after Update has seen the animation playing; an animation that starts and
		// stops within one frame sends nothing.
		if ( m_isPlaying && !animation.isPlaying ) {
			m_isPlaying = false;
			EventTarget.SendMessage(OnAnyAnimationCompleteMethod, this.gameObject, SendMessageOptions.DontRequireReceiver);
		} else if ( !m_isPlaying && animation.isPlaying ) {
			m_isPlaying = true;
		}

	}

	public void PauseCheckOnce( float delay = 0.02f) {
		m_isPlaying = false;
		m_pauseCheck = true;
		Invoke ("ResumeCheck", delay);
	}

	public void ResumeCheck() {
		m_pauseCheck = false;
	}
}
