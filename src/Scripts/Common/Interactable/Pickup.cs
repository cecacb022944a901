/*
 * Picking this up logs its name and deactivates the object, hiding it.
 */
using UnityEngine;

namespace Scripts.Common.Interactable
{
    public class Pickup : InteractableBehaviour
    {
        public override void Interact()
        {
            Debug.Log("Got the: " + this.name);
            this.gameObject.SetActive(false);
        }
    }
}
