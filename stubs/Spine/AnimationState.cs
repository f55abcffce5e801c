// Stand-in for the Spine runtime: the tracks of animations a skeleton plays, with their events.
using System.Collections.Generic;

namespace Spine {
/// <summary>
/// Keeps one animation per track and a queue after it. The animation data is art that is not
/// here, so every animation lasts Duration seconds.
/// </summary>
public class AnimationState {
	public const float Duration = 1f;

	public delegate void CompleteDelegate (AnimationState state, int trackIndex, int loopCount);

	/// <summary>
	/// Fires when an animation reaches its end: once if it does not loop, else at each loop.
	/// </summary>
	public event CompleteDelegate Complete;

	List<TrackEntry> tracks = new List<TrackEntry>();

	public TrackEntry GetCurrent (int trackIndex) {
		return trackIndex < tracks.Count ? tracks[trackIndex] : null;
	}

	/// <summary>
	/// Starts the animation now, dropping what the track played or had queued.
	/// </summary>
	public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
		TrackEntry entry = new TrackEntry(animationName, loop, 0);
		while (tracks.Count <= trackIndex)
			tracks.Add(null);
		tracks[trackIndex] = entry;
		return entry;
	}

	/// <summary>
	/// Queues the animation after the last one of the track; on an empty track it starts now.
	/// It starts delay seconds after the one before it started, or when that one ends if delay <= 0.
	/// </summary>
	public TrackEntry AddAnimation (int trackIndex, string animationName, bool loop, float delay) {
		TrackEntry last = GetCurrent(trackIndex);
		if (last == null)
			return SetAnimation(trackIndex, animationName, loop);
		while (last.Next != null)
			last = last.Next;
		last.Next = new TrackEntry(animationName, loop, delay);
		return last.Next;
	}

	public void ClearTracks () {
		tracks.Clear();
	}

	/// <summary>
	/// Moves every track on by delta seconds, firing Complete and starting queued animations.
	/// </summary>
	public void Update (float delta) {
		for (int i = 0; i < tracks.Count; i++) {
			TrackEntry current = tracks[i];
			if (current == null)
				continue;
			float before = current.Time;
			current.Time += delta;
			int loopsBefore = (int)(before / Duration);
			int loopsNow = (int)(current.Time / Duration);
			if (loopsNow > loopsBefore && (current.Loop || loopsBefore == 0) && Complete != null)
				Complete(this, i, current.Loop ? loopsNow : 1);
			// A handler may have set another animation on this track.
			if (i >= tracks.Count || tracks[i] != current || current.Next == null)
				continue;
			float start = current.Next.Delay > 0 ? current.Next.Delay : Duration;
			if (current.Time >= start) {
				current.Next.Time = current.Time - start;
				tracks[i] = current.Next;
			}
		}
	}
}

/// <summary>
/// One animation on a track: its name, loop flag, time played and the animation queued after it.
/// </summary>
public class TrackEntry {
	public string AnimationName;
	public bool Loop;
	public float Delay;
	public float Time;
	public TrackEntry Next;

	public TrackEntry (string animationName, bool loop, float delay) {
		AnimationName = animationName;
		Loop = loop;
		Delay = delay;
	}
}
}
