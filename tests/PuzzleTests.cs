/*
 * Tests of the boulder grid puzzle placed at (30, 0, 30). PushFrom stands the player at a world
 * point and taps Interact without running further time. A boulder's objectPosition is its grid
 * tile. Worked example: tile (1, 3) lies at local (1.5, 0, -0.5) and at world (31.5, 0, 29.5).
 */
using System.Collections.Generic;
using Scripts.Player.Movement;
using UnityEngine;
using Xunit;

public class PuzzleTests
{
	// Grid (x, y) lies at the puzzle's local (2.5 - x, 0, 2.5 - y); the puzzle stands at (30, 0, 30).
	static void PushFrom(float x, float z)
	{
		World.Find("Player").transform.position = new Vector3(x, 0, z);
		World.Tap("Interact");
	}

	static Boulder Boulder(int number)
	{
		return World.Get<Boulder>("PUZZLE/Boulder" + number);
	}

	[Fact]
	public void BouldersOnEveryPlateOpenTheExitAndRewindWalksThemBack()
	{
		World.Load(1);
		GridPuzzleManager puzzle = World.Get<GridPuzzleManager>("PUZZLE");
		MovementBehaviour movement = World.Get<MovementBehaviour>("Player");
		List<bool> fired = new List<bool>();
		puzzle.OnBoulderPuzzleExitOpenHandler += fired.Add;
		World.Find("Player").transform.rotation = Quaternion.Euler(0, 180, 0);

		// From tile (1, 0), facing -z toward Boulder1, a push without the pushing ability leaves
		// it at (1, 1).
		PushFrom(31.5f, 32.5f);
		Assert.Equal(new Vector2(1, 1), Boulder(1).objectPosition);

		// AbilitySwitch held while Ability1 is tapped selects boulder pushing.
		Input.SetButton("AbilitySwitch", true);
		World.Run(0.1f);
		World.Tap("Ability1");
		Input.SetButton("AbilitySwitch", false);
		World.Run(0.5f);
		// Pushes from tiles (1, 0) and then (1, 1) move Boulder1 to (1, 2) and then (1, 3); the
		// exit is still closed.
		PushFrom(31.5f, 32.5f);
		PushFrom(31.5f, 31.5f);
		Assert.False(puzzle.exitOpen);
		// Pushes from tiles (3, 0) and (3, 1) move Boulder2 from (3, 1) to (3, 3), so both plates
		// are covered and the exit opens.
		PushFrom(29.5f, 32.5f);
		PushFrom(29.5f, 31.5f);
		World.Run(0.1f);
		Assert.Equal(new Vector2(1, 3), Boulder(1).objectPosition);
		Assert.Equal(new Vector3(1.5f, 0, -0.5f), Boulder(1).transform.localPosition);
		Assert.Equal(new Vector2(3, 3), Boulder(2).objectPosition);
		Assert.True(World.Get<BoulderPresurePlate>("PUZZLE/PressurePlate1").boulderOnPressureplate);
		Assert.True(puzzle.exitOpen);
		Assert.Equal(new[] { true }, fired);

		Assert.True(puzzle.RewindHistory());
		// A second rewind called straight after the first is refused.
		Assert.False(puzzle.RewindHistory());
		World.Run(1.1f);
		// Newest first: Boulder2 is home and Boulder1 is on its last step but one.
		Assert.Equal(new Vector2(3, 1), Boulder(2).objectPosition);
		Assert.Equal(new Vector2(1, 2), Boulder(1).objectPosition);
		// Player movement stays disabled while the rewind runs.
		Assert.True(movement.movementDisabled);
		World.Run(1.2f);
		Assert.Equal(new Vector3(1.5f, 0, 1.5f), Boulder(1).transform.localPosition);
		Assert.Equal(new Vector3(-0.5f, 0, 1.5f), Boulder(2).transform.localPosition);
		Assert.False(movement.movementDisabled);
		Assert.False(puzzle.exitOpen);
		// Once both boulders are home, the exit is closed, the handler has seen true and then
		// false, and a further rewind is refused.
		Assert.Equal(new[] { true, false }, fired);
		Assert.False(puzzle.RewindHistory());
	}

	[Fact]
	public void OnlyTheBoulderAheadOfThePlayerMovesAwayFromIt()
	{
		World.Load(1);
		// Setting the active ability directly skips the selection input.
		World.Get<OthliStatistics>("Player").activeAbility = Ability.AbilityType.BoulderPushing;

		// Between the boulders, within reach of both: facing +z, neither is ahead.
		PushFrom(30.5f, 31.3f);
		Assert.Equal(new Vector2(1, 1), Boulder(1).objectPosition);
		Assert.Equal(new Vector2(3, 1), Boulder(2).objectPosition);

		// Facing +x: Boulder1 is ahead and goes one tile away; Boulder2 is behind.
		World.Find("Player").transform.rotation = Quaternion.Euler(0, 90, 0);
		PushFrom(30.5f, 31.3f);
		Assert.Equal(new Vector2(0, 1), Boulder(1).objectPosition);
		Assert.Equal(new Vector2(3, 1), Boulder(2).objectPosition);
	}

	[Fact]
	public void EdgeWallAndOccupiedTilesRefuseAMove()
	{
		World.Load(1);
		GridPuzzleManager puzzle = World.Get<GridPuzzleManager>("PUZZLE");
		World.Get<OthliStatistics>("Player").activeAbility = Ability.AbilityType.BoulderPushing;

		// Tile (-1, 1) is refused, as are (1, 6) and (2, 2). Tile (3, 1) is refused because
		// Boulder2 stands there.
		Assert.False(puzzle.CanMoveToLocation(Boulder(1), new Vector2(-1, 1)));
		Assert.False(puzzle.CanMoveToLocation(Boulder(1), new Vector2(1, 6)));
		Assert.False(puzzle.CanMoveToLocation(Boulder(1), new Vector2(2, 2)));
		Assert.False(puzzle.CanMoveToLocation(Boulder(1), new Vector2(3, 1)));
		// CanMoveToLocation only answers; Boulder1 has not moved.
		Assert.Equal(new Vector2(1, 1), Boulder(1).objectPosition);
		Assert.True(puzzle.CanMoveToLocation(Boulder(1), new Vector2(2, 1)));
	}

	[Fact]
	public void TileMapIsReadFromTheColoursWithAnUnknownColourAsTheFirstSetting()
	{
		World.Load(1);
		GridPuzzleManager puzzle = World.Get<GridPuzzleManager>("PUZZLE");
		World.Get<OthliStatistics>("Player").activeAbility = Ability.AbilityType.BoulderPushing;
		// Reorders the settings and repaints two tiles. ConstructTileTypeMap must be called again
		// for the map to reflect the change.
		System.Array.Reverse(puzzle.tileSettings.settings);
		puzzle.textureMap.SetPixel(2, 2, Color.white);
		puzzle.textureMap.SetPixel(2, 1, Color.red);
		Program.Call(new[] { "call", "PUZZLE", "GridPuzzleManager.ConstructTileTypeMap" });

		// After the rebuild, (2, 1) is refused and (2, 2) is allowed.
		Assert.False(puzzle.CanMoveToLocation(Boulder(1), new Vector2(2, 1)));
		Assert.True(puzzle.CanMoveToLocation(Boulder(1), new Vector2(2, 2)));
	}
}
