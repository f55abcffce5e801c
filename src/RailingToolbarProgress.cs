/*
 * Fills a slider with the elapsed share of a duration counted from a start time. It refreshes
 * every half second while enabled, and once more right when started. The fill is clamped to 0–1,
 * and before a start is set, the MaxValue start time keeps it at 0.
 */
using UnityEngine;

public class RailingToolbarProgress : MonoBehaviour 
{
    #region Field

    public UISlider Slider;

    #endregion


    #region Local members

    private System.DateTime m_startTime = System.DateTime.MaxValue;
    private float m_duration;

    #endregion


    #region Unity methods

    private void OnEnable()
    {
        InvokeRepeating("RefreshProgress", 0f, 0.5f);
    }

    private void OnDisable()
    {
        CancelInvoke("RefreshProgress");
    }

    private void RefreshProgress()
    {
        float delta = (float)(System.DateTime.Now - m_startTime).TotalSeconds;
        float percent = delta / m_duration;
        Slider.value = Mathf.Clamp01(percent);
    }

    #endregion

    public void StartByStartTimeEndTime(System.DateTime startTime, float duration)
    {
        m_startTime = startTime;
        m_duration = duration;

        RefreshProgress();
    }
}
