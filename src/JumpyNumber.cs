/*
 * Makes a label count toward ResultValue. On each tick at least TickTime seconds apart, the shown
 * value moves by JumpyFactor of the remaining gap, never by less than 1, and the label is
 * rewritten.
 */
using UnityEngine;

/// <summary>
/// Number jumping animation
/// </summary>
[RequireComponent(typeof(UILabel))]
public class JumpyNumber : MonoBehaviour 
{
	#region Local members

	protected int mValue = 0;
	protected float mTickDelta = 0.0f;
	public int ResultValue = 0;
	public float TickTime = 0.1f;
	public float JumpyFactor = 0.2f;

	#endregion


	private void Update()
	{
		//tick
		mTickDelta += Time.deltaTime;
		if( mTickDelta > TickTime )
		{
			mTickDelta = 0.0f;
            
            if (ResultValue != mValue)
            {
                int delta = ResultValue - mValue;
                // Example: from 0 to 100 with factor 0.2 the steps are 20, then 16, then 12 (12.8
                // truncated), so the label shows 20, 36 and 48, and the steps shrink to 1 near the
                // target.
                int step = Mathf.Max(1, (int)(Mathf.Abs(delta) * JumpyFactor));
                step *= (delta / Mathf.Abs(delta));
                mValue += step;
            }

            GetComponent<UILabel>().text = mValue.ToString();
		}
	}
}
