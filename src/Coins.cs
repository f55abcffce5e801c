/*
 * Keeps a coin counter label in step with the coin total and animates each change. Awake shows the
 * current total, records the animation label's rest position and subscribes to the change event,
 * which OnDestroy removes. On a gain, OnCoinsChanged flies five coin sprites along an arc from the
 * gain's world position to the coin icon, and can add a coin-drop effect. On any change it floats
 * a signed delta label and fades it. After 0.2 seconds the label counts from the old total to the
 * new one on a 0.01-second repeating timer while pulsing, ending exactly on the target.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class Coins : MonoBehaviour
{
    #region variable
    /// <summary>
    /// Timer持续2秒，间隔0.01秒，总共200次
    /// </summary>
    const float TIMER_TIME = 2f;
    const float TIMER_SPEED = 0.01f;
    const int TIMER_TICK_COUNT = 200;

    /// <summary>
    /// Value currently shown during the count; m_timerCoinsTo is its target and m_timerStep the
    /// amount moved per tick.
    /// </summary>
    int m_timerCoins;
    int m_timerCoinsTo;
    int m_timerStep;
    #endregion
    
    #region component
    public UILabel LabelCoins;
    #endregion

    #region Start, Destroy, Update
    void Awake()
    {
        LabelCoins.text = DataManager.DataCenter.Coins.GetTotalCoins().ToString();
        DataManager.DataCenter.Coins.OnChanged += OnCoinsChanged;
                
        m_spriteCoinsAniPos = transform.Find("SpriteCoinsAni").localPosition;
        // The rest position is recorded once, so each change restarts the label from the same
        // spot.
        m_labelCoinsAniPos  = transform.Find("LabelCoinsAni").localPosition;
    }

    void OnDestroy()
    {
        DataManager.DataCenter.Coins.OnChanged -= OnCoinsChanged;
    }
    #endregion

    #region private function
    /// <summary>
    /// 显示钱飞动画
    /// </summary>
    /// <param name="newTotalCoins"></param>
    /// <param name="coinsPosition3d">世界坐标</param>
    Vector3 m_spriteCoinsAniPos;
    Vector3 m_labelCoinsAniPos;

    void OnCoinsChanged(int oldTotalCoins, int newTotalCoins, 
		Vector3 coinsPosition3d, bool coinsFlyAnimation, bool coinsDropAnimation)
    {
        // An unchanged total starts no animation or count.
        if (oldTotalCoins == newTotalCoins) return;

        // A change during a running count restarts it from the event's old total.
        m_timerCoins = oldTotalCoins;
        m_timerCoinsTo = newTotalCoins;
        int change = newTotalCoins - oldTotalCoins;
        
        Transform spriteCoinTrans = transform.Find("SpriteCoins");
        Transform labelCoinAniTrans = transform.Find("LabelCoinsAni");

        if (change > 0)
        {
            // 转为屏幕坐标;
            Vector3 screenPos = Camera.main.WorldToScreenPoint(coinsPosition3d);
            screenPos.z = 0;

            // The point projected through the main camera is re-projected through the UI camera,
            // so coins start over the spot where the gain happened.
            Vector3 flyPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
            if (coinsFlyAnimation || ForceShowCoinsAnimation)
            {
                GameObject go = transform.Find("SpriteCoinsAni").gameObject;
                UISprite spriteCoin;
                GameObject aniCoinContainer;
                Transform coinAniTrans;

                float aniTime = 0.0f;
                Vector3 middlePoint = flyPos;
                // The arc's middle point lies 50% of the way across and 70% of the way up. For
                // example, with flyPos (0,0) and the icon at (2,4), the middle point is (1,2.8).
                Vector3 offsetPosition = spriteCoinTrans.position - flyPos;
                middlePoint.x += offsetPosition.x * 0.5f;
                middlePoint.y += offsetPosition.y * 0.7f;

                // Five clones start 0.1 s apart, at delays 0, 0.1, 0.2, 0.3 and 0.4. Each fades in
                // over 0.05 s, then travels its path in 0.5 s.
                for (int i = 0; i < 5; ++i)
                {
                    spriteCoin = WJNGUITools.CloneSprite(go.GetComponent<UISprite>(), gameObject, go.GetComponent<UISprite>().depth);
                    aniCoinContainer = spriteCoin.gameObject;
                    coinAniTrans = aniCoinContainer.transform;
                    coinAniTrans.position = flyPos;

                    Vector3[] path = new Vector3[] { flyPos, middlePoint, spriteCoinTrans.position };
                    PlugVector3Path plug = new PlugVector3Path(path, false, PathType.Linear);
                    spriteCoin.color = new Color(1, 1, 1, 0);
                    HOTween.To(spriteCoin, 0.05f, "color", Color.white, false, EaseType.Linear, aniTime);
                    HOTween.To(coinAniTrans, 0.5f, new TweenParms().Prop("position", plug)
                        .Ease(EaseType.EaseOutSine).OnComplete(delegate(TweenEvent te)
                    {
                        // parms[0] is the clone passed in below. It is destroyed on arrival, and
                        // the icon swells to 1.3 for 0.1 s, then returns to 1.
                        Destroy((GameObject)te.parms[0]);
                        HOTween.To(spriteCoinTrans, 0.1f, "localScale", new Vector3(1.3f, 1.3f, 1.0f), false, EaseType.Linear, 0.0f);
                        HOTween.To(spriteCoinTrans, 0.1f, "localScale", new Vector3(1.0f, 1.0f, 1.0f), false, EaseType.Linear, 0.1f);
                    }, new object[] { aniCoinContainer }).Delay(aniTime));
                    aniTime += 0.1f;
                }
            }
            if (coinsDropAnimation || ForceShowCoinsAnimation)
            {
                GameObject container = WJUtils.InstantiatePrefab("UI/Common/Prefabs/SpineCoinsAni");
                // The effect is placed through its own camera from the same screen point.
                container.transform.Find("Ani").position = container.camera.ScreenToWorldPoint(screenPos);
            }
            Common.PlaySoundEffectOneShot("Home:1017");
        }

        UILabel labelCoinAni = labelCoinAniTrans.GetComponent<UILabel>();
        // Gains get a "+" prefix; losses already carry their minus sign.
        labelCoinAni.text = change > 0 ? ("+" + change) : change.ToString();
        labelCoinAni.color = new Color(1, 1, 1, 0);
        // The label starts invisible, 40 units below its rest spot.
        labelCoinAniTrans.localPosition = m_labelCoinsAniPos + new Vector3(0, -40, 0);
        labelCoinAniTrans.gameObject.SetActive(true);
        // An earlier change's rise and fade must not hide this one's label.
        HOTween.Kill(labelCoinAni);
        HOTween.Kill(labelCoinAniTrans);
        // Timeline: fade in over 0.05 s, rise for 0.2 s, hold at rest from 0.205 s for 1 s, then
        // fade out over 0.2 s from 1.205 s, and hide on completion.
        HOTween.To(labelCoinAni, 0.05f, "color", Color.white);
        HOTween.To(labelCoinAniTrans, 0.2f, "localPosition", m_labelCoinsAniPos, false, EaseType.Linear, 0.05f);
        HOTween.To(labelCoinAniTrans, 1.0f, "localPosition", m_labelCoinsAniPos, false, EaseType.Linear, 0.205f);
        HOTween.To(labelCoinAni, 0.2f, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(EaseType.Linear).Delay(1.205f).OnComplete(delegate(TweenEvent te)
        {
            labelCoinAniTrans.gameObject.SetActive(false);
        }));

        // Integer division spreads the change over about 200 ticks. A change of 1000 gives a step
        // of 5, so 200 ticks of 0.01 s. A change of 50 gives 0, which is raised to 1, so 50 ticks.
        m_timerStep = Mathf.Abs(newTotalCoins - oldTotalCoins) / TIMER_TICK_COUNT;
        if (m_timerStep < 1) m_timerStep = 1;
        Invoke("BeginLabelCoinsTextAnimation", 0.2f);        
    }

    void BeginLabelCoinsTextAnimation()
    {
        // A count already running is stopped first, so two repeating timers never run together.
        StopLabelCoinsTextAni();
        Tweener aniTextTween = HOTween.To(LabelCoins.transform, 0.05f, "localScale", new Vector3(1.1f, 1.1f, 1f));
        aniTextTween.loopType = LoopType.Yoyo;
        aniTextTween.loops = -1;

        InvokeRepeating("OnChangeCoinsTimer", 0, TIMER_SPEED);        
    }

    void OnChangeCoinsTimer()
    {
        // Direction is chosen each tick. Any overshoot is clamped to the target, which also stops
        // the timer and the pulse.
        if (m_timerCoins < m_timerCoinsTo)
        {
            m_timerCoins += m_timerStep;
            if (m_timerCoins >= m_timerCoinsTo)
            {
                m_timerCoins = m_timerCoinsTo;
                StopLabelCoinsTextAni();
            }
        }
        else
        {
            m_timerCoins -= m_timerStep;
            if (m_timerCoins <= m_timerCoinsTo)
            {
                m_timerCoins = m_timerCoinsTo;
                StopLabelCoinsTextAni();
            }
        }
        LabelCoins.text = m_timerCoins.ToString();
    }

    void StopLabelCoinsTextAni()
    {
        // Killing the pulse leaves the label at an arbitrary scale, so the scale is reset.
        HOTween.Kill(LabelCoins.transform);
        LabelCoins.transform.localScale = Vector3.one;
        CancelInvoke("OnChangeCoinsTimer");
    }
    #endregion

    #region public function
    /// <summary>
    /// When true, every gain plays both the fly and drop animations whatever the event's flags say.
    /// </summary>
    public bool ForceShowCoinsAnimation = false;
    #endregion
}
