// Stand-in for the Unity engine's VideoPlayer (UnityEngine.Video) — headless; not the real engine. No
// picture is decoded: a clip of `length` seconds prepares after a couple of frames (or reports an error
// when its url is empty or its file is missing), starts, advances with game time and reaches its loop
// point, raising the same events as Unity.
using System.IO;

namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);
        public delegate void TimeEventHandler(VideoPlayer source, double seconds);

        public event EventHandler prepareCompleted;
        public event EventHandler started;
        public event EventHandler loopPointReached;
        public event EventHandler seekCompleted;
        public event ErrorEventHandler errorReceived;
        public event FrameReadyEventHandler frameReady;

        const int PrepareFrames = 2;

        string m_Url = "";
        double m_Time;
        bool m_Preparing;
        int m_PrepareWait;
        bool m_PlayWhenPrepared;
        bool m_StartPending;
        bool m_SeekPending;
        string m_PendingError;
        [System.NonSerialized] object m_TickedBy; // this while subscribed to Frames.Tick; not copied by Instantiate
        RenderTexture m_TargetTexture;
        readonly System.Collections.Generic.Dictionary<ushort, bool> m_AudioMute = new System.Collections.Generic.Dictionary<ushort, bool>();

        /// <summary>Length of the clip in seconds (settable headless; Unity reads it from the file).</summary>
        public double length { get; set; } = 5.0;
        public float frameRate { get; set; } = 30f;
        public ulong frameCount { get { return (ulong)(length * frameRate); } }
        public long frame { get { return (long)(m_Time * frameRate); } }

        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isLooping { get; set; }
        public bool playOnAwake { get; set; }
        public bool waitForFirstFrame { get; set; } = true;
        public bool sendFrameReadyEvents { get; set; }
        /// <summary>
        /// Fixed true in this stub, as is canSetPlaybackSpeed; Unity reports whether the current
        /// source allows it.
        /// </summary>
        public bool canSetTime { get { return true; } }
        public bool canSetPlaybackSpeed { get { return true; } }
        public float playbackSpeed { get; set; } = 1f;

        /// <summary>The render texture the scene assigns; one is made if none was set.</summary>
        public RenderTexture targetTexture
        {
            get
            {
                // Made on first read at screen size; Unity's getter returns null until a texture
                // is assigned.
                if (m_TargetTexture == null)
                    m_TargetTexture = new RenderTexture(Screen.width, Screen.height, 0);
                return m_TargetTexture;
            }
            set { m_TargetTexture = value; }
        }

        public string url
        {
            get { return m_Url; }
            set
            {
                string v = value ?? "";
                if (v == m_Url)
                    return;
                m_Url = v;
                // A new source drops the old one.
                isPrepared = false;
                isPlaying = false;
                isPaused = false;
                m_Preparing = false;
                m_PlayWhenPrepared = false;
                m_Time = 0;
            }
        }

        public double time
        {
            get { return m_Time; }
            set
            {
                m_Time = System.Math.Clamp(value, 0.0, length);
                if (isPrepared)
                {
                    m_SeekPending = true;
                    EnsureTicking();
                }
            }
        }

        public void Prepare()
        {
            if (isPrepared)
            {
                m_Preparing = true;
                m_PrepareWait = 0;
                EnsureTicking();
                return;
            }
            string error = SourceError();
            if (error != null)
            {
                m_PendingError = error;
                EnsureTicking();
                return;
            }
            m_Preparing = true;
            m_PrepareWait = PrepareFrames;
            EnsureTicking();
        }

        public void Play()
        {
            if (!isPrepared)
            {
                m_PlayWhenPrepared = true;
                if (!m_Preparing)
                    Prepare();
                return;
            }
            if (isPlaying)
                return;
            if (m_Time >= length)
                m_Time = 0;
            isPlaying = true;
            isPaused = false;
            m_StartPending = true;
            EnsureTicking();
        }

        public void Pause()
        {
            if (!isPrepared && !m_Preparing)
                return;
            isPlaying = false;
            isPaused = true;
            m_PlayWhenPrepared = false;
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
            isPrepared = false;
            m_Preparing = false;
            m_PlayWhenPrepared = false;
            m_Time = 0;
        }

        public void SetDirectAudioMute(ushort trackIndex, bool mute) { m_AudioMute[trackIndex] = mute; }
        public bool GetDirectAudioMute(ushort trackIndex) { bool m; return m_AudioMute.TryGetValue(trackIndex, out m) && m; }

        string SourceError()
        {
            if (string.IsNullOrEmpty(m_Url))
                return "No URL set on VideoPlayer.";
            string u = m_Url;
            if (u.StartsWith("http://") || u.StartsWith("https://"))
                return null;
            if (u.StartsWith("file://"))
                u = u.Substring("file://".Length);
            if (!File.Exists(u))
                return "Cannot read file " + m_Url + ".";
            return null;
        }

        // A handler's exception is logged and playback goes on, as in Unity.
        static void Raise(System.Action raise)
        {
            try { raise(); }
            catch (System.Exception e) { Debug.LogException(e); }
        }

        void EnsureTicking()
        {
            if (ReferenceEquals(m_TickedBy, this))
                return;
            m_TickedBy = this;
            Headless.Frames.Tick += OnTick;
        }

        void StopTicking()
        {
            if (!ReferenceEquals(m_TickedBy, this))
                return;
            m_TickedBy = null;
            Headless.Frames.Tick -= OnTick;
        }

        void OnTick()
        {
            if (this == null)
            {
                StopTicking();
                return;
            }
            if (!enabled || !gameObject.activeInHierarchy)
                return;

            if (m_PendingError != null)
            {
                string msg = m_PendingError;
                m_PendingError = null;
                m_PlayWhenPrepared = false;
                Raise(() => errorReceived?.Invoke(this, msg));
            }

            if (m_Preparing)
            {
                if (m_PrepareWait > 0)
                    m_PrepareWait--;
                if (m_PrepareWait == 0)
                {
                    m_Preparing = false;
                    isPrepared = true;
                    Raise(() => prepareCompleted?.Invoke(this));
                    if (m_PlayWhenPrepared)
                    {
                        m_PlayWhenPrepared = false;
                        Play();
                    }
                }
            }

            if (m_SeekPending)
            {
                m_SeekPending = false;
                Raise(() => seekCompleted?.Invoke(this));
            }

            if (isPlaying)
            {
                if (m_StartPending)
                {
                    m_StartPending = false;
                    Raise(() => started?.Invoke(this));
                }
                else
                {
                    m_Time += Time.deltaTime * playbackSpeed;
                }
                if (isPlaying && sendFrameReadyEvents)
                    Raise(() => frameReady?.Invoke(this, frame));
                if (isPlaying && m_Time >= length)
                {
                    if (isLooping)
                    {
                        m_Time = 0;
                    }
                    else
                    {
                        m_Time = length;
                        isPlaying = false;
                    }
                    Raise(() => loopPointReached?.Invoke(this));
                }
            }

            if (!isPlaying && !m_Preparing && !m_SeekPending && m_PendingError == null && !m_StartPending)
                StopTicking();
        }
    }
}
