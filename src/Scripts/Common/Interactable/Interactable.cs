/*
 * Makes an object usable by the player. Start sizes the chosen collider as a trigger from radius,
 * and trigger enter and exit track whether the player is inside it. Update calls Interact when the
 * Interact button is pressed inside. Interact notifies an InteractableHudBehaviour on the object,
 * if any, then runs its InteractableBehaviour, then every trigger in triggerList.
 */
using System;
using UnityEngine;
using Scripts.Common.Interactable.Hud;
using Scripts.Common.Triggers;

namespace Scripts.Common.Interactable
{
    [RequireComponent(typeof(InteractableBehaviour))]
    public class Interactable : MonoBehaviour
    {
        private Transform player;

        [Range(0.5f,10)] public float radius = 3.0f;
        public TriggerList triggerList;

        [Tooltip("This type has to be the same as the first collider component attached to this object.")]
        public colType curColType;
        public enum colType { Box, Sphere, Capsule}

        [Tooltip("This type has to be the equal to the type of interaction this object needs to have")]
        public actionType curActionType;
        public enum actionType { Pickup, Activate }

        [SerializeField]
        private bool playerInRange;
        private bool hasInteracted;

        private InteractableHudBehaviour hudBehaviour;

        private void Start()
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
            // The trigger list is initialised here, so Interact relies on Start having run first.
            triggerList.Initialize(gameObject.name);
            hudBehaviour = GetComponent<InteractableHudBehaviour>();

            // Each case looks up the first collider of the selected type; if none exists, it logs
            // an error and sets up no trigger.
            switch (curColType)
            {
                case colType.Sphere:
                    SphereCollider sphereCollider = GetComponent<SphereCollider>();
                    if (sphereCollider == null)
                    {
                        Debug.LogError("The collider type must be set to be equal to the uppermost component type on the following object: " + this.transform.name);
                        break;
                    }
                    sphereCollider.isTrigger = true;
                    sphereCollider.radius = radius;
                    break;
                case colType.Box:
                    BoxCollider boxCollider = GetComponent<BoxCollider>();
                    if(boxCollider == null)
                    {
                        Debug.LogError("The collider type must be set to be equal to the uppermost component type on the following object: " + this.transform.name);
                        break;
                    }
                    boxCollider.isTrigger = true;
                    // radius is used as the full edge length, so radius 3 gives a 3 by 3 by 3 box
                    // reaching 1.5 units from the centre.
                    boxCollider.size = new Vector3(radius, radius, radius);
                    break;
                case colType.Capsule:
                    CapsuleCollider capsCollider = GetComponent<CapsuleCollider>();
                    if (capsCollider == null)
                    {
                        Debug.LogError("The collider type must be set to be equal to the uppermost component type on the following object: " + this.transform.name);
                        break;
                    }
                    // Only the capsule's radius changes; its height stays as set.
                    capsCollider.radius = radius;
                    capsCollider.isTrigger = true;
                    break;
                default:
                    Debug.Log("Default");
                    break;
            }
        }

        public virtual void Interact()
        {
            if (hudBehaviour != null)
            {
                hudBehaviour.Trigger();
            }
            
            // GetComponent picks the first InteractableBehaviour on this object, so only one
            // behaviour runs per interaction.
            GetComponent<InteractableBehaviour>().Interact();
            
            triggerList.ExecuteAllTriggers();

            hasInteracted = true;
        }

        private void Update()
        {
            if (playerInRange && Input.GetButtonDown("Interact"))
            {
                Interact();
            }
        }

        void OnTriggerEnter(Collider other)
        {
            // Only the player's own collider counts; other objects entering leave the flag alone.
            if (other.gameObject == player.gameObject)
            {
                playerInRange = true;
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (other.gameObject == player.gameObject)
            {
                playerInRange = false;
            }
        }
    }
}
