using UnityEngine;

namespace Copa2002H
{
    /// <summary>Sons da roleta: músicas do giro e bipes das lâmpadas.</summary>
    public class AudioCtrl : MonoBehaviour
    {
        public AudioSource source;
        public AudioClip[] spinMusic;
        public AudioClip[] ledBeep;

        public void Play(AudioClip clip, float volume)
        {
            source.PlayOneShot(clip, volume);
        }
    }
}
