/*
 * Animates a repertory panel when goods are added. The panel slides in, then either shakes off
 * screen when full or flies a goods sprite into itself and bounces. Awake subscribes to the data
 * centre's add-goods event and OnDestroy removes the handler. The handler optionally waits, then
 * DoRepertoryAddGoods sets the shared fields m_isFull and m_goodsPosition3d, which the tween
 * callbacks OnMoveInComplete and OnGoodsMoveDownComplete read later.
 */
using UnityEngine;
using Holoville.HOTween;

public class Repertory : MonoBehaviour {
	/// <summary>
	/// True when the last add left the total unchanged.
	/// </summary>
	private bool m_isFull = false;
	/// <summary>
	/// Kept so a running full-shake sequence can be killed when new goods arrive.
	/// </summary>
	private Sequence m_seqFull;
	private Vector3 m_goodsPosition3d;

	void Awake() {
		DataManager.DataCenter.Repertory.OnAddGoods += OnRepertoryAddGoods;
	}

	void OnDestroy() {
		DataManager.DataCenter.Repertory.OnAddGoods -= OnRepertoryAddGoods;
	}

	void OnRepertoryAddGoods(string goodsId, int oldTotal, int newTotal, Vector3 goodsPosition3d, float delay) {
		// For a positive delay, a tween to the current localPosition does nothing visible and
		// serves as a timer. Killing tweens on the transform first drops any timer or slide still
		// pending.
		if (delay > 0f) {
			HOTween.Kill(transform);
			HOTween.To (transform, delay, new TweenParms ().Prop ("localPosition", transform.localPosition).OnComplete(
				te => {
					DoRepertoryAddGoods(goodsId, oldTotal, newTotal, goodsPosition3d);
				}
			));
		} else {
			DoRepertoryAddGoods(goodsId, oldTotal, newTotal, goodsPosition3d);
		}
	}

	void DoRepertoryAddGoods(string goodsId, int oldTotal, int newTotal, Vector3 goodsPosition3d) {
		// Equal old and new totals mean nothing was added, which the code treats as full.
		m_isFull = oldTotal == newTotal;
		RepertoryGoodsSpriteTemplate tem = RepertoryGoodsSpriteTemplate.Tem(goodsId);
		// The panel must have SpriteGoods and SpriteFull children, or Find returns null here.
		UISprite spriteGoods = transform.Find("SpriteGoods").GetComponent<UISprite>();
		HOTween.Kill(transform);
		HOTween.Kill(spriteGoods.transform);
		if (m_seqFull != null) {
			m_seqFull.Kill();
		}
		// Rotation is reset because a killed shake can leave the panel tilted.
		transform.localRotation = Quaternion.Euler(Vector3.zero);
		transform.Find("SpriteFull").gameObject.SetActive(m_isFull);
		if(m_isFull) {
			spriteGoods.gameObject.SetActive(false);
			// The full message is shown only once, tracked by a stored flag.
			if ((bool)Singleton<UserData>.Instance.GetValue("RepertoryFullPrompt",false) == false) {
				Singleton<UserData>.Instance.SetValue("RepertoryFullPrompt",true);
				GameGuide.InitAndShow().Talk(0f,MessageTemplate.Tem("C004").Text,string.Empty);
				GameGuide.Current.LaunchBackgroundTouchEvent(()=>{
					GameGuide.Current.Hide();
				});
			}
		}
		else {
			spriteGoods.spriteName = tem.SpriteName;
			spriteGoods.MakePixelPerfect();
			spriteGoods.transform.localScale = WJUtils.ParseVector3String(tem.Scale);
			// Colour goes back to opaque white because the previous fade left alpha at 0.
			spriteGoods.color = Color.white;
			m_goodsPosition3d = goodsPosition3d;
		}
		// Slides to x = 81 with an overshoot ease, keeping y. The completion callback chooses the
		// next step from m_isFull.
		HOTween.To(transform,0.3f,
			new TweenParms().Prop("localPosition",new Vector3(81,transform.localPosition.y,0)).Ease(EaseType.EaseOutBack)
			.OnComplete(OnMoveInComplete));
	}

