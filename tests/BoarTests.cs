/*
 * Tests of the boar enemy and the boar stampede in level scene 1. They drive the engine in fixed
 * 1/60 s frames and read results from the boar's FSM state, component fields and the shared
 * World.Log of engine output lines. WokenBoar wakes the single boar and confirms it patrols. Dead
 * detects a kill by the player's movement component being switched off. RunUntil advances frames
 * until a condition holds. Every test starts with World.Load, which resets the engine and the
 * game's statics, so results do not depend on test order.
 */
using System.Collections.Generic;
using Scripts.Enemies.Boars;
using Scripts.Enemies.BoarsStealth;
using Scripts.Player.Movement;
using UnityEngine;
using Xunit;

public class BoarTests
{
	/// <summary>
	/// Wakes BOAR through a program call and runs 3 seconds; the assert guarantees every caller
	/// begins with the boar already in Patrol.
	/// </summary>
	static EnemyAI WokenBoar()
	{
		World.Load(1);
		Program.Call(new[] { "call", "BOAR", "EnemyAI.WakeUp" });
		World.Run(3f);
		EnemyAI boar = World.Get<EnemyAI>("BOAR");
		Assert.Equal(FSMStateID.Patrol, boar.CurrentState.ID);
		return boar;
	}

	static bool Dead()
	{
		// A kill is detected by the player's MovementBehaviour being disabled, not by any health
		// value.
		return !World.Get<MovementBehaviour>("Player").enabled;
	}

	static void RunUntil(System.Func<bool> done, float seconds)
	{
		// Checks done before each step, so it steps nothing if done is already true. It runs at
		// most seconds * 60 frames of 1/60 s each, so 1 second allows up to 60 frames.
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Engine.Step(1f / 60f);
	}

	[Fact]
	public void WokenBoarPatrolsSeesChasesAndKillsThePlayer()
	{
		EnemyAI boar = WokenBoar();
		Assert.Contains("Audio BOAR: play BoarAwaken", World.Log);
		Vector3 start = boar.transform.position;
		World.Run(1f);
		Assert.NotEqual(start, boar.transform.position);

		// Places the player 4 units straight along the boar's facing, inside its view.
		World.Find("Player").transform.position = boar.transform.position + boar.transform.forward * 4f;
		RunUntil(() => boar.CurrentState.ID == FSMStateID.Chase, 1f);
		Assert.Equal(FSMStateID.Chase, boar.CurrentState.ID);
		World.Run(0.1f);
		Assert.Contains("Audio StealthBoarController: play BoarSting", World.Log);
		Assert.Equal("ChaseTheme", World.Get<StaticAudioManager>("MusicAudioManager").GetPlayingAudioSource().clip.name);
		// Allows up to 5 seconds for the charge to reach the player; the kill must happen in the
		// Attack state.
		RunUntil(Dead, 5f);
		Assert.Equal(FSMStateID.Attack, boar.CurrentState.ID);
		Assert.True(Dead());
	}

	[Fact]
	public void CoverBlocksNoticing()
	{
		EnemyAI boar = WokenBoar();
		Transform cover = World.Find("COVER").transform;
		// Cover and player stand on the same spot 4 units ahead, so the boar registers the player
		// in view range but stays in Patrol.
		cover.position = World.Find("Player").transform.position = boar.transform.position + boar.transform.forward * 4f;
		World.Run(0.5f);
		Assert.True(boar.inViewRange);
		Assert.Equal(FSMStateID.Patrol, boar.CurrentState.ID);

		// With the cover moved far away, one tenth of a second is enough to switch to Chase.
		cover.position = new Vector3(0, 0, 100);
		World.Run(0.1f);
		Assert.Equal(FSMStateID.Chase, boar.CurrentState.ID);
	}

	[Fact]
	public void TransitionTheStateLacksLeavesItThere()
	{
		World.Load(1);
		EnemyAI boar = World.Get<EnemyAI>("BOAR");
		// The boar was never woken, so it is still asleep; the refused transition must keep Sleep
		// and log an error naming the transition.
		boar.SetTransition(Transition.PlayerInViewRange);
		Assert.Equal(FSMStateID.Sleep, boar.CurrentState.ID);
		Assert.Contains(World.Log, line => line.StartsWith("Error") && line.Contains("PlayerInViewRange"));
	}

