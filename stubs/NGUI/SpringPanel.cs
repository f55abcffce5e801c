// Stand-in for the NGUI UI library: moves a panel toward a target position over the frames, slowing as it nears.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
            sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    protected virtual void Update()
    {
        Vector3 before = transform.localPosition;
        // Each frame covers a part of the way left; the stronger the spring, the larger the part.
        float f = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
        Vector3 after = before + (target - before) * f;
        if ((target - after).sqrMagnitude < 0.0001f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        // The clip region stays in place on screen.
        UIPanel p = GetComponent<UIPanel>();
        if (p != null)
            p.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
    }
}
