/*
 * Makes an object draggable through NGUI's UICamera messages (OnPress, OnDragStart, OnDrag,
 * OnDragEnd), which pass through virtual OnNotify methods that raise bool-returning events; a
 * handler that returns true takes over and the default behaviour is skipped. A press saves the
 * local transform, raises widget depth and plays a relative tween; a release tweens back to the
 * saved transform and raises OnClick only if the touch is still over the object. Under a UIRoot
 * the object moves in local UI units, otherwise by raycast hits on objects named
 * "DragObjectCollider". mTouchID ties all events to the touch that began the press.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

/// <summary>
/// @Class DragObject
/// @brief NGUI物件拖拉類別，用於處理NGUI物件的Drag/Down + Click事件，並提供點擊後特效及移動後回復功能。
/// 請注意點擊後的特效是由放大、旋轉和位移構成，若要回復復到原本的transform值請使用 SaveCurrentTransform 函式，
/// 該函式將依照當下物件transform的值記錄起來。
/// </summary>
public class DragObject : MonoBehaviour
{
	public delegate bool EventTouchBegin(DragObject sender);
	public delegate bool EventTouchEnd(DragObject sender);
	public delegate bool EventMoveBegin(DragObject sender);
	public delegate bool EventMoveEnd(DragObject sender);
	public delegate bool EventMoving(DragObject sender, Vector2 delta);
	public delegate bool EventGoBack(DragObject sender);
	public delegate bool EventClick(DragObject sender);
	
	public event EventTouchBegin OnTouchBegin;
	public event EventTouchEnd OnTouchEnd;
	public event EventMoveBegin OnMoveBegin;
	public event EventMoveEnd OnMoveEnd;
	public event EventMoving OnMoving;
	public event EventGoBack OnGoBack;
	public event EventClick OnClick;
	
	/// <summary>
	/// 關閉觸控時的表現
	/// </summary>
	public bool NoTouchEffect = false;
	/// <summary>
	/// 觸控時的位置位移值
	/// </summary>
	public Vector3 TouchEffectPositionBy = new Vector3(0, 20, 0);
	/// <summary>
	/// 觸控時的Scale乘數值
	/// </summary>
	public Vector3 TouchEffectScaleBy = new Vector3(0.1f, 0.1f, 0);
	/// <summary>
	/// 觸控時的Euler旋轉值
	/// </summary>
	public Vector3 TouchEffectRotationBy = new Vector3(0, 0, 15);
	/// <summary>
	/// 觸控EaseType
	/// </summary>
	public EaseType TouchEffectEaseType = EaseType.Linear;
	/// <summary>
	/// 特效播放總時間
	/// </summary>
	public float EffectDuration = 0.3f;
	/// <summary>
	/// 點擊時增加的Z軸Order值
	/// </summary>
	public int TouchIncreaseZorder = 1;
	/// <summary>
	/// 是否允許拖拉時移動物件
	/// </summary>
	public bool CanDragMove = true;
	
	/// <summary>
	/// Follow state: mFollowOffset is the movement not yet applied, and Update moves the object by
	/// mFollowFactor of it each frame while mCanFollowed (set between drag start and drag end) and
	/// mIsFollowed (set by EnableFollow) are both true.
	/// </summary>
	protected float mFollowFactor = 0.1f;
	protected Vector3 mFollowOffset = new Vector3(0, 0, 0);
	protected Vector3 mStartPos;
	protected Quaternion mStartRotation;
	protected Vector3 mStartScale;
	protected int mTouchID;
	/// <summary>
	/// False while the GoBack tween runs; OnDrag and OnDragEnd drop the touch until OnToolGoback
	/// sets it back.
	/// </summary>
	protected bool mIsGobackEnd;
	/// <summary>
	/// 3D drags move by the change in this hit point times mScaleFactor, the object-to-camera
	/// distance divided by the hit-to-camera distance.
	/// </summary>
	protected Vector3 mDrag3DObjectLastPosInWorld = new Vector3(0, 0, 0);
	protected float mScaleFactor = 0.0f;
	protected bool mCanFollowed = false;
	protected bool mIsFollowed = false;
	protected float mFollowFactorIncrement = 0f;
	
	private void Awake()
	{
		mIsGobackEnd = true;
		// int.MinValue marks that no touch owns this object.
		mTouchID = int.MinValue;
		mStartPos = new Vector3(0, 0, 0);
		mStartRotation = new Quaternion(0, 0, 0, 0);
		mStartScale = new Vector3(1, 1, 1);
		UIRoot pRoot = NGUITools.FindInParents<UIRoot>(this.transform.parent);
		// UICamera only sends messages to objects with colliders, so one is added if missing: an
		// NGUI widget collider inside a UIRoot, otherwise a trigger MeshCollider.
		if(pRoot)
		{
			if(!gameObject.collider)
			{
				NGUITools.AddWidgetCollider(gameObject);
			}
		}
		else
		{
			if(!gameObject.collider)
			{
				MeshCollider bc = gameObject.AddComponent<MeshCollider>();
				bc.isTrigger = true;
			}
		} 
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if(mCanFollowed && mIsFollowed)
		{
			UIRoot pRoot = NGUITools.FindInParents<UIRoot>(this.transform.parent);
			// The factor grows by mFollowFactorIncrement per second and is capped at 1, at which
			// point the whole remaining offset is applied in one frame.
			mFollowFactor = Mathf.Min(1f, mFollowFactor + mFollowFactorIncrement * Time.deltaTime);
			
			// Each frame takes a fixed fraction of what is left: offset (100,0,0) with factor 0.1
			// moves 10 and leaves 90, then moves 9 and leaves 81.
			Vector3 newPos = mFollowOffset * mFollowFactor;
			mFollowOffset -= newPos;
			if(pRoot != null)
				transform.localPosition += newPos;
			else
				transform.position += newPos;
		}
	}
	
	
	#region NGUI Func
	protected void OnToolGoback()
	{
		mIsGobackEnd = true;
		this.OnNotifyGoBack();
	}
	
	private void OnPress(bool isPressed)
	{
		if(!enabled)
		{
			this.RemoveEventFocus();
			return;
		}
		// Only a press with no owning touch starts a session, and only a release from that same
		// touch ends it; other touches are ignored.
		if(mTouchID == int.MinValue && isPressed)
		{
			mTouchID = UICamera.currentTouchID;
			// Finishing running tweens before saving makes the saved transform their end state,
			// not a midway one.
			Holoville.HOTween.HOTween.Complete(gameObject.transform);
			Holoville.HOTween.HOTween.Kill(gameObject.transform);
			this.SaveCurrentTransform();
			this.IncreaseZorder(gameObject, true);
			this.OnNotifyPress(isPressed);
		}
		else if(mTouchID == UICamera.currentTouchID && !isPressed)
		{

			Holoville.HOTween.HOTween.Complete(gameObject.transform);
			Holoville.HOTween.HOTween.Kill(gameObject.transform);
			mTouchID = int.MinValue;
			this.OnNotifyPress(isPressed);
			// Runs on every release of the owning touch, after a drag too; OnNotifyClick's hit
			// test decides whether OnClick is raised.
			this.OnNotifyClick();
		}
	}
	
	private void OnDragStart()
	{
		if(mTouchID != UICamera.currentTouchID)
			return;
		if(!enabled)
		{
			this.RemoveEventFocus();
			return;
		}
		if(mIsGobackEnd)
		{
			Holoville.HOTween.HOTween.Complete(gameObject.transform);
			Holoville.HOTween.HOTween.Kill(gameObject.transform);
			mCanFollowed = true;
			
			this.OnNotifyDragStart();
		}
	}
	
	private void OnDrag(Vector2 delta)
	{
		if(mTouchID != UICamera.currentTouchID)
			return;
		if(!enabled || !mIsGobackEnd)
		{
			this.RemoveEventFocus();
			return;
		}

		
		UIRoot pRoot = NGUITools.FindInParents<UIRoot>(this.transform.parent);
		if(pRoot != null)
		{
			// pixelSizeAdjustment turns the screen-pixel delta into UI units.
			this.OnNotifyDrag(delta * pRoot.pixelSizeAdjustment);
		}
		else
		{
			pRoot = NGUITools.FindInParents<UIRoot>(UICamera.mainCamera.gameObject);
			// In 3D this scaled delta reaches only OnMoving; the move itself is taken from
			// raycasts in OnNotifyDrag.
			this.OnNotifyDrag(delta * pRoot.pixelSizeAdjustment, false);
		}
		
	}
	
	private void OnDragEnd()
	{
		if(mTouchID != UICamera.currentTouchID)
			return;
		if(!enabled || !mIsGobackEnd)
		{
			this.RemoveEventFocus();
			return;
		}
		this.OnNotifyDragEnd();
		mCanFollowed = false;
	}
	#endregion
	
	#region Event Notify
	protected virtual void OnNotifyPress(bool isPressed)
	{
		if(isPressed)
		{
			mCanFollowed = false;
			mFollowOffset = Vector3.zero;
			if(null == OnTouchBegin || !OnTouchBegin(this))
			{
				if(!this.NoTouchEffect)
				{
					DoTouchToolEffect();
				}
			}
			UIRoot pRoot = NGUITools.FindInParents<UIRoot>(this.transform.parent);
			if(pRoot == null)
			{
				bool b;
				mDrag3DObjectLastPosInWorld = CalculateTouchPointInWorld(out b);
				// Example: object 10 units from the camera and touch hit 5 units away gives 2, so
				// a 1-unit move of the hit point moves the object 2.
				mScaleFactor = 0;
				if(b)
				{
					Vector3 cameraPos = Camera.main.gameObject.transform.position;
					mScaleFactor = ((gameObject.transform.position - cameraPos).magnitude / (cameraPos - mDrag3DObjectLastPosInWorld).magnitude);
				}
			}
		}
		else
		{
			if(null == OnTouchEnd || !OnTouchEnd(this))
			{
				GoBack();
			}
		}
	}
	
	protected virtual void OnNotifyDragStart()
	{
		if(OnMoveBegin != null)
			OnMoveBegin(this);
		UIRoot pRoot = NGUITools.FindInParents<UIRoot>(this.transform.parent);
		if(pRoot == null)
		{
			bool b;
			Vector3 vec3d = CalculateTouchPointInWorld(out b);
			// The scale factor is measured again for the drag, but mDrag3DObjectLastPosInWorld
			// keeps the point recorded on press.
			mScaleFactor = 0;
			if(b)
			{
				Vector3 cameraPos = Camera.main.gameObject.transform.position;
				mScaleFactor = ((gameObject.transform.position - cameraPos).magnitude / (cameraPos - vec3d).magnitude);
			}
			
		}
	}
	
	protected virtual void OnNotifyDrag(Vector2 delta, bool is2D = true)
	{
		if(null == OnMoving || !OnMoving(this, delta))
		{
			// OnMoving still runs when CanDragMove is false, so a handler can react without the
			// object moving.
			if(!CanDragMove)
				return;
			// In follow mode movement is only queued into mFollowOffset and Update applies it
			// gradually.
			if(mIsFollowed)
			{
				if(is2D)
					mFollowOffset += (Vector3)delta;
				else
				{
					Vector3 vec3d;
					bool b;
					vec3d = CalculateTouchPointInWorld(out b);
					// A ray that hits no "DragObjectCollider" skips this step and leaves the last
					// point unchanged, so the next hit measures from the older point.
					if(b)
					{
						mFollowOffset += (vec3d - mDrag3DObjectLastPosInWorld) * mScaleFactor;
						mDrag3DObjectLastPosInWorld = vec3d;
					}
				}
			}
			else
			{
				if(is2D)
					transform.localPosition += (Vector3)delta;
				else
				{
					Vector3 vec3d;
					bool b;
					vec3d = CalculateTouchPointInWorld(out b);
					if(b)
					{
						transform.position += (vec3d - mDrag3DObjectLastPosInWorld) * mScaleFactor;
						mDrag3DObjectLastPosInWorld = vec3d;
					}
				}
			}
		}
	}
	
	protected virtual void OnNotifyDragEnd()
	{
		if(OnMoveEnd != null)
			OnMoveEnd(this);
	}
	
	protected virtual void OnNotifyClick()
	{
		UIRoot pRoot = NGUITools.FindInParents<UIRoot>(this.transform.parent);
		if(pRoot != null)
		{
			// The release position must still hit the object, through the NGUI camera or the main
			// camera, or no click is raised.
			if(!WJUtils.IsScreenPointHitGameObject(UICamera.currentTouch.pos, gameObject, UICamera.mainCamera))
				return;
		}
		else
		{
			if(!WJUtils.IsScreenPointHitGameObject(UICamera.currentTouch.pos, gameObject, Camera.main))
				return;
		}
		
		if(OnClick != null)
			OnClick(this);
	}
	
	protected virtual void OnNotifyGoBack()
	{
		if(OnGoBack != null)
			OnGoBack(this);
	}
	#endregion
	
	public void GoBack(bool isRemoveEf = true)
	{
		GoBack(EffectDuration, 0f, isRemoveEf);
	}
	
	public void GoBack(float duration, float delay, bool isRemoveEf = true)
	{
		// Clearing mCanFollowed stops Update from moving the object while it returns.
		mCanFollowed = false;
		Holoville.HOTween.TweenParms twParms = new Holoville.HOTween.TweenParms();
		twParms.Prop("localPosition", mStartPos);
		twParms.Prop("localRotation", mStartRotation);
		twParms.Prop("localScale", mStartScale);
		twParms.OnComplete(OnToolGoback);
		twParms.Delay(delay);
		// Ends the touch-effect tween first so both tweens do not drive the transform at once.
		Holoville.HOTween.HOTween.Complete(gameObject.transform);
		Holoville.HOTween.HOTween.Kill(gameObject.transform);
		Holoville.HOTween.HOTween.To(gameObject.transform, duration, twParms);
		mIsGobackEnd = false;
		// Undoes the depth raised on press, for example 6 back to 5 with TouchIncreaseZorder 1.
		this.IncreaseZorder(gameObject, false);
		
		if(isRemoveEf)
		{
			// Releasing focus makes NGUI stop sending drag messages for this touch.
			this.RemoveEventFocus();
		}
	}
	
	public void RemoveSelf()
	{
		this.RemoveEventFocus();
		// Disabled at once so presses during the fade only drop focus; the object is destroyed
		// when the fade ends.
		enabled = false;
		WJNGUITools.FadeOutChildren(gameObject, EffectDuration);
		GameObject.Destroy(gameObject, EffectDuration);
	}
	
	public void RemoveEventFocus()
	{
		mTouchID = int.MinValue;
		if(UICamera.currentTouch != null)
		{
			UICamera.currentTouch.dragStarted = false;
			// Clearing pressed and dragged on the current touch detaches it from this object.
			UICamera.currentTouch.pressed = null;
			UICamera.currentTouch.dragged = null;
		}
	}
	
	public void IncrementFollowOffset(Vector3 offset)
	{
		// Applied by Update only while following and dragging; otherwise it waits.
		mFollowOffset += offset;
	}
	
	public void EnableFollow(float followFactor = 0.1f,float followFactorIncrement = 0f)
	{
		mIsFollowed = true;
		mFollowFactor = followFactor;
		// Increment is in factor units per second, added in Update.
		mFollowFactorIncrement = followFactorIncrement;
	}
	
	public bool IsFollowing()
	{
		return mIsFollowed;
	}
	
	public void DisableFollow(bool clearOffset = true)
	{
		mIsFollowed = false;
		// With clearOffset false, the queued offset is kept and applied once following and
		// dragging resume.
		if(clearOffset)
			mFollowOffset = Vector3.zero;
	}
	
	public void SaveCurrentTransform()
	{
		// Called on each press; GoBack returns to these local values.
		mStartPos = gameObject.transform.localPosition;
		mStartRotation = gameObject.transform.localRotation;
		mStartScale = gameObject.transform.localScale;
	}
	
	protected void IncreaseZorder(GameObject go, bool isPositive)
	{
		UIWidget widget = go.GetComponent<UIWidget>();
		if(widget != null)
		{
			// Applied to every UIWidget in the hierarchy through the recursion below, so children
			// keep their order relative to the parent.
			widget.depth += isPositive ? TouchIncreaseZorder : -TouchIncreaseZorder;
		}
		
		for(int i = 0; i < go.transform.childCount; ++i)
		{
			IncreaseZorder(go.transform.GetChild(i).gameObject, isPositive);
		}
	}
	
	protected void DoTouchToolEffect()
	{
		Holoville.HOTween.TweenParms twParms = new Holoville.HOTween.TweenParms();
		// The true argument makes each value an offset added to the current one; with defaults the
		// object moves 20 up, grows 0.1 and turns 15 degrees about Z, over half of EffectDuration.
		twParms.Prop("localPosition", TouchEffectPositionBy, true);
		twParms.Prop("localRotation", TouchEffectRotationBy, true);
		twParms.Prop("localScale", TouchEffectScaleBy, true);
		twParms.Ease(TouchEffectEaseType);
		Holoville.HOTween.HOTween.To(gameObject.transform, EffectDuration / 2f, twParms);
	}
	
	protected Vector3 CalculateTouchPointInWorld(out bool isHit)
	{
		Vector3 resultPos = Vector3.zero;
		RaycastHit[] hits;
		Ray ray = Camera.main.ScreenPointToRay(UICamera.currentTouch.pos);
 
     	hits = Physics.RaycastAll(ray);
		isHit = false;
		for(int i = 0; i < hits.Length; ++i)
		{
			RaycastHit hit = hits[i];
			// Hits on the object itself and on objects with any other name are skipped; of the
			// rest the one nearest the camera wins.
			if(hit.transform.gameObject != gameObject && hit.transform.gameObject.name == "DragObjectCollider")
			{
				Debug.DrawLine (ray.origin, hit.point, Color.blue, 1f);
				if(isHit)
				{
					if((Camera.main.transform.position - hit.point).magnitude < (Camera.main.transform.position - resultPos).magnitude)
					{
						resultPos = hit.point;						
					}
				}
				else
				{
					resultPos = hit.point;
				}
				isHit = true;
			}
				
				
			
		}
		// Returns Vector3.zero with isHit false when nothing matched.
		return resultPos;
     }
}
