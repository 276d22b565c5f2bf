// Stand-in for the Unity engine's audio (AudioClip, AudioSource, UnityEngine.Audio) — headless; not the
// real engine. Nothing is heard: a source "plays" its clip for the clip's length.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>Length in seconds (settable headless; Unity reads it from the asset).</summary>
        public float length { get; set; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        float m_StartTime;
        bool m_Started;
        bool m_Paused;
        float m_PausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;

        /// <summary>Headless: the clips given to PlayOneShot, in order.</summary>
        public List<AudioClip> oneShots { get; } = new List<AudioClip>();
        /// <summary>Headless: the last clip given to PlayOneShot.</summary>
        public AudioClip lastOneShot { get { return oneShots.Count == 0 ? null : oneShots[oneShots.Count - 1]; } }

        float Length { get { return clip == null ? 0f : clip.length / (pitch > 0f ? pitch : 1f); } }

        public bool isPlaying
        {
            get
            {
                if (!m_Started || m_Paused || clip == null)
                    return false;
                return loop || Time.time - m_StartTime < Length;
            }
        }

        public float time
        {
            get
            {
                if (!m_Started || clip == null)
                    return 0f;
                float t = (m_Paused ? m_PausedAt : Time.time) - m_StartTime;
                if (loop && Length > 0f)
                    t %= Length;
                return System.Math.Min(t, Length) * (pitch > 0f ? pitch : 1f);
            }
        }

        public void Play()
        {
            m_Started = true;
            m_Paused = false;
            m_StartTime = Time.time;
        }

        public void Stop()
        {
            m_Started = false;
            m_Paused = false;
        }

        public void Pause()
        {
            if (!isPlaying)
                return;
            m_Paused = true;
            m_PausedAt = Time.time;
        }

        public void UnPause()
        {
            if (!m_Paused)
                return;
            m_Paused = false;
            m_StartTime += Time.time - m_PausedAt;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        /// <summary>
        /// volumeScale is ignored here and the clip is only added to oneShots, while Unity plays
        /// the clip at the source's volume scaled by volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
                oneShots.Add(clip);
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Empty here, unlike Unity's AudioMixer, which has members such as SetFloat and GetFloat for
    /// its exposed parameters.
    /// </summary>
    public class AudioMixer : Object
    {
    }
}
