using UnityEngine;

/// <summary>
/// A full-screen colour, or a texture tinted by it, whose alpha moves over a time: FadeIn from
/// clear to covering the screen, FadeOut back to clear. When the fade ends the callback gets the
/// fade, which stays on screen at its last alpha until Release.
/// </summary>
public class WJScreenFade : MonoBehaviour {
	public delegate void OnScreenFadeCompleteDelegate(WJScreenFade fade);

	public enum FadeMode {
		FadeIn,
		FadeOut
	}

	public Color FadeColor = Color.black;
	public Texture2D FadeTexture = null;
	public float Alpha = 0;
	/// <summary>
	/// Higher orders cover lower ones, e.g. 100 over 99.
	/// </summary>
	public int SortingOrder = 0;

	FadeMode m_mode;
	float m_fadeTime;
	float m_delay;
	float m_holdTime;
	float m_elapsed;
	bool m_isFading = false;
	OnScreenFadeCompleteDelegate m_onComplete;

	/// <summary>
	/// Makes a new fade. It waits delay seconds, fades over fadeTime, holds for holdTime and then calls
	/// back; a time of 0 jumps straight to the end on the next frame.
	/// </summary>
	public static WJScreenFade ShowScreenFade(FadeMode mode, Color color, Texture2D texture, float fadeTime, float delay, float holdTime, OnScreenFadeCompleteDelegate onComplete, int sortingOrder) {
		GameObject go = new GameObject("WJScreenFade");
		WJScreenFade fade = go.AddComponent<WJScreenFade>();
		fade.FadeColor = color;
		fade.FadeTexture = texture;
		fade.SortingOrder = sortingOrder;
		fade.StartFade(mode, fadeTime, delay, holdTime, onComplete);
		return fade;
	}

	public static WJScreenFade ShowScreenFade(FadeMode mode, Color color, float fadeTime, OnScreenFadeCompleteDelegate onComplete, int sortingOrder) {
		return ShowScreenFade(mode, color, null, fadeTime, 0, 0, onComplete, sortingOrder);
	}

	/// <summary>
	/// Runs another fade on this one, keeping its colour, texture and order.
	/// </summary>
	public void ShowScreenFade(FadeMode mode, OnScreenFadeCompleteDelegate onComplete, float fadeTime) {
		StartFade(mode, fadeTime, 0, 0, onComplete);
	}

	void StartFade(FadeMode mode, float fadeTime, float delay, float holdTime, OnScreenFadeCompleteDelegate onComplete) {
		m_mode = mode;
		m_fadeTime = fadeTime;
		m_delay = delay;
		m_holdTime = holdTime;
		m_onComplete = onComplete;
		m_elapsed = 0;
		m_isFading = true;
		Alpha = (mode == FadeMode.FadeIn) ? 0 : 1;
	}

	void Update() {
		if (!m_isFading) {
			return;
		}
		m_elapsed += Time.deltaTime;

		float t = (m_fadeTime > 0) ? Mathf.Clamp01((m_elapsed - m_delay) / m_fadeTime) : (m_elapsed >= m_delay ? 1 : 0);
		Alpha = (m_mode == FadeMode.FadeIn) ? t : 1 - t;

		if (m_elapsed >= m_delay + m_fadeTime + m_holdTime) {
			// Cleared first, so the callback may start the next fade on this object.
			m_isFading = false;
			if (m_onComplete != null) {
				m_onComplete(this);
			}
		}
	}

	/// <summary>
	/// Removes the fade from the screen.
	/// </summary>
	public void Release() {
		m_isFading = false;
		Destroy(gameObject);
	}
}
