/*
 * Calls Refresh in Update only while the flag is set, then clears it. Starting dirty makes the
 * first frame refresh.
 */
using UnityEngine;

public class DirtyObject : MonoBehaviour
{
    protected bool mIsDirty = true;

    public bool IsDirty
    {
        get
        {
            return mIsDirty;
        }
        set
        {
            mIsDirty = value;
        }
    }

    public void Dirty()
    {
        IsDirty = true;
    }

    protected virtual void Refresh()
    {

    }

    void Update()
    {
        if (mIsDirty)
        {
            Refresh();
            mIsDirty = false;
        }
    }
}
