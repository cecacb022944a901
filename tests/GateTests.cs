/*
 * Tests of the gate's levers and circles, the leopard flame and a torch's hint text. Go moves the
 * player and runs 0.1 s. Count counts log lines that end in a given text. Solve presses the lever
 * at the player's position until its circle reports solved.
 */
using System.Linq;
using Scripts.Common.Interactable;
using Scripts.Puzzles.Gate;
using TMPro;
using UnityEngine;
using Xunit;

public class GateTests
{
	static void Go(float x, float z)
	{
		World.Find("Player").transform.position = new Vector3(x, 0, z);
		World.Run(0.1f);
	}

	static int Count(string line)
	{
		return World.Log.Count(l => l.EndsWith(line));
	}

	// Presses the lever the player stands at until the circle is on its correct position.
	static void Solve(MayaCircleBehaviour circle)
	{
		// Up to 4 presses, each followed by 1.1 s so that the next press is not ignored by the
		// lever's interval.
		for (int i = 0; i < 4 && !circle.IsSolved(); i++)
		{
			World.Tap("Interact");
			World.Run(1.1f);
		}
		Assert.True(circle.IsSolved());
	}

	[Fact]
	public void LeversSolveTheGateAndItsTriggersFireOnce()
	{
		World.Load(1);
		MayaCircleBehaviour circle1 = World.Get<MayaCircleBehaviour>("GATE/Circle1"), circle2 = World.Get<MayaCircleBehaviour>("GATE/Circle2");
		Assert.False(circle1.IsSolved());
		Assert.False(circle2.IsSolved());
		World.Tap("Interact");
		// At the start position no lever is in reach, so no crank sound plays.
		Assert.Equal(0, Count("play LeverCrank"));
		Go(26, -2);
		Solve(circle1);
		Go(30, -2);
		Solve(circle2);
		Assert.True(World.Find("GATE/OpenedWay").activeSelf);
		// Solving both circles opens the way and switches from the main camera to the gate's
		// preview camera.
		Assert.True(World.Get<Camera>("GATE/PreviewCamera").enabled);
		Assert.False(World.Get<Camera>("CAMERA").enabled);
		Go(34, -2);
		// An interaction at (34, -2) followed by 1.5 s gives the view back to the main camera,
		// while both circles stay solved and the way stays open.
		World.Tap("Interact");
		World.Run(1.5f);
		Assert.True(circle1.IsSolved() && circle2.IsSolved());
		Assert.True(World.Find("GATE/OpenedWay").activeSelf);
		Assert.False(World.Get<Camera>("GATE/PreviewCamera").enabled);
		Assert.True(World.Get<Camera>("CAMERA").enabled);
	}

	[Fact]
	public void LeverIgnoresPressesWithinItsInterval()
	{
		World.Load(1);
		Go(26, -2);
		World.Tap("Interact");
		World.Run(0.3f);
		// This press comes 0.3 s after the first and must be ignored; the one after 0.7 s more
		// must count, giving two moves and two cranks.
		World.Tap("Interact");
		Assert.Equal(1, Count("Circle1: play CircleMove"));
		World.Run(0.7f);
		World.Tap("Interact");
		Assert.Equal(2, Count("Circle1: play CircleMove"));
		Assert.Equal(2, Count("Lever1: play LeverCrank"));
	}

	[Fact]
	public void LockedCircleMovesOnlyWhenSolvedAndLockPositionWhenCorrect()
	{
		World.Load(1);
		MayaCircleBehaviour circle = World.Get<MayaCircleBehaviour>("GATE/Circle1");
		Assets.Set(circle, "lockPositionWhenCorrect", true);
		circle.LockCircle();
		// A locked circle does not move when triggered.
		circle.Trigger();
		Assert.Equal(0, Count("Circle1: play CircleMove"));
		circle.UnlockCircle();
		while (!circle.IsSolved())
			circle.Trigger();
		int moves = Count("Circle1: play CircleMove");
		circle.LockCircle();
		Assets.Set(circle, "lockPositionWhenCorrect", false);
		// Locked and solved, the circle stays solved when lockPositionWhenCorrect is false. With
		// it true, one more trigger moves it off its correct position.
		circle.Trigger();
		Assert.True(circle.IsSolved());
		Assets.Set(circle, "lockPositionWhenCorrect", true);
		circle.Trigger();
		Assert.False(circle.IsSolved());
		Assert.Equal(moves + 1, Count("Circle1: play CircleMove"));
	}

	[Fact]
	public void LeopardFlameUnlocksItsAbility()
	{
		World.Load(1);
		// Index 1 of the player's abilities is the leopard ability.
		Ability leopard = World.Get<ActivateAbility>("Player").abilities[1];
		Assert.False(leopard.unlocked);
		Go(30, -30);
		// The first interaction unlocks the ability, lights the flame and plays ignite once.
		World.Tap("Interact");
		Assert.True(leopard.unlocked);
		Assert.True(World.Get<ParticleSystem>("FLAMES/LeopardFlame/ToonBeaconFlames").isPlaying);
		Assert.Equal(1, Count("LeopardFlame: play ignite"));

		// With canTurnOff set, further interactions turn the flame off and on again.
		World.Get<ActivateLeopardFlame>("FLAMES/LeopardFlame").canTurnOff = true;
		World.Tap("Interact");
		Assert.False(World.Get<ParticleSystem>("FLAMES/LeopardFlame/ToonBeaconFlames").isPlaying);
		World.Tap("Interact");
		Assert.True(World.Get<ParticleSystem>("FLAMES/LeopardFlame/ToonBeaconFlames").isPlaying);
	}

	[Fact]
	public void HintFadesInOnlyWithinRangeAndOutAfterUse()
	{
		World.Load(1);
		TextMeshPro hint = World.Get<TextMeshPro>("FLAMES/Torch/HintTextPrefab(Clone)");
		Go(20, -35);
		// At (20, -35) the hint stays fully transparent after 1.5 s.
		World.Run(1.5f);
		Assert.Equal(0f, hint.alpha);
		Go(20, -31);
		World.Run(1.2f);
		Assert.True(hint.alpha >= 1);
		World.Tap("Interact");
		// After use, the hint fades out within 3.5 s and stays out although the player remains in
		// range.
		World.Run(3.5f);
		Assert.True(hint.alpha <= 0);
		World.Run(1f);
		Assert.True(hint.alpha <= 0);
	}
}
