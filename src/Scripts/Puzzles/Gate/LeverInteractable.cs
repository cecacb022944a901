/*
 * Lets a lever fire its TriggerList, play a clip and optionally spin, using settings from a shared
 * LeverInteractableData asset. Start must run first: it prepares the trigger list with the
 * object's name, fetches the AudioSource and seeds the cooldown. Interact then gates each use on
 * interactionIntervalInSeconds, which also sets how long RotateCrank's spin lasts.
 */
using UnityEngine;
using System.Collections;
using Scripts.Common.Interactable;
using Scripts.Common.Triggers;

namespace Scripts.Puzzles.Gate
{
    [RequireComponent(typeof(AudioSource))]
    public class LeverInteractable : InteractableBehaviour
    {
        public TriggerList triggerList;
        public LeverInteractableData leverInteractableData;

        private float lastInteractionTime;
        private AudioSource audioSource;

        // Use this for initialization
        public void Start()
        {
            triggerList.Initialize(transform.name);
            if (leverInteractableData == null)
            {
                Debug.LogError(transform.name + " has no LeverInteractableData. Object will be disabled.");
                gameObject.SetActive(false);
                return;
            }

            audioSource = GetComponent<AudioSource>();
            audioSource.spatialBlend = 1f;
            // Backdating by one interval lets the very first Interact pass the cooldown check at
            // once.
            lastInteractionTime = Time.time - leverInteractableData.interactionIntervalInSeconds;
        }

        public override void Interact()
        {
            // With a 1 second interval and a use at 5.0, calls are ignored until Time.time reaches
            // 6.0.
            if (Time.time < lastInteractionTime + leverInteractableData.interactionIntervalInSeconds)
            {
                return;
            }

            if (leverInteractableData.shouldRotate)
            {
                StartCoroutine(RotateCrank());
            }
            PlaySound();
            triggerList.ExecuteAllTriggers();
            lastInteractionTime = Time.time;
        }

        private IEnumerator RotateCrank()
        {
            Vector3 startRot = transform.localEulerAngles;

            float t = 0.0f;

            while (t < 1.0f)
            {
                // Progress runs from 0 to 1 over one interval, so a 1 second interval at 60 frames
                // per second takes about 60 frames.
                t += Time.deltaTime / leverInteractableData.interactionIntervalInSeconds;
                transform.localEulerAngles = Vector3.Lerp(startRot, startRot + new Vector3(0f, 0f, 360f), t);
                yield return null;
            }

            // A full 360 degree turn ends where it began, so snapping back removes any overshoot
            // of t past 1.
            transform.localEulerAngles = startRot;
        }

        private void PlaySound()
        {
            if (leverInteractableData.audioClip != null)
            {
                audioSource.PlayOneShot(leverInteractableData.audioClip);
            }
        }
    }
}
