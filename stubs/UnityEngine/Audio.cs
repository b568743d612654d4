// Stands in for the audio side of the Unity engine: clips and the AudioSource that plays them.
// Nothing is heard: a played source reports isPlaying for its clip's length in real time.
using System;

namespace UnityEngine
{
	// A sound asset: a blank placeholder with a name and a length the host may set.
	public class AudioClip : Object
	{
		// Seconds.
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;

		public float pitch { get; set; } = 1f;

		public AudioClip clip { get; set; }

		// When the current Play ends, in Time.realtimeSinceStartup; a copy starts silent.
		[NonSerialized]
		float m_PlayingUntil = float.NegativeInfinity;

		[NonSerialized]
		AudioClip m_PlayingClip;

		public bool isPlaying
		{
			get
			{
				return m_PlayingClip != null && m_PlayingClip == clip && enabled
					&& Time.realtimeSinceStartup < m_PlayingUntil;
			}
		}

		// A disabled or inactive source does not play, as in the engine.
		public void Play()
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			if (clip == null)
			{
				m_PlayingClip = null;
				return;
			}
			m_PlayingClip = clip;
			m_PlayingUntil = Time.realtimeSinceStartup + Duration(clip);
		}

		public void Stop()
		{
			m_PlayingClip = null;
			m_PlayingUntil = float.NegativeInfinity;
		}

		// A one-shot plays over whatever is playing and does not change isPlaying.
		public void PlayOneShot(AudioClip clip)
		{
			if (!isActiveAndEnabled)
				Debug.LogWarning("Can not play a disabled audio source");
		}

		float Duration(AudioClip played)
		{
			float rate = Math.Abs(pitch);
			if (rate < 0.01f)
				return float.PositiveInfinity;
			return played.length / rate;
		}
	}
}
