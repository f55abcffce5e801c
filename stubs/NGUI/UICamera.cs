// Stand-in for the NGUI UI library: the UI camera and the state of the touch whose event is being sent.
// Events (OnPress, OnClick, OnDrag, ...) are sent by the host with SendMessage; it sets currentTouch,
// currentTouchID and lastHit first.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // One touch (or the mouse): where it is and what it acts on.
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject pressed;
        public GameObject dragged;
        public bool dragStarted;
    }

    // Every enabled UI camera, the first being the main one.
    protected static List<UICamera> s_list = new List<UICamera>();

    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -1;
    // What the current touch hit.
    public static RaycastHit lastHit;

    public bool allowMultiTouch = true;

    public static Camera mainCamera
    {
        get { return s_list.Count > 0 ? s_list[0].GetComponent<Camera>() : null; }
    }

    protected virtual void OnEnable()
    {
        s_list.Add(this);
    }

    protected virtual void OnDisable()
    {
        s_list.Remove(this);
    }
}
