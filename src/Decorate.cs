/*
 * Handles press, hold, drag and click on a placed decoration or building (IsBuild). A short press
 * and release counts as a click and plays a click animation. Holding for HOLD_TIME schedules
 * OnHoldTimeout, which enters edit mode; EnterEditMode first exits any other EditingInstance. In
 * edit mode the object is lifted MOVE_UP_Y above its start height, drags move it over a horizontal
 * plane, and a toolbar offers rotate and delete. On exit, the entry position and rotation are
 * restored if MovingPlane reports a not-OK status; otherwise SaveToDb is scheduled. Remove deletes
 * the row, refunds coins and destroys the object.
 */
using UnityEngine;
using Holoville.HOTween;

public class Decorate : MonoBehaviour
{
    public MovingPlane MovingPlaneInstance;

    public WJNGUIFollow3D ToolbarFollow1 = null;
    public WJNGUIEventDelegate ToolbarEventDelegate1 = null;

    public WJNGUIFollow3D ToolbarFollow2 = null;
    public WJNGUIEventDelegate ToolbarEventDelegate2 = null;

    public float ToolbarPaddingDpY = 50.0f;

    /// <summary>
    /// DbId 是在Tbl_Decorate中的ID。-1表示默认，由引导创建的，没有保存过到数据库
    /// </summary>
    private int m_dbId = -1;
    public int DbId
    {
        get
        {
            return m_dbId;
        }
        set
        {
            m_dbId = value;
        }
    }

    public bool IsBuild = false;
    public string Prefab
    {
        get;
        set;
    }

    /// <summary>
    /// 按下去的颜色
    /// </summary>
    private static Color COLOR_PRESS_DOWN = new Color(0.75f,0.75f,0.75f,1);
    /// <summary>
    /// 正常颜色
    /// </summary>
    private static Color COLOR_PRESS_UP = Color.white;

    /// <summary>
    /// 在编辑模式下
    /// </summary>
    private bool m_isEditMode = false;

    /// <summary>
    /// 正确的始时位置
    /// </summary>
    private Vector3 m_editBeginPosition;

    /// <summary>
    /// 正确的始时的本地坐标欧拉角
    /// </summary>
    private Vector3 m_editBeginEuler;

    /// <summary>
    /// 初始状态，正常的位置
    /// </summary>
    private float m_positionDefaultY;

    /// <summary>
    /// 按下效果已打开
    /// </summary>
    private bool m_isPressEffectOn = false;

    /// <summary>
    /// 按下时间
    /// </summary>
    private float m_pressStartTime = 0;

    /// <summary>
    /// 按下时的始时物体位置
    /// </summary>
    private Vector3 m_pressBeginPosition;

    /// <summary>
    /// 按下时的始时碰撞位置
    /// </summary>
    private Vector3 m_pressBeginHitPosition;

    private Plane m_plane;

    /// <summary>
    /// 按钮时长，时间超过这个值则不触发OnClick
    /// </summary>
    public const float HOLD_TIME = 0.8f;
    private const float MOVE_UP_Y = 0.5f;

    private Vector3 m_currentEuler;

    private bool m_autoEnterEditModeOnStart = false;

    /// <summary>
    /// 目前正在编辑的
    /// </summary>
    public static Decorate EditingInstance = null;

    private WJNGUIFollow3D m_toolbarFollow;
    private WJNGUIEventDelegate m_toolbarEventDelegate;

    void Start()
    {
        m_positionDefaultY = transform.position.y;

        // The horizontal plane passes through the start position and is built once; every touch
        // ray is projected onto it, including during edit-mode drags after the lift.
        m_plane = new Plane(Vector3.up, transform.position);

        if (m_autoEnterEditModeOnStart)
        {
            // Auto-entry skips the lift tween and places the object at the raised height at once.
            EnterEditMode(false);
        }

        if (!IsBuild)
        {
            PlayIdleAnimation();
        }
    }

