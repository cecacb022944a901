using UnityEngine;

namespace Scripts.Player.Stealth
{
    /// <summary>
    /// Tells whether the player stands inside cover: a trigger collider tagged Stealth.
    /// </summary>
    public class Stealth : MonoBehaviour
    {
        // Covers may overlap, so each one entered and not yet left is counted.
        private int coversEntered;

        public bool IsStealth()
        {
            return coversEntered > 0;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Stealth"))
            {
                coversEntered++;
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.CompareTag("Stealth"))
            {
                coversEntered--;
            }
        }
    }
}
