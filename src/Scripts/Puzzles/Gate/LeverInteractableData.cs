/*
 * Asset, created from the Interactables/Lever menu, holding a lever's clip, spin flag and
 * cooldown, which also times the spin.
 */
using UnityEngine;

namespace Scripts.Puzzles.Gate
{
    [CreateAssetMenu(menuName = "Interactables/Lever", fileName = "LeverInteractableData")]
    public class LeverInteractableData : ScriptableObject
    {
        public AudioClip audioClip;
        public bool shouldRotate;
        public float interactionIntervalInSeconds = 1f;
    }
}
