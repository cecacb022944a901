/*
 * Leopard dash ability. While active it marks LeopardDash and multiplies the player's jump height,
 * running speed and rotation speed by serialized factors, 2 each by default.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Abilities/Leopard Dash")]
public class LeopardDashAbility : Ability
{
	[SerializeField]
	private float jumpHeightMuliplier = 2f;

	[SerializeField]
	private float movementspeedMuliplier = 2f;

	[SerializeField]
	private float rotationSpeedMuliplier = 2f;

	public override void Activate()
	{
		statistics.activeAbility = AbilityType.LeopardDash;
		statistics.AddMultiplier(statistics.jumpHeight, jumpHeightMuliplier);
		statistics.AddMultiplier(statistics.runningSpeed, movementspeedMuliplier);
		statistics.AddMultiplier(statistics.rotationSpeed, rotationSpeedMuliplier);
		base.Activate();
	}

	public override void Deactivate()
	{
		base.Deactivate();
		// Each removal pairs the same stat and factor that Activate added, which is what undoes
		// the boost.
		statistics.RemoveMultiplier(statistics.jumpHeight, jumpHeightMuliplier);
		statistics.RemoveMultiplier(statistics.runningSpeed, movementspeedMuliplier);
		statistics.RemoveMultiplier(statistics.rotationSpeed, rotationSpeedMuliplier);
	}
}
