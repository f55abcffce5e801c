// Stand-in for the Unity engine: legacy animation (Animation, its clips and states). Nothing
// moves; a state counts as playing from Play until Stop or, unless it loops, until its clip's
// length has passed in game time at its speed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public class AnimationClip : Object
	{
		// Length of a clip that has no keys (missing art).
		public const float DefaultLength = 1f;

		public float length = DefaultLength;
	}

	public class AnimationState
	{
		readonly Animation m_animation;
		bool m_enabled;
		float m_speed = 1f;
		// Clip time at m_clock (game time); while enabled, time runs on from there at m_speed.
		float m_time;
		float m_clock;

		internal AnimationState(Animation animation, AnimationClip clip)
		{
			m_animation = animation;
			this.clip = clip;
		}

		// A stopped copy with the source's settings, for a copied Animation.
		internal AnimationState(Animation animation, AnimationState source)
		{
			m_animation = animation;
			clip = source.clip;
			wrapMode = source.wrapMode;
			m_speed = source.m_speed;
		}

		internal Animation animation { get { return m_animation; } }
		internal AnimationClip clip { get; private set; }
		internal string name { get { return clip.name; } }

		public float length { get { return clip.length; } }
		public WrapMode wrapMode { get; set; } = WrapMode.Default;

		// Playing. A state that does not loop (by its own mode or, at Default, its Animation's) is
		// done at the end of its clip: it stops and rewinds.
		internal bool enabled
		{
			get
			{
				WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : m_animation.wrapMode;
				if (m_enabled && mode != WrapMode.Loop)
				{
					float t = m_time + (Time.time - m_clock) * m_speed;
					if ((m_speed > 0f && t >= length) || (m_speed < 0f && t <= 0f))
					{
						m_enabled = false;
						m_time = 0f;
					}
				}
				return m_enabled;
			}
			set
			{
				m_time = time;
				m_clock = Time.time;
				m_enabled = value;
			}
		}

		public float speed
		{
			get { return m_speed; }
			set
			{
				m_time = time;
				m_clock = Time.time;
				m_speed = value;
			}
		}

		public float time
		{
			get { return enabled ? m_time + (Time.time - m_clock) * m_speed : m_time; }
			set
			{
				m_time = value;
				m_clock = Time.time;
			}
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode = WrapMode.Default;

		// States in the order their clips were met. A copied Animation (Instantiate) starts with
		// the original's states in its list and takes its own copies of them when first asked.
		readonly List<AnimationState> m_states = new List<AnimationState>();

		List<AnimationState> states
		{
			get
			{
				for (int i = 0; i < m_states.Count; i++)
				{
					if (!ReferenceEquals(m_states[i].animation, this))
						m_states[i] = new AnimationState(this, m_states[i]);
				}
				return m_states;
			}
		}

		AnimationState Find(string name)
		{
			foreach (AnimationState state in states)
			{
				if (state.name == name)
					return state;
			}
			return null;
		}

		// The state of the named clip. Clips are engine assets that are not here, so a name not
		// met before gets a placeholder clip of the default length.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state = Find(name);
				if (state == null)
				{
					AnimationClip placeholder = new AnimationClip();
					placeholder.name = name;
					state = new AnimationState(this, placeholder);
					m_states.Add(state);
				}
				return state;
			}
		}

		public AnimationClip GetClip(string name)
		{
			return this[name].clip;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in states)
				{
					if (state.enabled)
						return true;
				}
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = Find(name);
			return state != null && state.enabled;
		}

		// Plays the default clip; without one nothing plays.
		public bool Play()
		{
			if (clip == null)
				return false;
			if (Find(clip.name) == null)
				m_states.Add(new AnimationState(this, clip));
			return Play(clip.name);
		}

		// Stops the other states and plays this one; one already playing goes on without rewinding.
		public bool Play(string name)
		{
			AnimationState played = this[name];
			foreach (AnimationState state in states)
			{
				if (state != played && state.enabled)
				{
					state.enabled = false;
					state.time = 0f;
				}
			}
			if (!played.enabled)
				played.enabled = true;
			return true;
		}

		// Nothing blends here: the named state plays at once, as with Play.
		public void CrossFade(string name, float fadeLength)
		{
			Play(name);
		}

		// Stops every state and rewinds it.
		public void Stop()
		{
			foreach (AnimationState state in states)
			{
				state.enabled = false;
				state.time = 0f;
			}
		}
	}
}
