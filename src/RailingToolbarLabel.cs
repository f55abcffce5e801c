/*
 * Switches a toolbar label between the text it had when first read and a mm:ss countdown that
 * updates once per second. IsButtonEnabled stays false while the countdown runs. Init caches the
 * label and its default text on first use, so either public method works even if called before
 * Awake.
 */
using UnityEngine;

/// <summary>
/// This class controls the label in each toolbar.
/// </summary>
public class RailingToolbarLabel : MonoBehaviour
{
    private string m_defaultText;
    private UILabel m_label;

    private int m_waitTime;

    public bool IsButtonEnabled = true;

	#region Methods

	// Use this for initialization
	private void Awake()
	{
        Init();
	}

    private void Init()
    {
        if (!m_label)
        {
            m_label = GetComponent<UILabel>();
            m_defaultText = m_label.text;
        }
    }

	public void ShowNormalText()
	{
        Init();

        m_label.text = m_defaultText;

        CancelInvoke("RefreshLabelTime");

        SetButtonEnabled(true);
	}

    /// <summary>
    /// Example: t = 75 shows 01:15 at once and 01:14 a second later. When the count reaches 0 the
    /// default text returns, so 00:00 is never shown.
    /// </summary>
    public void ShowTimeout(int t)
    {
        Init();

        SetButtonEnabled(false);

        m_waitTime = t;

        RefreshLabelTime();

        CancelInvoke("RefreshLabelTime");
        InvokeRepeating("RefreshLabelTime", 1.0f, 1.0f);
    }

    private void RefreshLabelTime()
    {
        if (m_waitTime <= 0)
        {
            SetButtonEnabled(true);
            ShowNormalText();
            CancelInvoke("RefreshLabelTime");
        }
        else
        {
            int iMin = m_waitTime / 60;
            int iSec = m_waitTime % 60;
            m_label.text = string.Format("{0:D2}:{1:D2}", iMin, iSec);

            m_waitTime--;
        }
    }

    private void SetButtonEnabled(bool value)
	{
        IsButtonEnabled = value;
	}

	#endregion
}
