/*
 * Builds and runs the achievement dialog. ShowDialog creates the prefab under the centre screen
 * node unless one is already there, and Show plays its opening animation. Start fills each row
 * with its progress, marks finished rows, pulses the medal of each finished achievement whose
 * reward is still unpaid, and scrolls the first such row into the first row's place. One second
 * later CheckAchievementComplete pays those rewards and marks them paid, so each payout and pulse
 * happens once. Hide plays the closing animation, restores ads and destroys the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class AchievementDialog : MonoBehaviour {

    public static void ShowDialog()
    {
        GameObject centerGrid = GameObject.Find("UI Root").transform.Find("Screen_Center").gameObject;
        // A child with this name means a dialog is already open, so a second one is not stacked on
        // top.
        if (centerGrid.transform.Find("AchievementDialog"))
        {
            return;
        }

        GameObject container = NGUITools.AddChild(centerGrid,
            Resources.Load("UI/Common/Prefabs/AchievementDialog") as GameObject);
        // The name must match the lookup above for the duplicate check to work.
        container.name = "AchievementDialog";

        AchievementDialog dlg = container.GetComponent<AchievementDialog>();
        dlg.Show();
    }
    /// <summary>
    /// Static, so the flag is shared by every dialog instance: the idle auto-scroll below runs at
    /// most once while it holds.
    /// </summary>
    static bool s_isAutoScrolled = false;

    void Start()
    {
        Transform trans = transform.Find("Content/Scroll View");

        DataCenter.AchievementData achievementData = DataManager.DataCenter.Achievement;

        // The first row's local position is the target for scrolling an unpaid row. For example,
        // with the first row at y=0 and an unpaid row at y=-300, the offset is (0,300), which
        // lifts that row into the first slot; x is zeroed so only vertical scrolling happens.
        Vector3 firstItemPosition = Vector3.zero;
        int index = 0;
        bool canAutoScroll = true;
        foreach (Transform item in trans)
        {
            // Each row is named after its achievement key, so the name is used directly for
            // lookups.
            string achievementName = item.name;
            if (index == 0)
            {
                firstItemPosition = item.localPosition;
            }
            AchievementTemplate achievementTem = AchievementTemplate.Tem(achievementName);
            float percentage = achievementData.GetAchievementPercentage(achievementName);
            item.Find("Progress Bar").GetComponent<UISlider>().value = percentage;
            if (percentage >= 1)
            {
                UISprite medal = item.Find("SpriteMedal").GetComponent<UISprite>();
                medal.spriteName = "achievement_medal_01";
                item.Find("coins").gameObject.SetActive(false);
                item.Find("Text1").gameObject.SetActive(false);

                // The popup flag stays false until CheckAchievementComplete pays the reward, so
                // only unpaid achievements pulse and scroll.
                if (achievementData.IsPopupCompletedDialog(achievementName) == false)
                {
                    Tweener tweener = HOTween.To(medal, 0.5f, "color", new Color(1, 1, 1, 0.1f));
                    tweener.loopType = LoopType.Yoyo;
                    tweener.loops = -1;

                    UIScrollView scrollView = trans.GetComponent<UIScrollView>();
                    Vector3 scrollOffset = firstItemPosition - item.localPosition;
                    scrollOffset.x = 0;
                    // Only the first unclaimed row is brought to the top.
                    if (canAutoScroll)
                    {
                        scrollView.MoveRelative(scrollOffset);
                        scrollView.RestrictWithinBounds(true);
                    }

                    // The flag on the dialog's coin counter makes the coming payout show its fly
                    // and drop animations whatever flags AddCoins passes.
                    GameObject coins = transform.Find("TopRight").Find("Coins").gameObject;
                    coins.SetActive(true);
                    coins.GetComponent<Coins>().ForceShowCoinsAnimation = true;

                    // Cleared after the first unpaid row, so later unpaid rows neither scroll nor
                    // trigger the idle auto-scroll.
                    canAutoScroll = false;
                }
            }
            else
            {
                // Unfinished rows show the reward amount in coins.
                item.Find("Text1").GetComponent<UILabel>().text = achievementTem.Coins.ToString();
            }
            index++;
        }

        // Auto-scroll runs only when no unpaid row was found and it has not already run.
        if (canAutoScroll && !s_isAutoScrolled)
        {
            s_isAutoScrolled = true;
            UIScrollView scrollView = trans.GetComponent<UIScrollView>();
            WJNGUITools.ScrollViewAutoScroll(scrollView, 5);
        }

        Invoke("CheckAchievementComplete", 1);        
    }

    void CheckAchievementComplete()
    {
        // Every template key is checked, so several rewards can be paid in one call.
        DataCenter.AchievementData achievementData = DataManager.DataCenter.Achievement;
        Dictionary<string, AchievementTemplate>.KeyCollection keys = AchievementTemplate.Dic().Keys;
        float percentage;
        foreach (string key in keys)
        {
            percentage = achievementData.GetAchievementPercentage(key);
            if (percentage >= 1 && achievementData.IsPopupCompletedDialog(key) == false)
            {
                AchievementTemplate achievementTem = AchievementTemplate.Tem(key);
                // Marking the achievement paid before adding coins stops both this method and
                // AchievementCenter's poll from treating it as pending again.
                achievementData.SetPopupCompletedDialog(key, true);

                // The screen centre, projected at depth 1 through the main camera, is the world
                // point the coins fly from.
                Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 1f));
                DataManager.DataCenter.Coins.AddCoins(achievementTem.Coins, pos, false, false, true);

                Common.PlaySoundEffectOneShot("Home:1018");
                WJUtils.UmengEvent("achievementGet", key);
            }
        }
    }

    public void Show()
    {
        WJUtils.HideAds();
        Common.PlaySoundEffectOneShot("Home:1011");

        GameObject contentObject = transform.Find("Content").gameObject;
        WJAction.ActionShowDialog(contentObject, WJAction.DialogAnimationType.ScaleEaseBack,
            delegate(GameObject go)
            {
                // Ads are hidden again once the opening animation finishes.
                WJUtils.HideAds();
            }
        );
    }

    public void Hide()
    {
        Common.PlaySoundEffectOneShot("Home:1011_1");

        GameObject contentObject = transform.Find("Content").gameObject;
        WJAction.ActionHideDialog(contentObject, WJAction.DialogAnimationType.ScaleEaseBack,
            delegate(GameObject go)
            {
                // Ads return only after the closing animation. Destroying the object lets
                // ShowDialog create a fresh dialog next time.
                Common.ShowAdsLastPos();
                Destroy(gameObject);
            }
        );
    }

    public void OnButtonClick()
    {
        // Shared click handler: only the button named ButtonClose does anything.
        string buttonName = WJNGUIEventDelegate.Current.name;
        if (buttonName == "ButtonClose")
        {
            Hide();
        }
    }
}
