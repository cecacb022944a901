/*
 * Stoneskin ability: activation marks Stoneskin on the player's statistics, and deactivation uses
 * only the base behaviour.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities/Stoneskin")]
public class StoneskinAbility : Ability
{
	public override void Activate()
	{
		statistics.activeAbility = AbilityType.Stoneskin;
		base.Activate();
	}

	public override void Deactivate()
	{
		base.Deactivate();
	}
}
