using UnityEngine;

/// <summary>
/// P005 maching
/// </summary>
public class P005Maching : MonoBehaviour 
{
	/// <summary>
	/// The trigger point.
	/// </summary>
	public GameObject TriggerPoint;
	
	/// <summary>
	/// The machine body.
	/// </summary>
	protected Entity mMachineBody;
	
	/// <summary>
	/// The milk effect.
	/// </summary>
	protected ParticleControl mMilkEffect;
	
	/// <summary>
	/// check if pouring out milk
	/// </summary>
	protected bool mIsPourOutMilkPlaying = false;

    /// <summary>
    /// check wether or not animation playing
    /// </summary>
    protected bool mIsAnimationPlaying = false;

	/// <summary>
	/// liquid milk object
	/// </summary>
	protected GameObject mLiquidMilk;
	
	/// <summary>
	/// The bottle.
	/// </summary>
	protected GameObject mBottle;

    /// <summary>
    /// use fixed joint
    /// </summary>
    protected FixedJoint mFixedJoint;

    /// <summary>
    /// stabilize value
    /// </summary>
    protected float mStabilizeValue = 1;
	
    /// <summary>
    /// stabilize value follower
    /// </summary>
    protected float mStabilizeValueFollow = 1;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		// Overwrites any inspector value with the child named "point".
		TriggerPoint = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "point");
		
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
		// Kept, not auto-destroyed, so Start and Stop can reuse the same effect.
		this.mMilkEffect.EmitTime = 0.1f;
		this.mMilkEffect.IsAutoDestroy = false;
		
		go = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "sc_machine_004");
		this.mMachineBody = go.AddComponent<Entity>();
		// Lets OnAnimationCompleted replay the machine clip while pouring.
		this.mMachineBody.OnAnimationCompleted += OnAnimationCompleted;

		this.mLiquidMilk = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "polySurface74");
		this.mBottle = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "bottle");
	}

    /// <summary>
    /// OnCollision Event
    /// </summary>
    /// <param name="collision"></param>
    void OnCollisionEnter(Collision collision)
    {
        // Any collision marks the machine as unsettled again; IsStabilized needs this to fall to
        // 0.01 or less.
        this.mStabilizeValue = 1;
    }

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		this.UpdatePourOutMilk();
	}

	/// <summary>
	/// Sets the color.
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	protected void SetColor(GameObject go, Color color)
	{
		if(go.renderer != null && go.renderer.material != null)
		{
			go.renderer.material.color = color;
		}
		var tr = go.transform;
		for(int i = 0; i < tr.childCount; i++)
		{
			this.SetColor(tr.GetChild(i).gameObject, color);
		}
	}

	/// <summary>
	/// Determine whether this instance is trigger the specified go.
	/// </summary>
	/// <param name='go'>
	/// Go.
	/// </param>
	public bool IsTrigger(GameObject go)
	{
		// Only x and y count; a cast to Vector2 drops z, so depth doesn't matter for the 0.3
		// radius.
		return ((Vector2)(go.transform.position - this.TriggerPoint.transform.position)).magnitude < 0.3f;
	}
	
	/// <summary>
	/// Enter the specified delay.
	/// </summary>
	/// <param name='delay'>
	/// Delay.
	/// </param>
	public void Enter(float delay)
	{
		Vector3 pos = this.gameObject.transform.localPosition;
		Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
		// Only x is set, to 2.5; y and z keep their current values.
		pos.x = 2.5f;
		parms1.Prop("localPosition", pos);
		parms1.Delay(delay);
		parms1.Ease(Holoville.HOTween.EaseType.EaseOutBack);
		Holoville.HOTween.HOTween.To(this.gameObject.transform, 0.9f, parms1);

		Common.PlaySoundEffect("P005:1014");
	}

	/// <summary>
	/// Falls off.
	/// </summary>
	public void FallOff(float addJointDelay)
	{
		this.gameObject.rigidbody.useGravity = true;
        // Gravity starts now; the joint is added after the delay so the machine can drop first.
        Invoke("AddFixJoint", addJointDelay);
	}
	
	/// <summary>
	/// Starts the pour out milk.
	/// </summary>
	public void StartPourOutMilk()
	{
        if (!mMachineBody.animation.IsPlaying("sc_machine_004"))
            mMachineBody.PlayAnimation("sc_machine_004", 0f, 0.9f);

        // Set before the clip ends so OnAnimationCompleted keeps looping it.
        mIsAnimationPlaying = true;
		// Level rise waits 0.3 s after the stream starts, through CanPourOutMilk.
		this.mIsPourOutMilkPlaying = false;
		mMilkEffect.Emit(1, 0);        

		Invoke ("CanPourOutMilk", 0.3f);
	}
	
	/// <summary>
	/// Stops the pour out milk.
	/// </summary>
	public void StopPourOutMilk()
	{
        mIsAnimationPlaying = false;
        mIsPourOutMilkPlaying = false;
		// Cancelling the pending invoke keeps a quick stop from turning the rise back on.
		CancelInvoke ("CanPourOutMilk");
		this.mMilkEffect.Stop();

	}
	
	/// <summary>
	/// Completes the production and move in.
	/// </summary>
	public void CompleteProductionAndMoveIn(Holoville.HOTween.Core.TweenDelegate.TweenCallback callback)
	{
		// Skipped while the bottle is already moving, so the callback fires once per move.
		if(!Holoville.HOTween.HOTween.IsTweening(this.mBottle.transform))
		{
			Holoville.HOTween.TweenParms parms1 = new Holoville.HOTween.TweenParms();
			parms1.Prop("position", GameObject.Find("HoPathBottleMoveIn").GetComponent<Holoville.HOTween.Path.HOPath>().MakePlugVector3Path());
			parms1.Prop("localScale", Vector3.one * 1.2f);
			parms1.Ease(Holoville.HOTween.EaseType.Linear);
			parms1.OnComplete(callback);
			Holoville.HOTween.HOTween.To(this.mBottle.transform, 1.2f, parms1);

			Common.PlaySoundEffect("P005:1018");
		}
	}

    /// <summary>
    /// determine whether or not is stabilized
    /// </summary>
    public bool IsStabilized()
    {
        return this.mStabilizeValue <= 0.01f;
    }

    /// <summary>
    /// add fix joint
    /// </summary>
    protected void AddFixJoint()
    {
        this.mFixedJoint = this.gameObject.AddComponent<FixedJoint>();
    }
	
	/// <summary>
	/// Updates the pour out milk.
	/// </summary>
	protected void UpdatePourOutMilk()
	{
		if(this.mIsPourOutMilkPlaying)
		{
			Vector3 scale = this.mLiquidMilk.transform.localScale;
			// Rises 0.36 per second up to 2; from 1 the cap is reached after about 2.8 s.
			scale.y = Mathf.Min(scale.y + Time.deltaTime * 0.36f, 2);
			this.mLiquidMilk.transform.localScale = scale;
		}
	}
	
	/// <summary>
	/// Raises the animation completed event.
	/// </summary>
	protected void OnAnimationCompleted()
	{
        if (mIsAnimationPlaying)
            mMachineBody.PlayAnimation("sc_machine_004", 0f, 0.9f);
	}
	
	/// <summary>
	/// Cans the pour out milk.
	/// </summary>
	protected void CanPourOutMilk()
	{
		this.mIsPourOutMilkPlaying = true;
	}
}
