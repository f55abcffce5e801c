/*
 * Marks one patch on the model that the player must remove, either all at once through AutoWipe or
 * a little at a time through Wipe. Start adds a convex trigger MeshCollider and a PromptObject,
 * then calls the virtual Init hook. Both removal paths disable the collider and set IsCured, and
 * after that ShowPrompt does nothing.
 */
using UnityEngine;
using Holoville.HOTween;

public class P004Disease : MonoBehaviour
{
	public PromptObject Prompt;
	public MeshCollider Collider;
	public bool IsCured {get;set;}
	// Use this for initialization
	void Start ()
	{
		Collider = gameObject.AddComponent<MeshCollider> ();
		Collider.isTrigger = true;
		Collider.convex = true;
		IsCured = false;
		Prompt = new PromptObject ();
		Init ();
	}

	protected virtual void Init ()
	{
	}

	public void ShowPrompt (float scale)
	{
		if (!IsCured) {
			Prompt.ShowPrompt (this.gameObject, scale);
		}
	}
	
	public void HidePrompt ()
	{
		Prompt.HidePrompt ();
	}

	public bool IsHitMe (Vector3 screenPoint)
	{
		return WJUtils.IsScreenPointHitGameObject (screenPoint, this.gameObject, false);
	}

	public void AutoWipe (float duration)
	{
		Collider.enabled = false;
		TweenParms parms = new TweenParms ().Prop ("color", new Color (1, 1, 1, 0));
		HOTween.To (this.gameObject.renderer.material, duration, parms);
		parms = new TweenParms ().Prop ("localScale", new Vector3 (0.6f, 0.6f, 0.6f)).Prop ("localPosition", this.gameObject.transform.localPosition + new Vector3 (0f, 0.15f, 0f));
		HOTween.To (this.gameObject.transform, duration, parms);
		IsCured = true;
	}

	public bool Wipe ()
	{
		Color color = this.gameObject.renderer.material.color;
		// Each call lowers alpha by 0.05, or by whatever is left when alpha is 0.05 or less, so
		// alpha never goes negative. Starting from 1, it passes the 0.01 limit of IsWiped after
		// about 20 calls.
		this.gameObject.renderer.material.color = color - new Color (0, 0, 0, color.a > 0.05f ? 0.05f : color.a);
		if (IsWiped ()) {
			Common.PlaySoundEffect ("P004:1014");
			ShowParticleEffect ("done-little");
			// ShowParticleEffect is called before the collider is disabled because it spawns
			// particles only while the collider is enabled.
			Collider.enabled = false;
			IsCured = true;
			return true;
		}
		return false;
	}
	
	public bool IsWiped ()
	{
		return this.gameObject.renderer.material.color.a <= 0.01f;
	}
	
	public void ShowParticleEffect (string particleName)
	{
		if (Collider.enabled) {
			GameObject par = Resources.Load ("Particles/" + particleName + "/" + particleName) as GameObject;
			par = NGUITools.AddChild (GameObject.Find ("UI Root"), par);
			if (par.GetComponent<ParticleControl> () == null) {
				par.AddComponent<ParticleControl> ();
			}
			ParticleControl ctrl = par.GetComponent<ParticleControl> ();
			ctrl.EmitTime = 1f;
			// Projects the patch's world position to the screen with the main camera, then back
			// into the UI camera's world, and sets z to 0 so the particle lies on the UI plane.
			Vector3 worldPoint = UICamera.mainCamera.ScreenToWorldPoint (Camera.main.WorldToScreenPoint (this.gameObject.transform.position));
			worldPoint.z = 0;
			par.transform.position = worldPoint;
		}
	}
}
