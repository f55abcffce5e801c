/*
 * Fades a bubble out: each frame its colour's alpha moves DampingFactor of the way toward zero,
 * for example 1.0 then 0.95 then 0.9025. The object is destroyed once alpha falls below 0.02.
 */
using UnityEngine;

public class P001Bubble : MonoBehaviour {
	
	#region 瓚赽忼
	
	protected bool mIsWaitingForRemove = false;
	public float DampingFactor = 0.05f;
	
	#endregion
	
	void Update () {
		if (!mIsWaitingForRemove)
		{
			Color color = gameObject.renderer.material.color;
			color.a = 0;
			gameObject.renderer.material.color -= (gameObject.renderer.material.color - color) * DampingFactor;
			
			if (gameObject.renderer.material.color.a < 0.02f)
			{
				mIsWaitingForRemove = true;
				Destroy(gameObject);
			}
		}
	}
}
