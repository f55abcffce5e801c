// Stand-in for the Unity engine: audio sources and clips. Nothing is heard; a source counts as
// playing from Play until Stop or until its clip's length has passed in game time.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear
	}

	public class AudioClip : Object
	{
		// Length of a clip made without sound data (missing art).
		public const float SilentLength = 0.5f;

		public float length { get; private set; }

		// A silent clip of the fixed length, named after the sound it stands for.
		public AudioClip(string name)
		{
			this.name = name;
			length = SilentLength;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		public float minDistance = 1f;
		public float maxDistance = 500f;

		bool m_playing;
		bool m_paused;
		// Game time at which the clip's start is (or was) heard; while paused, the clip position.
		float m_startTime;
		float m_pausedPosition;
		// Game time at which the last one-shot ends.
		float m_oneShotEnd = float.MinValue;

		public bool isPlaying
		{
			get { return clipPlaying || Time.time < m_oneShotEnd; }
		}

		// The clip (not a one-shot) is heard: playing, not paused and not past its end; taking the
		// clip away ends it.
		bool clipPlaying
		{
			get
			{
				if (m_playing && !m_paused && (clip == null || (!loop && Time.time - m_startTime >= clip.length)))
					m_playing = false;
				return m_playing && !m_paused;
			}
		}

		public void Play()
		{
			PlayDelayed(0f);
		}

		// Without a clip nothing plays.
		public void PlayDelayed(float delay)
		{
			if (clip == null)
				return;
			m_playing = true;
			m_paused = false;
			m_startTime = Time.time + delay;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
				m_oneShotEnd = Math.Max(m_oneShotEnd, Time.time + clip.length);
		}

		public void Stop()
		{
			m_playing = false;
			m_paused = false;
			m_oneShotEnd = float.MinValue;
		}

		public void Pause()
		{
			if (!clipPlaying)
				return;
			m_pausedPosition = Time.time - m_startTime;
			m_paused = true;
		}

		public void UnPause()
		{
			if (!m_paused)
				return;
			m_paused = false;
			m_startTime = Time.time - m_pausedPosition;
		}
	}
}
