/*
 * Boulder-push ability: activation only marks BoulderPushing on the player's statistics, and
 * deactivation uses the base behaviour.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities/Boulder Push")]
public class BoulderPushAbility : Ability
{
	public override void Activate()
	{
		statistics.activeAbility = AbilityType.BoulderPushing;
		base.Activate();
	}

	public override void Deactivate()
	{
		base.Deactivate();
	}
}
