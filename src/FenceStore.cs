/*
 * Runs a slide-in shop panel for swapping the fence of one animal's pen, opened by Show with the
 * fence object in the scene and the animal's name. Picking an item, by click or by a rightward
 * drag out of the list, applies a free or owned fence at once, or asks to buy it with coins first.
 * ChangeFence swaps the scene object for a new prefab instance in the same place, saves the choice
 * for the animal, and moves a pulsing tint onto the new fence while the panel is open. In-app
 * purchases remove the lock overlays, and price labels become an owned ribbon once a fence is free
 * or bought.
 */
using UnityEngine;
using Holoville.HOTween;

public class FenceStore : MonoBehaviour
{
    /// <summary>
    /// Item names are appended, so each item must be named after its prefab; the full path is what
    /// gets saved for the animal.
    /// </summary>
    const string FENCE_PREFAB_PATH = "HomeScene/prefab/";

    bool m_isShowing;

    /// <summary>
    /// Set by Show and replaced by ChangeFence; SetFenceSelectedEffect reads its renderer, so it
    /// must be set before any effect runs.
    /// </summary>
    GameObject m_fenceGo;
    /// <summary>
    /// The looping tint tween, killed before each restart or stop.
    /// </summary>
    Sequence m_actionSequence;
    string m_animalName;

    Vector2 m_dragStartPos;
    bool m_dragOut;
    Vector3 m_dragStartScrollViewPos;
    UIScrollView m_scrollView;

    /// <summary>
    /// Static, so the hint auto-scroll plays once for all instances.
    /// </summary>
    static bool s_isAutoScrolled = false;

    void Start()
    {
        Store.OnStorePurchasedCallback += OnStoreCallback;

        RefreshCoins();
        OnStoreCallback();
        m_scrollView = transform.Find("Scroll View").GetComponent<UIScrollView>();
        if (!s_isAutoScrolled)
        {
            s_isAutoScrolled = true;
            WJNGUITools.ScrollViewAutoScroll(m_scrollView, 5f);
        }
    }

