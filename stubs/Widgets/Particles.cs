// Stand-in for the Unity engine's ParticleSystem — headless; not the real engine. Play() makes it
// "alive" for its duration; nothing is emitted.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        float m_StartTime;
        bool m_Played;

        /// <summary>Seconds a Play() stays alive (settable headless; Unity reads it from the asset).</summary>
        public float duration { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying { get { return m_Played && (loop || Time.time - m_StartTime < duration); } }
        public bool isStopped { get { return !isPlaying; } }
        public float time { get { return m_Played ? System.Math.Min(Time.time - m_StartTime, duration) : 0f; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            m_Played = true;
            m_StartTime = Time.time;
            if (withChildren)
                foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
                    if (ps != this)
                        ps.Play(false);
        }

        public void Stop() { Stop(true); }

        /// <summary>
        /// IsAlive turns false at once here, while Unity's Stop by default only halts emission and
        /// the system stays alive until its particles die.
        /// </summary>
        public void Stop(bool withChildren)
        {
            m_Played = false;
            if (withChildren)
                foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
                    if (ps != this)
                        ps.Stop(false);
        }

        /// <summary>
        /// Does nothing here; Unity's Clear removes the live particles.
        /// </summary>
        public void Clear() { }

        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren)
        {
            if (isPlaying)
                return true;
            if (withChildren)
                foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
                    if (ps != this && ps.isPlaying)
                        return true;
            return false;
        }
    }
}
