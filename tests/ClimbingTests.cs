/*
 * Tests of ledge climbing with the Wall Climb ability, each starting from Climber at an x on the
 * ledges' wall. Climb holds the Climb button for half a second, and Hanging reads the animator's
 * IsHanging flag. The expected positions come from the level's ledge geometry.
 */
using UnityEngine;
using Xunit;

public class ClimbingTests
{
	// Loads the level, lights the monkey flame, chooses Wall Climb and stands the player before the
	// ledges' wall at x, facing it.
	static Transform Climber(float x)
	{
		World.Load(1);
		Transform player = World.Find("Player").transform;
		player.position = new Vector3(35, 0, -31);
		World.Run(0.2f);
		World.Tap("Interact");
		// The ability is chosen only while AbilitySwitch is held down during the Ability3 tap.
		Input.SetButton("AbilitySwitch", true);
		World.Run(0.2f);
		World.Tap("Ability3");
		Input.SetButton("AbilitySwitch", false);
		World.Run(0.5f);
		player.position = new Vector3(x, 0, 19.6f);
		World.Run(0.2f);
		return player;
	}

	static void Climb()
	{
		Input.SetButton("Climb", true);
		World.Run(0.5f);
		Input.SetButton("Climb", false);
	}

	static bool Hanging()
	{
		return World.Get<Animator>("Player").GetBool("IsHanging");
	}

	[Fact]
	public void GrabsHangsShimmiesAndLetsGo()
	{
		Transform player = Climber(4);
		OthliStatistics statistics = World.Get<OthliStatistics>("Player");
		Climb();
		Assert.True(Hanging());
		Assert.Contains("Audio Player: play grab_ledge", World.Log);
		// A grab snaps the player to the hang point (4, 0.15, 19.7) to within 0.01.
		Assert.True(Vector3.Distance(new Vector3(4, 0.15f, 19.7f), player.position) < 0.01f);
		// While hanging, running speed, jump height and gravity must add up to 0.
		Assert.Equal(0f, statistics.runningSpeed.GetValue() + statistics.jumpHeight.GetValue() + statistics.gravity.GetValue());

		// Half a second of Horizontal 1 shimmies from x 4 to about 5, checked to one decimal.
		Input.SetAxis("Horizontal", 1);
		World.Run(0.5f);
		Assert.Equal(5f, player.position.x, 1);
		Input.SetAxis("Horizontal", 0);
		// A short Vertical -1 lets go; 0.4 s later the player is on the ground at y 0 with gravity
		// back at 20.
		Input.SetAxis("Vertical", -1);
		World.Run(0.1f);
		Input.SetAxis("Vertical", 0);
		World.Run(0.4f);
		Assert.False(Hanging());
		Assert.Equal(0f, player.position.y, 2);
		Assert.Equal(20f, statistics.gravity.GetValue());
	}

	[Fact]
	public void LedgeAboveMaxDirectClimbHeightIsHungFromNotClimbedDirectly()
	{
		// At x -4 the ledge is climbed directly: after a second the player stands at y 1.25 with
		// the character controller enabled again.
		Transform player = Climber(-4);
		Climb();
		Assert.True(World.Get<Animator>("Player").GetBool("IsDirectClimbing"));
		World.Run(1f);
		Assert.Equal(1.25f, player.position.y, 2);
		Assert.True(World.Get<CharacterController>("Player").enabled);

		player = Climber(-4);
		// A limit of 1.2, below the 1.25 reached by the direct climb, turns the same ledge into a
		// hang that leaves the player near y 0.
		World.Get<Climbing.Climbing>("Player").maxDirectClimbHeight = 1.2f;
		Climb();
		Assert.True(Hanging());
		Assert.False(World.Get<Animator>("Player").GetBool("IsDirectClimbing"));
		Assert.Equal(0f, player.position.y, 1);
	}

	[Fact]
	public void AutoClimbWithShiftGrabsWhileRunIsHeld()
	{
		Climber(4);
		// With autoClimbWithShift, standing at the wall for 0.5 s grabs nothing; holding Run grabs
		// without pressing Climb.
		World.Get<Climbing.Climbing>("Player").autoClimbWithShift = true;
		World.Run(0.5f);
		Assert.False(Hanging());
		Input.SetButton("Run", true);
		World.Run(0.5f);
		Assert.True(Hanging());
	}

	[Fact]
	public void ShimmyingStopsWhereNoLedgeContinues()
	{
		Transform player = Climber(4);
		Climb();
		Input.SetAxis("Horizontal", 1);
		// Four seconds to the right stop at x 9.7, still facing +z within 1 degree. Five seconds
		// back stop at x 2.3, and the player is still hanging.
		World.Run(4f);
		Assert.Equal(9.7f, player.position.x, 1);
		Assert.True(Vector3.Angle(Vector3.forward, player.forward) < 1f);
		Input.SetAxis("Horizontal", -1);
		World.Run(5f);
		Assert.Equal(2.3f, player.position.x, 1);
		Assert.True(Hanging());
	}
}
