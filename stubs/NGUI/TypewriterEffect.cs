// Stand-in for the NGUI UI library: shows the text of the label beside it a few characters at a time.
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    protected string mFullText = "";
    protected int mShown = 0;
    protected float mTime = 0f;
    protected bool mReset = true;

    // Starts again with the label's current text.
    public void Reset()
    {
        mReset = true;
    }

    protected virtual void Update()
    {
        UILabel label = GetComponent<UILabel>();
        if (label == null)
            return;
        if (mReset)
        {
            mReset = false;
            mFullText = label.text;
            mShown = 0;
            mTime = 0f;
            label.text = "";
        }
        if (mShown >= mFullText.Length)
            return;
        mTime += Time.deltaTime;
        int shown = Mathf.Min(mFullText.Length, (int)(mTime * Mathf.Max(charsPerSecond, 1)));
        if (shown != mShown)
        {
            mShown = shown;
            label.text = mFullText.Substring(0, mShown);
        }
    }
}
