// Stand-in for the Spine runtime (spine-unity): the component that plays a skeleton's animations.
using UnityEngine;
using Spine;

/// <summary>
/// Plays named animations on its state; the skeleton art is not drawn. Callers show and hide it
/// through its renderer.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class SkeletonAnimation : MonoBehaviour
{
	public bool loop;
	public float timeScale = 1;

	// Made in Awake, so a copied object gets its own.
	[System.NonSerialized]
	public Spine.AnimationState state;
	[System.NonSerialized]
	public Skeleton skeleton;

	/// <summary>
	/// The animation on track 0. Setting it starts that animation with the loop flag.
	/// </summary>
	public string AnimationName
	{
		get
		{
			TrackEntry entry = state.GetCurrent(0);
			return entry == null ? null : entry.AnimationName;
		}
		set
		{
			if (string.IsNullOrEmpty(value))
				state.ClearTracks();
			else
				state.SetAnimation(0, value, loop);
		}
	}

	void Awake()
	{
		state = new Spine.AnimationState();
		skeleton = new Skeleton();
	}

	void Update()
	{
		state.Update(Time.deltaTime * timeScale);
	}
}
