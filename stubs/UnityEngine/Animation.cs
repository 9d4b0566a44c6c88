// The engine's stand-in: Animator, Animation and their clips keep state and time; nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> m_Keys = new List<Keyframe>();
        public AnimationCurve(params Keyframe[] keys) { if (keys != null) { m_Keys.AddRange(keys); m_Keys.Sort((a, b) => a.time.CompareTo(b.time)); } }
        public Keyframe[] keys { get { return m_Keys.ToArray(); } }
        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe a = m_Keys[i - 1], b = m_Keys[i];
            float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }

    public sealed class AnimationClip : Object
    {
        readonly Dictionary<string, AnimationCurve> m_Curves = new Dictionary<string, AnimationCurve>();
        public AnimationClip() { }
        public bool legacy { get; set; }
        public float length
        {
            get
            {
                if (m_Curves.Count == 0) return 1f;
                float l = 0f;
                foreach (AnimationCurve c in m_Curves.Values) { Keyframe[] k = c.keys; if (k.Length > 0) l = Mathf.Max(l, k[k.Length - 1].time); }
                return l;
            }
        }
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { m_Curves[relativePath + "/" + type.Name + "." + propertyName] = curve; }
    }

    public sealed class AnimationState
    {
        internal float m_Start;
        internal bool m_Playing;
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }
        public float time { get { return m_Playing ? (Time.time - m_Start) * speed : 0f; } set { m_Start = Time.time - (speed != 0f ? value / speed : 0f); } }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
        internal bool Running(WrapMode owner)
        {
            WrapMode w = wrapMode != WrapMode.Default ? wrapMode : owner;
            return m_Playing && (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || speed == 0f || time < length);
        }
    }

    public sealed class Animation : Behaviour
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { return m_States.Exists(s => s.Running(wrapMode)); } }
        public AnimationState this[string name] { get { return State(name); } }

        AnimationState State(string name)
        {
            AnimationState s = m_States.Find(x => x.name == name);
            return s ?? Add(clip != null && clip.name == name ? clip : new AnimationClip { name = name }, name);
        }
        AnimationState Add(AnimationClip c, string name)
        {
            AnimationState s = new AnimationState { clip = c, name = name };
            m_States.RemoveAll(x => x.name == name);
            m_States.Add(s);
            return s;
        }
        public void AddClip(AnimationClip clip, string newName) { Add(clip, newName); }
        public AnimationClip GetClip(string name) { return State(name).clip; }
        public bool IsPlaying(string name) { return State(name).Running(wrapMode); }
        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>
        /// Unity's Animation.Play returns false for a name that has no clip; here State creates an
        /// empty clip for any unknown name, so this always returns true and marks that state
        /// playing.
        /// </summary>
        public bool Play(string animation)
        {
            AnimationState s = State(animation);
            foreach (AnimationState o in m_States) o.m_Playing = false;
            s.m_Playing = true; s.time = 0f;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        /// <summary>
        /// The fade length is ignored and the state switches at once, where Unity blends over
        /// fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void Stop() { foreach (AnimationState s in m_States) s.m_Playing = false; }
        public void Stop(string name) { State(name).m_Playing = false; }
    }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool loop { get; internal set; }
        public bool IsName(string name) { return m_Name != null && (name == m_Name || name.EndsWith("." + m_Name)); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        string m_State;
        float m_Start;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }
        float Now { get { return updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time; } }

        T Get<T>(string name) { object v; return m_Params.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
        /// <summary>
        /// A trigger here stays true until it is set again; Unity resets it once a transition
        /// consumes it.
        /// </summary>
        public void SetTrigger(string name) { m_Params[name] = true; }
        public void SetBool(string name, bool value) { m_Params[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetInteger(string name, int value) { m_Params[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetFloat(string name, float value) { m_Params[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { m_State = stateName; m_Start = Now - normalizedTime / (speed != 0f ? speed : 1f); }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, -1, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, 0f); }
        /// <summary>
        /// The layer index is ignored, length is always 1 and normalizedTime keeps growing past 1
        /// without looping, unlike Unity, which reports them from the controller.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_Name = m_State, length = 1f, normalizedTime = m_State == null ? 0f : (Now - m_Start) * speed };
        }
    }
}
