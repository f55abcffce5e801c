/*
 * Fills and runs the task panel. On Awake it reads the current task's items and award from
 * DataManager, fills the ButtonTaskItem rows and works out whether every item is covered. Button
 * clicks are sorted by the clicked object's name and reported through OnEventCallback. Hide plays
 * the close animation, then reports a closing command and destroys the panel. The static IsShowing
 * flag is set in Show and cleared when the panel closes, so callers can avoid opening a second
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务面板
/// </summary>
public class TaskDialog : MonoBehaviour
{
    /// <summary>
    /// 事件命令
    /// </summary>
    public enum ButtonCommand
    {
        GiveUp,                     // 放弃任务
        Ready,                      // 准备完毕
        Closed,                     // 关闭
        ClosedForAward,             // 准备给予奖励
        ClosedForGiveUp,            // 放弃任务后关闭
    }

    /// <summary>
    /// 事件回调
    /// </summary>
    public OnTaskDialogCallbackDelegate OnEventCallback;
    public delegate void OnTaskDialogCallbackDelegate(ButtonCommand command, TaskDialog dialog);

    /// <summary>
    /// Starts true and turns false when the task is not Running or any item is short; only the
    /// Ready button reads it.
    /// </summary>
    private bool m_isReady = true;      // 是否准备完毕
    private bool m_isHidden = false;    // Closed through Hide

    public static bool IsShowing = false;   // 是否正显示？为了避免多开

    private void Awake()
    {
        DataCenter.TaskData task = DataManager.DataCenter.Task;
        if (task.CurrentTaskStatus != DataCenter.TaskStatus.Running)
        {
            // Outside the Running status the rows are left unfilled, and Ready shows the not-ready
            // message.
            m_isReady = false;
            return;
        }

        Transform content = transform.Find("Content");
        
        // 显示奖励金币
        content.Find("LabelAwardCoins").GetComponent<UILabel>().text = "+" + task.GetCurrentTaskAwardCoins();

        // 显示清单
        List<DataCenter.TaskInfo> tasks = task.GetCurrentTaskItems();
        for (int i = 0; i < tasks.Count; i++)
        {
            DataCenter.TaskInfo info = tasks[i];
            // Item i fills the row named ButtonTaskItem(i+1), so the prefab needs one row for each
            // task item.
            Transform item = content.Find("ButtonTaskItem" + (i + 1));
            TaskTemplate tem = TaskTemplate.Tem(info.TaskItemId);

            UISprite icon = item.Find("Icon").GetComponent<UISprite>();
            icon.spriteName = tem.IconSprite;
            icon.MakePixelPerfect();

            UISprite title = item.Find("Title").GetComponent<UISprite>();
            title.spriteName = tem.TitleSprite;
            title.MakePixelPerfect();

            int num = 0;
            if (string.IsNullOrEmpty(tem.RepertoryGoodsID))
            {
                num = task.GetTaskItemValue(info.TaskItemId);
            }
            else
            {
                num = DataManager.DataCenter.Repertory.GetGoodsCount(tem.RepertoryGoodsID);
            }
            // 已经有的数量/一共需要的数量
            UILabel label = item.Find("Label").GetComponent<UILabel>();
            label.text = num + "/" + info.NeedCount;

            // 够多，显示完成标志
            if (num >= info.NeedCount)
            {
                label.color = Color.green;
                // A finished row gets a green count and loses its collider, so clicking it no
                // longer jumps to the item's game or location.
                item.collider.enabled = false;
            }
            else
            {
                m_isReady = false;
            }
        }
    }

    private void OnDestroy()
    {
        // A panel that closed through Hide has cleared the flag already, and another panel may
        // be showing by now.
        if (!m_isHidden)
            IsShowing = false;
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        WJUtils.HideAds();

        IsShowing = true;

        Common.PlaySoundEffectOneShot("Home:1011");
        
        GameObject go = transform.Find("Content").gameObject;
        WJAction.ActionShowDialog(go, WJAction.DialogAnimationType.ScaleEaseBack, delegate(GameObject go1)
        {
            WJUtils.HideAds();
        });
    }

    /// <summary>
    /// 隐藏并通知事件改变
    /// </summary>
    public void Hide(ButtonCommand cmd = ButtonCommand.Closed)
    {
        Common.PlaySoundEffectOneShot("Home:1011_1");

        GameObject go = transform.Find("Content").gameObject;
        WJAction.ActionHideDialog(go, WJAction.DialogAnimationType.ScaleEaseBack, delegate(GameObject go1)
        {
            // These steps run only after the hide animation ends. The flag is cleared before the
            // command is reported, so a callback that opens a new panel sees IsShowing false; the
            // panel is then destroyed.
            Common.ShowAdsLastPos();
            IsShowing = false;
            m_isHidden = true;
            if (OnEventCallback != null)
            {
                OnEventCallback(cmd, this);
            }
            Destroy(gameObject);
        });
    }

    /// <summary>
    /// 按钮事件回调
    /// </summary>
    public void OnTaskDialogButtonClick()
    {
        string name = WJNGUIEventDelegate.Current.name;
        if (name == "ButtonClose")
        {
            // Close returns before the click sound below; Hide plays its own sound.
            Hide(ButtonCommand.Closed);
            return;
        }

        Common.PlaySoundEffectOneShot("Home:1008");

        if (name == "ButtonGiveUp")
        {
            // Give up is reported only after the player confirms; the receiver then calls
            // Hide(ClosedForGiveUp).
            MessageBoxDialog.ShowMessageYesNo(MessageTemplate.Tem("C003").Text, delegate(MessageBoxDialog.MessageBoxResult result)
            {
                if (result == MessageBoxDialog.MessageBoxResult.Yes)
                {
                    if (OnEventCallback != null)
                    {
                        OnEventCallback(ButtonCommand.GiveUp, this);
                    }
                }
            });
        }
        else if (name == "ButtonReady")
        {
            if (m_isReady)
            {
                if (OnEventCallback != null)
                {
                    OnEventCallback(ButtonCommand.Ready, this);
                }
            }
            else
            {
                // 没有准备好
                MessageBoxDialog.ShowMessage(MessageTemplate.Tem("C010").Text);
            }
        }
        else if (name.StartsWith("ButtonTaskItem"))
        {
            // 在点某个物体的时候，移动到该位置，并将界面关闭
            int id = int.Parse(name.Substring(14)) - 1;
            // "ButtonTaskItem" is 14 characters, so the row number follows it; for example,
            // ButtonTaskItem2 gives id 1, the second current task item.
            DataCenter.TaskData task = DataManager.DataCenter.Task;
            string itemKey = task.GetCurrentTaskItems()[id].TaskItemId;

            // 若游戏ID为空，则是移动。否则进入游戏
            TaskTemplate tem = TaskTemplate.Tem(itemKey);
            string gameID = tem.GameID;
            string gameData = tem.GameParam;
            if (string.IsNullOrEmpty(gameID))
            {
                // With no game ID the panel closes and the screen scrolls to the scene object
                // named by GameParam.
                Hide();
                WJMoveZoomScreen.Current.MoveScreenCenterTo(GameObject.Find(gameData).transform.position);
            }
            else
            {
                Common.OpenGame(gameID, gameData);
            }
        }
    }
}
