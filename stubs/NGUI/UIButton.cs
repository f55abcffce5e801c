// Stand-in for the NGUI UI library: a clickable button that runs its onClick list.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    // The button whose click is being sent, null otherwise.
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    protected string mNormalSprite;

    // The sprite shown in the normal state, set on the target sprite at once.
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = targetWidget as UISprite;
            if (sprite != null && !string.IsNullOrEmpty(value))
                sprite.spriteName = value;
        }
    }

    // Takes clicks when enabled and its collider, if any, is on.
    public override bool isEnabled
    {
        get
        {
            if (!enabled)
                return false;
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
    }

    protected virtual void OnClick()
    {
        if (!isEnabled)
            return;
        UIButton previous = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = previous;
    }
}
