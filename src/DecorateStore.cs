/*
 * Runs a slide-in decoration shop in the home scene whose items can be dragged sideways out of a
 * scroll list and dropped into the 3D scene as paid decorations. Press, drag and release events
 * for each item arrive through WJNGUIEventDelegate and share the drag fields below. A horizontal
 * drag past a threshold first turns into a flat sprite clone that follows the finger, and that
 * clone becomes a 3D Decorate once it crosses the right edge of the Bg widget. On release, coins
 * are charged only if the Decorate reports an OK status; otherwise the object is removed. Show and
 * Hide slide the panel and ButtonDecorate together, and the tab buttons swap which scroll view is
 * active.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class DecorateStore : MonoBehaviour
{
    /// <summary>
    /// The item's GameObject name is appended to this, so each list item must be named after its
    /// prefab, e.g. an item "X" loads "HomeScene/Decorate/X".
    /// </summary>
    const string DECORATE_PREFAB_PREFIX = "HomeScene/Decorate/";
    /// <summary>
    /// Added to the spawned decorate's y; dragging keeps that height because the plane hit point's
    /// y is replaced by the object's current y.
    /// </summary>
    const float DECORATE_DEFAULT_MOVEUP = 0.4f;

    public UIButton ButtonDecorate;
    public GameObject DecorateDragRoot;
    public MovingPlane DecorateMovingPlaneInstance;
    public WJNGUIFollow3D DecorateToolbarFollow;
    public WJNGUIEventDelegate DecorateToolbarEventDelegate;
    public WJNGUIFollow3D DecorateToolbarFollow2;
    public WJNGUIEventDelegate DecorateToolbarEventDelegate2;
    public GameObject SpriteArrow;
    
    /// <summary>
    /// The visible tab's scroll view, replaced by OnTabButtonClick; the drag code freezes and
    /// restores scrolling on whichever one is current.
    /// </summary>
    UIScrollView m_scrollView;
    /// <summary>
    /// Kept disabled so the current tab can't be clicked again, and re-enabled when another tab
    /// takes over.
    /// </summary>
    UIButton m_selectedTabButton;
    Transform m_bgTransform; // for drag-out

    Vector3 m_buttonDecorateDefaultPos; // this value from prefab, while prefab loading, awake will cause damage
    bool m_isShowing;

    // for drag-out
    bool m_isDecorateDragOut;
    /// <summary>
    /// Flat copy of the item icon for the first phase of a drag-out; null whenever that phase isn't
    /// running.
    /// </summary>
    UISprite m_decorateSpriteClone;
    Vector2 m_dragStartPos;
    /// <summary>
    /// Captured on press so SpringPanel can snap the list back to it once a drag turns into a
    /// drag-out.
    /// </summary>
    Vector3 m_dragStartScrollViewPos;
    /// <summary>
    /// Set only after the sprite clone crosses Bg's right edge; from then on it follows the finger
    /// until release.
    /// </summary>
    GameObject m_decorate3d;
    /// <summary>
    /// Decides whether a release hides the arrow at once or after a short delay.
    /// </summary>
    bool m_dragStarted;

    /// <summary>
    /// Ground plane at y = 0 facing up, used to project the finger into the world.
    /// </summary>
    Plane m_plane;

    void Awake()
    {
        // for move off out screen and back
        m_buttonDecorateDefaultPos = ButtonDecorate.transform.localPosition;
        
        // Tab 1 starts as the selected tab, so its view and button become the current ones here.
        m_scrollView = transform.Find("ScrollView/ScrollView_1").GetComponent<UIScrollView>();
        m_selectedTabButton = transform.Find("TabButtons/ButtonTab_1").GetComponent<UIButton>();
        m_selectedTabButton.enabled = false;
        m_selectedTabButton.SetState(UIButtonColor.State.Disabled, true);
        m_bgTransform = transform.Find("Bg");

        m_plane = new Plane(Vector3.up, Vector3.zero);

        // Removed again in OnDestroy so a destroyed panel isn't called back.
        Store.OnStorePurchasedCallback += OnStoreCallback;
    }

    void Start()
    {
        #region set coins
        // Each child of "ScrollView" is one tab's view, and each grandchild is an item named after
        // its DecorateTemplate key.
        Transform scrollview = transform.Find("ScrollView");
        foreach (Transform viewport in scrollview)
        {
            foreach (Transform item in viewport)
            {
                DecorateTemplate t = DecorateTemplate.Tem(item.name);
                if (t != null)
                    item.Find("LabelCoins").GetComponent<UILabel>().text = t.Coins.ToString();
                else
                {
                    // An item with no template shows a price of 0.
                    Debug.Log("DecorateStore, not found " + item.name);
                    item.Find("LabelCoins").GetComponent<UILabel>().text = "0";
                }
            }
        }
        #endregion

        // Running the check here strips the locks if a purchase happened before this panel
        // existed.
        OnStoreCallback(); // check status
        // The static flag makes the hint auto-scroll of the first tab play once for all instances,
        // not once per panel.
        if (!s_isAutoScrolled1)
        {
            s_isAutoScrolled1 = true;
            WJNGUITools.ScrollViewAutoScroll(m_scrollView, 5f);
        }
    }

    void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnStoreCallback;
    }

    #region event check
    void OnStoreCallback()
    {
        // Any in-app purchase unlocks every item that has a template by destroying its Lock child,
        // after which IsLocked returns false for it.
        if (Common.IsInAppPurchasedAny())
        {
            Transform scrollview = transform.Find("ScrollView");
            foreach (Transform viewport in scrollview)
            {
                foreach (Transform item in viewport)
                {
                    DecorateTemplate t = DecorateTemplate.Tem(item.name);
                    if (t != null)
                    {
                        Transform lck = item.Find("Lock");
                        if(lck)
                            GameObject.Destroy(lck.gameObject);
                    }
                }
            }
        }
    }
    #endregion

    public void ToggleShow()
    {
        if (!m_isShowing)
            Show();
        else
            Hide();
    }

    public void Show()
    {
        if (m_isShowing) return;

        Common.PlaySoundEffectOneShot("Home:1010");
        
        // Starts off-screen at x = -400 and slides to 0 in 0.2 s; the Kill first stops an
        // unfinished Hide tween from pulling the other way.
        transform.localPosition = new Vector3(-400f, 0f, 0f);
        gameObject.SetActive(true);

        // for HomeUI
        HOTween.Kill(transform);
        HOTween.To(transform, 0.2f, "localPosition", Vector3.zero);

        //for button
        HOTween.Kill(ButtonDecorate.transform);
        // The toggle button moves 350 units right of the position saved in Awake; Hide tweens it
        // back there.
        HOTween.To(ButtonDecorate.transform, 0.2f, "localPosition", m_buttonDecorateDefaultPos + new Vector3(350f, 0f, 0f));

        m_isShowing = true;
        // Ads come back only in Hide's completion, and only when the panel is deactivated.
        WJUtils.HideAds();
    }

    public void Hide(bool inactive = true)
    {
        if (!m_isShowing) return;

        // for store
        HOTween.Kill(transform);
        // Slides to x = -500; the GameObject is passed as a tween parameter and read back in
        // OnComplete as e.parms[0].
        HOTween.To(transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(-500f, 0, 0)).
            OnComplete(delegate(TweenEvent e)
            {
                // With inactive false, as used during a drag-out, the panel only slides away and
                // this object stays active while the drag goes on; OnItemDragEnd then calls Show.
                if (inactive)
                {
                    ((GameObject)e.parms[0]).SetActive(false);
                    Common.ShowAdsLastPos();
                }
            }, gameObject));

        // for button
        HOTween.Kill(ButtonDecorate.transform);
        HOTween.To(ButtonDecorate.transform, 0.2f, "localPosition", m_buttonDecorateDefaultPos);

        // Cleared at once, not on completion, so a Show right after Hide is accepted and restarts
        // both tweens.
        m_isShowing = false;
    }

    public bool IsShowing
    {
        get { return m_isShowing; }
    }

    #region decorates
    // in home scene
    public GameObject CreateDecorate3D(string decorateFullpath, int dbId = -1)
    {
        // The name becomes the text after the last slash, e.g. "HomeScene/Decorate/Tree" gives
        // "Tree", replacing Instantiate's "(Clone)" name so DecorateTemplate.Tem can find it at
        // release; with no slash LastIndexOf gives -1 and the whole path is kept.
        GameObject go = Instantiate(Resources.Load(decorateFullpath)) as GameObject;
        
        go.transform.position += new Vector3(0, DECORATE_DEFAULT_MOVEUP, 0);
        int rslash = decorateFullpath.LastIndexOf('/');
        go.name = decorateFullpath.Substring(rslash + 1);
        
        Decorate d = go.AddComponent<Decorate>();
        // Hands the new decorate the scene's shared moving plane and both toolbars.
        d.MovingPlaneInstance = DecorateMovingPlaneInstance;
        d.ToolbarFollow1 = DecorateToolbarFollow;
        d.ToolbarEventDelegate1 = DecorateToolbarEventDelegate;
        d.ToolbarFollow2 = DecorateToolbarFollow2;
        d.ToolbarEventDelegate2 = DecorateToolbarEventDelegate2;
        d.DbId = dbId;
        d.Prefab = decorateFullpath;

        return go;
    }
    #endregion

    #region for drag-out logic
    void OnItemPress(bool isDown)
    {
        if (isDown)
        {
            // On press the arrow is moved to the pressed item's height and shown after 0.1 s;
            // cancelling a pending hide keeps an earlier release from hiding it.
            GameObject uigo = WJNGUIEventDelegate.Current;
            Vector3 arrowPos = SpriteArrow.transform.position;
            arrowPos.y = uigo.transform.position.y;
            SpriteArrow.transform.position = arrowPos;
            CancelInvoke("HideSpriteArrow");
            Invoke("ShowSpriteArrow", 0.1f);

            // Every press resets the drag state, so each gesture starts as a possible scroll.
            m_dragStartPos = UICamera.currentTouch.pos;
            m_dragStartScrollViewPos = m_scrollView.transform.localPosition;
            m_isDecorateDragOut = false;
            m_decorate3d = null;
            m_decorateSpriteClone = null;
            m_dragStarted = false;

            uigo.transform.Find("SpriteDecorate").localScale = new Vector3(1.2f, 1.2f, 1f);
        }
        else
        {
            // A release with no drag leaves the arrow up for 0.2 s; after a drag it goes at once.
            if (m_dragStarted)
                HideSpriteArrow();
            else
                Invoke("HideSpriteArrow", 0.2f);

            GameObject uigo = WJNGUIEventDelegate.Current;
            uigo.transform.Find("SpriteDecorate").localScale = Vector3.one;
        }
    }

    void ShowSpriteArrow()
    {
        WJNGUITools.FadeInChildren(SpriteArrow, 0.1f, true, true);
    }

    void HideSpriteArrow()
    {
        // Cancelling the pending show keeps a release within 0.1 s of the press from bringing the
        // arrow up after it was hidden.
        CancelInvoke("ShowSpriteArrow");
        if (SpriteArrow.activeSelf)
            WJNGUITools.FadeOutChildren(SpriteArrow, 0.1f, true, true);
    }

    void OnItemDragStart()
    {
        m_dragStarted = true;

        Vector2 fingerPos = UICamera.currentTouch.pos;
        Vector2 offset = fingerPos - m_dragStartPos;
        // A mostly vertical movement is a list scroll, so the arrow hint is dismissed.
        if (Mathf.Abs(offset.y) > Mathf.Abs(offset.x))
            HideSpriteArrow();
    }

    void OnItemClick()
    {
        GameObject uigo = WJNGUIEventDelegate.Current;
        // Clicking a locked item opens the purchase dialog; a click on an unlocked item does
        // nothing.
        if (IsLocked(uigo))
            Store.ShowDialog(null);
    }

    bool IsLocked(GameObject go)
    {
        Transform trsfm = go.transform.Find("Lock");
        // A Lock that is gone or inactive counts as unlocked.
        return trsfm != null && trsfm.gameObject.activeSelf;
    }

    void OnItemDrag(Vector2 delta)
    {
        Vector2 fingerPos = UICamera.currentTouch.pos;
        Vector2 offset = fingerPos - m_dragStartPos;
        // Checked on every drag event because the direction can change mid-drag.
        if (Mathf.Abs(offset.y) > Mathf.Abs(offset.x))
            HideSpriteArrow();

        if (!m_isDecorateDragOut)
        {
            // The drag-out gesture: more than 50 NGUI units (converted to pixels) to the right,
            // more horizontal than vertical, and under 50 vertically. E.g. 80 right and 30 up
            // passes, 80 right and 60 up fails the vertical limit, and 40 right fails the
            // threshold.
            if (offset.x > WJUtils.Ngui2Pixel(50) &&
                Mathf.Abs(offset.x) > Mathf.Abs(offset.y) &&
                Mathf.Abs(offset.y) < WJUtils.Ngui2Pixel(50))
            {
                HideSpriteArrow();
                // Set before the lock and coin checks, so a locked or unaffordable item ends the
                // gesture for this press with no sprite clone, and later drag events find nothing
                // to move.
                m_isDecorateDragOut = true;

                GameObject uigo = WJNGUIEventDelegate.Current;

                // stop drag-scroll
                m_scrollView.enabled = false;
                // The list is disabled and sprung back to its press-time position so it doesn't
                // follow the horizontal finger.
                SpringPanel.Begin(m_scrollView.gameObject, m_dragStartScrollViewPos, 10f);

                // stop store moving
                WJMoveZoomScreen.Current.MoveEnabled = false;

                // is locked
                // 不用判断一只羊的情况，因为底下的检测coin就可以了
                if (IsLocked(uigo))
                {
                    Store.ShowDialog(null);
                    return;
                }

                // check coins 
                int coins = DecorateTemplate.Tem(uigo.name).Coins;
                // This only blocks starting the drag; the coins are taken at release.
                if (DataManager.DataCenter.Coins.GetTotalCoins() < coins)
                {
                    MessageBoxDialog.ShowMessage(MessageTemplate.Tem("C002").Text, null ,0);
                    return;
                }

                // create drag sprite
                UISprite sp = uigo.transform.Find("SpriteDecorate").GetComponent<UISprite>();
                m_decorateSpriteClone = WJNGUITools.CloneSprite(sp, DecorateDragRoot, 0);
                // The real icon is hidden while its clone follows the finger; OnItemDragEnd shows
                // it again.
                sp.gameObject.SetActive(false);
            }
        }

        if(m_decorateSpriteClone != null)
        {
            m_decorateSpriteClone.transform.position =
                UICamera.mainCamera.ScreenToWorldPoint(fingerPos);

            // The finger is converted into Bg's local pixels and compared with Bg's widget bounds;
            // once it is past the right edge, the sprite phase ends.
            Vector2 p = NGUIMath.ScreenToPixels(fingerPos, m_bgTransform);
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(m_bgTransform);
            if (p.x > b.max.x)
            {
                Destroy(m_decorateSpriteClone.gameObject);
                m_decorateSpriteClone = null;

                // create
                string name = WJNGUIEventDelegate.Current.name;
                m_decorate3d = CreateDecorate3D(
                    DECORATE_PREFAB_PREFIX + name);
                // The decorate enters edit mode on its own start, and Hide(false) clears the panel
                // from view without deactivating it.
                m_decorate3d.GetComponent<Decorate>().SetAutoEnterEditModeOnStart();

                Hide(false);
            }
        }

        if (m_decorate3d)
        {
            Ray raynew = Camera.main.ScreenPointToRay(fingerPos);

            float distance;
            // Raycast returns false when the ray is parallel to or points away from the plane, and
            // then the object stays put for that event.
            if (m_plane.Raycast(raynew, out distance))
            {
                Vector3 pos = raynew.GetPoint(distance);
                // Keeps the raised height from CreateDecorate3D instead of dropping to the plane.
                pos.y = m_decorate3d.transform.position.y;
                m_decorate3d.transform.position = pos;
            }
        }
    }

    void OnItemDragEnd()
    {
        GameObject uigo = WJNGUIEventDelegate.Current;
        // Runs on every drag end to restore the icon hidden at drag-out.
        uigo.transform.Find("SpriteDecorate").gameObject.SetActive(true);

        if (m_decorateSpriteClone != null)
        {
            Destroy(m_decorateSpriteClone.gameObject);
            m_decorateSpriteClone = null;
        }

        if (m_decorate3d)
        {
            Decorate d = m_decorate3d.GetComponent<Decorate>();
            // Paid only when the Decorate reports OK status; otherwise, or when UseCoins fails
            // because coins dropped since the drag-out check, the new object is removed.
            if (d.IsOKStatus)
            {
                //check again
                int coins = DecorateTemplate.Tem(m_decorate3d.name).Coins;
                if (DataManager.DataCenter.Coins.UseCoins(coins))
                {
                    DataCenter.DecorateData dd = DataManager.DataCenter.Decorate;
                    Common.TakeGameAchievement("BuyOneDecorate", -1);
                    // BuyTotal counts every paid placement, including repeats of an owned type;
                    // the milestone event fires only when it reaches exactly 10, 50, 80, 100 or
                    // 200, so an 11th purchase sends nothing.
                    ++dd.BuyTotal;
                    int bgc = dd.BuyTotal;
                    if (bgc == 10 || bgc == 50 || bgc == 80 || bgc == 100 || bgc == 200)
                        WJUtils.UmengEvent("decorateBuy", bgc.ToString());

                    // The per-type achievement is given only the first time a decoration name is
                    // bought.
                    if (!dd.IsOwnedDecorate(m_decorate3d.name))
                    {
                        Common.TakeGameAchievement("BuyOneTypeDecorate", -1);
                        DataManager.DataCenter.Decorate.SetOwnedDecorate(m_decorate3d.name);
                    }
                }
                else
                    d.Remove(true);
            }
            else
                d.Remove(true);
        }

        // Reset on every path; Show slides the panel back, or returns at once if it was never
        // hidden.
        m_isDecorateDragOut = false;
        m_scrollView.enabled = true;
        WJMoveZoomScreen.Current.MoveEnabled = true;
        Show();
    }
    #endregion

    #region click events
    public void OnTabButtonClick()
    {
        // The index is the name after "ButtonTab_", e.g. "ButtonTab_2" gives "2" and selects
        // "ScrollView/ScrollView_2"; picking the current view returns early.
        UIButton button = UIButton.current;
        // tab_1
        string name = button.name;
        string index = name.Substring("ButtonTab_".Length);

        UIScrollView scrollView = transform.Find("ScrollView/ScrollView_" + index).
            GetComponent<UIScrollView>();
        if (scrollView.gameObject == m_scrollView.gameObject)
            return;

        m_scrollView.gameObject.SetActive(false);
        scrollView.gameObject.SetActive(true);
        m_scrollView = scrollView;
        // Bg's drag-scroll is retargeted so dragging the background scrolls the newly visible
        // list.
        m_bgTransform.GetComponent<UIDragScrollView>().scrollView = m_scrollView;

        m_selectedTabButton.enabled = true;
        m_selectedTabButton.SetState(UIButtonColor.State.Normal, true);
        button.enabled = false;
        button.SetState(UIButtonColor.State.Disabled, true);
        m_selectedTabButton = button;

        // Tab 2 gets its own once-only auto-scroll; other tabs besides tab 1 get none.
        if (index == "2"  && !s_isAutoScrolled2)
        {
            s_isAutoScrolled2 = true;
            WJNGUITools.ScrollViewAutoScroll(m_scrollView, 5f);
        }

        Common.PlaySoundEffectOneShot("Home:1008");
    }
    #endregion

    /// <summary>
    /// Static, so they are shared by every DecorateStore instance and stay set after a panel is
    /// destroyed.
    /// </summary>
    static bool s_isAutoScrolled1 = false;
    static bool s_isAutoScrolled2 = false;
}
