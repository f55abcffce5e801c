/*
 * A base class for draggable tools. It converts the trigger child to screen coordinates for hit
 * tests and shows a completion badge when a finished tool returns. OnNotifyGoBack acts only when
 * IsCompleted is set, so the scene sets it before sending a tool back.
 */
using Holoville.HOTween;
using UnityEngine;

public class P001ToolItem : DragObject
{
    public P001ItemType ToolItemType;
    public GameObject TriggerPoint;
    public UISprite CompletedIcon;
    public bool IsCompleted = false;

    public Vector3 TriggerPointInScreen()
    {
        // Uses the NGUI UI camera, so the points it returns are in that camera's screen space.
        Camera camera = UICamera.mainCamera.GetComponent<Camera>();
        return camera.WorldToScreenPoint(TriggerPoint.transform.position);
    }


    protected override void OnNotifyGoBack()
    {
        if (IsCompleted)
        {
			// The extra guide sound plays only during the sEnterP001 guide phase.
			if (DataManager.DataCenter.GameGuide.Phase == DataCenter.GameGuidePhase.sEnterP001)
			{
				Common.PlaySoundEffectOneShot("P001:1020");
			}		

            TweenParms param = new TweenParms();
            param.Prop("color", new Color(1, 1, 1, 1));
            // The badge fades to full alpha and scales to 1 over 0.15 s.
            HOTween.To(CompletedIcon, 0.15f, param);
            param = new TweenParms();
            param.Prop("localScale", new Vector3(1, 1, 1));
            HOTween.To(CompletedIcon.transform, 0.15f, param);

            this.enabled = false;

            Common.PlaySoundEffect("P001:1010");
        }
    }

    protected override void OnNotifyPress(bool isPressed)
    {
        base.OnNotifyPress(isPressed);
        if (isPressed)
        {
            Common.PlaySoundEffect("P001:1003");
        }
    }
}
