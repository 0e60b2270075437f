/*
 * Plays a front-light beep: playLed(i) plays clip i of leds once on source, overlapping any sound
 * already playing.
 */
using UnityEngine;

namespace Copa2002H
{
    /// <summary>Bipes das luzes frontais.</summary>
    public class SoundCTL : MonoBehaviour
    {
        public AudioSource source;
        public AudioClip[] leds;

        public void playLed(int i)
        {
            source.PlayOneShot(leds[i]);
        }
    }
}
