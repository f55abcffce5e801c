using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 2D sounds: one looping background music and any number of effects, played by AudioSources on a
/// hidden object that survives scene loads. Clips are loaded with Resources.Load by path, e.g.
/// "Audio/2d/camera". PlayEffect hands back an id that the other calls take; -1 means nothing plays.
/// </summary>
public class WJSound2D : MonoBehaviour {
	static WJSound2D s_instance = null;
	static bool s_mute = false;
	static int s_lastEffectId = 0;

	AudioSource m_music;
	AudioSource m_oneShot;
	// Effect sources are reused once they stop; each remembers the id of its last play.
	List<AudioSource> m_effects = new List<AudioSource>();
	List<int> m_effectIds = new List<int>();
	List<bool> m_effectPaused = new List<bool>();

	/// <summary>
	/// Silences music and effects, those playing and those started later.
	/// </summary>
	public static bool Mute {
		get {
			return s_mute;
		}
		set {
			s_mute = value;
			if (s_instance != null) {
				foreach (AudioSource source in s_instance.GetComponents<AudioSource>()) {
					source.mute = value;
				}
			}
		}
	}

	/// <summary>
	/// The hidden object is made on first use, and again if something destroyed it.
	/// </summary>
	static WJSound2D Instance {
		get {
			if (s_instance == null) {
				GameObject go = new GameObject("WJSound2D");
				go.hideFlags = HideFlags.HideInHierarchy;
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<WJSound2D>();
				s_instance.m_music = s_instance.AddSource();
				s_instance.m_music.loop = true;
				s_instance.m_oneShot = s_instance.AddSource();
			}
			return s_instance;
		}
	}

	AudioSource AddSource() {
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.mute = s_mute;
		return source;
	}

	/// <summary>
	/// Loops the clip as background music. The same clip already playing only takes the new volume,
	/// so entering a scene with the same music does not restart it.
	/// </summary>
	public static void PlayBackgroundMusic(string path, float volume) {
		AudioSource music = Instance.m_music;
		AudioClip clip = Resources.Load<AudioClip>(path);
		music.volume = volume;
		if (clip == null || (music.clip == clip && music.isPlaying)) {
			return;
		}
		music.clip = clip;
		music.Play();
	}

	/// <summary>
	/// Fire-and-forget play: it cannot be stopped or paused, but StopAllEffect ends it.
	/// </summary>
	public static void PlayEffectOneShot(string path, float volume = 1f) {
		AudioClip clip = Resources.Load<AudioClip>(path);
		if (clip != null) {
			Instance.m_oneShot.PlayOneShot(clip, volume);
		}
	}

	/// <summary>
	/// Plays the clip after delay seconds on a free source and returns the play's id, or -1 when the
	/// clip cannot be loaded.
	/// </summary>
	public static int PlayEffect(string path, bool isLoop, float volume, float delay) {
		AudioClip clip = Resources.Load<AudioClip>(path);
		if (clip == null) {
			return -1;
		}
		WJSound2D sound = Instance;
		int index = -1;
		for (int i = 0; i < sound.m_effects.Count && index == -1; ++i) {
			// A paused source is not free: its play may still be resumed.
			if (!sound.m_effects[i].isPlaying && !sound.m_effectPaused[i]) {
				index = i;
			}
		}
		if (index == -1) {
			sound.m_effects.Add(sound.AddSource());
			sound.m_effectIds.Add(0);
			sound.m_effectPaused.Add(false);
			index = sound.m_effects.Count - 1;
		}
		AudioSource source = sound.m_effects[index];
		source.clip = clip;
		source.loop = isLoop;
		source.volume = volume;
		source.PlayDelayed(delay);
		sound.m_effectIds[index] = ++s_lastEffectId;
		return s_lastEffectId;
	}

	/// <summary>
	/// Index of the source still holding the play with this id, or -1 once it was reused or never was.
	/// </summary>
	static int IndexOf(int id) {
		if (id == -1 || s_instance == null) {
			return -1;
		}
		return s_instance.m_effectIds.IndexOf(id);
	}

	public static void StopEffect(int id) {
		int index = IndexOf(id);
		if (index != -1) {
			s_instance.m_effects[index].Stop();
			s_instance.m_effectPaused[index] = false;
		}
	}

	public static void StopAllEffect() {
		if (s_instance == null) {
			return;
		}
		for (int i = 0; i < s_instance.m_effects.Count; ++i) {
			s_instance.m_effects[i].Stop();
			s_instance.m_effectPaused[i] = false;
		}
		s_instance.m_oneShot.Stop();
	}

	public static void PauseEffect(int id) {
		int index = IndexOf(id);
		if (index != -1 && s_instance.m_effects[index].isPlaying) {
			s_instance.m_effects[index].Pause();
			s_instance.m_effectPaused[index] = true;
		}
	}

	public static void ResumeEffect(int id) {
		int index = IndexOf(id);
		if (index != -1 && s_instance.m_effectPaused[index]) {
			s_instance.m_effectPaused[index] = false;
			s_instance.m_effects[index].UnPause();
		}
	}

	/// <summary>
	/// False once the effect ended, was stopped or paused, or its source went to a newer play.
	/// </summary>
	public static bool IsPlaying(int id) {
		int index = IndexOf(id);
		return index != -1 && s_instance.m_effects[index].isPlaying;
	}
}
