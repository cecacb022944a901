/*
 * Lets the player light a flame on this object. Every particle system under it is stopped at
 * Start. Interact starts them all with the ignite and fire loop sounds, or, if canTurnOff is set,
 * stops them and the loop.
 */
using UnityEngine;
using Scripts.Audio;
using Scripts.Player;

namespace Scripts.Common.Interactable
{
    [RequireComponent(typeof(AudioManager3D))]
    public class ActivateGenericFlame : InteractableBehaviour
    {
        public GameObject flame;
        public bool canTurnOff;

        private ParticleSystem[] particleSystems;
        private AudioManager3D audioManager;

        void Start()
        {
            // Any flame assigned in the Inspector is replaced by this object itself.
            flame = this.gameObject;
            audioManager = GetComponent<AudioManager3D>();

            SetupParticleSystems();
        }

        private void SetupParticleSystems()
        {
            particleSystems = flame.GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem element in particleSystems)
            {
                element.Stop();
            }
        }

        private void StartParticles()
        {
            foreach (ParticleSystem element in particleSystems)
            {
                element.Play();
            }
        }

        private void StopParticles()
        {
            foreach (ParticleSystem element in particleSystems)
            {
                element.Stop();
            }
        }

        public override void Interact()
        {
            if (particleSystems.Length > 0)
            {
                // The first particle system's state stands for the whole group; with no particle
                // systems, Interact does nothing.
                if (!particleSystems[0].isPlaying)
                {
                    audioManager.PlaySound("ignite");
                    audioManager.PlaySound("fire_loop");

                    StartParticles();
                }
                else if (canTurnOff)
                {
                    audioManager.StopSound("fire_loop");

                    StopParticles();
                }
            }
        }
    }
}
