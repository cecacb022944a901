/*
 * Toggleable flame effect. StartTrigger plays every ParticleSystem on this object and, if they
 * were idle, the ignite and fire_loop sounds; StopTrigger stops the particles and the loop sound.
 * StopTrigger is subscribed to the player death event in Start and removed in OnDestroy, so the
 * flame goes out when the player dies.
 */
using Scripts.Audio;
using Scripts.Common.Triggerables;
using Scripts.Player;
using UnityEngine;

namespace Scripts.Particles
{
	[RequireComponent(typeof(AudioManager3D))]
	public class TriggerOthliFlame : ToggleTriggerable
	{
		AudioManager3D audioManager;

		ParticleSystem[] particleSystems;

		void Start()
		{
			PlayerDeathManager.OnDeath += StopTrigger;
			audioManager = GetComponent<AudioManager3D>();
			SetupParticleSystems();
		}

		void OnDestroy()
		{
			PlayerDeathManager.OnDeath -= StopTrigger;
		}

		private void SetupParticleSystems()
		{
			particleSystems = GetComponents<ParticleSystem>();

			foreach (ParticleSystem system in particleSystems)
			{
				// StopEmittingAndClear removes particles emitted by play-on-awake, so the flame
				// starts hidden; passing false limits this to systems on this object.
				system.Stop(false, ParticleSystemStopBehavior.StopEmittingAndClear);
			}
		}

		public void StartParticles()
		{
			foreach (ParticleSystem system in particleSystems)
			{
				system.Play();
			}
		}

		public void StopParticles()
		{
			foreach (ParticleSystem system in particleSystems)
			{
				system.Stop();
			}
		}

		public override void StartTrigger()
		{
			// The first system's isPlaying stands for all of them, so the sounds start once per
			// ignition and not again while the flame burns. With no systems, no sound plays.
			if (particleSystems.Length > 0 && !particleSystems[0].isPlaying)
			{
				audioManager.PlaySound("ignite");
				audioManager.PlaySound("fire_loop");
			}

			StartParticles();
		}

		public override void StopTrigger()
		{
			StopParticles();
			audioManager.StopSound("fire_loop");
		}
	}
}
