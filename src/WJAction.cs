/*
 * Plays scale-pop animations for showing and hiding dialogs with HOTween. Show starts the dialog
 * at half its scale and grows it back. Hide shrinks it, deactivates it and then restores its
 * scale. The OnComplete handlers receive an object array: [0] is the dialog, [1] is the optional
 * callback, and for hide [2] is the scale to restore.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class WJAction : MonoBehaviour {
	public delegate void OnActionDialogCompleteDelegate(GameObject go);

	public enum DialogAnimationType {
		Scale,
		ScaleEaseBack
	}

	private static void OnActionShowDialogComplete(TweenEvent e) {
		GameObject go = (GameObject)((object[])e.parms) [0];
		// The callback runs only when one was passed.
		if ( ((object[])e.parms).Length > 1 && ((object[])e.parms) [1] != null) {
			((OnActionDialogCompleteDelegate)((object[])e.parms) [1]).Invoke(go);
		}
	}
	
	private static void OnActionHideDialogComplete(TweenEvent e) {
		GameObject go = (GameObject)((object[])e.parms) [0];
		// The dialog is deactivated, back at the scale it had before hiding, before the callback
		// runs.
		go.SetActive (false);
		go.transform.localScale = (Vector3)((object[])e.parms) [2];
		if ( ((object[])e.parms).Length > 1 && ((object[])e.parms) [1] != null) {
			((OnActionDialogCompleteDelegate)((object[])e.parms) [1]).Invoke(go);
		}
	}
	
	public static void ActionShowDialog  (GameObject go, DialogAnimationType type, OnActionDialogCompleteDelegate onCompleteCallback = null) {
		Transform t = go.transform;
		// Kills any show or hide tween still running on this transform so that two tweens don't
		// drive localScale at once.
		HOTween.Kill (t);
		Vector3 originalSize = t.localScale;
		// For example, a dialog at scale (2,2,2) starts at (1,1,1). Scale then goes 2.4, 1.6 and 2
		// over 0.4 s; ScaleEaseBack instead eases out past 2 and back over 0.4 s.
		t.localScale = originalSize * 0.5f;
		
		if (type == DialogAnimationType.Scale) {
			SequenceParms sp = new SequenceParms();
			sp.OnComplete(OnActionShowDialogComplete, go, onCompleteCallback);
			Sequence seq = new Sequence(sp);
			seq.Append(HOTween.To(t, 0.2f, "localScale", originalSize * 1.2f));
			seq.Append(HOTween.To(t, 0.1f, "localScale", originalSize * 0.8f));
			seq.Append(HOTween.To(t, 0.1f, "localScale", originalSize * 1));
			seq.Play();
		} else if (type == DialogAnimationType.ScaleEaseBack) {
			TweenParms tp = new TweenParms ();
			tp.OnComplete (OnActionShowDialogComplete, go, onCompleteCallback);
			tp.Ease (EaseType.EaseOutBack);
			tp.Prop ("localScale", originalSize);
			HOTween.To (t, 0.4f, tp);
		}
		
		// The dialog is activated after its tween is set up, so it first appears at the half-size
		// scale.
		if (!go.activeSelf) {
			go.SetActive (true);
		}
	}
	
	public static void ActionHideDialog(GameObject go, DialogAnimationType type, OnActionDialogCompleteDelegate onCompleteCallback = null) {
		Transform t = go.transform;
		HOTween.Kill (t);
		// Grows to 1.3× and then shrinks to 0.1× over 0.4 s; once deactivated it gets its scale
		// back, so a later show grows it to that scale again.
		Vector3 originalSize = t.localScale;
		
		if (type == DialogAnimationType.Scale) {
			SequenceParms sp = new SequenceParms();
			sp.OnComplete(OnActionHideDialogComplete, go, onCompleteCallback, originalSize);
			Sequence seq = new Sequence(sp);
			seq.Append (HOTween.To(t, 0.2f,"localScale", originalSize * 1.3f));
			seq.Append (HOTween.To(t, 0.2f,"localScale", originalSize * 0.1f ));
			seq.Play();
		} else if (type == DialogAnimationType.ScaleEaseBack) {
			TweenParms tp = new TweenParms();
			tp.OnComplete(OnActionHideDialogComplete, go, onCompleteCallback, originalSize);
			tp.Ease(EaseType.EaseInBack);
			tp.Prop("localScale", originalSize * 0.1f);
			HOTween.To(t, 0.4f, tp);
		}
	}
}
