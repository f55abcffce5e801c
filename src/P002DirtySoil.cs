/*
 * A dirt patch that is cleared by fading. Each Clear call lowers the material alpha by 0.01,
 * clamped at 0, and the patch counts as clear below 0.05. Starting from alpha 1.0, that takes
 * about 96 calls. The call that crosses the threshold plays a "clean" particle and sound once.
 * ShowPrompt shows arrows only while the patch is not clear.
 */
using UnityEngine;

public class P002DirtySoil : MonoBehaviour
{
    protected ArrowsPromptObject mPrompt;

    void Start()
    {
        mPrompt = new ArrowsPromptObject();
    }

    public void ShowPrompt()
    {
        if (!IsClear())
        {
            mPrompt.ShowPrompt(this.gameObject, 1.0f);
        }
    }

    public void HidePrompt()
    {
        mPrompt.HidePrompt();
    }

    public bool IsHitMe(Vector3 screenPoint)
    {
        return WJUtils.IsScreenPointHitGameObject(screenPoint, this.gameObject, true);
    }

    public bool IsClear()
    {
        return this.gameObject.renderer.material.color.a < 0.05f;
    }

    public bool Clear()
    {
		bool lastIsClear = IsClear();
		{
	        Color color = this.gameObject.renderer.material.color;
			color.a = Mathf.Max(0, color.a - 0.01f);
	        this.gameObject.renderer.material.color = color;		
		}
		// Comparing with lastIsClear fires the effect only on the transition. Later calls keep
		// lowering alpha but play nothing.
		if (IsClear() && !lastIsClear)
		{
			ShowParticleEffect("clean");
			
			Common.PlaySoundEffect("P002:1007");
		}

		// Returns the state after this call's fade step.
		return IsClear();
    }

    public void ShowParticleEffect(string particleName)
    {
        // Loads the prefab at "Particles/<name>/<name>" and parents it to the patch, raised 0.2
        // and turned 90 degrees on x.
        GameObject particle = (GameObject)GameObject.Instantiate(Resources.Load("Particles/" + particleName + "/" + particleName));
        particle.transform.parent = this.gameObject.transform;
        particle.layer = this.gameObject.layer;
        particle.transform.localPosition = new Vector3(0, 0.2f, 0);
        particle.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        particle.transform.localScale = Vector3.one;
    }
}
