/*
 * A spray tool that emits particles while dragged and exposes marker children for hit tests. Drag
 * start plays the spray sound and turns emission on. Drag end and go-back turn emission off, and
 * P001Scene stops the sound.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class P001Spray : P001ToolItem
{
    public ParticleEmitter FX;

    public List<GameObject> Points = new List<GameObject>();

    void Start()
    {
        FX.emit = false;

        // Looks for "point0" to "point9" and skips missing names, so Points holds only the markers
        // that were found, in order. Indices passed to PointInScreen must be below Points.Count.
        for (int i = 0; i < 10; i++)
        {
            GameObject point = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "point" + i);
            if (point != null)
            {
                Points.Add(point);
            }
        }
    }

    public Vector3 PointInScreen(int index)
    {
        Camera camera = UICamera.mainCamera.GetComponent<Camera>();
        return camera.WorldToScreenPoint(Points[index].transform.position);
    }

    protected override void OnNotifyDragStart()
    {
        base.OnNotifyDragStart();
        Common.PlaySoundEffect("P001:1008");
        FX.emit = true;
    }

    protected override void OnNotifyDragEnd()
    {
        base.OnNotifyDragEnd();

        FX.emit = false;
    }

    protected override void OnNotifyGoBack()
    {
        base.OnNotifyGoBack();
        FX.emit = false;
    }

}
