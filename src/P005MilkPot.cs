/*
 * Models a milk pot whose fill level, Schedule, runs from 0 to 1. MilkTheCowMilk raises the level
 * and tweens the inner milk mesh to match. Once a pour tilt has finished, Update drains the level
 * over five seconds. PourOutTheCowMilk and StopPourOutTheCowMilk tilt the pot and back, holding
 * the rigidbody kinematic during each tween and using mIsPouring to ignore repeat calls. Start
 * must run first, because it finds the pot and milk meshes and attaches the particle effect.
 * AddFixedJointTarget pins the pot to a kinematic proxy, and Leave later detaches it.
 */
using UnityEngine;

/// <summary>
/// P005 milk pot.
/// </summary>
public class P005MilkPot : DragObject {
	
	/// <summary>
	/// The schedule.
	/// </summary>
	protected float mSchedule = 0;
	
	/// <summary>
	/// The milk.
	/// </summary>
	protected GameObject mMilk;
	
	/// <summary>
	/// The milk pot.
	/// </summary>
	protected GameObject mMilkPot;
	
	/// <summary>
	/// The milk tweener.
	/// </summary>
	protected Holoville.HOTween.Tweener mMilkTweener;
	
	/// <summary>
	/// The is pour out.
	/// </summary>
	protected bool mIsPourOut = false;
	
	/// <summary>
	/// The milk effect.
	/// </summary>
	protected ParticleControl mMilkEffect;
	
	/// <summary>
	/// The pour tweener.
	/// </summary>
	protected Holoville.HOTween.Tweener mPourTweener;
	
	/// <summary>
	/// The is pouring.
	/// </summary>
	protected bool mIsPouring;
	
	/// <summary>
	/// Gets or sets the schedule.
	/// </summary>
	/// <value>
	/// The schedule.
	/// </value>
	public float Schedule
	{
		get
		{
			return this.mSchedule;
		}
		// No clamping is done here; callers in this class keep the value within 0 to 1 using
		// Mathf.Min and Mathf.Max.
		set
		{
			this.mSchedule = value;
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		mMilkPot = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "polySurface61");
		mMilk = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "polySurface62");
		
