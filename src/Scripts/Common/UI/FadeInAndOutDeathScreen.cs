/*
 * Fades a full-screen Image in when the object is enabled and keeps the retry button disabled
 * until that fade ends. FadeOut then darkens the image to black using the player death manager's
 * spawn delay. Each fade is a coroutine that steps a color lerp on every fixed update.
 */
using System.Collections;
using System.Collections.Generic;
using Scripts.Player;
using Scripts.Player.Health;
using Scripts.Player.Movement;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using Image = UnityEngine.UI.Image;

namespace Scripts.Common.UI
{
    public class FadeInAndOutDeathScreen : MonoBehaviour
    {
        public float lerpDuration = 2f;
        public Color halfTransparent;
        private Color colorToLerpFrom;
        private Color currentColor;

        private PlayerDeathManager deathManager;
        
        private bool buttonEnabled = true;

        public bool isRetryButtonEnabled()
        {
            return buttonEnabled;
        }

        private void Awake()
        {
            // Requires an object tagged Player that carries a PlayerDeathManager at the time this
            // component wakes.
            this.deathManager = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDeathManager>();
        }

        private void Start()
        {
            this.currentColor = GetComponent<Image>().color;
            this.colorToLerpFrom = this.currentColor;
        }

        /// <summary>
        /// On the first enable, OnEnable runs before Start, so colorToLerpFrom still holds its
        /// default all-zero color; later enables fade from the color captured in Start.
        /// </summary>
        private void OnEnable()
        {
            this.buttonEnabled = false;
            StartCoroutine(FadeFromTo(this.colorToLerpFrom, this.halfTransparent, this.lerpDuration));
            StartCoroutine(Callback());
        }

        IEnumerator Callback()
        {
            yield return new WaitForSeconds(this.lerpDuration);
            this.buttonEnabled = true;
        }

        public void FadeOut()
        {
            StartCoroutine(this.FadeOutHandler());
        }

        private IEnumerator FadeOutHandler()
        {
            // Fades to black over spawnDelay, then holds black for another spawnDelay.
            StartCoroutine(this.FadeFromTo(this.halfTransparent, Color.black, this.deathManager.spawnDelay));
            yield return new WaitForSeconds(this.deathManager.spawnDelay);
            StartCoroutine(this.FadeFromTo(Color.black, Color.black, this.deathManager.spawnDelay));
        }

        private IEnumerator FadeFromTo(Color source, Color target, float lerpTime)
        {
            float t = 0;

            while (t < 1)
            {
                // Each step, t grows by that step's share of lerpTime: with lerpTime 2 and a delta
                // of 0.02 s, the fade takes about 100 steps, and Color.Lerp clamps any t above 1.
                t += Time.deltaTime / lerpTime;
                GetComponent<Image>().color = Color.Lerp(source, target, t);
                yield return new WaitForFixedUpdate();
            }
        }
    }
}
