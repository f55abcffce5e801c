/*
 * Destroys its GameObject Delay seconds after a 0.01 s wait from Start.
 */
using UnityEngine;

public class WJAutoDestroy : MonoBehaviour {
	public float Delay = 2;

	// Use this for initialization
	void Start () {
		// Delay is read only when DoDestroySelf runs, so a change made right after Start still
		// applies.
		Invoke ("DoDestroySelf", 0.01f);
	}

	void DoDestroySelf() {
		Destroy (this.gameObject, Delay);
	}
}
