/*
 * Each test builds scene 1 with World.Load, drives the player through Input buttons and axes,
 * advances game time with World.Run and presses named buttons with World.Tap. It then checks the
 * player's OthliStatistics, the ability icons under ActiveAbilityUI and the lines in World.Log.
 * Choose wraps the ability menu round trip that the tests repeat: hold AbilitySwitch, tap a
 * choice, release, then wait 0.3 s so the menu has closed and the time scale is back to 1. The
 * statistic checks rest on base values being multiplied by what an ability adds and divided back
 * when it ends.
 */
using Scripts.Common.Interactable;
using Scripts.Game;
using Scripts.Game.Enums;
using Scripts.Player.CameraSpace;
using Scripts.Player.Movement;
using UnityEngine;
using Xunit;

public class AbilityTests
{
	/// <summary>
	/// Looked up again on every access rather than stored, so each test reads the player of the
	/// scene it has just loaded.
	/// </summary>
	static OthliStatistics Stats { get { return World.Get<OthliStatistics>("Player"); } }

	/// <summary>Opens the ability menu, taps the button (none for no choice) and releases the menu.</summary>
	static void Choose(string button)
	{
		// The 0.1 s run lets the menu open before the tap, as the first test checks at this point.
		Input.SetButton("AbilitySwitch", true);
		World.Run(0.1f);
		if (button != null)
			World.Tap(button);
		Input.SetButton("AbilitySwitch", false);
		// 0.3 s is the wait after which the first test finds the menu hidden and the time scale
		// back to 1.
		World.Run(0.3f);
	}

