/*
 * Slides a hand panel in from the left and back out, optionally showing a picked-up item on it as
 * it leaves. Start parks the panel at minus its own widget width. EnterHand tweens x to 0 over 0.3
 * s. LeaveHand tweens it back to minus the width after a 0.3 s delay. After each change, mItemIcon
 * is looked up again by name so later calls act on the current "Item" child.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

public class P001Hand : MonoBehaviour
{
    protected UISprite mItemIcon;

    void Start()
    {
        // init hand
        mItemIcon = WJUtils.FindGameObjectByName(gameObject, "Item").GetComponent<UISprite>();
        // Example: a panel 200 units wide starts at x = -200, one full width left of its resting
        // spot at x = 0.
        Transform trans = gameObject.transform;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(trans);
        trans.localPosition = new Vector3(-bounds.size.x, trans.localPosition.y, trans.localPosition.z);
    }

    public void EnterHand()
    {
        // remove item
        mItemIcon.gameObject.SetActive(false);
        mItemIcon = WJUtils.FindGameObjectByName(gameObject, "Item").GetComponent<UISprite>();

        Transform trans = gameObject.transform;
        TweenParms param = new TweenParms();
        param.Prop("localPosition", new Vector3(0, trans.localPosition.y, trans.localPosition.z));
        HOTween.To(trans, 0.3f, param);

        Common.StopSoundEffect("P001:1002");
    }

    public void LeaveHand(String spriteName)
    {
        // With a null name, the icon's visibility and sprite stay as they are and the hand only
        // retracts.
        if (spriteName != null)
        {
            // show item
            mItemIcon.gameObject.SetActive(true);
            mItemIcon.spriteName = spriteName;
            mItemIcon.MakePixelPerfect();
        }
        mItemIcon = WJUtils.FindGameObjectByName(gameObject, "Item").GetComponent<UISprite>();

        Transform trans = gameObject.transform;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(trans);
        TweenParms param = new TweenParms();
        param.Prop("localPosition", new Vector3(-bounds.size.x, trans.localPosition.y, trans.localPosition.z));
        // The exit starts 0.3 s after the call, after the item has been set on the hand.
        param.Delay(0.3f);
        HOTween.To(trans, 0.3f, param);

        Common.StopSoundEffect("P001:1002");
    }
}
