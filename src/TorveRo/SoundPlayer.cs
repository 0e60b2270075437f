/*
 * Plays named sound clips set up in the inspector. It uses two fixed pools of AudioSources added
 * to this GameObject: five for one-shot sounds and five for looping sounds. Awake maps each
 * configured name to its clip and settings and creates both pools, so the other methods need Awake
 * to have run first. Play calls take the next source of their pool in turn and apply per-clip
 * volume and pitch. Stop and query methods find sources by the clip they currently hold. An
 * unknown name logs a warning and resolves to a null clip.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System;

namespace TorveRo {

public class SoundPlayer : MonoBehaviour
{
    #region Inner classes

    /// <summary>
    /// One inspector entry. Its name is the key used by every public method, and its pitch is
    /// multiplied by any extra pitch passed to a play call.
    /// </summary>
    [Serializable]
    public class Clip
    {
        public string name;
        public AudioClip audioClip;
        [Range(0, 1)]
        public float volume = 1;
        [Range(0.3f, 3)]
        public float pitch = 1;
    }

    #endregion

    #region Fields

    [SerializeField]
    private List<Clip> clips;

    private Dictionary<string, AudioClip> clipsDictionary;

    private Dictionary<string, Clip> configDictionary;

    private List<AudioSource> oneShotSources;
    
    /// <summary>
    /// Index of the next one-shot source to use; it wraps back to 0 after the last source.
    /// </summary>
    private int currentOneShotSourceIndex;

    private List<AudioSource> loopSources;

    private int currentLoopSourceIndex;

    #endregion

    #region Mono methods

    private void Awake()
    {
        // ToDictionary throws on a repeated name, so each clip name must be unique.
        clipsDictionary = clips.ToDictionary(a => a.name, a => a.audioClip);

        configDictionary = new Dictionary<string, Clip>();

        foreach(Clip clip in clips)
        {
            configDictionary[clip.name] = clip;
        }

        CreateOneShotSources();
        CreateLoopSources();
    }

    #endregion
    
    #region Private methods
    
    private void Aplica(AudioSource source, string name, float extraPitch)
    {
        Clip config;
        
        // With a config pitch of 1.2 and an extraPitch of 1.5, the source plays at pitch 1.8. A
        // name with no entry plays at volume 1 with extraPitch alone as its pitch.
        if (configDictionary != null && configDictionary.TryGetValue(name, out config)) {
	       source.volume = config.volume;
	       source.pitch = config.pitch * extraPitch;
        } else {
	       source.volume = 1;
	       source.pitch = extraPitch;
        }
    }

    private void CreateOneShotSources()
    {
        oneShotSources = new List<AudioSource>();
        
        // With five sources, at most five one-shot sounds overlap; a sixth call reuses the first
        // source and restarts it with the new clip.
        for (int i = 0; i < 5; i++)
        {
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;

            oneShotSources.Add(audioSource);
        }
    }

    private void CreateLoopSources()
    {
        loopSources = new List<AudioSource>();
        
        for (int i = 0; i < 5; i++)
        {
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
            audioSource.loop = true;
            loopSources.Add(audioSource);
        }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Obtém o audioClip
    /// </summary>
    private AudioClip GetAudioClip(string file)
    {
        AudioClip clip;
        if (!clipsDictionary.TryGetValue(file, out clip))
        {
            Debug.LogWarning("AudioClip " + file + " not found");

            return null;
        }

        return clip;
    }

    /// <summary>
    /// Verifica se um som se encontra em execução
    /// </summary>
    public bool IsPlaying(string file)
    {
        AudioClip audioClip = GetAudioClip(file);

        // A sound counts as playing if any source in either pool holds its clip and is playing.
        return oneShotSources.Exists(a => a.clip == audioClip && a.isPlaying) || loopSources.Exists(a => a.clip == audioClip && a.isPlaying);
    }

    /// <summary>
    /// Executa um som apenas uma vez
    /// </summary>
    public void PlayOneShot(string file, Action onFinish = null)
    {
        PlayOneShot(file, 1, onFinish);
    }

    /// <summary>
    /// Executa um som apenas uma vez
    /// </summary>
    public void PlayOneShot(string file, float extraPitch, Action onFinish = null)
    {
        AudioSource source = oneShotSources[currentOneShotSourceIndex];

        AudioClip clip = GetAudioClip(file);

        source.clip = clip;

        Aplica(source, file, extraPitch);

        source.Play();

        if (onFinish != null)
        {
            // The coroutine watches the source, not the clip. If a later call reuses this source
            // before the sound ends, onFinish fires only when that later sound stops.
            StartCoroutine(RaiseOnFinish(source, onFinish));
        }

        // Posiciona no próximo audio
        currentOneShotSourceIndex = (currentOneShotSourceIndex + 1) % oneShotSources.Count;
    }

    /// <summary>
    /// Para um som executado apenas uma vez
    /// </summary>
    public void StopOneShot(string file)
    {
        AudioClip clip = GetAudioClip(file);

        // Find returns only the first source holding this clip, so when several one-shot sources
        // have the same clip, only one of them is stopped.
        AudioSource source = oneShotSources.Find(a => a.clip == clip);

        if (source != null)
        {
            source.Stop();
        }
    }

    private IEnumerator RaiseOnFinish(AudioSource source, Action onFinish)
    {
        // Checks once per frame; onFinish runs on the first frame the source is no longer playing,
        // whether the sound ended or was stopped.
        while (source.isPlaying)
            yield return null;

        onFinish();
    }

    /// <summary>
    /// Executa um som em loop, quando chamar novamente o som é reiniciado
    /// </summary>
    public void PlayLoop(string file)
    {
        // Every loop source holding this clip is stopped first, so calling again restarts the
        // sound instead of adding a second copy.
        StopLoop(file);

        AudioSource source = loopSources[currentLoopSourceIndex];

        source.clip = GetAudioClip(file);

        Aplica(source, file, 1);

        source.Play();

        // For example, after index 4 the next loop goes to (4 + 1) % 5 = 0.
        currentLoopSourceIndex = (currentLoopSourceIndex + 1) % loopSources.Count;
    }

    /// <summary>
    /// Para de reproduzir um som
    /// </summary>
    public void StopLoop(string file)
    {
        AudioClip clip = GetAudioClip(file);

        List<AudioSource> sources = loopSources.FindAll(a => a.clip == clip);

        if (sources != null)
        {
            sources.ForEach(a => a.Stop());
        }
    }

    /// <summary>
    /// Para todos os sons
    /// </summary>
    public void StopAll()
    {
        // A null pool means Awake has not run yet, so there is nothing to stop.
        if (oneShotSources == null)
        {
            return;
        }

        if (loopSources == null)
            return;

        oneShotSources.ForEach(a => a.Stop());
        loopSources.ForEach(a => a.Stop());
    }

    /// <summary>
    /// Para todos os sons, exceto os recebidos por parâmetro
    /// </summary>
    public void StopAllExcept(params string[] toExclude)
    {
        if (oneShotSources == null)
        {
            return;
        }

        if (loopSources == null)
            return;

        List<AudioClip> clipsToExclude = new List<AudioClip>();
        foreach (string a in toExclude)
        {
            // An unknown name adds a null entry to this list after logging its warning.
            clipsToExclude.Add(GetAudioClip(a));
        }

        // Only sources that are playing a clip outside the exclusion list are stopped.
        oneShotSources.ForEach(a => { if (a.isPlaying && !clipsToExclude.Contains(a.clip)) a.Stop(); });
        loopSources.ForEach(a => { if (a.isPlaying && !clipsToExclude.Contains(a.clip))  a.Stop(); });
    }

    #endregion
}

}
