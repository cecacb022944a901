/*
 * Plays the main menu music as an intro clip followed by a looping clip. Both clips pause while
 * end credits run, resume afterwards, and stop when a scene load starts. Handlers are attached to
 * static events in Awake and detached in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuSound : MonoBehaviour
{
    public AudioSource startSound;
    public AudioSource loopSound;
    private void Awake()
    {
        SceneLoader.OnSceneLoadStartedHandler += SceneLoader_OnSceneLoadStartedHandler;
        Scripts.UI.EndCredits.OnCreditsStartHandler += EndCredits_OnCreditsStartHandler;
        Scripts.UI.EndCredits.OnCreditsFinishedHandler += EndCredits_OnCreditsFinishedHandler;
        
        // The handlers stay subscribed even when a source is missing, so each handler null-checks
        // the sources itself.
        if (startSound == null || loopSound == null)
            return;
        
        startSound.Play();
        // The loop is scheduled to begin when the intro ends; a 4.5 second intro starts the loop
        // 4.5 seconds later.
        loopSound.PlayDelayed(startSound.clip.length);
    }

    private void OnDestroy()
    {
        SceneLoader.OnSceneLoadStartedHandler -= SceneLoader_OnSceneLoadStartedHandler;
        Scripts.UI.EndCredits.OnCreditsStartHandler -= EndCredits_OnCreditsStartHandler;
        Scripts.UI.EndCredits.OnCreditsFinishedHandler -= EndCredits_OnCreditsFinishedHandler;
    }

    private void EndCredits_OnCreditsFinishedHandler()
    {
        if (startSound != null)
        {
            startSound.UnPause();
        }

        if (loopSound != null)
        {
            loopSound.UnPause();
        }

    }

    private void EndCredits_OnCreditsStartHandler()
    {
        if (startSound != null)
        {
            startSound.Pause();
        }

        if (loopSound != null)
        {
            loopSound.Pause();
        }
    }

    private void SceneLoader_OnSceneLoadStartedHandler()
    {
        if (startSound != null && startSound.isPlaying)
        {
            startSound.Stop();
        }

        if (loopSound != null && loopSound.isPlaying)
        {
            loopSound.Stop();
        }
    }
}
