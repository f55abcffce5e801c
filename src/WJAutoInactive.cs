/*
 * Deactivates its GameObject Delay seconds after each enable. SetDelay cancels a pending
 * deactivation and restarts the countdown with the new delay.
 */
using UnityEngine;

public class WJAutoInactive : MonoBehaviour {
	public float Delay = 2;

	void OnEnable () {
		Invoke ("DoInactiveSelf", Delay);
	}

	void DoInactiveSelf() {
		gameObject.SetActive (false);
	}

	public void SetDelay(float delay) {
		CancelInvoke ("DoInactiveSelf");
		Delay = delay;
		Invoke ("DoInactiveSelf", Delay);
	}
}
