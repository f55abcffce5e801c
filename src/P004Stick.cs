/*
 * A draggable item that, when pressed, glides over 0.15 s to the world point under the current
 * touch, as converted by the UI camera.
 */
using UnityEngine;
using Holoville.HOTween;

public class P004Stick : DragItem
{
    protected override void OnNotifyPress(bool isPressed)
    {
        base.OnNotifyPress(isPressed);
        if (isPressed)
        {
            TweenParms p = new TweenParms();
            p.Prop("position", UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos));
            HOTween.To(gameObject.transform, 0.15f, p);
        }
    }
}
