// Part of the Unity engine stand-in (not the real engine): Animator plays nothing; it records calls and fires clip events.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController() { }
        public RuntimeAnimatorController(string name) { this.name = name; }
    }

    public class Animator : Behaviour
    {
        class Clip { public float length; public string[] events; }

        Dictionary<string, Clip> m_Clips = new Dictionary<string, Clip>();
        Dictionary<string, object> m_Params = new Dictionary<string, object>();
        float m_Speed = 1f;
        [NonSerialized] int m_Generation;

        public List<string> History = new List<string>(); // host-only: every call, e.g. "Play(idle)", "SetTrigger(open)", "SetBool(on,True)", "speed=2"
        public string CurrentState { get; private set; } // host-only: last state played or trigger set that has a clip

        // host-only: the clip behind a state (or behind the state a trigger leads to): its length and the animation events at its end.
        public void AddClip(string stateOrTrigger, float length, params string[] events) => m_Clips[stateOrTrigger] = new Clip { length = length, events = events ?? new string[0] };

        // host-only: the controller's entry state, played whenever the animator becomes active and enabled (its clip's events fire).
        public string DefaultState;
        void OnEnable() { if (DefaultState != null) { CurrentState = DefaultState; StartClip(DefaultState, 0f, true); } }
        void OnDisable() => m_Generation++;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public float speed
        {
            get => m_Speed;
            set { m_Speed = value; History.Add("speed=" + value.ToString(CultureInfo.InvariantCulture)); }
        }

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            History.Add(layer < 0 && float.IsNegativeInfinity(normalizedTime) ? "Play(" + stateName + ")"
                : "Play(" + stateName + "," + layer + (float.IsNegativeInfinity(normalizedTime) ? "" : "," + normalizedTime.ToString(CultureInfo.InvariantCulture)) + ")");
            CurrentState = stateName;
            float start = float.IsNegativeInfinity(normalizedTime) ? 0f : Mathf.Clamp01(normalizedTime);
            StartClip(stateName, start, true);
        }

        public void SetTrigger(string name)
        {
            History.Add("SetTrigger(" + name + ")");
            if (m_Clips.ContainsKey(name)) { CurrentState = name; StartClip(name, 0f, false); }
            else m_Params[name] = true;
        }
        public void ResetTrigger(string name) { History.Add("ResetTrigger(" + name + ")"); m_Params.Remove(name); }

        public void SetBool(string name, bool value) { History.Add("SetBool(" + name + "," + value + ")"); m_Params[name] = value; }
        public bool GetBool(string name) => m_Params.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) { History.Add("SetInteger(" + name + "," + value + ")"); m_Params[name] = value; }
        public int GetInteger(string name) => m_Params.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) { History.Add("SetFloat(" + name + "," + value.ToString(CultureInfo.InvariantCulture) + ")"); m_Params[name] = value; }
        public float GetFloat(string name) => m_Params.TryGetValue(name, out var v) && v is float f ? f : 0f;

        public void Rebind() { History.Add("Rebind()"); m_Generation++; CurrentState = null; }

        // Starting a clip replaces the one running (its pending events are dropped). A state with no clip stops the pending events too.
        void StartClip(string key, float normalizedStart, bool isState)
        {
            if (!m_Clips.TryGetValue(key, out var clip)) { if (isState) m_Generation++; return; }
            int gen = ++m_Generation;
            if (clip.events.Length == 0 || m_Speed <= 0f) return;
            float seconds = clip.length * (1f - normalizedStart) / m_Speed;
            Host.After(seconds, () =>
            {
                if (gen != m_Generation || !isActiveAndEnabled) return;
                foreach (var ev in clip.events) gameObject.SendMessage(ev, SendMessageOptions.DontRequireReceiver);
            }, this);
        }
    }
}
