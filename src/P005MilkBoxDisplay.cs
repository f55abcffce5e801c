using UnityEngine;

/// <summary>
/// Show milk box display.
/// </summary>
public class P005MilkBoxDisplay : MonoBehaviour
{
    /// <summary>
    /// Whether or not the milk box is displayed
    /// </summary>
    public bool IsDisplay;

    /// <summary>
    /// Show the milk box
    /// </summary>
    public void Enter()
    {
        IsDisplay = true;

        // This holds the current world position, the place the box grows back to.
        Vector3 restPosition = this.gameObject.transform.position;
        // The bottle's world point goes through the main camera to screen space, then through the
        // UI camera back to world, so the box starts over the bottle as drawn on screen.
        Vector3 position = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(GameObject.Find("bottle").transform.position));
        position.z = 0;
        this.gameObject.transform.position = position;
        // Starts at 1% size; the tween below grows it to full size while moving it from the bottle
        // to its resting place.
        this.gameObject.transform.localScale = Vector3.one * 0.01f;
        Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
        parms1.Prop("position", restPosition);
        parms1.Prop("localScale", Vector3.one);
        parms1.Ease(Holoville.HOTween.EaseType.Linear);
        Holoville.HOTween.HOTween.To(this.gameObject.transform, 0.3f, parms1);

        WJNGUITools.FadeInChildren(this.gameObject, 0.3f, false, false);
    }

    /// <summary>
    /// Disappear the milk box
    /// </summary>
    public void Leave()
    {
        // Leave runs Enter in reverse: shrinking to 1% toward the bottle's on-screen point.
        Vector3 position = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(GameObject.Find("bottle").transform.position));
        position.z = 0;
        Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
        parms1.Prop("position", position);
        parms1.Prop("localScale", Vector3.one * 0.01f);
        parms1.Ease(Holoville.HOTween.EaseType.Linear);
        Holoville.HOTween.HOTween.To(this.gameObject.transform, 0.3f, parms1);

        WJNGUITools.FadeOutChildren(this.gameObject, 0.3f, false, false);
    }
}
