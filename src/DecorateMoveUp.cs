using UnityEngine;

/// <summary>
/// Hold-progress arrow over a pressed decoration. Reached through Current, which is set by the last
/// Awake and cleared on destroy.
/// </summary>
public class DecorateMoveUp : MonoBehaviour
{
    public WJNGUIFollow3D Follow3D;
    public UISpriteAnimation SpriteAnimation;

    public static DecorateMoveUp Current = null;
    void Awake()
    {
        Current = this;
    }

    void OnDestroy()
    {
        Current = null;
    }

    public void Show(GameObject go)
    {
        Follow3D.Follow3DCollider = go.collider;
        Follow3D.Refresh();
        Follow3D.enabled = true;

        SpriteAnimation.Reset();
        SpriteAnimation.enabled = true;

        WJNGUITools.FadeInChildren(gameObject, 0.1f, true, true);

        // Shown at 0.1 s and hidden 0.7 s later, which matches HOLD_TIME of 0.8 s; a hide still
        // pending from an earlier show is dropped.
        CancelInvoke("Hide");
        Invoke("Hide", 0.7f);
    }

    public void Hide()
    {
        if (gameObject.activeSelf)
        {
            WJNGUITools.FadeOutChildren(gameObject, 0.1f, true, true);
        }
    }
}
