// Stands in for the Unity engine: legacy Animation, AnimationClip, AnimationState, AnimationEvent and AnimationCurve (curves
// evaluate; nothing moves; a playing clip's events are sent to its GameObject as their times pass).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }

        public float value { get; set; }

        public float inTangent { get; set; }

        public float outTangent { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        private readonly List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys.AddRange(keys);
            m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
        }

        public Keyframe[] keys { get { return m_Keys.ToArray(); } }

        public float Evaluate(float time)
        {
            if (m_Keys.Count == 0)
            {
                return 0f;
            }
            if (time <= m_Keys[0].time)
            {
                return m_Keys[0].value;
            }
            for (int i = 1; i < m_Keys.Count; i++)
            {
                Keyframe a = m_Keys[i - 1];
                Keyframe b = m_Keys[i];
                if (time <= b.time)
                {
                    float dt = b.time - a.time;
                    if (dt <= 0f)
                    {
                        return b.value;
                    }
                    float t = (time - a.time) / dt;
                    float t2 = t * t;
                    float t3 = t2 * t;
                    return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
                }
            }
            return m_Keys[m_Keys.Count - 1].value;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }

        /// <summary>
        /// Events here carry only a function name and are sent with no argument. Unity's
        /// AnimationEvent also has float, int, string and object parameters that it passes to the
        /// receiver.
        /// </summary>
        public string functionName { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        private readonly Dictionary<string, AnimationCurve> m_Curves = new Dictionary<string, AnimationCurve>();
        private readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public AnimationEvent[] events { get { return m_Events.ToArray(); } }

        public void AddEvent(AnimationEvent evt)
        {
            m_Events.Add(evt);
        }

        public float length
        {
            get
            {
                float end = 0f;
                foreach (AnimationEvent evt in m_Events)
                {
                    end = Mathf.Max(end, evt.time);
                }
                foreach (AnimationCurve curve in m_Curves.Values)
                {
                    foreach (Keyframe key in curve.keys)
                    {
                        end = Mathf.Max(end, key.time);
                    }
                }
                return end;
            }
        }

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            string key = relativePath + "/" + type.Name + "." + propertyName;
            if (curve == null)
            {
                m_Curves.Remove(key);
            }
            else
            {
                m_Curves[key] = curve;
            }
        }

        public void ClearCurves()
        {
            m_Curves.Clear();
        }
    }

    public sealed class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
            speed = 1f;
        }

        internal AnimationClip clip { get; private set; }

        public string name { get; set; }

        /// <summary>
        /// This holds the start time given to the state and does not advance during play; the
        /// playing position is worked out from Time.time. In Unity, AnimationState.time moves
        /// forward as the clip plays.
        /// </summary>
        public float time { get; set; }

        public float speed { get; set; }

        public float length { get { return clip != null ? clip.length : 0f; } }
    }

    public sealed class Animation : Behaviour
    {
        private static readonly List<Animation> s_Playing = new List<Animation>();

        private readonly List<AnimationState> m_States = new List<AnimationState>();
        private AnimationState m_Playing;
        private float m_PlayStart;
        // The clip time up to which the playing clip's events have been sent (-1 before its first frame).
        private float m_EventsSent;

        public AnimationClip clip { get; set; }

        public bool playAutomatically { get; set; } = true;

        // The GameObject became active in the scene: the default clip starts, as it does on enable.
        internal void Activated()
        {
            if (playAutomatically && m_Enabled && m_GameObject.m_InScene)
            {
                Play();
            }
        }

        // Each frame, after Update: every playing clip sends the events whose times have passed; an ended clip stops.
        internal static void SendEvents()
        {
            foreach (Animation animation in s_Playing.ToArray())
            {
                AnimationState state = animation.m_Playing;
                if (animation.m_Destroyed || state == null || !animation.isActiveAndEnabled)
                {
                    s_Playing.Remove(animation);
                    continue;
                }
                float t = state.time + state.speed * (Time.time - animation.m_PlayStart);
                foreach (AnimationEvent evt in state.clip.events)
                {
                    if (evt.time > animation.m_EventsSent && evt.time <= t)
                    {
                        animation.gameObject.SendMessage(evt.functionName);
                    }
                }
                animation.m_EventsSent = t;
                // This stub has no wrap mode, so every clip stops at its length and its events
                // fire once. In Unity a looping clip keeps playing and sends its events again on
                // each loop.
                if (t >= state.length)
                {
                    animation.m_Playing = null;
                    s_Playing.Remove(animation);
                }
            }
        }

        /// <summary>
        /// The only state this stub can create is for the default clip, so no other name can be
        /// played. Unity's Animation has a state for every clip added to the component.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state = m_States.Find(s => s.name == name);
                if (state == null && clip != null && clip.name == name)
                {
                    state = new AnimationState(clip, name);
                    m_States.Add(state);
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (m_Playing == null || m_Playing.speed == 0f)
                {
                    return false;
                }
                float t = m_Playing.time + m_Playing.speed * (Time.time - m_PlayStart);
                return m_Playing.speed > 0f ? t < m_Playing.length : t > 0f;
            }
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return false;
            }
            m_Playing = state;
            m_PlayStart = Time.time;
            m_EventsSent = -1f;
            if (!s_Playing.Contains(this))
            {
                s_Playing.Add(this);
            }
            return true;
        }

        public void Stop(string animation)
        {
            AnimationState state = this[animation];
            if (state != null)
            {
                state.time = 0f;
                if (m_Playing == state)
                {
                    m_Playing = null;
                }
            }
        }

        public void Stop()
        {
            foreach (AnimationState state in m_States)
            {
                state.time = 0f;
            }
            m_Playing = null;
        }

        public void Rewind()
        {
            foreach (AnimationState state in m_States)
            {
                state.time = 0f;
            }
            m_PlayStart = Time.time;
        }
    }
}
