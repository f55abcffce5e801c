/*
 * A water sprayer. It collects up to ten "point0" to "point9" markers for hit tests, toggles the
 * emitter on the "effect" child of Item together with a sound, and slides vertically. Enter tweens
 * to local y 0 with no delay, and Leave tweens to y -170 after the given delay.
 */
using System.Collections.Generic;
using UnityEngine;

public class P002WaterPie : MonoBehaviour
{
	public DragItem Item;
	public List<GameObject> Points = new List<GameObject>();

	void Start()
	{
		for (int i = 0; i < 10; i ++)
		{
			GameObject point = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "point" + i);
			if (point != null)
			{
				// Missing markers are skipped, so indices passed to PointInScreen must be below
				// Points.Count.
				Points.Add(point);
			}
		}
	}

	public Vector3 PointInScreen(int index)
	{
		Camera camera = UICamera.mainCamera.GetComponent<Camera>();
		return camera.WorldToScreenPoint(Points[index].transform.position);
	}

	public void StartSprayWater()
	{
		// The effect is searched under Item's object, not this one, each time spraying starts or
		// stops.
		GameObject effect = WJUtils.FindGameObjectByNameInAllChildren(Item.gameObject, "effect");
		ParticleEmitter emitter = effect.GetComponent<ParticleEmitter>();
		emitter.emit = true;

		Common.PlaySoundEffect("P002:1006");
	}

	public void StopSprayWater() 
	{
		GameObject effect = WJUtils.FindGameObjectByNameInAllChildren(Item.gameObject, "effect");
		ParticleEmitter emitter = effect.GetComponent<ParticleEmitter>();
		emitter.emit = false;

		Common.StopSoundEffect("P002:1006");
	}

    public void Enter()
    {
        Common.PlaySoundEffect("P002:1004");

        // Both moves take 0.3 s, keep x and z, and play the same sound.
        MoveYTo(0, 0);
    }

    public void Leave(float delay)
    {
        Common.PlaySoundEffect("P002:1004");

        MoveYTo(-170, delay);
    }

    protected void MoveYTo(float y, float delay)
    {
        Transform trans = gameObject.transform;
        Holoville.HOTween.TweenParms param = new Holoville.HOTween.TweenParms();
        param.Prop("localPosition", new Vector3(trans.localPosition.x, y, trans.localPosition.z));
        param.Delay(delay);
        Holoville.HOTween.HOTween.To(trans, 0.3f, param);
    }
}
