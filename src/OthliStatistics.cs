using Scripts.Player.Stats;
using UnityEngine;

/// <summary>
/// The player's movement statistics and the ability now active.
/// </summary>
public class OthliStatistics : MonoBehaviour
{
	public Ability.AbilityType activeAbility;

	public Statistic runningSpeed = new Statistic { baseValue = 5f };
	public Statistic backwardsSpeed = new Statistic { baseValue = 3f };
	public Statistic rotationSpeed = new Statistic { baseValue = 180f };
	public Statistic jumpHeight = new Statistic { baseValue = 2f };
	public Statistic gravity = new Statistic { baseValue = 20f };

	public void AddMultiplier(Statistic statistic, float multiplier)
	{
		statistic.multipliers.Add(multiplier);
	}

	/// <summary>
	/// Removes one multiplier of that value, so a pair of equal Adds needs two Removes.
	/// </summary>
	public void RemoveMultiplier(Statistic statistic, float multiplier)
	{
		statistic.multipliers.Remove(multiplier);
	}
}
