/*
 * Base for the action an Interactable performs when the player interacts.
 */
using UnityEngine;

namespace Scripts.Common.Interactable
{
    public abstract class InteractableBehaviour : MonoBehaviour
    {
        public abstract void Interact();
    }
}