	[Fact]
	public void PassiveSoundsComeWithinTheSetInterval()
	{
		EnemyAI boar = WokenBoar();
		List<float> times = new List<float>();
		int seen = World.Log.Count;
		// 600 frames of 1/60 s make 10 seconds of play.
		for (int frame = 0; frame < 600; frame++)
		{
			Engine.Step(1f / 60f);
			// seen tracks how far the log has been read, so each new line is checked once and
			// stamped with the time of the frame that produced it.
			for (; seen < World.Log.Count; seen++)
				if (World.Log[seen].StartsWith("Audio BOAR: play Passive"))
					times.Add(Time.time);
		}
		Assert.True(times.Count >= 10);
		for (int i = 1; i < times.Count; i++)
		{
			// Each gap between passive sounds must fall within TimeBeforeNextPassiveSound; 0.06 s
			// of slack covers a little under four frames of delay.
			Assert.InRange(times[i] - times[i - 1], boar.TimeBeforeNextPassiveSound.x, boar.TimeBeforeNextPassiveSound.y + 0.06f);
		}
	}

	[Fact]
	public void StampedeKillsWithinAttackRangeAndResetsOnRespawn()
	{
		World.Load(1);
		Transform player = World.Find("Player").transform;
		Transform[] boars = { World.Find("STAMPEDE/StampedeBoar1").transform, World.Find("STAMPEDE/StampedeBoar2").transform };
		Vector3[] starts = { boars[0].position, boars[1].position };
		// Idle boars do not kill.
		player.position = starts[0] + Vector3.forward;
		World.Run(0.2f);
		Assert.False(Dead());
		player.position = Vector3.zero;
		// The chase begins with the player at the origin.
		Program.Call(new[] { "call", "STAMPEDE", "EnemyBoarsController.StartChasing" });
		Vector3 midPathPoint = World.Get<EnemyBoarsController>("STAMPEDE").midPathPoint;
		float toMidPathPoint = float.PositiveInfinity;
		// The controller checks in Update the distances the agents reached in the frame before.
		float distance = 0f;
		// Gives the stampede up to 900 frames, which is 15 seconds.
		for (int i = 0; i < 900; i++)
		{
			distance = Mathf.Min(Vector3.Distance(boars[0].position, player.position), Vector3.Distance(boars[1].position, player.position));
			toMidPathPoint = Mathf.Min(toMidPathPoint, Vector3.Distance(boars[0].position, midPathPoint));
			Engine.Step(1f / 60f);
			if (Dead())
				break;
			// The player survived this step, so the nearest boar was farther than 2.5 when the
			// frame began.
			Assert.True(distance > 2.5f);
		}
		Assert.True(Dead());
		// The kill distance is the one measured before the killing frame, so it must lie between 2
		// and 2.5.
		Assert.InRange(distance, 2f, 2.5f);
		// The first boar must have passed within 2 units of the controller's mid path point on its
		// way.
		Assert.True(toMidPathPoint <= 2f);
		StaticAudioManager music = World.Get<StaticAudioManager>("MusicAudioManager");
		Assert.Equal("CanyonTheme", music.GetPlayingAudioSource().clip.name);

		int lines = World.Log.Count;
		World.Run(2.5f);
		// No CanyonTheme line in the following 2.5 s means the music is not started again after
		// the death.
		Assert.DoesNotContain(World.Log.GetRange(lines, World.Log.Count - lines), line => line.Contains("CanyonTheme"));
		Assert.Equal(0f, boars[0].GetComponent<Animator>().GetFloat("Vertical"));
		// Jump on the death screen; after 3 s the player is alive and both boars are back exactly
		// at their starting positions.
		World.Tap("Jump");
		World.Run(3f);
		Assert.False(Dead());
		Assert.Equal(starts[0], boars[0].position);
		Assert.Equal(starts[1], boars[1].position);

		// A boar left without a target stands still.
		boars[0].GetComponent<EnemyBoarBehaviour>().SetTarget(null);
		// 0.1 s with a null target must raise no exception.
		World.Run(0.1f);
		Assert.DoesNotContain(World.Log, line => line.Contains("Exception"));
	}
}
