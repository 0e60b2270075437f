using UnityEngine;

/// <summary>
/// Champion 2 sounds: the effects source whose mute the cards follow, and the card open/close
/// sound.
/// </summary>
public class AudioManagerCH2 : MonoBehaviour
{
    public static AudioManagerCH2 instance;

    public AudioSource effectsSource;
    public AudioClip sndAbre;
    public AudioClip sndFecha;

    void Awake()
    {
        instance = this;
    }

    public void ToglleCard(bool on)
    {
        effectsSource.PlayOneShot(on ? sndAbre : sndFecha);
    }
}
