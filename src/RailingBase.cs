/*
 * Base for clickable pens: Unity's Awake and Start forward to the virtual OnAwake and OnStart. A
 * short press counts as a click, which either opens a pending popup task game or toggles a
 * floating toolbar. Toolbar buttons can be dragged, and dropping one back on the pen counts as a
 * click. The static ShowingToolbarInstance makes opening one pen's toolbar hide any other.
 * Subclasses must call base.OnStart so that m_decorate is set before clicks arrive.
 */
using UnityEngine;
using Holoville.HOTween;

public abstract class RailingBase : MonoBehaviour {
	
	private const float TOOLBAR_PADDING_Y = 1;

	public bool IsFriendScene = false;

	public static RailingBase ShowingToolbarInstance = null;

	protected Transform m_toolbarTrans;
	protected WJNGUIFollow3D m_toolbarFollow;
	protected WJNGUIEventDelegate m_toolbarEvent;
	protected bool m_isToolbarShowing;
	protected float m_pressStartTime;
	protected Decorate m_decorate;
	
	protected Vector3 m_pressBeginPosition;
	protected GameObject m_pressBeginGameObject;

	protected abstract string GetRailingName();

	protected RailingBase() : base() {

	}
	
	void Awake () {
		OnAwake ();
	}

	void Start () {
		OnStart ();
	}

	void OnClick () {
		if (IsFriendScene) {
			return;
		}

		// A long press is not a click.
		if (Time.realtimeSinceStartup - m_pressStartTime >= 0.8f || !m_decorate.IsNormalMode) {
			return;
		}

		TaskPopup popup = GetComponent<TaskPopup>();
		if (popup && popup.IsShowing) {
			popup.OpenPopupTaskGame();
			return;
		}

		OnRailingClick();
	}

	void OnPress (bool isDown) {
		if (isDown) {
			m_pressStartTime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// On press-down, any pending restore runs at once, the button is raised in z-order and screen
	/// pan and zoom are frozen. On release over this pen, OnToolbarClick runs with UIButton.current
	/// set to the dragged button, and the button snaps back 0.2 s later. Released anywhere else,
	/// the button tweens home over 0.3 s.
	/// </summary>
	public void OnToolbarPress (bool isDown) {
		if (isDown) {
			if (m_pressBeginGameObject) {
				CancelInvoke("RestoreButtonPosition");
				RestoreButtonPosition();
			}
			m_pressBeginGameObject = UICamera.lastHit.collider.gameObject;
			Transform buttonTrans = m_pressBeginGameObject.transform;
			m_pressBeginPosition = buttonTrans.localPosition;
			WJNGUITools.SetChildrenZOrder(buttonTrans.gameObject, 1);
			WJMoveZoomScreen.Current.MoveEnabled = false;
			WJMoveZoomScreen.Current.ZoomEnabled = false;
		} else {
			Transform buttonTrans = m_pressBeginGameObject.transform;
			WJNGUITools.SetChildrenZOrder(buttonTrans.gameObject, -1);
			WJMoveZoomScreen.Current.MoveEnabled = true;
			WJMoveZoomScreen.Current.ZoomEnabled = true;
			if (WJUtils.IsScreenPointHitGameObject(UICamera.currentTouch.pos, gameObject, false)) {
				// Released over the railing: treat as a toolbar click.
				Invoke("RestoreButtonPosition", 0.2f);
				UIButton.current = m_pressBeginGameObject.GetComponent<UIButton>();
				OnToolbarClick();
				UIButton.current = null;
			} else {
				HOTween.To(buttonTrans, 0.3f, "localPosition", m_pressBeginPosition);
				m_pressBeginGameObject = null;
			}
		}
	}

	private void RestoreButtonPosition () {
		Transform buttonTrans = m_pressBeginGameObject.transform;
		buttonTrans.localPosition = m_pressBeginPosition;
		m_pressBeginGameObject = null;
	}

	public void OnToolbarDrag (Vector2 delta) {
		if (!m_pressBeginGameObject.GetComponent<UIButton>().enabled) {
			return;
		}
		Transform buttonTrans = m_pressBeginGameObject.transform;
		// Scales the pixel delta by the UI root's pixel size adjustment to get local units.
		Vector2 offset = delta * WJNGUITools.GetActiveUIRoot().pixelSizeAdjustment;
		buttonTrans.localPosition += (Vector3)offset;
	}

	public virtual void ShowToolbar () {
		if (ShowingToolbarInstance != null) {
			ShowingToolbarInstance.HideToolbar();
		}

		m_isToolbarShowing = true;
		if (m_toolbarFollow) {
			m_toolbarFollow.Follow3DCollider = collider;
			m_toolbarFollow.Padding3D.y = TOOLBAR_PADDING_Y;
			m_toolbarFollow.Refresh();

			GameObject toolbarGo = m_toolbarFollow.gameObject;
			// Deactivating first makes SetActive(true) re-enable an already active toolbar, so its
			// enable logic runs again.
			if (toolbarGo.activeSelf) {
				toolbarGo.SetActive(false);
			}
			toolbarGo.SetActive(true);
			WJNGUITools.FadeInChildren(m_toolbarFollow.gameObject, 0.2f, true, true);

			Animation toolbarAnimation = m_toolbarFollow.gameObject.animation;
			if (toolbarAnimation) {
				toolbarAnimation.Play();
			}

			m_toolbarEvent.EventTarget = gameObject;
		}

		ShowingToolbarInstance = this;
	}

	public virtual void HideToolbar () {
		if (ShowingToolbarInstance == this) {
			ShowingToolbarInstance = null;
		}

		m_isToolbarShowing = false;
		if (m_toolbarFollow) {
			WJNGUITools.FadeOutChildren(m_toolbarFollow.gameObject, 0.2f, true, true);
		}
	}

	public bool IsToolbarShowing {
		get {
			return m_isToolbarShowing;
		}
	}

	#region -- Virtual
	protected virtual void OnAwake ()
	{
	}
	
	protected virtual void OnStart ()
	{
		m_decorate = GetComponent<Decorate>();
	}

	protected virtual void OnRailingClick ()
	{
		if (!m_isToolbarShowing)
		{
			ShowToolbar();
		}
		else
		{
			HideToolbar();
		}
	}

	public virtual void OnToolbarClick ()
	{
		Common.PlaySoundEffectOneShot("Home:1008");
	}
	#endregion
}
