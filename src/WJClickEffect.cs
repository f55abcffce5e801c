/*
 * Tints the object with PressDownColor while it is pressed and fades back to PressUpColor over 0.2
 * s on release or drag start, using iTween.
 */
using UnityEngine;

public class WJClickEffect : MonoBehaviour {
	public Color PressDownColor = new Color(0.75f, 0.75f, 0.75f, 1);
	public Color PressUpColor = new Color(1, 1, 1, 1);

	/// <summary>
	/// Keeps a press from tinting twice and a release from fading when no tint is on.
	/// </summary>
	bool m_isPressEffectOn = false;

	void OnPress(bool isDown) {
		if (isDown) {
				PressEffectOn ();
		} else {
				PressEffectOff ();
		}
	}

	/// <summary>
	/// A drag ends the pressed look even though the press has not been released.
	/// </summary>
	void OnDragStart() {
				PressEffectOff ();
	}

	void PressEffectOn() {
		if (!m_isPressEffectOn) {
			m_isPressEffectOn = true;
			// Exceptions from iTween are swallowed, so the object only misses the effect.
			try {
				iTween.ColorUpdate(gameObject, PressDownColor, 0f);
			} catch {}
		}
	}

	void PressEffectOff() {
		if (m_isPressEffectOn) {
			m_isPressEffectOn = false;
			try {
				iTween.ColorTo(gameObject, PressUpColor, 0.2f);
			} catch {}
		}
	}
}
