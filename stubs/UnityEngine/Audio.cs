// Part of the Unity engine stand-in (not the real engine): audio plays nothing; sources record calls and time their clips.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }
        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public bool isReadyToPlay => true;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (frequency <= 0) throw new ArgumentException("Frequency must be greater than 0");
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
        }

        // host-only: a clip of the given length in seconds.
        public static AudioClip Make(string name, float length) => new AudioClip { name = name, length = length, samples = (int)Math.Round(length * 44100) };
        // host-only: same as Make (the name the engine contract uses).
        public static AudioClip Create(string name, float length) => Make(name, length);
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_StartTime, m_OneShotEnd = float.NegativeInfinity;

        public List<string> History = new List<string>(); // host-only: "Play(clip)", "PlayOneShot(clip)", "PlayOneShot(clip,0.5)", "Stop()"

        public AudioClip clip { get; set; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        float m_Volume = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float panStereo { get; set; }
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;

        float ClipSeconds(AudioClip c) => c == null ? 0f : pitch == 0f ? float.PositiveInfinity : c.length / Math.Abs(pitch);

        bool MainPlaying
        {
            get
            {
                if (!m_Playing) return false;
                if (loop) return true;
                if (Time.time - m_StartTime < ClipSeconds(clip)) return true;
                m_Playing = false;
                return false;
            }
        }

        public bool isPlaying => isActiveAndEnabled && (MainPlaying || Time.time < m_OneShotEnd);

        public float time
        {
            get
            {
                if (!MainPlaying || clip == null || clip.length <= 0f) return 0f;
                float t = (Time.time - m_StartTime) * Math.Abs(pitch);
                return loop ? t % clip.length : Math.Min(t, clip.length);
            }
            set { if (m_Playing) m_StartTime = Time.time - value / (pitch == 0f ? 1f : Math.Abs(pitch)); }
        }

        public void Play()
        {
            History.Add("Play(" + (clip != null ? clip.name : "null") + ")");
            // A clip set on an inactive or disabled source is silently not started in this stub,
            // unlike Unity, which logs a warning that a disabled audio source cannot play.
            if (clip == null || !isActiveAndEnabled) return;
            m_Playing = true; m_StartTime = Time.time;
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            History.Add(volumeScale == 1f ? "PlayOneShot(" + (clip != null ? clip.name : "null") + ")"
                : "PlayOneShot(" + (clip != null ? clip.name : "null") + "," + volumeScale.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
            if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            if (!isActiveAndEnabled) return;
            m_OneShotEnd = Math.Max(m_OneShotEnd, Time.time + ClipSeconds(clip));
        }

        public void Stop()
        {
            History.Add("Stop()");
            m_Playing = false; m_OneShotEnd = float.NegativeInfinity;
        }

        // Unity messages: an enabled source with playOnAwake starts its clip; a disabled one stops.
        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() { m_Playing = false; m_OneShotEnd = float.NegativeInfinity; }

        /// <summary>
        /// Both PlayClipAtPoint overloads are empty in this stub, so nothing is recorded or timed,
        /// unlike Unity, which creates a temporary game object with an AudioSource at the position,
        /// plays the clip and destroys it when the clip ends.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }
}
