using UnityEngine;

/// <summary>
/// Passes the NGUI touch messages of this object on to the named methods of EventTarget, as
/// WJAnimationEventDelegate does for animations. The colliders under this object get a forwarding
/// delegate at Start, so one delegate on a toolbar or dialog serves all of its buttons. While a
/// method runs, Current is the object that was touched, e.g. the button whose name it checks.
/// Click, drag start and drag end methods take nothing, the press method a bool (down or up) and
/// the drag method the Vector2 delta.
/// </summary>
public class WJNGUIEventDelegate : MonoBehaviour {
	public static GameObject Current = null;

	public GameObject EventTarget = null;
	public string OnClickMethod = null;
	public string OnPressMethod = null;
	public string OnDragStartMethod = null;
	public string OnDragMethod = null;
	public string OnDragEndMethod = null;

	/// <summary>
	/// Set on the delegates added to child colliders: they use the target and methods of the nearest
	/// delegate above them that is not a forwarder, read at the time of the event.
	/// </summary>
	bool m_isForwarder = false;

	void Start () {
		if (m_isForwarder) {
			return;
		}
		foreach (Collider c in GetComponentsInChildren<Collider>(true)) {
			if (c.GetComponent<WJNGUIEventDelegate>() == null) {
				c.gameObject.AddComponent<WJNGUIEventDelegate>().m_isForwarder = true;
			}
		}
	}

	WJNGUIEventDelegate FindOwner () {
		if (!m_isForwarder) {
			return this;
		}
		for (Transform t = transform.parent; t != null; t = t.parent) {
			WJNGUIEventDelegate d = t.GetComponent<WJNGUIEventDelegate>();
			if (d != null && !d.m_isForwarder) {
				return d;
			}
		}
		return null;
	}

	void Forward (GameObject target, string method, object arg) {
		if (target == null || string.IsNullOrEmpty(method)) {
			return;
		}
		// Kept and put back, since the target may send other events while handling this one.
		GameObject previous = Current;
		Current = gameObject;
		if (arg == null) {
			target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		} else {
			target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		}
		Current = previous;
	}

	void OnClick () {
		WJNGUIEventDelegate owner = FindOwner();
		if (owner != null) {
			Forward(owner.EventTarget, owner.OnClickMethod, null);
		}
	}

	void OnPress (bool isDown) {
		WJNGUIEventDelegate owner = FindOwner();
		if (owner != null) {
			Forward(owner.EventTarget, owner.OnPressMethod, isDown);
		}
	}

	void OnDragStart () {
		WJNGUIEventDelegate owner = FindOwner();
		if (owner != null) {
			Forward(owner.EventTarget, owner.OnDragStartMethod, null);
		}
	}

	void OnDrag (Vector2 delta) {
		WJNGUIEventDelegate owner = FindOwner();
		if (owner != null) {
			Forward(owner.EventTarget, owner.OnDragMethod, delta);
		}
	}

	void OnDragEnd () {
		WJNGUIEventDelegate owner = FindOwner();
		if (owner != null) {
			Forward(owner.EventTarget, owner.OnDragEndMethod, null);
		}
	}
}
