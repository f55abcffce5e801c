// Stand-in for the HOTween tween library: tweens played one after another.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	// Plays its tweens in the order they were appended; it waits paused until Play.
	public class Sequence : ABSTweenComponent
	{
		readonly List<ABSTweenComponent> m_items = new List<ABSTweenComponent>();
		float m_duration;

		public Sequence() : this(null)
		{
		}

		public Sequence(SequenceParms parms)
		{
			if (parms != null)
			{
				onCompleteWParms = parms.onCompleteWParms;
				onCompleteParms = parms.onCompleteParms;
			}
			Pause();
			HOTween.Add(this);
		}

		// Puts a tween after the ones already there; from now on the sequence plays it.
		public void Append(ABSTweenComponent tween)
		{
			HOTween.Remove(tween);
			tween.sequence = this;
			tween.seqStart = m_duration;
			m_duration += tween.fullDuration;
			m_items.Add(tween);
		}

		internal override float loopDuration { get { return m_duration; } }

		internal override bool HasTarget(object target)
		{
			foreach (ABSTweenComponent item in m_items)
				if (!item.killed && item.HasTarget(target))
					return true;
			return false;
		}

		// Kills the tweens of that target; the sequence dies when none is left.
		internal void KillTarget(object target)
		{
			bool alive = false;
			foreach (ABSTweenComponent item in m_items)
			{
				if (!item.killed && item.HasTarget(target))
					item.Kill();
				alive |= !item.killed;
			}
			if (!alive)
				Kill();
		}

		internal override void ApplyLoopTime(float t)
		{
			// Started tweens not reached yet go back to their start, the latest first so the
			// earliest start wins,
			for (int i = m_items.Count - 1; i >= 0; i--)
			{
				ABSTweenComponent item = m_items[i];
				if (!item.killed && item.started && item.seqStart > t)
					item.Render(0f);
			}
			// then the others take their own time, in order.
			for (int i = 0; i < m_items.Count && !killed; i++)
			{
				ABSTweenComponent item = m_items[i];
				if (!item.killed && item.seqStart <= t)
					item.Render(t - item.seqStart);
			}
		}
	}
}
