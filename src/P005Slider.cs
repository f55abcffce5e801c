/*
 * Wraps the UISlider on the same object. Value reads and writes it, and OnChangeValue flashes
 * CompletedSprite and plays a sound when the value reaches 1. Enter and Leave slide the object
 * along local x.
 */
using UnityEngine;

/// <summary>
/// Component script of slider of Unit5.
/// </summary>
public class P005Slider : MonoBehaviour
{
    /// <summary>
    /// Get or set the state of sider
    /// </summary>
    public float Value
    {
        set
        {
            // GetComponent runs on every access, and without a UISlider on the object this throws.
            this.gameObject.GetComponent<UISlider>().value = value;
        }
        get
        {
            return this.gameObject.GetComponent<UISlider>().value;
        }
    }

    /// <summary>
    /// Completed sprite
    /// </summary>
    public UISprite CompletedSprite;

    /// <summary>
    /// Event method be called when value changed.
    /// </summary>
    public void OnChangeValue()
    {
        // Runs on every change at or above 1, so repeated callbacks at full value replay the
        // flash.
        if (this.Value >= 1)
        {
            // The sprite is reset to normal scale and transparent. It fades in over 0.1 s, then
            // from 0.1 s fades out over 0.4 s while growing to double size over 0.3 s.
            CompletedSprite.transform.localScale = Vector3.one;
            CompletedSprite.color = new Color(1, 1, 1, 0.0f);

            Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
            parms1.Prop("color", Color.white);
            Holoville.HOTween.HOTween.To(CompletedSprite, 0.1f, parms1);

            Holoville.HOTween.TweenParms parms2 = new Holoville.HOTween.TweenParms();
            parms2.Prop("color", new Color(1, 1, 1, 0.0f));
            parms2.Delay(0.1f);
            Holoville.HOTween.HOTween.To(CompletedSprite, 0.4f, parms2);

            Holoville.HOTween.TweenParms parms3 = new Holoville.HOTween.TweenParms();
            parms3.Prop("localScale", Vector3.one * 2);
            parms3.Delay(0.1f);
            Holoville.HOTween.HOTween.To(CompletedSprite.transform, 0.3f, parms3);
            Common.PlaySoundEffectOneShot("P005:1018_1");
        }
    }

   
    /// <summary>
    /// Slider enter
    /// </summary>
    public void Enter()
    {
        var tr = this.gameObject.transform;
        var originalPos = tr.localPosition;
        var parms1 = new Holoville.HOTween.TweenParms();
        // Only x changes, to -1, with an overshooting ease.
        parms1.Prop("localPosition", new Vector3(-1, originalPos.y, originalPos.z));
        parms1.Ease(Holoville.HOTween.EaseType.EaseOutBack);
        Holoville.HOTween.HOTween.To(tr, 0.15f, parms1);
    }

    /// <summary>
    /// Slider leave
    /// </summary>
    public void Leave()
    {
        var tr = this.gameObject.transform;
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(tr);
        var originalPos = tr.localPosition;

        var parms1 = new Holoville.HOTween.TweenParms();
        // The target x equals the widget bounds' width; for example, bounds 200 wide move it to x
        // 200.
        parms1.Prop("localPosition", new Vector3(bounds.size.x, originalPos.y, originalPos.z));
        Holoville.HOTween.HOTween.To(tr, 0.15f, parms1);
    }
}
