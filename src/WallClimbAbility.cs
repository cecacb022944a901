/*
 * Wall-climb ability that marks WallClimb and multiplies jump height by a serialized factor, 2 by
 * default, while active.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities/Wall Climb")]
public class WallClimbAbility : Ability
{
	[SerializeField]
	private float jumpHeightMuliplier = 2f;

	public override void Activate()
	{
		statistics.activeAbility = AbilityType.WallClimb;
		statistics.AddMultiplier(statistics.jumpHeight, jumpHeightMuliplier);
		base.Activate();
	}

	public override void Deactivate()
	{
		// Removes the same stat and factor that Activate added, which undoes the jump boost.
		statistics.RemoveMultiplier(statistics.jumpHeight, jumpHeightMuliplier);
		base.Deactivate();
	}
}