	[Fact]
	public void LeopardDashFromTheMenuDoublesTheStatisticsUntilItsTimerEnds()
	{
		World.Load(1);
		// Unlocks Leopard Dash; without this interaction the Ability2 choice is ignored, as
		// LockedOrOutOfRangeChoiceIsIgnored shows.
		World.Get<ActivateLeopardFlame>("FLAMES/LeopardFlame").Interact();
		Input.SetButton("AbilitySwitch", true);
		World.Run(0.1f);
		Assert.True(World.Find("AbilityUI").activeSelf);
		Assert.True(World.Get<CameraBehaviour>("CAMERA").disabled);
		Assert.Contains(World.Log, line => line.EndsWith("play AbilityMenu"));
		// While the menu is open, game time runs slowed, somewhere between a fifth and half of
		// normal speed.
		Assert.InRange(Time.timeScale, 0.2f, 0.5f);
		World.Tap("Ability2");
		Input.SetButton("AbilitySwitch", false);
		// Taken at release, on the scaled clock; the 5 s Leopard Dash timer is measured from here.
		float chosen = Time.time;
		World.Run(0.3f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(World.Find("AbilityUI").activeSelf);
		Assert.False(World.Get<CameraBehaviour>("CAMERA").disabled);
		Assert.Equal(Ability.AbilityType.LeopardDash, Stats.activeAbility);
		// Doubled values: a running speed of 5 becomes 10, a jump height of 2 becomes 4 and a
		// rotation speed of 180 becomes 360.
		Assert.Equal(10f, Stats.runningSpeed.GetValue());
		Assert.Equal(4f, Stats.jumpHeight.GetValue());
		Assert.Equal(360f, Stats.rotationSpeed.GetValue());
		Assert.True(World.Find("ActiveAbilityUI/Leopard").activeSelf);
		Assert.False(World.Find("ActiveAbilityUI/Boar").activeSelf);
		Assert.True(World.Get<ParticleSystem>("Player/AbilityParticles").isPlaying);
		Assert.Contains(World.Log, line => line.EndsWith("play LeopardDashOn"));

		// Choosing it again keeps it and its timer: it still ends 5 s (of game time) after the first choice.
		World.Run(2f);
		Choose("Ability2");
		// Runs to 0.1 s before the 5 s mark, however much time the second Choose used; the
		// following 0.2 s then crosses the mark, so the timer was not restarted.
		World.Run(chosen + 4.9f - Time.time);
		Assert.Equal(Ability.AbilityType.LeopardDash, Stats.activeAbility);
		World.Run(0.2f);
		Assert.Equal(Ability.AbilityType.None, Stats.activeAbility);
		// Back to 5, half of the 10 seen while the dash was active, so its multiplier was removed.
		Assert.Equal(5f, Stats.runningSpeed.GetValue());
		Assert.Contains(World.Log, line => line.EndsWith("play LeopardDashOff"));
	}

	[Fact]
	public void LockedOrOutOfRangeChoiceIsIgnored()
	{
		World.Load(1);
		Choose("Ability1");
		Assert.Equal(Ability.AbilityType.BoulderPushing, Stats.activeAbility);
		Choose("Ability2");
		Assert.Equal(Ability.AbilityType.BoulderPushing, Stats.activeAbility);
		Assert.True(World.Find("ActiveAbilityUI/Boar").activeSelf);
		Assert.False(World.Find("ActiveAbilityUI/Leopard").activeSelf);

		ActivateAbility activate = World.Get<ActivateAbility>("Player");
		// Keeping only the first two entries makes Ability3 an index past the end of the list,
		// which must leave the current ability unchanged.
		activate.abilities = new[] { activate.abilities[0], activate.abilities[1] };
		Choose("Ability3");
		Assert.Equal(Ability.AbilityType.BoulderPushing, Stats.activeAbility);
		Assert.False(World.Find("ActiveAbilityUI/Monkey").activeSelf);
	}

	[Fact]
	public void DeactivationRemovesExactlyTheMultipliersAdded()
	{
		World.Load(1);
		World.Get<ActivateLeopardFlame>("FLAMES/LeopardFlame").Interact();
		World.Get<ActivateMonkeyFlame>("FLAMES/MonkeyFlame").Interact();
		// A multiplier from outside any ability; the later checks require that no ability change
		// ever removes it.
		Stats.AddMultiplier(Stats.jumpHeight, 2f);
		Choose("Ability2");
		// Two entries: the one added above and the one Leopard Dash added.
		Assert.Equal(2, Stats.jumpHeight.multipliers.Count);

		// Switching ends Leopard Dash first, then Wall Climb adds its own.
		Choose("Ability3");
		Assert.Equal(Ability.AbilityType.WallClimb, Stats.activeAbility);
		// The manual 2 plus the 2 Wall Climb adds to jump height; the running and rotation lists
		// are empty because Leopard Dash removed exactly its own.
		Assert.Equal(new[] { 2f, 2f }, Stats.jumpHeight.multipliers);
		Assert.Empty(Stats.runningSpeed.multipliers);
		Assert.Empty(Stats.rotationSpeed.multipliers);

		// Nothing chosen ends the running ability and hides the icons.
		Choose(null);
		Assert.Equal(Ability.AbilityType.None, Stats.activeAbility);
		Assert.Equal(new[] { 2f }, Stats.jumpHeight.multipliers);
		Assert.False(World.Find("ActiveAbilityUI/Monkey").activeSelf);

		// Leopard Dash's timer ends with it.
		Choose("Ability2");
		Choose(null);
		// Runs past the 5 s mark of the dash that was already ended, so its timer must not act on
		// it any more and no exception may reach the log.
		World.Run(5f);
		Assert.DoesNotContain(World.Log, line => line.Contains("Exception"));
	}

	[Fact]
	public void MovementUsesTheCurrentStatisticsAndStopsWhileDisabled()
	{
		World.Load(1);
		Transform player = World.Find("Player").transform;
		// Doubles running speed from 5 to 10, so 1 s of full forward input moves the player to
		// about z = 10.
		Stats.AddMultiplier(Stats.runningSpeed, 2f);
		Input.SetAxis("Vertical", 1);
		World.Run(1f);
		Assert.InRange(player.position.z, 9.8f, 10.2f);
		Input.SetAxis("Vertical", -1);
		World.Run(1f);
		// Going back for 1 s ends near z = 7, so backward motion here covers about 3 units a
		// second, less than forward.
		Assert.InRange(player.position.z, 6.8f, 7.2f);
		Input.SetAxis("Vertical", 0);
		Input.SetAxis("Horizontal", 1);
		World.Run(0.5f);
		// Half a second of full turn input reaches about 90 degrees, which fits a rotation speed
		// of 180 degrees a second.
		Assert.InRange(player.rotation.eulerAngles.y, 88f, 92f);
		Input.SetAxis("Horizontal", 0);

		World.Tap("Jump");
		World.Run(0.2f);
		Assert.True(player.position.y > 1f);
		World.Run(1f);
		// One second after the jump peak, the player is back on the ground at y = 0, to two
		// decimal places.
		Assert.Equal(0f, player.position.y, 2);

		Vector3 start = player.position;
		// The Disabled player state alone must stop all movement, even with forward input held.
		GameState.Instance.SetPlayerState(PlayerState.Disabled);
		Input.SetAxis("Vertical", 1);
		World.Run(0.5f);
		Assert.Equal(start, player.position);
		GameState.Instance.SetPlayerState(PlayerState.Alive);
		// The movementDisabled flag must stop movement on its own too, with the player state back
		// at Alive.
		World.Get<MovementBehaviour>("Player").movementDisabled = true;
		World.Run(0.5f);
		Assert.Equal(start, player.position);
	}
}
