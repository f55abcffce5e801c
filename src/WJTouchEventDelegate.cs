using UnityEngine;

/// <summary>
/// Watches touches on the scene itself, not on the UI, and reports them to the named methods of
/// EventTarget: OnTouchBeginMethod when a touch goes down, OnClickMethod when it comes up near where
/// it went down. While a method runs, Current is the object under the touch (seen by the main
/// camera), or null when the touch hit nothing.
/// </summary>
public class WJTouchEventDelegate : MonoBehaviour {
	/// <summary>
	/// A touch that moves further than this share of the screen height is a drag, not a click.
	/// </summary>
	const float CLICK_MAX_MOVE = 0.02f;

	public static GameObject Current = null;

	public GameObject EventTarget = null;
	public string OnTouchBeginMethod = null;
	public string OnClickMethod = null;

	bool m_isTouching = false;
	Vector3 m_touchBeginPosition;

	void Update () {
		Vector3 pos = Input.mousePosition;
		if (Input.GetMouseButtonDown(0)) {
			// A touch that starts on a UI widget belongs to the UI.
			m_isTouching = !IsOverUI(pos);
			m_touchBeginPosition = pos;
			if (m_isTouching) {
				Send(OnTouchBeginMethod, pos);
			}
		} else if (Input.GetMouseButtonUp(0) && m_isTouching) {
			m_isTouching = false;
			if ((pos - m_touchBeginPosition).magnitude <= Screen.height * CLICK_MAX_MOVE) {
				Send(OnClickMethod, pos);
			}
		}
	}

	// Whether a touch there starts on the UI rather than on the scene.
	internal static bool IsOverUI (Vector3 screenPos) {
		Camera uiCamera = UICamera.mainCamera;
		RaycastHit hit;
		return uiCamera != null
			&& Physics.Raycast(uiCamera.ScreenPointToRay(screenPos), out hit, uiCamera.farClipPlane, uiCamera.cullingMask)
			&& NGUITools.FindInParents<UIRoot>(hit.collider.gameObject) != null;
	}

	void Send (string method, Vector3 screenPos) {
		if (EventTarget == null || string.IsNullOrEmpty(method)) {
			return;
		}
		Camera cam = Camera.main;
		RaycastHit hit;
		Current = null;
		if (cam != null && Physics.Raycast(cam.ScreenPointToRay(screenPos), out hit, cam.farClipPlane, cam.cullingMask)) {
			Current = hit.collider.gameObject;
		}
		EventTarget.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		// Cleared so calls made outside a touch, e.g. HideAllToolbar, see no touched object.
		Current = null;
	}
}
