using System.Collections;
using Scripts.Common.Triggerables;
using UnityEngine;

/// <summary>
/// The music player: it crossfades between its two child sources, "Audio Source 1" and
/// "Audio Source 2", starting each new clip on the idle one.
/// </summary>
public class StaticAudioManager : AudioClipTriggerable
{
    private AudioSource playingSource;
    private AudioSource idleSource;
    private Coroutine crossfade;

    private void Awake()
    {
        playingSource = transform.Find("Audio Source 1").GetComponent<AudioSource>();
        idleSource = transform.Find("Audio Source 2").GetComponent<AudioSource>();
    }

    public AudioSource GetPlayingAudioSource()
    {
        return playingSource;
    }

    /// <summary>
    /// Switches at once; a null clip stops the music.
    /// </summary>
    public override void Trigger(AudioClip clip)
    {
        Trigger(clip, 0f);
    }

    /// <summary>
    /// A clip already playing keeps playing; any other starts on the idle source and fades in.
    /// </summary>
    public override void Trigger(AudioClip clip, float fadeTime)
    {
        if (clip == playingSource.clip && playingSource.isPlaying)
        {
            return;
        }
        if (crossfade != null)
        {
            StopCoroutine(crossfade);
        }

        AudioSource fadingSource = playingSource;
        playingSource = idleSource;
        idleSource = fadingSource;

        playingSource.clip = clip;
        playingSource.volume = 0f;
        if (clip != null)
        {
            playingSource.Play();
        }
        crossfade = StartCoroutine(Crossfade(fadingSource, playingSource, fadeTime));
    }

    private IEnumerator Crossfade(AudioSource from, AudioSource to, float fadeTime)
    {
        float fromVolume = from.volume;
        for (float t = 0f; t < fadeTime; t += Time.deltaTime)
        {
            from.volume = fromVolume * (1f - t / fadeTime);
            to.volume = t / fadeTime;
            yield return null;
        }
        from.Stop();
        to.volume = 1f;
    }
}
