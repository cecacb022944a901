/*
 * Plays the leopard particles only while LeopardDash is active and the run button is held together
 * with horizontal or vertical input, and stops them otherwise. It polls the statistics component
 * on a parent object every frame.
 */
using UnityEngine;

using Scripts.InputManager.Abstract;

namespace Scripts.Particles
{
	public class LeopardParticleActivation : MonoBehaviour
	{
		// Ability property
		OthliStatistics othliStats;

		// Particle property
		private ParticleSystem leopardParticles;

		// Input property
		private I_InputManager input;

		// Input Types
		private InputAction horizontal = InputAction.Horizontal;
		private InputAction vertical = InputAction.Vertical;
		private InputAction run = InputAction.Run;

		// Use this for initialization
		void Start()
		{
			input = Abstract_InputManager.instance;
			othliStats = GetComponentInParent<OthliStatistics>();
			leopardParticles = GetComponent<ParticleSystem>();
		}

		// Update is called once per frame
		void Update()
		{
			if (othliStats.activeAbility == Ability.AbilityType.LeopardDash)
			{
				// All three conditions are checked every frame, so letting go of run or of both
				// directions stops the particles on the next frame.
				if (input.GetButton(run) && (input.GetButton(horizontal) || input.GetButton(vertical)))
				{
					leopardParticles.Play();
				}
				else
				{
					if (leopardParticles.isPlaying)
					{
						leopardParticles.Stop();
					}
				}
			}
			else
			{
				leopardParticles.Stop();
			}
		}
	}
}
