/*
 * Plays a start cutscene after each scene load. Awake subscribes to SceneLoader's finish event and
 * hides the object, and the handler disables the player and shows it again. Update holds the
 * cutscene mixer snapshot until the video has played and stopped, then restores the player and the
 * start snapshot and hides itself. The Jump button ends it the same way.
 */
using Scripts.Game;
using Scripts.Game.Enums;
using UnityEngine;

using UnityEngine.Video;
using UnityEngine.Audio;

namespace Scripts.Video
{
    public class CallStartCutscene : MonoBehaviour
    {
        public VideoPlayer videoPlayer;
        [SerializeField] AudioMixerSnapshot startSnap;
        [SerializeField] AudioMixerSnapshot cutsceneSnap;
        private bool videoStarted;

        void Awake()
        {
            SceneLoader.OnSceneLoadFinishedHandler += SceneLoader_OnSceneLoadFinishedHandler;
            videoPlayer = GetComponent<VideoPlayer>();
            // Deactivating after subscribing keeps the handler registered while hidden, so the
            // load event can turn the object back on.
            this.gameObject.SetActive(false);
        }

        private void Update()
        {
            // A player that has not started yet also reads as not playing, so the cutscene ends
            // only once the video has started and stopped again.
            videoStarted |= videoPlayer.isPlaying;
            if (videoStarted && !videoPlayer.isPlaying)
            {
                GameState.Instance.SetPlayerState(PlayerState.Alive);
                startSnap.TransitionTo(1f);
                this.gameObject.SetActive(false);
            } else
            {
                // Until the end is reached, this runs every frame, keeping the player disabled and
                // requesting the cutscene snapshot again.
                GameState.Instance.SetPlayerState(PlayerState.Disabled);
                cutsceneSnap.TransitionTo(1f);
            }
            
            if (Input.GetButtonDown("Jump"))
            {
                SkipCutscene();
            }
        }



        private void SceneLoader_OnSceneLoadFinishedHandler()
        {
            GameState.Instance.SetPlayerState(PlayerState.Disabled);
            // Resetting the flag makes a replayed cutscene wait for its own start again.
            videoStarted = false;
            this.gameObject.SetActive(true);
        }



        private void OnDestroy()
        {
            SceneLoader.OnSceneLoadFinishedHandler -= SceneLoader_OnSceneLoadFinishedHandler;
        }

        public void SkipCutscene()
        {
            GameState.Instance.SetPlayerState(PlayerState.Alive);
            startSnap.TransitionTo(1f);
            this.gameObject.SetActive(false);
        }
    }

}
