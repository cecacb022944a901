/*
 * Music trigger that plays a given clip on this object's AudioSource. Every frame it also copies
 * the sample position of whichever of the music manager's two child sources is playing, preferring
 * "Audio Source 1". Start must run before Update, since it resolves the manager from the object
 * tagged "MusicAudioManager".
 */
using UnityEngine;
using Scripts.Common.Triggerables;

public class StartMusicTrigger : AudioClipTriggerable
{
    private string currentPlayingClipName;
    private StaticAudioManager audioManager;
    private AudioSource audioSource;

    public override void Trigger(AudioClip clip)
    {
        var musicSource = GetComponent<AudioSource>();
        if (!musicSource)
        {
            Debug.LogError("No audio source on music trigger");
            return;
        }

        // Clips are compared by name, so triggering the clip already recorded as playing does
        // nothing and playback is not restarted.
        if (currentPlayingClipName == clip.name)
        {
            return;
        }
        musicSource.clip = clip;
        musicSource.Play();
        currentPlayingClipName = clip.name;
    }

    /// <summary>
    /// Unlike the one-argument overload, this replays the clip even when it is already playing and
    /// leaves the recorded name unchanged.
    /// </summary>
    public override void Trigger(AudioClip clip, float fadeTime)
    {
        var musicSource = GetComponent<AudioSource>();
        if (musicSource)
        {
            musicSource.clip = clip;
            musicSource.Play();
        }
        else
        {
            Debug.LogError("This trigger no had audio source");
        }
    }

    // Use this for initialization
    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioManager = GameObject.FindGameObjectWithTag("MusicAudioManager").GetComponent<StaticAudioManager>();
    }

    // Update is called once per frame
    private void Update()
    {
        var audioSource1 = audioManager.transform.Find("Audio Source 1").GetComponent<AudioSource>();
        var audioSource2 = audioManager.transform.Find("Audio Source 2").GetComponent<AudioSource>();
        // pick audio according to their sample position
        if (audioSource1.isPlaying)
        {
            audioSource.timeSamples = audioSource1.timeSamples;
        }
        else if (audioSource2.isPlaying)
        {
            audioSource.timeSamples = audioSource2.timeSamples;
        }
    }
}
