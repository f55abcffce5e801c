/*
 * Lets the player drag any of three carrots onto a particle-marked locator, where the carrot is
 * parented, settled in place and reported through OnCarrotReplaced. Start wires up the drag
 * handlers and shows a finger hint from the basket to the locator. During a drag, the arrow prompt
 * and the locator's particles stay on until the carrot is dropped or placed. Enter and Leave slide
 * the basket along x, and RemoveCarrot later takes a placed carrot off the locator.
 */
using UnityEngine;
using Holoville.HOTween;

public class P004CarrotBasket : MonoBehaviour 
{
    public ParticleControl CarrotLocator;

    protected PromptObject mPrompt;

    protected FingerPromptObject mFingerHint;

	private void Start () 
    {
        foreach (int i in new int[] { 1, 2, 3 })
        {
            // Expects plant_carrot1 to plant_carrot3 to exist in the scene.
            DragObject carrot = GameObject.Find("plant_carrot" + i).AddComponent<DragObject>();
            carrot.OnMoving += OnCarrotMoving;
            carrot.OnTouchBegin += OnCarrotTouchBegin;
            carrot.OnTouchEnd += OnCarrotTouchEnd;
            carrot.TouchEffectScaleBy = Vector3.zero;
            carrot.TouchEffectRotationBy = Vector3.zero;
            carrot.TouchEffectPositionBy = new Vector3(0, 0.1f, 0);
        }
        // Any CarrotLocator assigned before Start is replaced by the one found in the scene.
        CarrotLocator = GameObject.Find("CarrotLocator").GetComponent<ParticleControl>();
        mPrompt = new ArrowsPromptObject();
        mFingerHint = new FingerPromptObject();
        mFingerHint.ShowPromptObjectToObject(gameObject, CarrotLocator.gameObject, new Vector3(0, 0.2f, 0), new Vector3(0.16f, -0.10f, 0));
	}

    

    /// <summary>
    /// Raised each time a carrot reaches the locator, but only if a handler is subscribed.
    /// </summary>
    public event OnFinishCarrotReplaced OnCarrotReplaced;

    public delegate void OnFinishCarrotReplaced();

    protected bool OnCarrotMoving(DragObject sender, Vector2 delta)
    {
        // A carrot counts as placed when its world position hits the locator object.
        if (WJUtils.IsWorldPointHitGameObject(sender.gameObject.transform.position, CarrotLocator.gameObject, true))
        {
            sender.RemoveEventFocus();
            // After reparenting, a zero local position is the locator's own origin. The carrot
            // settles there over 0.3 s, tilted -20 degrees on z.
            sender.gameObject.transform.parent = CarrotLocator.transform;
            TweenParms p = new TweenParms();
            p.Prop("localPosition", new Vector3(0,-0f, 0));
            p.Prop("localRotation", new Vector3(0, 0, -20));
            HOTween.To(sender.gameObject.transform, 0.3f, p);
            CarrotLocator.Stop();
            mPrompt.HidePrompt();
            if (OnCarrotReplaced != null)
            {
                OnCarrotReplaced();
            }
            return true;
        }
        return false;
    }

    protected bool OnCarrotTouchBegin(DragObject sender)
    {
        Common.PlaySoundEffect("P004:1003");
        mFingerHint.HidePrompt();
        mPrompt.ShowPrompt(CarrotLocator.gameObject, 1f);
        CarrotLocator.Emit(0);
        // The held carrot's collider stays off during the drag and is turned back on in
        // OnCarrotTouchEnd.
        sender.gameObject.GetComponent<Collider>().enabled = false;
        return false;
    }

    protected bool OnCarrotTouchEnd(DragObject sender)
    {
        CarrotLocator.Stop();
        mPrompt.HidePrompt();
        sender.gameObject.GetComponent<Collider>().enabled = true;
        return false;
    }

    public void RemoveCarrot(float duration, float delay)
    {
        // Only the first child of the locator is faded, shrunk and destroyed when the delay and
        // the duration run out. With no child, nothing happens.
        if (CarrotLocator.transform.childCount > 0)
        {
            TweenParms p1 = new TweenParms();
            // Fades every channel of the material's colour, alpha included, to zero.
            p1.Prop("color", new Color(0, 0, 0, 0));
            p1.Delay(delay);
            HOTween.To(CarrotLocator.transform.GetChild(0).gameObject.renderer.material, duration, p1);

            p1 = new TweenParms();
            p1.Prop("localScale", Vector3.one * 0.3f);
            p1.Delay(delay);
            HOTween.To(CarrotLocator.transform.GetChild(0), duration, p1);

            Destroy(CarrotLocator.transform.GetChild(0).gameObject, delay + duration);
        }
    }

    public void Enter()
    {
        Transform t = gameObject.transform;
        TweenParms param = new TweenParms();
        // Only x changes: Enter moves it to 0 over 1 s with an overshooting ease, while Leave
        // moves it to -3.
        param.Prop("localPosition", new Vector3(0, t.localPosition.y, t.localPosition.z));
        param.Ease(EaseType.EaseOutBack);
        HOTween.To(t, 1f, param);
        Common.PlaySoundEffect("P004:1010");
    }

    public void Leave()
    {
        Transform t = gameObject.transform;
        TweenParms param = new TweenParms();
        param.Prop("localPosition", new Vector3(-3, t.localPosition.y, t.localPosition.z));
        HOTween.To(t, 1f, param);
        Common.PlaySoundEffect("P004:1010");
    }
}
