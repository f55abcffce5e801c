using UnityEngine;

/// <summary>
/// Shows a picture just taken of the screen: Content, hidden until then, is shown holding
/// Picture, and hidden again when its close button is clicked. Current is the last one made, set in
/// Awake.
/// </summary>
public class LBSnapshot : MonoBehaviour {
	const string CLOSE_BUTTON_NAME = "ButtonClose";

	public static LBSnapshot Current = null;

	/// <summary>
	/// The panel that shows the picture.
	/// </summary>
	public GameObject Content = null;
	/// <summary>
	/// The picture shown, or the last one shown.
	/// </summary>
	public Texture2D Picture = null;

	void Awake () {
		Current = this;
		if (Content != null) {
			Content.SetActive(false);
		}
		// The close button also reaches the scene through its own click list; here it only hides
		// the panel.
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true)) {
			if (button.name == CLOSE_BUTTON_NAME) {
				EventDelegate.Add(button.onClick, HideSnapshot);
			}
		}
	}

	void OnDestroy () {
		// A newer one may already have taken Current.
		if (Current == this) {
			Current = null;
		}
	}

	public void ShowSnapshot (Texture2D texture) {
		Picture = texture;
		if (Content != null) {
			Content.SetActive(true);
		}
	}

	void HideSnapshot () {
		if (Content != null) {
			Content.SetActive(false);
		}
	}
}
