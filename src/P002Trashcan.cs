using UnityEngine;

/// <summary>
/// The bucket that takes the rubbish: it opens while a piece is held and closes when it is let go
/// or dropped in. TriggerPoint, its "point" child, is where the rubbish falls in.
/// </summary>
public class P002Trashcan : Entity
{
    public GameObject TriggerPoint;

    protected P002TrashcanState mState = P002TrashcanState.begin;

    /// <summary>
    /// Setting the same state again does nothing; open and close play the clip of that name.
    /// </summary>
    public P002TrashcanState State
    {
        get
        {
            return mState;
        }
        set
        {
            if (mState != value)
            {
                mState = value;
                PlayAnimation(mState.ToString(), 0.1f);
            }
        }
    }

    void Awake()
    {
        TriggerPoint = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "point");
    }
}