		GameObject go = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "effect");
		GameObject effect = Resources.Load("Particles/milk/milk") as GameObject;
		effect = Instantiate(effect) as GameObject;
		Transform tr = effect.transform;
		tr.parent = go.transform;
		tr.localPosition = new Vector3(0, 0, 0);
		tr.localRotation = Quaternion.identity;
		tr.localScale = Vector3.one;
		effect.layer = go.layer;
		this.mMilkEffect = effect.AddComponent<ParticleControl>();
		// The effect starts stopped and is not auto-destroyed, so PourOutTheCowMilk can emit it
		// again on each pour.
		this.mMilkEffect.Stop();
		this.mMilkEffect.IsAutoDestroy = false;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		if(this.mIsPourOut)
		{
			// Drains 1/5 per second, so a full pot at 1 empties in 5 seconds and stops at 0.
			this.Schedule = Mathf.Max(0, this.Schedule - Time.deltaTime / 5);
			// Uses the same mapping as MilkFollowSchedule, applied directly each frame: Schedule 0
			// gives scale 1 and y 0.015, and Schedule 1 gives scale 1.2 and y 0.05.
			float scale = 1 + this.Schedule * 0.2f;
			this.mMilk.transform.localScale = new Vector3(scale, scale, scale);
			this.mMilk.transform.localPosition = new Vector3(0, 0.015f + this.Schedule * 0.035f, 0);
		}
	}

    /// <summary>
    /// Enter this instance.
    /// </summary>
    public void Enter(Holoville.HOTween.Core.TweenDelegate.TweenCallback enterover)
    {
        Transform transform = this.gameObject.transform;
        Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
        // Only local x changes, to -0.8; enterover runs when the 0.6 second tween ends.
        parms1.Prop("localPosition", new Vector3(-0.8f, transform.localPosition.y, transform.localPosition.z));
        parms1.OnComplete(enterover);
        Holoville.HOTween.HOTween.To(transform, 0.6f, parms1);

        Common.PlaySoundEffect("P005:1006");
    }

	/// <summary>
	/// Leave this instance.
	/// </summary>
	public void Leave()
	{
		Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
		parms1.Prop("color", new Color(1, 1, 1, 0));
		Holoville.HOTween.HOTween.To(this.mMilk.renderer.material, 0.6f, parms1);
		
		parms1 = new Holoville.HOTween.TweenParms();
		parms1.Prop("color", new Color(1, 1, 1, 0));
		Holoville.HOTween.HOTween.To(this.mMilkPot.renderer.material, 0.6f, parms1);
		
		// Expects the FixedJoint and Rigidbody added by AddFixedJointTarget and AddRigidbody; it
		// frees the joint and freezes physics while the meshes fade.
		this.gameObject.GetComponent<FixedJoint>().connectedBody = null;
		this.gameObject.GetComponent<Rigidbody>().isKinematic = true;

		Common.PlaySoundEffect("P005:1006");
	}
	
	/// <summary>
	/// Milks the cow milk.
	/// </summary>
	/// <param name='percent'>
	/// Percent.
	/// </param>
	public void MilkTheCowMilk(float percent)
	{
		// For example, Schedule 0.9 plus percent 0.25 is clamped to 1, not 1.15.
		this.Schedule = Mathf.Min(1, this.Schedule + percent);
		this.MilkFollowSchedule();
	}
	
	/// <summary>
	/// Pours out the cow milk.
	/// </summary>
	/// <param name='dstPos'>
	/// Dst position.
	/// </param>
	public void PourOutTheCowMilk(Vector3 dstPos)
	{
		// A repeat call while pouring returns without restarting the tilt or the effect.
		if(this.mIsPouring)
			return;

		this.mIsPouring = true;
		this.mMilkEffect.Emit(0.3f, 0);
		
		if(this.mPourTweener != null)
			this.mPourTweener.Kill();
		
		Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
		// Tilts to -30 degrees on z while moving to dstPos over 0.3 s. Draining and physics resume
		// only in OnComplete, and the body stays kinematic until then.
		parms1.Prop("localRotation", new Vector3(0, 0, -30));
		parms1.Prop("position", dstPos);
		parms1.OnComplete(delegate() {
			this.mIsPourOut = true;
			this.enabled = true;
			this.rigidbody.isKinematic = false;
		});
		this.mPourTweener = Holoville.HOTween.HOTween.To(this.gameObject.transform, 0.3f, parms1);
		this.rigidbody.isKinematic = true;
	}
	
	/// <summary>
	/// Stops the pour out the cow milk.
	/// </summary>
	public void StopPourOutTheCowMilk()
	{
		if(!this.mIsPouring)
			return;
		
		this.mIsPouring = false;
		if(this.mPourTweener != null)
			this.mPourTweener.Kill();
		
		Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
		parms1.Prop("localRotation", new Vector3(0, 0, 0));
		parms1.OnComplete(delegate(){
			this.rigidbody.isKinematic = false;
		});
		// Duration follows the current tilt. eulerAngles.z of 330 gives |330-360| = 30, so
		// 30/30*0.15 = 0.15 s; z of 0 gives 360 % 360 = 0, an instant tween.
		int count = (int)Mathf.Abs(this.gameObject.transform.localRotation.eulerAngles.z - 360);
		count = count % 360;
		this.mPourTweener = Holoville.HOTween.HOTween.To(this.gameObject.transform, count / 30f * 0.15f, parms1);
		
		this.rigidbody.isKinematic = true;
		// Disabling the component stops Update, so the level stays where it is.
		this.enabled = false;
		this.mIsPourOut = false;
		this.mMilkEffect.Stop();
	}
	
	/// <summary>
	/// Fades out.
	/// </summary>
	public void FadeOut()
	{
		Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
		parms1.Prop("color", new Color(1, 1, 1, 0));
		Holoville.HOTween.HOTween.To(this.mMilk.renderer.material, 0.6f, parms1);
		
		parms1 = new Holoville.HOTween.TweenParms();
		parms1.Prop("color", new Color(1, 1, 1, 0));
		// Once the pot has faded, it is moved back to MilkPotSrcPosition and both materials are
		// reset to opaque white so it can be shown again.
		parms1.OnComplete(delegate() {
			GameObject srcPos = GameObject.Find("MilkPotSrcPosition");
			this.gameObject.transform.position = srcPos.transform.position;
			this.mMilkPot.renderer.material.color = Color.white;
			this.mMilk.renderer.material.color = Color.white;
		});
		Holoville.HOTween.HOTween.To(this.mMilkPot.renderer.material, 0.6f, parms1);
	}
	
	/// <summary>
	/// Adds the rigidbody.
	/// </summary>
	public void AddRigidbody()
	{
		// The body ends non-kinematic but without gravity and with rotation frozen, so joints and
		// collisions move it; the box collider is made solid.
		Rigidbody rb = this.gameObject.AddComponent<Rigidbody>();
		rb.isKinematic = true;
		rb.interpolation = RigidbodyInterpolation.Interpolate;
		rb.freezeRotation = true;
		rb.isKinematic = false;
		rb.useGravity = false;
		
		this.GetComponent<BoxCollider>().enabled = true;
		this.GetComponent<BoxCollider>().isTrigger = false;
		this.enabled = true;
	}
	
	/// <summary>
	/// Adds the fixed joint target.
	/// </summary>
	/// <returns>
	/// The fixed joint target.
	/// </returns>
	public GameObject AddFixedJointTarget()
	{
		// Creates a sibling copying the pot's local transform and layer, with a kinematic body, a
		// trigger collider 1.5 times the pot's, and the pot's touch-effect settings. A FixedJoint
		// then makes the pot follow it.
		GameObject go = new GameObject();
		go.name = "MilkPotTarget!";
		go.transform.parent = this.gameObject.transform.parent;
		go.transform.localScale = this.gameObject.transform.localScale;
		go.transform.localPosition = this.gameObject.transform.localPosition;
		go.transform.localRotation = this.gameObject.transform.localRotation;
		go.layer = this.gameObject.layer;
		
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.isKinematic = true;
		
		BoxCollider ownerBC = this.gameObject.GetComponent<BoxCollider>();
		BoxCollider bc = go.AddComponent<BoxCollider>();
		bc.isTrigger = true;
		bc.size = ownerBC.size * 1.5f;
		bc.center = ownerBC.center;
		
		DragObject ownerDB = this.gameObject.GetComponent<DragObject>();
		DragObject db = go.AddComponent<DragObject>();
		db.TouchEffectPositionBy = ownerDB.TouchEffectPositionBy;
		db.TouchEffectRotationBy = ownerDB.TouchEffectRotationBy;
		db.TouchEffectScaleBy = ownerDB.TouchEffectScaleBy;
		
		this.gameObject.AddComponent<FixedJoint>().connectedBody = rb;
		return go;
	}
	
	/// <summary>
	/// Milks the follow schedule.
	/// </summary>
	protected void MilkFollowSchedule()
	{
		// Any running fill tween is killed first, so a quick second call retargets from the
		// current scale instead of competing.
		if(this.mMilkTweener != null)
		{
			this.mMilkTweener.Kill();
			this.mMilkTweener = null;
		}
		
		Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
		float scale = 1 + this.Schedule * 0.2f;
		parms1.Prop("localScale", new Vector3(scale, scale, scale));
		parms1.Prop("localPosition", new Vector3(0, 0.015f + this.Schedule * 0.035f, 0));
		this.mMilkTweener = Holoville.HOTween.HOTween.To(this.mMilk.transform, 0.6f, parms1);
	}
}
