// Stand-in for the NGUI UI library: the root of a UI tree, scaled so one unit is one virtual pixel.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    // Every enabled root.
    public static List<UIRoot> list = new List<UIRoot>();

    // The height of the screen in virtual pixels.
    public int manualHeight = 768;

    // Virtual pixels per screen pixel.
    public float pixelSizeAdjustment
    {
        get { return (float)manualHeight / Screen.height; }
    }

    protected virtual void OnEnable()
    {
        list.Add(this);
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }

    protected virtual void Update()
    {
        // The UI camera shows two units of height, so the root scales the virtual height to that.
        float s = 2f / manualHeight;
        transform.localScale = new Vector3(s, s, s);
    }
}
