using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A menu of buttons (home, picture, store ...) opened and closed by its menu button. Every click
/// on one of its buttons is sent to the scripts of this object as OnPopupMenuClick(this), with
/// UIButton.current the clicked button; PopupMenu passes it on to the scene. Choosing a button
/// closes the menu. A menu without a menu button keeps its buttons shown.
/// </summary>
public class LBPopupMenu : MonoBehaviour {
	const string MENU_BUTTON_NAME = "but_meue";

	/// <summary>
	/// The last menu made, set in Awake so scripts starting beside it can already use it.
	/// </summary>
	public static LBPopupMenu Current = null;

	UIButton m_menuButton = null;
	List<UIButton> m_buttons = new List<UIButton>();
	bool m_isOpen = false;

	void Awake () {
		Current = this;
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true)) {
			if (button.name == MENU_BUTTON_NAME) {
				m_menuButton = button;
			} else {
				m_buttons.Add(button);
			}
			EventDelegate.Add(button.onClick, OnButtonClick);
		}
		SetOpen(m_menuButton == null);
	}

	void OnDestroy () {
		// A newer one may already have taken Current.
		if (Current == this) {
			Current = null;
		}
	}

	void OnButtonClick () {
		bool isMenuButton = (UIButton.current == m_menuButton);
		SendMessage("OnPopupMenuClick", this, SendMessageOptions.DontRequireReceiver);
		if (isMenuButton) {
			SetOpen(!m_isOpen);
		} else {
			CloseMenu();
		}
	}

	void SetOpen (bool open) {
		m_isOpen = open;
		foreach (UIButton button in m_buttons) {
			button.gameObject.SetActive(open);
		}
	}

	public void CloseMenu () {
		if (m_menuButton != null && m_isOpen) {
			SetOpen(false);
		}
	}

	/// <summary>
	/// Takes the named button out of the menu for good, e.g. the store once something is bought.
	/// </summary>
	public void RemoveButton (string buttonName) {
		UIButton button = m_buttons.Find(delegate(UIButton b) { return b.name == buttonName; });
		if (button != null) {
			m_buttons.Remove(button);
			Destroy(button.gameObject);
		}
	}
}
