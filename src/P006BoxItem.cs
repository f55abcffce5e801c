using UnityEngine;

/// <summary>
/// The box of the crazy-mode item, with the star inside. Scratch hits wear it down and it breaks
/// at the last one.
/// </summary>
public class P006BoxItem : MonoBehaviour
{
    public delegate void EventBroken(P006BoxItem sender);
    public event EventBroken OnBroken;

    public GameObject Star = null;
    public int HitsToBreak = 10;
    protected int mHits = 0;

    public void Hit()
    {
        ++mHits;
        // Breaks once; later hits on the broken box do nothing.
        if (mHits == HitsToBreak && OnBroken != null)
        {
            OnBroken(this);
        }
    }
}
