/*
 * Fades this Image's alpha to zero over fadeOutTime when the object starts, and FadeInAgain brings
 * it back to full over fadeInTime.
 */
using Scripts.Builders;
using Scripts.Player;
using Scripts.Player.Health;
using Scripts.Player.Movement;
using UnityEngine;
using Color = UnityEngine.Color;
using Image = UnityEngine.UI.Image;

namespace Scripts.UI
{
    [RequireComponent(typeof(Image))]
    public class FadeOutCredits : MonoBehaviour
    {
        public float fadeOutTime;

        public float fadeInTime;

        private Image image;

        private void Start()
        {
            this.image = GetComponent<Image>();
            // Passing false makes the fade follow Time.timeScale, so setting the time scale to
            // zero stalls it.
            this.image.CrossFadeAlpha(0, this.fadeOutTime, false);
        }

        public void FadeInAgain()
        {
            this.image.CrossFadeAlpha(1, this.fadeInTime, false);
        }
    }
}
