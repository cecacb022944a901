/*
 * Tests of the level's input manager and of the fly mode cheat code. Key presses a keyboard key
 * for one frame and releases it for one. MoveRightStep holds Horizontal at 1 for a single frame
 * and returns how far the MOVERIGHT object moved along x.
 */
using Scripts.InputManager;
using Scripts.InputManager.Abstract;
using UnityEngine;
using Xunit;

public class InputTests
{
	static void Key(string key)
	{
		Input.SetKey(key, true);
		Engine.Step(1f / 60f);
		Input.SetKey(key, false);
		Engine.Step(1f / 60f);
	}

	// One frame of Horizontal held at 1; how far MOVERIGHT went along x.
	static float MoveRightStep()
	{
		Transform moveRight = World.Find("MOVERIGHT").transform;
		float x = moveRight.position.x;
		Input.SetAxis("Horizontal", 1);
		Engine.Step(1f / 60f);
		Input.SetAxis("Horizontal", 0);
		return moveRight.position.x - x;
	}

	[Fact]
	public void LevelInputManagerMapsInvertsAndDisablesAxes()
	{
		World.Load(1);
		InputManager manager = World.Get<InputManager>("InputManager");
		Assert.Same(manager, Abstract_InputManager.instance);
		// A second manager added while one exists reports itself disabled.
		Assert.False(new GameObject("Second").AddComponent<InputManager>().isEnabled);

		// Horizontal 1 moves MOVERIGHT by -1 in one frame, and inversion turns that into +1.
		// Vertical stays at 0.5 under both horizontal inversion and disabling.
		Assert.Equal(-1f, MoveRightStep());
		manager.inverseInputHorizontal = true;
		Assert.Equal(1f, MoveRightStep());
		Input.SetAxis("Vertical", 0.5f);
		Engine.Step(1f / 60f);
		Assert.Equal(0.5f, manager.GetAxis(InputAction.Vertical));
		manager.inverseInputHorizontal = false;
		manager.disableInputHorizontal = true;
		Assert.Equal(0f, MoveRightStep());
		Assert.Equal(0.5f, manager.GetAxis(InputAction.Vertical));

		// Movement inversion leaves the mouse alone.
		manager.inverseInputHorizontal = true;
		Input.SetAxis("MouseX", 0.5f);
		Engine.Step(1f / 60f);
		// Horizontal inversion leaves MouseX at 0.5 in both GetAxis and GetAxisRaw.
		Assert.Equal(0.5f, manager.GetAxis(InputAction.MouseX));
		Assert.Equal(0.5f, manager.GetAxisRaw(InputAction.MouseX));

		// A manager that replaces a destroyed one takes over, and disables the axis it maps.
		Object.Destroy(manager.gameObject);
		// One frame so that the destroy takes effect before the replacement is added.
		Engine.Step(1f / 60f);
		GameObject next = new GameObject("Next");
		// The object stays inactive until the mapping and the disable flag are set, so the manager
		// starts with them.
		next.SetActive(false);
		InputManager remapped = next.AddComponent<InputManager>();
		remapped.horizontalAxis = "DPadHorizontal";
		remapped.disableInputHorizontal = true;
		next.SetActive(true);
		Assert.True(remapped.isEnabled);
		Input.SetAxis("DPadHorizontal", 1);
		Engine.Step(1f / 60f);
		// The remapped axis is the one the disable applies to, so the DPad input reads 0.
		Assert.Equal(0f, remapped.GetAxis(InputAction.Horizontal));
	}

	[Fact]
	public void FlyModeCodeTogglesCheatsAndAWrongKeyRestartsIt()
	{
		World.Load(1);
		Transform player = World.Find("Player").transform;
		// The wrong key x breaks the code sequence, so cheats stay off.
		foreach (string key in new[] { "t", "a", "x", "v", "a" })
			Key(key);
		Assert.DoesNotContain("Cheats enabled: True", World.Log);

		foreach (string key in new[] { "t", "a", "v", "a" })
			Key(key);
		Assert.Contains("Cheats enabled: True", World.Log);
		float y = player.position.y;
		Key("j");
		// With cheats on, j lifts the player more than 0.5 in two frames.
		Assert.True(player.position.y > y + 0.5f);
		Key("p");
		// Each p moves the player to the next checkpoint's respawn x, first CheckPoint1, then
		// CheckPoint2.
		Assert.Equal(World.Find("CheckPoint1/RespawnPoint").transform.position.x, player.position.x);
		Key("p");
		Assert.Equal(World.Find("CheckPoint2/RespawnPoint").transform.position.x, player.position.x);

		foreach (string key in new[] { "t", "a", "v", "a" })
			Key(key);
		Assert.Contains("Cheats enabled: False", World.Log);
		y = player.position.y;
		Key("j");
		Assert.True(player.position.y <= y);
	}
}
