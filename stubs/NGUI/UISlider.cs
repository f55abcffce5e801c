// Stand-in for the NGUI UI library: a slider or progress bar holding a value from 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