	void OnMoveInComplete(TweenEvent e) {
		if (m_isFull) {
			m_seqFull = new Sequence();
			// Tilts +6°, -6°, +6° and back to 0 over 0.6s, then slides to x = -100 in 0.15s.
			m_seqFull.Append(HOTween.To(transform,0.1f,"localRotation",Quaternion.Euler(new Vector3(0,0,6))));
			m_seqFull.Append(HOTween.To(transform,0.2f,"localRotation",Quaternion.Euler(new Vector3(0,0,-6))));
			m_seqFull.Append(HOTween.To(transform,0.2f,"localRotation",Quaternion.Euler(new Vector3(0,0,+6))));
			m_seqFull.Append(HOTween.To(transform,0.1f,"localRotation",Quaternion.Euler(new Vector3(0,0,0))));
			m_seqFull.Append(HOTween.To(transform,0.15f,"localPosition",new Vector3(-100,transform.localPosition.y,0)));
			m_seqFull.Play();
		}
		else {
			Transform spriteGoods = transform.Find("SpriteGoods");
			spriteGoods.gameObject.SetActive(true);
			// The stored 3D goods position goes through the main camera to a screen point, then
			// through the UI camera to UI world space, where the sprite starts.
			Vector3 screenPoint = Camera.main.WorldToScreenPoint(m_goodsPosition3d);
			screenPoint.z = 0f;
			Vector3 onMouseObjectPos = UICamera.mainCamera.ScreenToWorldPoint(screenPoint);
			UISprite goodsUISprite = transform.Find("SpriteGoods").GetComponent<UISprite>();
			goodsUISprite.transform.position = onMouseObjectPos;

			Vector3 aboveRepertory = onMouseObjectPos + new Vector3(0,0.2f,0);
			Vector3 repertoryPos = transform.position;
			Vector3 middle = Vector3.zero;
			Vector3 v = aboveRepertory - repertoryPos;
			// The control point sits halfway across in x, and 30% of the way down when the goods
			// are above the panel, otherwise 70%. With the goods at (1,1) and the panel at (0,0),
			// the control point is (0.5,0.7).
			if (aboveRepertory.y > repertoryPos.y) {
				middle.x = aboveRepertory.x - v.x * 0.5f;
				middle.y = aboveRepertory.y - v.y * 0.3f;
			}
			else {
				middle.x = aboveRepertory.x - v.x * 0.5f;
				middle.y = aboveRepertory.y - v.y * 0.7f;
			}
			Vector3[] path = new Vector3[3];
			path[0] = aboveRepertory;
			path[1] = middle;
			path[2] = repertoryPos;
			Holoville.HOTween.Plugins.PlugVector3Path plugPath = new Holoville.HOTween.Plugins.PlugVector3Path(path,false,PathType.Curved);
			Sequence seqGoodsMoveDown = new Sequence(new SequenceParms().OnComplete(OnGoodsMoveDownComplete));
			// The sprite rises 0.2 units in 0.5s, then follows the curved path to the panel in
			// 0.5s.
			seqGoodsMoveDown.Append(HOTween.To(spriteGoods,0.5f,"position",aboveRepertory));
			seqGoodsMoveDown.Append(HOTween.To(spriteGoods,0.5f,"position",plugPath,false,EaseType.Linear,0f));
			seqGoodsMoveDown.Play();
		}
	}

	void OnGoodsMoveDownComplete(TweenEvent e) {
		Transform spriteGoods = transform.Find("SpriteGoods");
		// The sprite fades in 0.5s. The GameObject is passed as a callback parameter so it can be
		// deactivated once the fade ends.
		HOTween.To(spriteGoods.GetComponent<UISprite>(),0.5f,new TweenParms().Prop("color",new Color(1,1,1,0)).OnComplete(
			te=> {
				((GameObject)((object[])te.parms)[0]).SetActive(false);
			}
			,spriteGoods.gameObject));
		// Delays are relative to now: grow to 1.5 at 0.6s, shrink back at 0.9s, slide to x = -100
		// at 1.2s, finishing at 1.5s.
		float delay = 0.6f;
		HOTween.To(transform,0.3f,"localScale",new Vector3(1.5f,1.5f,1f),false,0,delay);
		delay += 0.3f;
		HOTween.To(transform,0.3f,"localScale",Vector3.one,false,0,delay);
		delay += 0.3f;
		HOTween.To(transform,0.3f,"localPosition",new Vector3(-100,transform.localPosition.y,0),false,0,delay);
	}
}
