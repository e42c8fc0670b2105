// Stands in for the Unity engine: legacy Animation, AnimationClip, AnimationState and AnimationCurve (curves evaluate; nothing moves).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0f;
            outTangent = 0f;
        }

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

        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set { m_Keys.Clear(); m_Keys.AddRange(value); m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); }
        }

        public int length { get { return m_Keys.Count; } }

        public Keyframe this[int index] { get { return m_Keys[index]; } }

        public int AddKey(float time, float value)
        {
            return AddKey(new Keyframe(time, value));
        }

        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].time < key.time)
            {
                i++;
            }
            m_Keys.Insert(i, key);
            return i;
        }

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

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }
    }

    public sealed class AnimationClip : Object
    {
        private readonly Dictionary<string, AnimationCurve> m_Curves = new Dictionary<string, AnimationCurve>();

        public bool legacy { get; set; } = true;

        public WrapMode wrapMode { get; set; }

        public float length
        {
            get
            {
                float end = 0f;
                foreach (AnimationCurve curve in m_Curves.Values)
                {
                    if (curve.length > 0)
                    {
                        end = Mathf.Max(end, curve[curve.length - 1].time);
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
            weight = 1f;
        }

        public AnimationClip clip { get; private set; }

        public string name { get; set; }

        public bool enabled { get; set; }

        public float time { get; set; }

        public float speed { get; set; }

        public float weight { get; set; }

        public WrapMode wrapMode { get; set; }

        public float length { get { return clip != null ? clip.length : 0f; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> m_States = new List<AnimationState>();
        private AnimationState m_Playing;
        private float m_PlayStart;

        public AnimationClip clip { get; set; }

        public bool playAutomatically { get; set; } = true;

        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get { return m_States.Find(s => s.name == name); }
        }

        public bool isPlaying
        {
            get
            {
                if (m_Playing == null)
                {
                    return false;
                }
                WrapMode mode = m_Playing.wrapMode != WrapMode.Default ? m_Playing.wrapMode : wrapMode;
                if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever)
                {
                    return true;
                }
                float speed = Mathf.Abs(m_Playing.speed);
                return speed > 0f && (Time.time - m_PlayStart) * speed < m_Playing.length;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            m_States.Add(new AnimationState(clip, newName));
        }

        public void RemoveClip(string clipName)
        {
            m_States.RemoveAll(s => s.name == clipName);
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState state = this[name];
            return state != null ? state.clip : null;
        }

        public int GetClipCount()
        {
            return m_States.Count;
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && m_Playing.name == name;
        }

        public bool Play()
        {
            if (clip == null)
            {
                return false;
            }
            if (this[clip.name] == null)
            {
                AddClip(clip, clip.name);
            }
            return Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                return false;
            }
            m_Playing = state;
            state.enabled = true;
            state.time = 0f;
            m_PlayStart = Time.time;
            return true;
        }

        public void Stop()
        {
            if (m_Playing != null)
            {
                m_Playing.enabled = false;
                m_Playing.time = 0f;
            }
            m_Playing = null;
        }

        public void Stop(string name)
        {
            if (m_Playing != null && m_Playing.name == name)
            {
                Stop();
            }
        }

        public void Rewind()
        {
            if (m_Playing != null)
            {
                m_Playing.time = 0f;
                m_PlayStart = Time.time;
            }
        }

        public void Rewind(string name)
        {
            if (m_Playing != null && m_Playing.name == name)
            {
                Rewind();
            }
        }

        public void Sample()
        {
            if (m_Playing != null)
            {
                m_Playing.time = (Time.time - m_PlayStart) * m_Playing.speed;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.ToArray().GetEnumerator();
        }
    }
}
