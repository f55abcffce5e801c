using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pan and zoom of a scene camera (the home farm's), on the camera's object. Dragging one finger
/// (or the mouse) moves the camera over the ground so the ground point under the finger stays under
/// it, within edge bounds around the camera's resting place; two fingers zoom by the field of view.
/// A touch that starts on the UI does not move the camera.
/// </summary>
public class WJMoveZoomScreen : MonoBehaviour {
	public static WJMoveZoomScreen Current = null;

	public bool MoveEnabled = true;
	public bool ZoomEnabled = true;
	/// <summary>
	/// Half the size, on x and z, of the area the camera may move in around its resting place.
	/// </summary>
	public Vector2 EdgeSize = new Vector2(10, 10);
	public float MinFieldOfView = 30;
	public float MaxFieldOfView = 60;
	/// <summary>
	/// Height of the ground plane the finger drags on.
	/// </summary>
	public float GroundHeight = 0;

	Vector3 m_edgeMin;
	Vector3 m_edgeMax;

	// Objects moved along with the camera, each by its share of the camera's move.
	List<Transform> m_followers = new List<Transform>();
	List<float> m_followFactors = new List<float>();
	Vector3 m_lastCameraPosition;

	bool m_isDragging = false;
	Vector3 m_lastDragPosition;
	float m_lastPinchDistance = 0;

	bool m_isMovingTo = false;
	Vector3 m_moveFrom;
	Vector3 m_moveTo;
	float m_moveTime;
	float m_moveElapsed;

	void Awake () {
		Current = this;
		m_lastCameraPosition = transform.position;
		RefreshEdgeBounds();
	}

	void OnDestroy () {
		// A newer one may already have taken Current.
		if (Current == this) {
			Current = null;
		}
	}

	/// <summary>
	/// Centres the edge bounds on where the camera is now, e.g. after it has flown in.
	/// </summary>
	public void RefreshEdgeBounds () {
		Vector3 size = new Vector3(EdgeSize.x, 0, EdgeSize.y);
		m_edgeMin = transform.position - size;
		m_edgeMax = transform.position + size;
	}

	/// <summary>
	/// From now on the object moves by factor times each move of the camera, e.g. 0.8 for a
	/// background that should seem far away.
	/// </summary>
	public void FollowMe (Transform follower, float factor) {
		int index = m_followers.IndexOf(follower);
		if (index == -1) {
			m_followers.Add(follower);
			m_followFactors.Add(factor);
		} else {
			m_followFactors[index] = factor;
		}
	}

	/// <summary>
	/// Puts the camera at once at a position, kept within the edge bounds on x and z.
	/// </summary>
	public void SetCameraPosition (Vector3 pos) {
		m_isMovingTo = false;
		transform.position = ClampToEdges(pos);
	}

	/// <summary>
	/// Moves the camera over time seconds, at its height, until the world point is at the centre
	/// of the screen (as near as the edge bounds allow).
	/// </summary>
	public void MoveScreenCenterTo (Vector3 worldPoint, float time = 0.5f) {
		Camera cam = camera;
		Ray ray = cam.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
		Plane plane = new Plane(Vector3.up, worldPoint);
		float distance;
		if (!plane.Raycast(ray, out distance)) {
			return;
		}
		m_moveFrom = transform.position;
		m_moveTo = ClampToEdges(m_moveFrom + worldPoint - ray.GetPoint(distance));
		m_moveTime = time;
		m_moveElapsed = 0;
		m_isMovingTo = true;
	}

	Vector3 ClampToEdges (Vector3 pos) {
		pos.x = Mathf.Clamp(pos.x, m_edgeMin.x, m_edgeMax.x);
		pos.z = Mathf.Clamp(pos.z, m_edgeMin.z, m_edgeMax.z);
		return pos;
	}

	void Update () {
		if (m_isMovingTo) {
			m_moveElapsed += Time.deltaTime;
			float t = (m_moveTime > 0) ? Mathf.Clamp01(m_moveElapsed / m_moveTime) : 1;
			transform.position = Vector3.Lerp(m_moveFrom, m_moveTo, t);
			m_isMovingTo = t < 1;
		}

		if (Input.touchCount >= 2) {
			// Pinch: the field of view shrinks as the fingers move apart.
			m_isDragging = false;
			float pinchDistance = (Input.GetTouch(0).position - Input.GetTouch(1).position).magnitude;
			if (ZoomEnabled && m_lastPinchDistance > 0 && pinchDistance > 0) {
				Camera cam = camera;
				cam.fieldOfView = Mathf.Clamp(cam.fieldOfView * m_lastPinchDistance / pinchDistance, MinFieldOfView, MaxFieldOfView);
			}
			m_lastPinchDistance = pinchDistance;
			return;
		}
		m_lastPinchDistance = 0;

		Vector3 pos = Input.mousePosition;
		if (Input.GetMouseButtonDown(0)) {
			m_isDragging = !WJTouchEventDelegate.IsOverUI(pos);
			m_lastDragPosition = pos;
		} else if (!Input.GetMouseButton(0)) {
			m_isDragging = false;
		} else if (m_isDragging) {
			if (MoveEnabled && pos != m_lastDragPosition) {
				m_isMovingTo = false;
				Plane ground = new Plane(Vector3.up, new Vector3(0, GroundHeight, 0));
				Ray lastRay = camera.ScreenPointToRay(m_lastDragPosition);
				Ray ray = camera.ScreenPointToRay(pos);
				float lastDistance, distance;
				if (ground.Raycast(lastRay, out lastDistance) && ground.Raycast(ray, out distance)) {
					transform.position = ClampToEdges(transform.position + lastRay.GetPoint(lastDistance) - ray.GetPoint(distance));
				}
			}
			m_lastDragPosition = pos;
		}
	}

	void LateUpdate () {
		// Followers take their share of every camera move, also moves made by tweens.
		Vector3 delta = transform.position - m_lastCameraPosition;
		m_lastCameraPosition = transform.position;
		if (delta == Vector3.zero) {
			return;
		}
		for (int i = 0; i < m_followers.Count; ++i) {
			if (m_followers[i] != null) {
				m_followers[i].position += delta * m_followFactors[i];
			}
		}
	}
}
