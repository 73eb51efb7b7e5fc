// Stand-in for Unity's audio components: no sound device; state only, play time follows Time.time.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		AudioClip() { }
		// Lets the host part make a clip of a given length (not part of Unity's API).
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public sealed class AudioSource : Behaviour
	{
		float volumeValue = 1f, pitchValue = 1f, position, startedAt;
		bool playing;

		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		// Every PlayOneShot, in order (not part of Unity's API).
		public readonly List<(AudioClip clip, float volumeScale)> oneShots = new List<(AudioClip, float)>();

		public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
		public float pitch { get { return pitchValue; } set { pitchValue = Mathf.Clamp(value, -3f, 3f); } }

		public float time
		{
			get
			{
				if (!playing) return position;
				float t = Time.time - startedAt;
				if (clip == null || clip.length <= 0) return 0f;
				return loop ? t % clip.length : t < clip.length ? t : 0f;
			}
			set
			{
				if (playing) startedAt = Time.time - value;
				else position = value;
			}
		}

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); }
		}

		// Starts from the time set while stopped; a playing source restarts from the beginning.
		public void Play()
		{
			if (playing) position = 0;
			startedAt = Time.time - position;
			position = 0;
			playing = clip != null;
		}

		public void Stop()
		{
			playing = false;
			position = 0;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add((clip, volumeScale)); }
	}
}
