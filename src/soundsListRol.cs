using UnityEngine;

/// <summary>
/// Sons da roleta e o idioma das suas legendas (TradRoullet, TimerTwister). O idioma é o do gabinete (Idioma).
/// </summary>
public class soundsListRol : MonoBehaviour
{
    public static soundsListRol instance;

    public AudioSource source;
    public AudioClip beep;

    /// <summary>0 português, 1 inglês, 2 espanhol.</summary>
    public int LangID
    {
        get { return Idioma.LangID; }
    }

    void Awake()
    {
        instance = this;
    }

    public void playBeep()
    {
        source.PlayOneShot(beep);
    }
}
