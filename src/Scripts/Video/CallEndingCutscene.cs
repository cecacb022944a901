/*
 * Runs the ending video, then the credits, then the main menu. Awake caches its helpers and turns
 * the object off until something enables it. Enabling disables the player, moves the mixer to the
 * cutscene snapshot and subscribes to the video's end and the credits' finish. When the video
 * ends, the loading screen shows the credits and the object turns off. When the credits finish,
 * the main menu loads, and each handler then unsubscribes itself.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.Audio;
using Scripts.Game;
using Scripts.Game.Enums;
using Scripts.UI;

namespace Scripts.Video
{
    public class CallEndingCutscene : MonoBehaviour
    {
        public VideoPlayer videoPlayer;
        [SerializeField] private AudioMixerSnapshot startSnap;
        [SerializeField] private AudioMixerSnapshot cutsceneSnap;
        private LoadingScreen loadingScreen;
        private EndCredits endCredits;
        private MainMenuLoader mainMenuLoader;

        private void OnEnable()
        {
            GameState.Instance.SetPlayerState(PlayerState.Disabled);
            cutsceneSnap.TransitionTo(1f);
            // Removed first, so enabling again does not add a second handler.
            videoPlayer.loopPointReached -= VideoPlayer_loopPointReached;
            videoPlayer.loopPointReached += VideoPlayer_loopPointReached;
            EndCredits.OnCreditsFinishedHandler -= EndCredits_OnCreditsFinishedHandler;
            EndCredits.OnCreditsFinishedHandler += EndCredits_OnCreditsFinishedHandler;
        }

        private void Awake()
        {
            loadingScreen = FindObjectOfType<LoadingScreen>();
            // Requires a parent with a MainMenuLoader, or the credits handler will have nothing to
            // call.
            mainMenuLoader = transform.parent.GetComponent<MainMenuLoader>();          
            // Replaces any VideoPlayer assigned in the Inspector with the one on this object.
            videoPlayer = GetComponent<VideoPlayer>();
            gameObject.SetActive(false);
        }

        private void Update()
        {
            if (videoPlayer.isPlaying)
            {
                // Applied again every frame while the video plays, so the mix keeps heading back
                // to the cutscene snapshot.
                cutsceneSnap.TransitionTo(1f);

            }
        }

        private void VideoPlayer_loopPointReached(VideoPlayer source)
        {
            loadingScreen.Credits();
            // Turning off here leaves the credits subscription in place because OnDisable is
            // empty; it stays until the credits finish or the object is destroyed.
            gameObject.SetActive(false);
            videoPlayer.loopPointReached -= VideoPlayer_loopPointReached;
        }

        private void EndCredits_OnCreditsFinishedHandler()
        {
            Debug.Log("Calling main menu");
            mainMenuLoader.LoadMainMenu();
            EndCredits.OnCreditsFinishedHandler -= EndCredits_OnCreditsFinishedHandler;
        }

        private void OnDisable()
        {
            
        }

        private void OnDestroy()
        {
            EndCredits.OnCreditsFinishedHandler -= EndCredits_OnCreditsFinishedHandler;
        }
    }
}
