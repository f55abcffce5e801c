/*
 * Holds the absorber's state. The setter acts only on a change: Work starts a looping sound and
 * animation and Idle stops both, so setting the same value again does nothing.
 */
using UnityEngine;

public class P004CleanerElement : Entity
{
	protected CleanElementState mCurrentState;	

	public CleanElementState CurrentState {
		get {
			return mCurrentState;
		}
		set {
			if (mCurrentState != value) {
				mCurrentState = value;
				switch (mCurrentState) {
				case CleanElementState.Idle:
					Common.StopSoundEffect ("P004:1017");
					StopAnimation ();
					break;
				case CleanElementState.Work:
					Common.PlaySoundEffect ("P004:1017");
					PlayAnimation ("absorber_001_normal", WrapMode.Loop, 0.2f, 0.9f);
					break;
				default:
					break;
				}
			}
		}
	}
}
