/*
 * Represents a marked spot on a model that the player treats by wiping it. Start gives
 * DiseaseCollider a trigger mesh collider, hides that collider's renderer, creates a transparent
 * prompt sprite under the UI root and calls the Init hook for subclasses. The material alpha of
 * this object holds the treatment state: Flash pulses it, AutoWipe and Wipe lower it, and IsWiped
 * reports done at 0.2 or below. The prompt sprite is placed over the collider by projecting
 * through the main camera into UI space. ShowPrompt and HidePrompt kill any running prompt tweens
 * before starting new ones.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class P001Disease : MonoBehaviour {
		
#region 瓚赽忼

	protected UISprite mPromptIcon = null;
	public string TipName = "tip002";
	/// <summary>
	/// Kept so that ShowPrompt and HidePrompt can kill a running loop before starting another tween
	/// on the same sprite.
	/// </summary>
	protected ABSTweenComponent mPromptColorTweenComponent = null;
	protected ABSTweenComponent mPromptScaleTweenComponent = null;
	/// <summary>
	/// When true, Update moves the prompt every frame so it follows a moving collider. Otherwise
	/// the prompt is placed only when ShowPrompt runs.
	/// </summary>
	public bool IsNeedUpdatePromptPos = false;
		
	public GameObject DiseaseCollider = null;
    /// <summary>
    /// Holds the alpha tween started by Flash or AutoWipe; AutoWipe kills the Flash loop first so
    /// the two tweens don't both drive the colour.
    /// </summary>
    protected ABSTweenComponent mDiseaseTweenComponent = null;
		
#endregion
		
		
#region Unity ぎ堲

	private void Start () 
	{
		// The trigger collider serves hit tests only, so its renderer is hidden and only this
		// object's own mesh shows the state.
		MeshCollider collider = DiseaseCollider.AddComponent<MeshCollider>();
		collider.isTrigger = true;
		DiseaseCollider.renderer.enabled = false;
		
		mPromptIcon = NGUITools.AddSprite(GameObject.Find("UI Root"), Resources.Load("UI/P001/Atlas/P001UI", typeof(UIAtlas)) as UIAtlas, TipName);
		mPromptIcon.MakePixelPerfect();
		mPromptIcon.name = "Ignore me~";
		// The sprite starts at alpha 0, so it stays invisible until ShowPrompt fades it in.
		mPromptIcon.color = new Color(1, 1, 1, 0);
		
		Init();
	}
	
	private void Update () 
	{
		if (IsNeedUpdatePromptPos)
		{
			RefreshPrompt();
		}	
	}
	
	protected virtual void RefreshPrompt ()
	{
		if (DiseaseCollider != null)
		{	
			// Projects the collider's world position to screen space with the main camera, then
			// into the NGUI camera's world space. Setting z to 0 keeps the sprite on the UI plane.
			Vector3 positionWS = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(DiseaseCollider.transform.position));
			positionWS.z = 0;
			mPromptIcon.transform.position = positionWS;
		}
	}
		

#endregion

	
	protected virtual void Init()
	{ 
	}
	
	// </ Scope control >
	
	/// <summary>
	/// 泩/礎淄扮剪楡鲘
	/// </summary>
	public bool IsHitMe(Vector3 screenPoint) 
	{
		return WJUtils.IsScreenPointHitGameObject(screenPoint, DiseaseCollider, false);
	}
	
	// < Scope control />
	
	
#region 掩楡鲘
	
	public void AddBubble(Vector3 screenPt)
	{
		RaycastHit raycastHit;
		// A bubble appears only when the screen point hits the collider, and it is placed at the
		// hit point.
		if (WJUtils.IsScreenPointHitGameObject(screenPt, DiseaseCollider, out raycastHit, false))
		{
			Object obj = Resources.Load("Entity/prefab/sc_bubble");
			GameObject go = Instantiate(obj) as GameObject;
			
			// Each bubble gets a random uniform scale between 0.2 and 0.6.
			float scale = Random.Range(0.2f, 0.6f);
			go.transform.position = raycastHit.point;
			go.transform.localScale = new Vector3(scale, scale, scale);
			
			// 坿齱隔晩揖ゎ嶻灧泿
			go.transform.position += (Camera.main.gameObject.transform.position - go.transform.position).normalized * 2.0f;
			go.AddComponent<P001Bubble>();
		}
	}
	
	#endregion

	#region 秔詀揖ゎ
	
	/// <summary>
	/// 礎献甸
	/// </summary>
	public void Flash(float minA, float maxA, float duration)
	{
		Sequence effectSeq = new Sequence();
		effectSeq.Append(HOTween.To(gameObject.renderer.material, duration,
			new TweenParms().Prop("color", new Color(1, 1, 1, minA))));
		effectSeq.Append(HOTween.To(gameObject.renderer.material, duration,
			new TweenParms().Prop("color", new Color(1, 1, 1, maxA))));
		// A loop count of -1 repeats the fade-down and fade-up forever until the tween is killed.
		// One cycle takes 2 × duration.
		effectSeq.loops = -1;

		mDiseaseTweenComponent = effectSeq;
		mDiseaseTweenComponent.PlayForward();
	}
	
	public void AutoWipe(float duration)
	{
		if(mDiseaseTweenComponent != null)
		{
			mDiseaseTweenComponent.Kill();
			mDiseaseTweenComponent = null;
		}
		
		TweenParms tweenParams = new TweenParms();
        tweenParams.Prop("color", new Color(1, 1, 1, 0));
        mDiseaseTweenComponent = HOTween.To(gameObject.renderer.material, duration, tweenParams);
	}
	
	public bool Wipe()
	{
		Color color = gameObject.renderer.material.color;
		// Each call removes 0.03 alpha, or all remaining alpha once it is 0.05 or less. Starting
		// from 1.0, the 27th call reaches 0.19, the first value that counts as wiped.
		gameObject.renderer.material.color = color - new Color(0, 0, 0, color.a > 0.05f ? 0.03f : color.a);
		
		if (IsWiped())
		{
			// Once wiped, the mark and its collider are both deactivated, so the spot stops
			// responding to hits.
			gameObject.SetActive(false);
			DiseaseCollider.SetActive(false);
			
			return true;
		}
		
		return false;
	}
	
	public bool IsWiped()
	{
		// With a threshold of 0.2, a mark counts as cured while it is still faintly visible; this
		// also holds after AutoWipe.
		return gameObject.renderer.material.color.a <= 0.2f;
	}

#endregion
	
	public void ShowParticleEffect(string particleName)
    {
        if (DiseaseCollider != null)
        {
            // < Do. >

            GameObject particle = Resources.Load("Particles/" + particleName + "/" + particleName) as GameObject;
            particle = NGUITools.AddChild(GameObject.Find("UI Root"), particle);
            // Adds ParticleControl if the prefab lacks it, then sets EmitTime to 1 second.
            if (particle.GetComponent<ParticleControl>() == null)
            {
                particle.AddComponent<ParticleControl>();
            }
            ParticleControl particleControl = particle.GetComponent<ParticleControl>();
            particleControl.EmitTime = 1.0f;
			
			Vector3 positionWS = UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(DiseaseCollider.transform.position));
			positionWS.z = 0;
            particle.transform.position = positionWS;

            // </ Do. >
        }
    }
	
	#region 箦刲<鼲楡鲘>
	
	/// <summary>
	/// 掩幗<鼲楡鲘>
	/// </summary>
	public void ShowPrompt(float scale)
	{		
		RefreshPrompt();
		
		// Killing the old tweens first stops repeated calls from stacking several loops on the
		// sprite.
		if(mPromptColorTweenComponent != null)
		{
			mPromptColorTweenComponent.Kill();
			mPromptColorTweenComponent = null;
		}
		
		if(mPromptScaleTweenComponent != null)
		{
			mPromptScaleTweenComponent.Kill();
			mPromptScaleTweenComponent = null;
		}
		
		if (DiseaseCollider != null)
		{		
			Sequence flashSeq = new Sequence();
			// Colour loop: 0.6 s up to full alpha, then 0.6 s back down to zero, repeating.
			flashSeq.Append(HOTween.To(mPromptIcon, 0.6f,
				new TweenParms().Prop("color", new Color(1, 1, 1, 1))));
			flashSeq.Append(HOTween.To(mPromptIcon, 0.6f,
				new TweenParms().Prop("color", new Color(1, 1, 1, 0))));
			flashSeq.loops = -1;
			
			mPromptColorTweenComponent = flashSeq;
			mPromptColorTweenComponent.PlayForward();

			mPromptIcon.transform.localScale = new Vector3(scale, scale, 1);
			
			flashSeq = new Sequence();
			// Scale loop around the given scale: with scale 1, it moves to 1.15 and then to 0.85,
			// taking 0.6 s for each step.
			flashSeq.Append(HOTween.To(mPromptIcon.transform, 0.6f,
				new TweenParms().Prop("localScale", 
					new Vector3(scale + scale * 0.15f, scale + scale * 0.15f, 1))));
			flashSeq.Append(HOTween.To(mPromptIcon.transform, 0.6f,
				new TweenParms().Prop("localScale", 
					new Vector3(scale - scale * 0.15f, scale - scale * 0.15f, 1))));
			flashSeq.loops = -1;
			
			mPromptScaleTweenComponent = flashSeq;
			mPromptScaleTweenComponent.PlayForward();
		}
	}
	
	public void HidePrompt()
	{
		if(mPromptColorTweenComponent != null)
		{
			mPromptColorTweenComponent.Kill();
			mPromptColorTweenComponent = null;
		}
		
		if(mPromptScaleTweenComponent != null)
		{
			mPromptScaleTweenComponent.Kill();
			mPromptScaleTweenComponent = null;
		}
		
		TweenParms tweenParams;

		tweenParams = new TweenParms();
		tweenParams.Prop("localScale", new Vector3(1, 1, 1));
		// Closing tweens reset the scale to 1 and fade alpha to 0 over 0.3 s. They are stored so
		// that the next ShowPrompt can kill them.
		mPromptScaleTweenComponent = HOTween.To(mPromptIcon.transform, 0.3f, tweenParams);

		tweenParams = new TweenParms();
		tweenParams.Prop("color", new Color(1, 1, 1, 0));
		mPromptColorTweenComponent = HOTween.To(mPromptIcon, 0.3f, tweenParams);
	}
	
	#endregion
}
