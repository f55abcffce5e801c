using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scratch surface over the screen. A drag on it reports its force (the move in fractions of
/// the screen) and, over HitTarget, a hit. The strokes it is given are kept as lines in screen
/// fractions (0 to 1), coloured from TopColor to BottomColor.
/// </summary>
public class Scratch : MonoBehaviour
{
    public delegate void EventScratchDragBegin(Scratch sender);
    public delegate void EventScratchDragMoving(Scratch sender, Vector2 force);
    public delegate void EventTriggerHit(Vector2 force, Vector2 hitPoint, GameObject hitGo);
    public event EventScratchDragBegin OnScratchDragBegin;
    public event EventScratchDragMoving OnScratchDragMoving;
    public event EventTriggerHit OnTriggerHit;

    public Color TopColor = Color.white;
    public Color BottomColor = Color.white;
    public GameObject HitTarget = null;

    // One stroke: its ends and the colours it was drawn with.
    protected class Line
    {
        public Vector2 From;
        public Vector2 To;
        public Color Top;
        public Color Bottom;
    }

    protected List<Line> mLines = new List<Line>();
    protected bool mIsEnable = true;
    protected UIWidget mFollow = null;
    protected Vector2 mFollowOffset = Vector2.zero;
    protected Vector2 mFollowLast = Vector2.zero;

    /// <summary>
    /// Off, the surface lets touches through to what lies under it and reports nothing.
    /// </summary>
    public bool IsEnable
    {
        get { return mIsEnable; }
        set
        {
            mIsEnable = value;
            if (collider != null)
            {
                collider.enabled = value;
            }
        }
    }

    public void AddScratch(Vector2 from, Vector2 to)
    {
        Line line = new Line();
        line.From = from;
        line.To = to;
        line.Top = TopColor;
        line.Bottom = BottomColor;
        mLines.Add(line);
    }

    public void Clear()
    {
        mLines.Clear();
    }

    /// <summary>
    /// Draws a stroke behind the widget as it moves, the offset being in screen fractions, so a
    /// moving hint seems to scratch. Null stops it.
    /// </summary>
    public void Follow2DObject(UIWidget target, Vector2 offset = default(Vector2))
    {
        mFollow = target;
        mFollowOffset = offset;
        if (mFollow != null)
        {
            mFollowLast = FollowPoint();
        }
    }

    protected Vector2 FollowPoint()
    {
        Vector3 screenPoint = UICamera.mainCamera.WorldToScreenPoint(mFollow.transform.position);
        return new Vector2(screenPoint.x / Screen.width, screenPoint.y / Screen.height) + mFollowOffset;
    }

    void Update()
    {
        if (mFollow != null)
        {
            Vector2 point = FollowPoint();
            if (point != mFollowLast)
            {
                AddScratch(mFollowLast, point);
            }
            mFollowLast = point;
        }
    }

    void OnDragStart()
    {
        if (mIsEnable && OnScratchDragBegin != null)
        {
            OnScratchDragBegin(this);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!mIsEnable)
        {
            return;
        }
        Vector2 force = new Vector2(delta.x / Screen.width, delta.y / Screen.height);
        if (OnScratchDragMoving != null)
        {
            OnScratchDragMoving(this, force);
        }
        // Only a drag over the target hits it.
        Vector2 point = UICamera.currentTouch.pos;
        if (HitTarget != null && OnTriggerHit != null && WJUtils.IsScreenPointHitGameObject(point, HitTarget))
        {
            OnTriggerHit(force, point, HitTarget);
        }
    }
}
