/*
 * Shows each goods item in the player's repertory with its count and capacity, and offers a level
 * upgrade paid for in coins. Labels are filled in Awake and again after each upgrade. The first
 * dialog opened in a run also scrolls its list automatically. Show and Hide animate the "Content"
 * child and hide or restore ads. After its animation, Hide raises OnDialogClosed and then destroys
 * the dialog.
 */
using UnityEngine;

/// <summary>
/// This class display the player's game rewards, and could upgrade the player's repertory to expand affender game rewards's receving capacity.
/// </summary>
public class RepertoryDialog : MonoBehaviour
{
	#region Field

    public delegate void OnDialogClosedDelegate();
    /// <summary>
    /// Called once from the Hide animation's callback, just before the dialog is destroyed; it may
    /// be left null.
    /// </summary>
    public OnDialogClosedDelegate OnDialogClosed;

    #endregion


    #region Local members

    /// <summary>
    /// This field is static, so it outlives each dialog, and only the first dialog started in the
    /// running app scrolls automatically.
    /// </summary>
    private static bool s_isAutoScrolled = false;

    #endregion


    #region Unity methods

    void Awake()
	{
        RefreshLabel();
	}

    void Start()
    {
        if (!s_isAutoScrolled)
        {
            s_isAutoScrolled = true;

            UIScrollView scroll = transform.Find("Content/Scroll View").GetComponent<UIScrollView>();
            WJNGUITools.ScrollViewAutoScroll(scroll, 5.0f);
        }
    }

    #endregion

    public void RefreshLabel()
    {
        Transform scroll = transform.Find("Content/Scroll View");

        int count;
        int capacity;

        // Each goods id must match a child of the scroll view that has a Label child; for example,
        // 12 items with a capacity of 50 read "12/50".
        foreach (string goodsId in DataManager.DataCenter.Repertory.GetGoodsIdList())
        {
            count = DataManager.DataCenter.Repertory.GetGoodsCount(goodsId);
            capacity = DataManager.DataCenter.Repertory.GetGoodsCapacity(goodsId);

            scroll.Find(goodsId + "/Label").GetComponent<UILabel>().text = count + "/" + capacity;

            UISprite sprite = scroll.Find(goodsId).GetComponent<UISprite>();
            sprite.spriteName = RepertoryGoodsSpriteTemplate.Tem(goodsId).SpriteName;
            sprite.MakePixelPerfect();
        }

        Transform buttonUpgrade = transform.Find("Content/ButtonUpgrade");
        int level = DataManager.DataCenter.Repertory.Level;
        int levelCount = DataManager.DataCenter.Repertory.LevelCount;
        // When Level is equal to or above LevelCount, the upgrade button is hidden; otherwise its
        // label shows the coin cost.
        if (level >= levelCount)
        {
            buttonUpgrade.gameObject.SetActive(false);
        }
        else
        {
            buttonUpgrade.Find("Label").GetComponent<UILabel>().text = DataManager.DataCenter.Repertory.GetUpgradeNeedCoins().ToString();
        }
    }

    public void Show()
    {
        WJUtils.HideAds();

        Common.PlaySoundEffectOneShot("Home:1011");

        GameObject go = transform.Find("Content").gameObject;
        WJAction.ActionShowDialog(go, WJAction.DialogAnimationType.ScaleEaseBack, delegate(GameObject p)
           {
               // Ads are hidden before the opening animation and again once it finishes.
               WJUtils.HideAds();
           });
    }


    private static WJAction.OnActionDialogCompleteDelegate cb;
	public void Hide()
    {
        Common.PlaySoundEffectOneShot("Home:1011_1");

        GameObject go = transform.Find("Content").gameObject;
        WJAction.ActionHideDialog(go, WJAction.DialogAnimationType.ScaleEaseBack, delegate(GameObject p)
        {
            Common.ShowAdsLastPos();

            if (OnDialogClosed != null)
                OnDialogClosed();

            Destroy(this.gameObject);
        });
    }

    public void OnButtonClick()
    {
        string name = WJNGUIEventDelegate.Current.name;

        if (name == "ButtonClose")
        {
            Hide();
        }
        else if (name == "ButtonUpgrade")
        {
            Common.PlaySoundEffectOneShot("Home:1008");
            // The balance is checked before asking, so the player is not asked to confirm an
            // upgrade they cannot pay for. UseCoins is checked again after Yes, and the level only
            // rises when it succeeds.
            if (!DataManager.DataCenter.Coins.CanUseCoins(DataManager.DataCenter.Repertory.GetUpgradeNeedCoins()))
            {
                MessageBoxDialog.ShowMessage(MessageTemplate.Tem("C002").Text, null);
                return;
            }

            MessageBoxDialog.ShowMessageYesNo(MessageTemplate.Tem("C005").Text, delegate(MessageBoxDialog.MessageBoxResult result)
            {
                if (result == MessageBoxDialog.MessageBoxResult.Yes)
                {
                    if (DataManager.DataCenter.Coins.UseCoins(DataManager.DataCenter.Repertory.GetUpgradeNeedCoins()))
                    {
                        int newLevel = DataManager.DataCenter.Repertory.Level + 1;
                        DataManager.DataCenter.Repertory.Level = newLevel;

                        WJUtils.UmengEvent("storageLevelup", newLevel.ToString());

                        RefreshLabel();

                        Common.PlaySoundEffectOneShot("Home:1035");
                    }
                }
            });

        }
    }
}
