// Stand-in for Unity's audio (engine not rebuilt): holds values; a source "plays" a clip for the clip's length on the unscaled clock and logs what it played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>A blank clip lasting lengthSamples / frequency seconds.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Every clip a source started (Play or PlayOneShot), in order, with the volume it played at.</summary>
		public static readonly List<(AudioSource source, AudioClip clip, float volume)> Played = new List<(AudioSource, AudioClip, float)>();

		float playingUntil = -1f;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		/// <summary>True from Play until the clip's length has passed (for ever when looping), or until Stop.</summary>
		public bool isPlaying { get { return playingUntil >= 0f && (loop || Time.unscaledTime < playingUntil); } }

		public void Play()
		{
			if (clip == null || !isActiveAndEnabled) return;
			playingUntil = Time.unscaledTime + clip.length;
			Played.Add((this, clip, volume));
		}
		public void Stop() { playingUntil = -1f; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null || !isActiveAndEnabled) return;
			Played.Add((this, clip, volume * volumeScale));
		}
	}
}
