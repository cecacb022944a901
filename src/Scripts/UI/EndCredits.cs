using System;
using System.Collections;
using UnityEngine;

namespace Scripts.UI
{
    /// <summary>
    /// The credits object: shown (made active) before StartCredits, it hides itself after creditsTime.
    /// </summary>
    public class EndCredits : MonoBehaviour
    {
        public static event Action OnCreditsStartHandler;
        public static event Action OnCreditsFinishedHandler;

        public float creditsTime = 30f;

        public void StartCredits()
        {
            if (OnCreditsStartHandler != null)
            {
                OnCreditsStartHandler();
            }

            StartCoroutine(ShowCredits());
        }

        private IEnumerator ShowCredits()
        {
            yield return new WaitForSeconds(creditsTime);

            // The rest of this step still runs after the object is deactivated.
            gameObject.SetActive(false);

            if (OnCreditsFinishedHandler != null)
            {
                OnCreditsFinishedHandler();
            }
        }
    }
}
