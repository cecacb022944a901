/*
 * A torch the player can light. Start finds the child named ToonTorchFlames, stops its particle
 * systems and subscribes to the player's death event. Interact toggles the particles and fire
 * sounds based on the first system's state, turning off only when canTurnOff is set, while a
 * player death always puts the torch out.
 */
using Scripts.Audio;
using Scripts.Common.Triggers;
using Scripts.Player;
using UnityEngine;

namespace Scripts.Common.Interactable
{
    [RequireComponent(typeof(AudioManager3D))]
    public class ActivateTorchFlame : InteractableBehaviour
    {
        public GameObject torchFlame;
        public BeforeCutsceneOnePlays cutscene;
        public bool canTurnOff;

        private ParticleSystem[] particleSystems;
        private AudioManager3D audioManager;

        private void Start()
        {
            // The Inspector value of torchFlame is replaced by the child found by name, and
            // cutscene by a component on this object.
            torchFlame = transform.Find("ToonTorchFlames").gameObject;
            cutscene = GetComponent<BeforeCutsceneOnePlays>();
            audioManager = GetComponent<AudioManager3D>();

            PlayerDeathManager.OnDeath += PlayerDeathManager_OnDeath;

            SetupParticleSystems();
        }

        private void OnDestroy()
        {
            // OnDeath is static, so the handler is removed here to keep it from reaching a
            // destroyed torch.
            PlayerDeathManager.OnDeath -= PlayerDeathManager_OnDeath;
        }

        private void SetupParticleSystems()
        {
            particleSystems = torchFlame.GetComponentsInChildren<ParticleSystem>();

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

        private void PlayerDeathManager_OnDeath()
        {
            // This runs whatever canTurnOff says, so every lit torch goes out when the player
            // dies.
            audioManager.StopSound("fire_loop");

            StopParticles();
        }

        public override void Interact()
        {
            if (particleSystems.Length > 0)
            {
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
