/*
 * Polls achievement progress every two seconds, starting three seconds after Start. When an
 * achievement's percentage is exactly 1 and its completion popup is still unmarked, it plays a
 * sound and opens the achievement dialog, at most once per poll. ShowDialog ignores the call while
 * a dialog is already open.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementCenter : MonoBehaviour
{
    void Start()
    {
        InvokeRepeating("CheckAchievementTimer", 3f, 2f);
    }

    void CheckAchievementTimer()
    {
        DataCenter.AchievementData achievementData = DataManager.DataCenter.Achievement;
        Dictionary<string, AchievementTemplate>.KeyCollection keys = AchievementTemplate.Dic().Keys;
        foreach (string key in keys)
        {
            if (achievementData.IsPopupCompletedDialog(key) == false && achievementData.GetAchievementPercentage(key) == 1)
            {
                Common.PlaySoundEffectOneShot("Home:1024");
                AchievementDialog.ShowDialog();
                break;
            }
        }
    }
}
