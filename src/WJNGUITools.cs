using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// NGUI helpers: fading every widget under an object, a hint scroll for lists, the active UI root,
/// and changes made to all the widgets or sprites under an object. The fades may also be called
/// on the object, e.g. go.FadeInChildren(0.3f, true, true).
/// </summary>
public static class WJNGUITools {
	/// <summary>
	/// Fades the widgets under go (inactive ones too) to full alpha over time. fromTransparent starts
	/// them at alpha 0, else they go on from their alpha now; activate turns go on first. A fade-out
	/// still running on them is stopped, so its deactivation never comes.
	/// </summary>
	public static void FadeInChildren(this GameObject go, float time, bool fromTransparent = true, bool activate = true) {
		if (activate && !go.activeSelf) {
			go.SetActive(true);
		}
		foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(true)) {
			HOTween.Kill(widget);
			if (fromTransparent) {
				widget.alpha = 0;
			}
			HOTween.To(widget, time, new TweenParms().Prop("alpha", 1f).Ease(EaseType.Linear));
		}
	}

	/// <summary>
	/// Fades the widgets under go (inactive ones too) to alpha 0 over time. deactivate, when asked,
	/// turns go off when the fade ends; resetAlpha then puts the widgets back at full alpha, so a
	/// later SetActive(true) shows them.
	/// </summary>
	public static void FadeOutChildren(this GameObject go, float time, bool deactivate = false, bool resetAlpha = false) {
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		if (widgets.Length == 0) {
			if (deactivate) {
				go.SetActive(false);
			}
			return;
		}
		for (int i = 0; i < widgets.Length; ++i) {
			HOTween.Kill(widgets[i]);
			TweenParms parms = new TweenParms().Prop("alpha", 0f).Ease(EaseType.Linear);
			// The first widget's tween ends the fade; a fade-in kills it, and with it this ending.
			if (i == 0 && deactivate) {
				parms.OnComplete(delegate() {
					// The object may have been destroyed meanwhile, e.g. right after its fade-out.
					if (go == null) {
						return;
					}
					go.SetActive(false);
					if (resetAlpha) {
						foreach (UIWidget widget in widgets) {
							widget.alpha = 1;
						}
					}
				});
			}
			HOTween.To(widgets[i], time, parms);
		}
	}

	/// <summary>
	/// Shows that a list scrolls: the content moves to its far end (right, or bottom for a vertical
	/// list) and back, over time seconds. A list that fits its panel does not move.
	/// </summary>
	public static void ScrollViewAutoScroll(UIScrollView scrollView, float time) {
		UIPanel panel = scrollView.panel;
		if (panel == null || !panel.hasClipping) {
			return;
		}
		Bounds content = NGUIMath.CalculateRelativeWidgetBounds(scrollView.transform);
		Bounds clip = panel.clipBounds;
		Vector3 move = Vector3.zero;
		if (scrollView.movement == UIScrollView.Movement.Vertical) {
			move.y = Mathf.Max(0, clip.min.y - content.min.y);
		} else {
			move.x = -Mathf.Max(0, content.max.x - clip.max.x);
		}
		if (move == Vector3.zero) {
			return;
		}
		// The clip region moves the other way, so it stays in place on screen, as in MoveRelative.
		Tweener contentTween = HOTween.To(scrollView.transform, time * 0.5f, new TweenParms().Prop("localPosition", move, true).Ease(EaseType.EaseInOutSine).Loops(2));
		contentTween.loopType = LoopType.Yoyo;
		Tweener clipTween = HOTween.To(panel, time * 0.5f, new TweenParms().Prop("clipOffset", new Vector2(-move.x, -move.y), true).Ease(EaseType.EaseInOutSine).Loops(2));
		clipTween.loopType = LoopType.Yoyo;
	}

	/// <summary>
	/// The first enabled UI root whose object is active in the scene, or null.
	/// </summary>
	public static UIRoot GetActiveUIRoot() {
		foreach (UIRoot root in UIRoot.list) {
			if (root.gameObject.activeInHierarchy) {
				return root;
			}
		}
		return null;
	}

	public static GameObject GetActiveUIRootGameObject() {
		UIRoot root = GetActiveUIRoot();
		return root != null ? root.gameObject : null;
	}

	/// <summary>
	/// Adds delta to the depth of every widget under go, e.g. 1 to draw a pressed button above its
	/// neighbours and -1 to put it back.
	/// </summary>
	public static void SetChildrenZOrder(GameObject go, int delta) {
		foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(true)) {
			widget.depth += delta;
		}
	}

	/// <summary>
	/// A new sprite under parent that looks like the given one (atlas, sprite, size, colour, pivot)
	/// and sits at the same place on screen, drawn at depth.
	/// </summary>
	public static UISprite CloneSprite(UISprite sprite, GameObject parent, int depth) {
		GameObject go = new GameObject(sprite.name);
		go.layer = parent.layer;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.position = sprite.transform.position;
		t.rotation = sprite.transform.rotation;
		t.localScale = sprite.transform.localScale;

		UISprite clone = go.AddComponent<UISprite>();
		clone.atlas = sprite.atlas;
		clone.spriteName = sprite.spriteName;
		clone.type = sprite.type;
		clone.pivot = sprite.pivot;
		clone.color = sprite.color;
		clone.SetDimensions(sprite.width, sprite.height);
		clone.depth = depth;
		return clone;
	}

	/// <summary>
	/// Puts every sprite under go (inactive ones too) on the atlas, keeping their sprite names.
	/// </summary>
	public static void ChangeChildrenUISpriteAtlas(GameObject go, UIAtlas atlas) {
		foreach (UISprite sprite in go.GetComponentsInChildren<UISprite>(true)) {
			sprite.atlas = atlas;
		}
	}
}
