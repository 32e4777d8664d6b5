// Stand-in for Unity's UnityEngine.AudioSource and AudioRolloffMode. No sound is made: a source
// plays its clip for the clip's length (in unscaled game time) or, when looping, until stopped,
// and every clip started is written to AudioSource.played so tests can read what was heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1 }

	public class AudioSource : Behaviour
	{
		/// <summary>The name of every clip started by any source, in order.</summary>
		public static readonly List<string> played = new List<string>();

		float vol = 1f;
		bool playing;
		float startedAt;

		public AudioClip clip { get; set; }
		/// <summary>Kept between 0 and 1, as Unity does.</summary>
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public bool loop { get; set; }
		public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;
		public float maxDistance { get; set; } = 500f;

		public bool isPlaying
		{
			get
			{
				if (!playing || clip == null || !isActiveAndEnabled) return false;
				float elapsed = Time.unscaledTime - startedAt;
				return loop || (elapsed >= 0f && elapsed < clip.length);
			}
		}

		public void Play()
		{
			if (clip == null || !isActiveAndEnabled) return;
			playing = true;
			startedAt = Time.unscaledTime;
			played.Add(clip.name);
		}

		public void Stop() { playing = false; }
	}
}
