// Stand-in for the HOTween tween library: the entry point and the hidden object that moves every tween.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		// Tweeners and sequences played by HOTween itself (not those inside a sequence).
		static readonly List<ABSTweenComponent> s_tweens = new List<ABSTweenComponent>();
		static HOTweenDriver s_driver;

		// A new tweener, playing at once.
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener tweener = new Tweener(target, duration, parms);
			Add(tweener);
			return tweener;
		}

		public static Tweener To(object target, float duration, string propName, object endValue)
		{
			return To(target, duration, new TweenParms().Prop(propName, endValue));
		}

		public static Tweener To(object target, float duration, string propName, object endValue, bool isRelative, EaseType easeType, float delay)
		{
			return To(target, duration, new TweenParms().Prop(propName, endValue, isRelative).Ease(easeType).Delay(delay));
		}

		public static void Kill()
		{
			foreach (ABSTweenComponent tween in s_tweens.ToArray())
				tween.Kill();
		}

		// Kills the tweens of that target, also inside sequences.
		public static void Kill(object target)
		{
			foreach (ABSTweenComponent tween in s_tweens.ToArray())
			{
				Sequence sequence = tween as Sequence;
				if (sequence != null)
					sequence.KillTarget(target);
				else if (tween.HasTarget(target))
					tween.Kill();
			}
		}

		// True while a tween of that target plays (not paused, not complete).
		public static bool IsTweening(object target)
		{
			foreach (ABSTweenComponent tween in s_tweens)
				if (!tween.isPaused && !tween.isComplete && tween.HasTarget(target))
					return true;
			return false;
		}

		public static void Play(object target)
		{
			foreach (ABSTweenComponent tween in s_tweens.ToArray())
				if (tween.HasTarget(target))
					tween.Play();
		}

		public static void Pause(object target)
		{
			foreach (ABSTweenComponent tween in s_tweens.ToArray())
				if (tween.HasTarget(target))
					tween.Pause();
		}

		// Sends the tweens of that target to their end, with their OnComplete.
		public static void Complete(object target)
		{
			foreach (ABSTweenComponent tween in s_tweens.ToArray())
				if (tween.HasTarget(target))
					tween.Complete();
		}

		internal static void Add(ABSTweenComponent tween)
		{
			if (s_driver == null)
			{
				// A driver destroyed with its world takes that world's tweens with it.
				if (!ReferenceEquals(s_driver, null))
					s_tweens.Clear();
				GameObject go = new GameObject("HOTween");
				s_driver = go.AddComponent<HOTweenDriver>();
				Object.DontDestroyOnLoad(go);
			}
			s_tweens.Add(tween);
		}

		internal static void Remove(ABSTweenComponent tween)
		{
			s_tweens.Remove(tween);
		}

		// Moves every playing tween on by one frame's time.
		internal static void Step(float dt)
		{
			foreach (ABSTweenComponent tween in s_tweens.ToArray())
				if (!tween.killed && !tween.isPaused && !tween.isComplete && tween.sequence == null)
					tween.Update(dt);
		}
	}

	// The hidden object whose Update drives HOTween.
	internal class HOTweenDriver : MonoBehaviour
	{
		void Update()
		{
			HOTween.Step(Time.deltaTime);
		}
	}
}
