// Stand-in for the Unity engine's Animator and AnimationEvent — headless; not the real engine.
// It keeps its parameters and current state. Clips (and their animation events) are asset data, so the
// host describes them with AddClip; a trigger or Play of such a clip sends each event by name to the
// animator's GameObject once the clip reaches the event's time, as Unity does.
using System.Collections.Generic;

namespace UnityEngine
{

    public sealed class AnimationEvent
    {
        public string functionName = "";
        public float time;
        public string stringParameter = "";
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;

        public AnimationEvent() { }

        public AnimationEvent(string functionName, float time)
        {
            this.functionName = functionName;
            this.time = time;
        }
    }

    public class Animator : Behaviour
    {
        sealed class Clip
        {
            public float length;
            public bool loop;
            public AnimationEvent[] events;
        }

        Dictionary<string, Clip> m_Clips = new Dictionary<string, Clip>();
        readonly HashSet<string> m_Triggers = new HashSet<string>();
        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        Clip m_Running;
        float m_Elapsed;
        int m_NextEvent;
        int m_Generation;
        [System.NonSerialized] object m_TickedBy; // this while subscribed to Frames.Tick; not copied by Instantiate

        public float speed { get; set; } = 1f;

        /// <summary>Headless: the state last entered by a trigger or Play.</summary>
        public string currentState { get; private set; } = "";
        /// <summary>Headless: the last trigger set.</summary>
        public string lastTrigger { get; private set; } = "";
        /// <summary>Headless: true while a described clip is running.</summary>
        public bool isPlayingClip { get { return m_Running != null; } }

        /// <summary>
        /// Headless (the animator controller's data): the clip that the trigger (or state name) starts,
        /// its length in seconds and its animation events.
        /// </summary>
        public void AddClip(string trigger, float length, params AnimationEvent[] events)
        {
            AddClip(trigger, length, false, events);
        }

        public void AddClip(string trigger, float length, bool loop, params AnimationEvent[] events)
        {
            List<AnimationEvent> list = new List<AnimationEvent>(events ?? new AnimationEvent[0]);
            list.Sort((a, b) => a.time.CompareTo(b.time));
            m_Clips[trigger] = new Clip { length = length, loop = loop, events = list.ToArray() };
        }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            currentState = name;
            Clip clip;
            if (m_Clips.TryGetValue(name, out clip))
                BeginClip(clip);
            else
                m_Triggers.Add(name);
        }

        public void ResetTrigger(string name) { m_Triggers.Remove(name); }

        /// <summary>Headless: whether a trigger is set and not yet consumed by a clip.</summary>
        public bool IsTriggerSet(string name) { return m_Triggers.Contains(name); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }

        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
            Clip clip;
            if (m_Clips.TryGetValue(stateName, out clip))
                BeginClip(clip);
        }

        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
        public void SetInteger(string name, int value) { m_Ints[name] = value; }
        public int GetInteger(string name) { int v; return m_Ints.TryGetValue(name, out v) ? v : 0; }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }

        void BeginClip(Clip clip)
        {
            m_Triggers.Clear();
            m_Running = clip;
            m_Elapsed = 0f;
            m_NextEvent = 0;
            m_Generation++;
            if (!ReferenceEquals(m_TickedBy, this))
            {
                m_TickedBy = this;
                Headless.Frames.Tick += OnTick;
            }
        }

        void StopTicking()
        {
            m_Running = null;
            if (ReferenceEquals(m_TickedBy, this))
            {
                m_TickedBy = null;
                Headless.Frames.Tick -= OnTick;
            }
        }

        void OnTick()
        {
            if (this == null || m_Running == null)
            {
                StopTicking();
                return;
            }
            if (!gameObject.activeInHierarchy)
            {
                // Deactivation resets the animator, dropping the clip.
                StopTicking();
                return;
            }
            if (!enabled)
                return;
            m_Elapsed += Time.deltaTime * speed;
            Clip clip = m_Running;
            int generation = m_Generation;
            while (true)
            {
                while (m_NextEvent < clip.events.Length && clip.events[m_NextEvent].time <= m_Elapsed)
                {
                    AnimationEvent e = clip.events[m_NextEvent++];
                    Send(e);
                    if (generation != m_Generation || this == null || m_Running != clip)
                        return; // the handler started another clip or destroyed the animator
                }
                if (m_Elapsed < clip.length)
                    return;
                if (!clip.loop || clip.length <= 0f)
                {
                    StopTicking();
                    return;
                }
                m_Elapsed -= clip.length;
                m_NextEvent = 0;
            }
        }

        void Send(AnimationEvent e)
        {
            if (string.IsNullOrEmpty(e.functionName))
                return;
            object param = null;
            if (e.objectReferenceParameter != null)
                param = e.objectReferenceParameter;
            else if (!string.IsNullOrEmpty(e.stringParameter))
                param = e.stringParameter;
            else if (e.floatParameter != 0f)
                param = e.floatParameter;
            else if (e.intParameter != 0)
                param = e.intParameter;
            gameObject.SendMessage(e.functionName, param, SendMessageOptions.DontRequireReceiver);
        }
    }
}
