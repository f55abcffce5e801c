using Holoville.HOTween;
using UnityEngine;

public class DragItem : DragObject
{
    public GameObject TriggerPoint;
    public UISprite CompletedIcon;

    public bool IsCompleted;

    /// <summary>
    /// 获取触发点的位置
    /// </summary>
    /// <returns></returns>
    public Vector3 TriggerPointInScreen()
    {
        // Screen position through the NGUI camera, for comparing with pointer positions.
        Camera cam = UICamera.mainCamera.GetComponent<Camera>();
        return cam.WorldToScreenPoint(this.TriggerPoint.transform.position);
    }

    /// <summary>
    /// Raises the go-back event; once completed, the icon fades to full opaque white and scales
    /// to 1 over 0.15 s, and the component disables itself so it stops dragging.
    /// </summary>
    protected override void OnNotifyGoBack()
    {
        base.OnNotifyGoBack();
        if (this.IsCompleted && this.CompletedIcon != null)
        {
            TweenParms parms = new TweenParms();
            parms.Prop("color", new Color(1f, 1f, 1f, 1f));
            HOTween.To(this.CompletedIcon, 0.15f, parms);

            parms = new TweenParms();
            parms.Prop("localScale", new Vector3(1f, 1f, 1f));
            HOTween.To(this.CompletedIcon.transform, 0.15f, parms);
            this.enabled = false;
        }
    }
}