    void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnStoreCallback;
    }

    public void Show(GameObject fenceGo, string animalName)
    {
        if (m_isShowing)
            return;

        Common.PlaySoundEffectOneShot("Home:1010");

        // Slides from x = -400 to 0 in 0.2 s, with the Kill stopping any unfinished Hide tween.
        transform.localPosition = new Vector3(-400f, 0, 0);
        gameObject.SetActive(true);
        
        HOTween.Kill(transform);
        HOTween.To(transform, 0.2f, "localPosition", Vector3.zero);

        m_isShowing = true;
        m_fenceGo = fenceGo;
        m_animalName = animalName;

        // Starts the pulse on the fence passed in; Hide fades it back to white.
        SetFenceSelectedEffect(true);
        WJUtils.HideAds();
    }

    public void Hide(bool inactive = true)
    {
        if (!m_isShowing)
            return;

        HOTween.Kill(transform);
        // Slides back to -400; only with inactive true is the GameObject, read back from
        // e.parms[0], deactivated and the ads restored.
        HOTween.To(transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(-400f, 0, 0)).
            OnComplete(delegate(TweenEvent e)
            {
                if (inactive)
                {
                    ((GameObject)e.parms[0]).SetActive(false);
                    Common.ShowAdsLastPos();
                }
            }, gameObject));

        m_isShowing = false;
        SetFenceSelectedEffect(false);
    }

    bool IsLocked(GameObject go)
    {
        Transform trsfm = go.transform.Find("Lock");
        return trsfm != null && go.transform.Find("Lock").gameObject.activeSelf;
    }

    public void OnItemClick()
    {
        string name = WJNGUIEventDelegate.Current.name;
        if (IsLocked(WJNGUIEventDelegate.Current))
        {
            Store.ShowDialog(null);
            return;
        }

        int coins =  FenceStoreTemplate.Tem(name).Coins;
        // A fence costing 0 or already owned is applied at once with no dialog.
        if (coins == 0 ||
            DataManager.DataCenter.IsOwnedThisFence(name))
        {
            ChangeFence(name);
        }
        else
        {
            MessageBoxDialog.ShowMessageYesNo(
                MessageTemplate.Tem("C005").Text,
                delegate(MessageBoxDialog.MessageBoxResult result)
                {
                    if (result == MessageBoxDialog.MessageBoxResult.Yes)
                    {
                        // The price is looked up again and charged only on Yes; if UseCoins fails,
                        // the C002 message is shown instead.
                        if (DataManager.DataCenter.Coins.UseCoins(FenceStoreTemplate.Tem(name).Coins))
                        {
                            DataManager.DataCenter.SetOwnedThisFence(name);
                            ChangeFence(name);
                            // Refreshing turns the bought item's price into the owned ribbon.
                            RefreshCoins();
                            Common.TakeGameAchievement("BuyFence", -1);
                        }
                        else
                            MessageBoxDialog.ShowMessage(MessageTemplate.Tem("C002").Text, 
                                null, 0.5f);
                    }
                }, 0f);
        }
    }

    public void OnItemDragStart()
    {
        // Cleared on each drag start so every drag can trigger at most one pick.
        m_dragOut = false;
        m_dragStartPos = UICamera.currentTouch.pos;
        m_dragStartScrollViewPos = m_scrollView.transform.localPosition;
    }

    public void OnItemDrag(Vector2 delta)
    {
        if (m_dragOut)
            return;

        Vector2 fingerPos = UICamera.currentTouch.pos;
        Vector2 offset = fingerPos - m_dragStartPos;
        // Same gesture as the decoration shop: more than 50 NGUI units right, mostly horizontal,
        // and under 50 vertically; the list is frozen and sprung back before the item is picked as
        // if clicked.
        if (offset.x > WJUtils.Ngui2Pixel(50) &&
            Mathf.Abs(offset.x) > Mathf.Abs(offset.y) &&
            Mathf.Abs(offset.y) < WJUtils.Ngui2Pixel(50))
        {
            m_dragOut = true;
            m_scrollView.enabled = false;
            SpringPanel.Begin(m_scrollView.gameObject, m_dragStartScrollViewPos, 10f);
            OnItemClick();
        }
    }

    public void OnItemDragEnd()
    {
        // Re-enables the scroll view that a drag-out disabled.
        m_scrollView.enabled = true;
    }

    #region private
    void ChangeFence(string fenceName)
    {
        Common.PlaySoundEffectOneShot("Home:1033_2");
        string fenceFullpath = FENCE_PREFAB_PATH + fenceName;

        GameObject go = Instantiate(Resources.Load(fenceFullpath) as GameObject) as GameObject;

        // apply parent/position
        Transform t = go.transform, old = m_fenceGo.transform;
        // Keeps the old object's name, parent and world position; rotation and scale come from the
        // prefab.
        go.name = m_fenceGo.name;
        t.parent = old.parent;
        t.position = old.position;

        // The old fence is destroyed after 0.01 s, and the new one plays its animation.
        Destroy(m_fenceGo, 0.01f);
        go.animation.Play();
        m_fenceGo = go;

        // Because m_fenceGo was already reassigned, the pulse moves to the new fence and the old
        // sequence is killed.
        SetFenceSelectedEffect(true);
        DataManager.DataCenter.SetAnimalFence(m_animalName, fenceFullpath);
    }

    void SetFenceSelectedEffect(bool effectOn)
    {
        // Killing the old sequence first keeps two colour tweens from fighting over the material.
        if (m_actionSequence != null)
        {
            m_actionSequence.Kill();
            m_actionSequence = null;
        }
        
        Material mr = m_fenceGo.renderer.material;
        if (effectOn)
        {
            m_actionSequence = new Sequence();
            // The pulse tints to 75% grey in 0.75 s and back to white in 0.75 s, a 1.5 s cycle;
            // loops = -1 repeats it until it is killed.
            m_actionSequence.Append(HOTween.To(mr, 0.75f, "color",
                new Color(0.75f, 0.75f, 0.75f, 1f)));
            m_actionSequence.Append(HOTween.To(mr, 0.75f, "color",
                new Color(1f, 1f, 1f, 1f)));
            m_actionSequence.loops = -1;
            m_actionSequence.Play();
        }
        else
            HOTween.To(mr, 0.2f, "color", new Color(1f, 1f, 1f, 1f));
    }

    void RefreshCoins()
    {
        Transform scrollview = transform.Find("Scroll View");
        int coin;
        foreach (Transform viewport in scrollview)
        {
            // Each child of "Scroll View" is an item named after its FenceStoreTemplate key.
            coin = FenceStoreTemplate.Tem(viewport.name).Coins;
            if (coin == 0 || DataManager.DataCenter.IsOwnedThisFence(viewport.name))
            {
                // For free or owned items, the price label is hidden and the coin sprite becomes
                // the "fence_ribbon_02" ribbon.
                viewport.Find("LabelCoins").gameObject.SetActive(false);
                viewport.Find("SpriteCoins").GetComponent<UISprite>().
                    spriteName = "fence_ribbon_02";
            }
            else
                viewport.Find("LabelCoins").GetComponent<UILabel>().text = coin.ToString();
        }
    }

    void OnStoreCallback()
    {
        // Any in-app purchase unlocks every item by destroying its Lock child.
        if (Common.IsInAppPurchasedAny())
        {
            Transform scrollview = transform.Find("Scroll View");
            foreach (Transform viewport in scrollview)
            {
                Transform lck = viewport.Find("Lock");
                if(lck)
                    GameObject.Destroy(lck.gameObject);
            }
        }
    }
    #endregion
}
