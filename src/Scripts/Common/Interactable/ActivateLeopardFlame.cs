/*
 * A beacon flame that unlocks a player ability when lit. Start locks entry 1 of the player's
 * ActivateAbility list and finds the child flame named ToonBeaconFlames. Interact lights it, plays
 * the ignite and fire loop sounds and unlocks that entry.
 */
using Scripts.Audio;
using UnityEngine;

namespace Scripts.Common.Interactable
{
    [RequireComponent(typeof(AudioManager3D))]
    public class ActivateLeopardFlame : InteractableBehaviour
    {
        public GameObject flame;
        public bool canTurnOff;

        private ParticleSystem particles;
        private AudioManager3D audioManager;

        private ActivateAbility activateAbility;

        private void Start()
        {
            flame = transform.Find("ToonBeaconFlames").gameObject;
            audioManager = GetComponent<AudioManager3D>();
            activateAbility = GameObject.FindGameObjectWithTag("Player").GetComponent<ActivateAbility>();
            activateAbility.abilities[1].unlocked = false;

            SetupParticleSystems();
        }

        private void SetupParticleSystems()
        {
            // Passing true includes inactive children, so the particle system is found even while
            // the flame object is switched off.
            particles = flame.GetComponentInChildren<ParticleSystem>(true);
        }

        private void StartParticles()
        {
            // Lighting activates the flame object, and plays it again after it was put out.
            flame.SetActive(true);
            particles.Play();
        }

        private void StopParticles()
        {
            particles.Stop();
        }

        public override void Interact()
        {
            if (!particles.isPlaying)
            {
                audioManager.PlaySound("ignite");
                audioManager.PlaySound("fire_loop");

                activateAbility.abilities[1].unlocked = true;
                StartParticles();
            }
            else if (canTurnOff)
            {
                // Putting the flame out stops the sound and particles but leaves the ability
                // unlocked.
                audioManager.StopSound("fire_loop");

                StopParticles();
            }
        }
    }
}
