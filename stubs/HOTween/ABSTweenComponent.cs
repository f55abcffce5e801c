// Stand-in for the HOTween tween library: the shared base of tweeners and sequences, callbacks and their event.
using System;

namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent e);
	}

	// A Tweener or a Sequence: time, loops, pause, kill and the OnComplete callbacks.
	public abstract class ABSTweenComponent
	{
		// Number of loops; -1 loops forever.
		public int loops = 1;
		public LoopType loopType = LoopType.Restart;

		internal float delay;
		// Time played, delay included.
		internal float elapsed;
		// Where it starts inside its sequence.
		internal float seqStart;
		// The sequence that plays it, or null when HOTween plays it.
		internal Sequence sequence;
		internal bool started;
		internal bool killed;

		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;

		bool m_paused;
		bool m_complete;
		int m_lastLoop;

		public bool isPaused { get { return m_paused; } }
		public bool isComplete { get { return m_complete; } }

		// Length of one loop, delay excluded.
		internal abstract float loopDuration { get; }

		// Delay and all loops; an endless one counts a single loop.
		internal float fullDuration { get { return delay + loopDuration * Math.Max(loops, 1); } }

		public void Play()
		{
			m_paused = false;
		}

		public void PlayForward()
		{
			m_paused = false;
		}

		public void Pause()
		{
			m_paused = true;
		}

		public void Kill()
		{
			if (killed)
				return;
			killed = true;
			HOTween.Remove(this);
		}

		// Jumps to the end of the last loop; an endless one cannot end.
		internal void Complete()
		{
			if (killed || loops < 0)
				return;
			elapsed = fullDuration;
			Render(elapsed);
		}

		// Moves on a tween that HOTween plays itself.
		internal void Update(float dt)
		{
			elapsed += dt;
			Render(elapsed);
		}

		internal abstract bool HasTarget(object target);

		// Reads the start values, when the delay is over.
		internal virtual void Startup()
		{
		}

		// Sets the values at a time inside one loop, played forwards.
		internal abstract void ApplyLoopTime(float t);

		// Sets the values at a time (delay included) and calls OnComplete on reaching the end.
		internal virtual void Render(float time)
		{
			if (time < delay)
			{
				// A started tween that is rewound shows its start.
				if (started)
				{
					m_lastLoop = 0;
					m_complete = false;
					ApplyLoopTime(0f);
				}
				return;
			}
			if (!started)
			{
				started = true;
				Startup();
				if (killed)
					return;
			}
			float d = loopDuration;
			float local = time - delay;
			bool end = d <= 0f || (loops >= 0 && local >= d * loops);
			int loop;
			float t;
			if (end)
			{
				loop = Math.Max(loops, 1) - 1;
				t = d;
			}
			else
			{
				loop = (int)(local / d);
				t = local - loop * d;
			}
			// A loop passed over in this step is first shown at its end.
			if (loop > m_lastLoop)
				ApplyLoopTime(IsBackwards(loop - 1) ? 0f : d);
			m_lastLoop = loop;
			if (killed)
				return;
			ApplyLoopTime(IsBackwards(loop) ? d - t : t);
			if (killed)
				return;
			if (!end)
			{
				m_complete = false;
				return;
			}
			if (m_complete)
				return;
			m_complete = true;
			if (sequence == null)
				HOTween.Remove(this);
			if (onComplete != null)
				onComplete();
			if (onCompleteWParms != null)
				onCompleteWParms(new TweenEvent(this, onCompleteParms));
		}

		bool IsBackwards(int loop)
		{
			return loopType == LoopType.Yoyo && loop % 2 == 1;
		}
	}
}

namespace Holoville.HOTween
{
	using Holoville.HOTween.Core;

	// What a callback with parameters receives.
	public class TweenEvent
	{
		readonly ABSTweenComponent m_tween;
		readonly object[] m_parms;

		internal TweenEvent(ABSTweenComponent tween, object[] parms)
		{
			m_tween = tween;
			m_parms = parms;
		}

		public ABSTweenComponent tween { get { return m_tween; } }

		// The parameters given with the callback.
		public object[] parms { get { return m_parms; } }
	}
}
