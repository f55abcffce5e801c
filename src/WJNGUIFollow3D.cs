using UnityEngine;

/// <summary>
/// Keeps a UI object (e.g. a toolbar) over a 3D object on screen. The followed point is the top
/// centre of Follow3DCollider's bounds, or else Follow3DTransform's position, moved by Padding3D in
/// the world and then by PaddingScreenDp on screen. It goes to the screen through the main camera
/// and back into the UI through the UI camera, every frame after the scene has moved.
/// </summary>
public class WJNGUIFollow3D : MonoBehaviour {
	public Transform Follow3DTransform = null;
	public Collider Follow3DCollider = null;
	public Vector3 Padding3D = Vector3.zero;
	/// <summary>
	/// Screen offset in density-independent pixels (160 per inch).
	/// </summary>
	public Vector2 PaddingScreenDp = Vector2.zero;

	void LateUpdate () {
		Refresh();
	}

	/// <summary>
	/// Moves the object at once, e.g. before it is shown so it does not appear at its old place.
	/// </summary>
	public void Refresh () {
		Vector3 point;
		if (Follow3DCollider != null) {
			Bounds b = Follow3DCollider.bounds;
			point = new Vector3(b.center.x, b.max.y, b.center.z);
		} else if (Follow3DTransform != null) {
			point = Follow3DTransform.position;
		} else {
			return;
		}
		point += Padding3D;

		Camera camera3D = Camera.main;
		Camera cameraUI = UICamera.mainCamera;
		if (camera3D == null || cameraUI == null) {
			return;
		}
		Vector3 screenPos = camera3D.WorldToScreenPoint(point);
		float dpToPixel = (Screen.dpi > 0 ? Screen.dpi : 160f) / 160f;
		screenPos.x += PaddingScreenDp.x * dpToPixel;
		screenPos.y += PaddingScreenDp.y * dpToPixel;
		screenPos.z = 0;

		Vector3 pos = cameraUI.ScreenToWorldPoint(screenPos);
		// The UI depth stays as it was.
		pos.z = transform.position.z;
		transform.position = pos;
	}
}
