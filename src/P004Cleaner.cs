/*
 * Drives a draggable tool that sweeps up loose objects named "wool" that sit next to it under the
 * same parent. Start finds three child objects by name, adds a P004CleanerElement to one of them,
 * and hooks its handlers to the DragObject touch and move events. On touch begin it moves
 * "ColliderControl" in z to just behind the drag hit point and shows it, and on touch end it hides
 * it. While the tool moves, nearby pieces are faded, shrunk and renamed and the bag grows; once no
 * piece named "wool" is left, IsClean turns true and the tool goes back. Enter and Leave slide it
 * along local x.
 */
using UnityEngine;
using Holoville.HOTween;

public class P004Cleaner : DragObject
{
	public GameObject TriggerPoint;
	public P004CleanerElement CleanElement;
	public GameObject GarbageBag;
	public bool IsClean;
	protected GameObject mColliderControl;
	// Use this for initialization
	void Start ()
	{
		TriggerPoint = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "point");
		CleanElement = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "sheep_absorber_001").AddComponent<P004CleanerElement> ();
		GarbageBag = WJUtils.FindGameObjectByNameInAllChildren (this.gameObject, "pCylinder11");
		OnTouchBegin += OnTouchMeBegin;
		OnTouchEnd += OnTouchMeEnd;
		OnMoving += OnMoveMe;
		OnMoveBegin += OnMoveMeBegin;
		mColliderControl = GameObject.Find ("ColliderControl");
	}

	protected bool OnTouchMeBegin (DragObject sender)
	{
		Common.PlaySoundEffect ("P004:1016");
		Ray ray = Camera.main.ScreenPointToRay (UICamera.currentTouch.pos);
		RaycastHit[] hits = Physics.RaycastAll (ray);
		// If no hit is named "DragObjectCollider", dragPoint stays a default struct whose point is
		// the zero vector, so z ends up at 1.5.
		RaycastHit dragPoint = new RaycastHit ();
		for (int i = 0; i < hits.Length; ++i) {
			if (hits [i].transform.gameObject.name == "DragObjectCollider") {
				dragPoint = hits [i];
				break;
			}
		}
		
		Vector3 pos = mColliderControl.transform.position;
		pos.z = dragPoint.point.z + 1.5f;
		mColliderControl.transform.position = pos;
		mColliderControl.SetActive (true);

		return false;
	}

	protected bool OnMoveMeBegin (DragObject sender)
	{
		CleanElement.CurrentState = CleanElementState.Work;
		return false;
	}

	protected bool OnMoveMe (DragObject sender, Vector2 delta)
	{
		Transform par = gameObject.transform.parent.transform;
		// IsClean starts true on each move and any sibling still named "wool" clears it, so it
		// becomes true only after the last piece has been renamed.
		IsClean = true;
		for (int i = 0; i < par.childCount; ++i) {
			GameObject sibling = par.GetChild (i).gameObject;
			if (sibling.name == "wool") {
				IsClean = false;
				if ((sibling.transform.position - TriggerPoint.transform.position).magnitude < .7f) {
					// Renaming to "wooldone" drops the sibling from the "wool" test, so each piece
					// is collected and counted once while its tweens still run.
					sibling.name = "wooldone";
					TweenParms parms = new TweenParms ().Prop ("color", new Color (1, 1, 1, 0)).Ease (EaseType.Linear);
					HOTween.To (sibling.renderer.material, 0.2f, parms);
					parms = new TweenParms ().Prop ("position", TriggerPoint.transform.position + new Vector3 (0f, 0.12f, 0f)).Prop ("localScale", new Vector3 (0.1f, 0.1f, 0.1f)).Ease (EaseType.Linear);
					HOTween.To (sibling.transform, 0.15f, parms);
					Vector3 scale = GarbageBag.transform.localScale;
					// Each piece moves the bag's scale 3% of the way toward one. For example, 0.5
					// becomes 0.515 and then 0.52955, approaching 1 from below.
					scale += 0.03f * (Vector3.one - scale);
					GarbageBag.transform.localScale = scale;
				}
			}
		}
		if (IsClean) {
			// Once everything is collected, the tool returns and the element stops its work loop.
			sender.GoBack (0.3f, 0.3f);
			CleanElement.CurrentState = CleanElementState.Idle;
			return true;
		}
		return false;
	}

	protected bool OnTouchMeEnd (DragObject sender)
	{
		CleanElement.CurrentState = CleanElementState.Idle;
		mColliderControl.SetActive (false);
		return false;
	}

	public void Enter ()
	{
		Transform tr = this.gameObject.transform;
		// Tweens local x to 5 with an overshooting ease and keeps y and z as they are.
		TweenParms parms = new TweenParms ().Prop ("localPosition", new Vector3 (5f, tr.localPosition.y, tr.localPosition.z));
		parms.Ease (EaseType.EaseOutBack);
		HOTween.To (tr, 0.5f, parms);
		Common.PlaySoundEffect ("P004:1015");
		mColliderControl.SetActive (false);
	}
	
	public void Leave ()
	{
		Transform tr = this.gameObject.transform;
		// Tweens local x out to 8 with the default ease.
		TweenParms parms = new TweenParms ().Prop ("localPosition", new Vector3 (8f, tr.localPosition.y, tr.localPosition.z));
		HOTween.To (tr, 0.5f, parms);
		Common.PlaySoundEffect ("P004:1010");
	}
}