    void OnDestroy()
    {
        if (EditingInstance == this)
        {
            EditingInstance = null;
        }
    }

    void OnClick()
    {
        // A press held 0.8 s or longer has already entered edit mode, so its release is not a
        // click; for example, down at 10.0 s and up at 10.9 s gives 0.9 and returns here.
        if (Time.realtimeSinceStartup - m_pressStartTime >= HOLD_TIME)
        {
            return;
        }

        if (!m_isEditMode)
        {
            // A quick click cancels the pending hold timer and arrow, so edit mode is not entered
            // afterwards.
            CancelWaitHoldTimeout();
            if (!IsBuild)
            {
                PlayClickAnimation();
            }
        }
        else
        {
            // Clicking an object already in edit mode ends editing, which either commits or
            // reverts its placement.
            ExitEditMode();
        }
    }

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            m_pressStartTime = Time.realtimeSinceStartup;
            PressEffectOn();

            // The pointer's screen position is widened to Vector3 with z = 0 for ScreenPointToRay.
            Vector3 pos = (Vector3)UICamera.currentTouch.pos;
            // The plane hit point and the object position at press time are recorded together,
            // because OnDrag moves the object by the hit's offset from them.
            m_pressBeginHitPosition = GetTouchHitPos(ref pos);
            m_pressBeginPosition = transform.position;
        }
        else
        {
            PressEffectOff();
        }


        // While a finger is down on an object in edit mode, camera panning is disabled so the drag
        // moves the object; release re-enables it.
        if (m_isEditMode)
        {
            //编辑模式下不能移动视角
            WJMoveZoomScreen.Current.MoveEnabled = !isDown;
        }
        else
        {
            // The hold timer only starts while the guide phase is anything but sStart.
            if (isDown && DataManager.DataCenter.GameGuide.Phase != DataCenter.GameGuidePhase.sStart)
            {
                // Schedules both the arrow and the edit-mode timeout.
                WaitHoldTimeout();
            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        // Any drag cancels the press tint and the hold timer; outside edit mode nothing else
        // happens.
        PressEffectOff();
        CancelWaitHoldTimeout();
        //把自己拖动到新的位置
        if (!m_isEditMode)
        {
            return;
        }


        Vector3 pos = (Vector3)(UICamera.currentTouch.pos);
        Vector3 posHit =GetTouchHitPos(ref pos);
        // Keeps the grab offset. For example, a begin position of (1,0.5,2), a begin hit of
        // (3,0,4) and a current hit of (4,0,6) give (2,0.5,4) before y is replaced.
        posHit = m_pressBeginPosition + (posHit - m_pressBeginHitPosition);
        // The current height is kept, so dragging never undoes the edit-mode lift.
        posHit.y = transform.position.y;
        transform.position = posHit;
    }

    /// <summary>
    /// 获得触点在地面的坐标。方法是先得到屏幕坐标上，再变换到世界坐标的射向，然后得到碰点
    /// </summary>
    private Vector3 GetTouchHitPos(ref Vector3 posScreen)
    {
        //得到屏幕坐标上到世界坐标的射线
        Ray ray = Camera.main.ScreenPointToRay(posScreen);

        float distance = 0;
        // Raycast fails when the ray is parallel to the plane or the plane is behind the camera;
        // in that case Vector3.zero is returned.
        if (m_plane.Raycast(ray, out distance))
        {
            return ray.GetPoint(distance);
        }

        return Vector3.zero;
    }

    //按下的效果打开
    private void PressEffectOn()
    {
        // The flag keeps repeated OnPress(true) calls from restarting the tint; PressEffectOff
        // resets it.
        if (!m_isPressEffectOn)
        { 
            m_isPressEffectOn = true;
            // Any exception thrown by iTween is swallowed, so press handling continues.
            try
            {
                iTween.ColorUpdate(gameObject, COLOR_PRESS_DOWN, 0);
            }
            catch { }
        }
    }

    private void PressEffectOff()
    {
        if (m_isPressEffectOn)
        {
            m_isPressEffectOn = false;
            try
            {
                iTween.ColorTo(gameObject, COLOR_PRESS_UP, 0.2f);
            }
            catch { }
        }
    }

    //如果按下超过一定时间则弹出按钮
    //如果在移动一定距离，也取消按下的计时器，据为移动
    private void WaitHoldTimeout()
    {
        // The arrow appears after 0.1 s, and edit mode starts after HOLD_TIME;
        // CancelWaitHoldTimeout cancels both.
        Invoke("OnHoldTimeout", HOLD_TIME);
        Invoke("OnHoldShowMoveUpAni",0.1f);
    }

    private void OnHoldTimeout()
    {
        //禁止移动视角
        WJMoveZoomScreen.Current.MoveEnabled = false;

        //隐藏当前传送带的Toolbar
        if(RailingBase.ShowingToolbarInstance)
        {
            RailingBase.ShowingToolbarInstance.HideToolbar();
        }

        // Entry through a hold uses the lift tween and its sound.
        EnterEditMode();
    }

    /// <summary>
    /// 按住时显示出那个箭头
    /// </summary>
    private void OnHoldShowMoveUpAni()
    {
        DecorateMoveUp.Current.Show(gameObject);
    }

    private void CancelWaitHoldTimeout()
    {
        // The arrow is hidden even if it was never shown.
        CancelInvoke("OnHoldTimeout");
        CancelInvoke("OnHoldShowMoveUpAni");
        DecorateMoveUp.Current.Hide();
    }

    private void OnToolbarClick()
    {
        Common.PlaySoundEffectOneShot("Home:1008");

        // Both toolbar buttons route to this method through the event delegate set in
        // EnterEditMode, so the button's name selects the action.
        string buttonName = UIButton.current.name;

        //点击为旋转
        if (buttonName == "ButtonRotate")
        {
            // Toggles between 0 and -90 degrees. The yaw read from eulerAngles lies in 0..360, so
            // -90 appears as 270: |270| is 45 or more, which gives 0, while 0 gives -90.
            m_currentEuler.y = Mathf.Abs(m_currentEuler.y) < 45 ? -90 : 0;
            TweenParms parms = new TweenParms();
            parms.Prop("localRotation", Quaternion.Euler(m_currentEuler));
            parms.Ease(EaseType.Linear);
            parms.OnComplete(OnRotateComplete);
            // The rotation takes 0.1 s; OnRotateComplete then resizes the moving plane to the new
            // footprint.
            HOTween.To(transform, 0.1f, parms);
            Vector3 move = transform.position;
            // The position is moved up 0.001 over 0.05 s and back over the next 0.05 s.
            HOTween.To(transform, 0.05f, "position", move + new Vector3(0, 0.001f, 0), false, EaseType.Linear, 0);
            HOTween.To(transform, 0.05f, "position", move, false, EaseType.Linear, 0.05f);

            MovingPlaneInstance.BeginFollowScale();
        }
        else if (buttonName == "ButtonDelete")
        {
            //点击为删除
            int coinsSale = 0;
            // A missing template leaves coinsSale at 0 in the confirmation text.
            DecorateTemplate tem = DecorateTemplate.Tem(name);
            if (tem != null)
            {
                coinsSale = tem.CoinsSale;
            }
            // coinsSale is the format argument of the C008 message text.
            string msg = string.Format(MessageTemplate.Tem("C008").Text, coinsSale);
            MessageBoxDialog.ShowMessageYesNo(msg, delegate(MessageBoxDialog.MessageBoxResult result)
            {
                if (result == MessageBoxDialog.MessageBoxResult.Yes)
                {
                    // Removal happens only on Yes; any other result keeps the object in edit mode.
                    Remove();
                }
            });
        }
    }

    private void OnRotateComplete(TweenEvent e)
    {
        MovingPlaneInstance.RefreshPlaneSize();
    }


    private void OnActionHideComplete(GameObject go)
    {
        go.SetActive(false);
    }

    public void EnterEditMode(bool bMoveUpAnimation=true)
    {
        //如果当前已经正式进入编辑模式了，则直接返回
        if (m_isEditMode)
        {
            return;
        }

        //如果当前已经有装饰正在编辑，先退出那一个的编辑模式
        if (EditingInstance != null && EditingInstance != this)
        {
            // Ending the previous edit first commits or reverts that object's placement before
            // this one takes over the shared toolbar and plane.
            EditingInstance.ExitEditMode();
        }


        m_isEditMode = true;
        // Rotate toggling starts from the yaw at entry.
        m_currentEuler = transform.localRotation.eulerAngles;

        //打开编辑相关的功能
        Vector3 pos = transform.position;
        // The target is measured from the height recorded at Start, not the current height, so
        // repeated entries never stack; with a default of 0 the target is 0.5.
        pos.y = m_positionDefaultY + MOVE_UP_Y;
        if (bMoveUpAnimation)
        {
            Common.PlaySoundEffectOneShot("Home:1015_1");
            // Kills running tweens such as a click bounce, so they do not fight the lift.
            HOTween.Kill(transform);
            HOTween.To(transform, 0.2f, "position", pos, false, EaseType.EaseOutBack, 0);
        }
        else
        {
            transform.position = pos;
        }
        // The default height is passed so the plane sits at ground level and not under the lifted
        // object.
        MovingPlaneInstance.ShowAndFollow(gameObject, OnPlaneColorChanged, m_positionDefaultY);

        //打开提示工具箱
        if (!IsBuild)
        {
            // The template is looked up by this object's name.
            DecorateTemplate tem = DecorateTemplate.Tem(name);
            // Decorations flagged Rotation use toolbar 1, other decorations (and those with no
            // template) use toolbar 2, and buildings always use toolbar 1.
            if (tem != null && tem.Rotation)
            {
                m_toolbarFollow = ToolbarFollow1;
                m_toolbarEventDelegate = ToolbarEventDelegate1;
            }
            else
            {
                m_toolbarFollow = ToolbarFollow2;
                m_toolbarEventDelegate = ToolbarEventDelegate2;
            }
        }
        else
        {
            m_toolbarFollow = ToolbarFollow1;
            m_toolbarEventDelegate = ToolbarEventDelegate1;
        }

        if (m_toolbarFollow)
        {
            m_toolbarFollow.Follow3DTransform = transform;

            // The toolbar is anchored at the top of the collider's world bounds, then offset
            // ToolbarPaddingDpY on screen.
            m_toolbarFollow.Padding3D.y = collider.bounds.max.y;
            m_toolbarFollow.PaddingScreenDp.y = ToolbarPaddingDpY;
            m_toolbarFollow.Refresh();

            WJNGUITools.FadeInChildren(m_toolbarFollow.gameObject, 0.1f, true, true);

            // Toolbar clicks are sent to OnToolbarClick on this object.
            m_toolbarEventDelegate.EventTarget = gameObject;
            m_toolbarEventDelegate.OnClickMethod = "OnToolbarClick";

            Animation ani = m_toolbarFollow.gameObject.animation;
            if (ani)
            {
                ani.Play();
            }
        }

        // Set only after the toolbar is wired, so EditingInstance always refers to a fully entered
        // object.
        EditingInstance = this;

        //记录进入编辑模式前的状态
        m_editBeginPosition = transform.position;
        m_editBeginEuler = transform.localRotation.eulerAngles;        
    }

    public void ExitEditMode()
    {
        if (!m_isEditMode)
        {
            return;
        }
        // Cleared first, so a nested call returns at the guard above.
        m_isEditMode = false;

        //关闭编辑相关的功能
        if (m_toolbarFollow)
        {
            // Detaching both targets stops the faded toolbar from tracking this object.
            m_toolbarFollow.Follow3DCollider = null;
            m_toolbarFollow.Follow3DTransform = null;

            WJNGUITools.FadeOutChildren(m_toolbarFollow.gameObject, 0.1f, true, true);
        }

        //如果当前移动平面颜色为OK状态，则保存，否则还原
        if (!IsOKStatus)
        {
            // Keeps the lifted height so the landing sequence below starts from there; only x, z
            // and the rotation are restored.
            m_editBeginPosition.y = transform.position.y;
            transform.position = m_editBeginPosition;
            // After a revert the spot is valid again, so the plane is reset to its OK color.
            MovingPlaneInstance.SetAsOKColor();
            m_currentEuler = m_editBeginEuler;
            transform.localRotation = Quaternion.Euler(m_currentEuler);
        }
        else
        {
            // Repeated exits within 0.25 s produce a single save.
            CancelInvoke("SaveToDb");
            //在当前逻辑运行完后执行，否则无法通过ccb动画获得D值了
            Invoke("SaveToDb",0.25f);
        }

        MovingPlaneInstance.Hide(false);

        Vector3 up = transform.position;
        // The bounce peak is halfway back up; with a default of 0 and a current y of 0.5, up is
        // 0.25, and drop, rebound and drop take 0.55 s in total.
        up.y -= (up.y - m_positionDefaultY) / 2;
        Vector3 down = transform.position;
        down.y = m_positionDefaultY;
        // Stops the lift tween if it is still running before the landing sequence starts.
        HOTween.Kill(transform);

        Sequence seq = new Sequence();
        seq.Append(HOTween.To(transform, 0.2f, "position", down, false, EaseType.Linear, 0));
        seq.Append(HOTween.To(transform, 0.2f, "position", up, false, EaseType.Linear, 0));
        seq.Append(HOTween.To(transform, 0.15f, "position", down, false, EaseType.Linear, 0));
        seq.Play();

        Common.PlaySoundEffectOneShot("Home:1015");

        if (EditingInstance == this)
        {
            EditingInstance = null;
        }
    }

    /// <summary>
    /// Required by ShowAndFollow's signature; color changes need no action here.
    /// </summary>
    private void OnPlaneColorChanged(Color color, bool bOK)
    {
    }

    private void SaveToDb()
    {
        if (IsBuild)
        {
            // Buildings save their transform through the data center rather than the decorate
            // table.
            DataManager.DataCenter.SaveTransform(gameObject); 
        }
        else
        {
            if (DbId == -1)
            {
                // The inserted row's id is kept, so later saves of this object update that row.
                DbId = DataManager.DataCenter.Decorate.InsertDecorate(Prefab, transform.position, transform.localRotation.eulerAngles);
            }
            else
            {
                DataManager.DataCenter.Decorate.UpdateDecorate(DbId, transform.position, transform.localRotation.eulerAngles);
            }
        }
    }

    public void Remove()
    {
        // A user-initiated removal, so coins are refunded.
        Remove(false);
    }

    /// <summary>
    /// 删除自已
    /// </summary>
    /// <param name="isFirst">true表示是引导自动创建的</param>
    public void Remove(bool isFirst)
    {
        //删除数据库记录
        if (DbId != -1)
        {
            // Only objects that were saved have a row; -1 means there is nothing to delete.
            DataManager.DataCenter.Decorate.DeleteDecorate(DbId);
        }

        //删除模型
        MovingPlaneInstance.Hide(true);

        // The toolbar is deactivated at once rather than faded, because the object is destroyed in
        // this call.
        if (m_toolbarFollow)
        {
            m_toolbarFollow.Follow3DCollider = null;
            m_toolbarFollow.Follow3DTransform = null;
            m_toolbarFollow.gameObject.SetActive(false);
        }

        //加金币
        if (!isFirst)
        {
            // The refund comes from the template's CoinsSale; objects without a template refund
            // nothing.
            DecorateTemplate tem = DecorateTemplate.Tem(name);
            if (tem != null)
            {
                int coinsSale = tem.CoinsSale;
                DataManager.DataCenter.Coins.AddCoins(coinsSale, transform.position, true, false,false);
            }
        }

        if (EditingInstance == this)
        {
            EditingInstance = null;
        }

        // OnDestroy also clears EditingInstance, but it is cleared above already.
        Destroy(gameObject);
    }

    public bool IsOKStatus {
        get {
            // The result depends on the moving plane, which decides whether the current spot is
            // allowed.
            return MovingPlaneInstance.IsOKStatus;
        }
    }

    public bool IsEditMode {
        get
        {
            return m_isEditMode;
        }
    }

    public bool IsNormalMode
    {
        get
        {
            // A running tween, such as the landing bounce, also counts as not normal;
            // Build.OnClick ignores clicks in that state.
            return !m_isEditMode && !HOTween.IsTweening(transform);
        }
    }

    public void SetAutoEnterEditModeOnStart()
    {
        // Takes effect only if called before this component's Start runs.
        m_autoEnterEditModeOnStart = true;
    }

    public void PlayIdleAnimation()
    {
        if (IsBuild)
        {
            return;
        }
        //如果该装饰有Idle动画，则播放
        DecorateTemplate tem = DecorateTemplate.Tem(name);
        if (tem != null && !string.IsNullOrEmpty(tem.AnimationIdle))
        {
            //找到播放的对象
            GameObject goAni = gameObject;
            if(!string.IsNullOrEmpty(tem.AnimationGameObject))
            {
                // The animation may live on a named child; Find returns null if that child is
                // missing, and reading gameObject then throws.
                goAni = goAni.transform.Find(tem.AnimationGameObject).gameObject;
            }

            if (goAni.animation)
            {
                // The idle clip is set to loop, so it keeps playing until another clip replaces
                // it.
                goAni.animation[tem.AnimationIdle].wrapMode = WrapMode.Loop;
                goAni.animation.Play(tem.AnimationIdle);
            }
        }
    }

    public void PlayClickAnimation()
    {
        if (IsBuild)
        {
            return;
        }
        DecorateTemplate tem = DecorateTemplate.Tem(name);
        if (tem != null && !string.IsNullOrEmpty(tem.AnimationClick))
        {
            GameObject goAni = gameObject;
            if (!string.IsNullOrEmpty(tem.AnimationGameObject))
            {
                goAni = goAni.transform.Find(tem.AnimationGameObject).gameObject;
            }

            if (goAni.animation)
            {
                // The click clip plays once, and PlayIdleAnimation is invoked after the clip's
                // length so idle resumes when it ends.
                goAni.animation[tem.AnimationClick].wrapMode = WrapMode.Once;
                goAni.animation.Play(tem.AnimationClick);

                //播放完点击动按后，自动播放待机动画
                Invoke("PlayIdleAnimation", goAni.animation[tem.AnimationClick].length);
            }
        }
        else//如果没有则使用一般的跳动动画
        {
            // The bounce is based on the default height rather than the current y: it rises 0.2,
            // returns, rises 0.1, and returns, for 0.7 s in total.
            Vector3 pos = transform.position;
            pos.y = m_positionDefaultY;

            Vector3 posUp = pos;
            posUp.y += 0.2f;

            Vector3 posDown = pos;
            posDown.y +=0.1f;

            HOTween.Kill(transform);

            Sequence seq = new Sequence();
            seq.Append(HOTween.To(transform, 0.2f, "position", posUp, false, EaseType.Linear, 0));
            seq.Append(HOTween.To(transform, 0.2f, "position", pos, false, EaseType.Linear, 0));
            seq.Append(HOTween.To(transform, 0.15f, "position", posDown, false, EaseType.Linear, 0));
            seq.Append(HOTween.To(transform, 0.15f, "position", pos, false, EaseType.Linear, 0));
            seq.Play();
        }

        // The sound plays for both the clip path and the bounce path, including when nothing
        // animates.
        Common.PlaySoundEffectOneShot("Home:1014");
    }
}
