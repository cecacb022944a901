/*
 * Tests of death, the game over screen and respawn, then of the camera's yaw clamp, its jump
 * easing and its pull-in when something blocks the view. Touch moves the shared player transform
 * and runs 0.1 s, so the player must be set before Touch is used. The camera tests read the CAMERA
 * transform after short runs.
 */
using Scripts.Common.UI;
using Scripts.Player;
using Scripts.Player.CameraSpace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DeathCameraTests
{
	/// <summary>
	/// Set only by the water test; Touch uses it.
	/// </summary>
	static Transform player;

	static void Touch(Vector3 position)
	{
		player.position = position;
		World.Run(0.1f);
	}

	[Fact]
	public void WaterKillsOnSecondTouchAndRetryRespawnsAtLastCheckPoint()
	{
		World.Load(1);
		int respawns = 0;
		// Counts respawns. World.Load resets static delegates, so this handler starts each run
		// alone.
		PlayerDeathManager.OnRespawn += () => respawns++;
		player = World.Find("Player").transform;
		GameObject screen = World.Find("GameOverUI/BG");
		Vector3 water = new Vector3(-30, 0, 0);
		Touch(new Vector3(-20, 0, 0));
		// The first touch of the water plays the death and plunge sounds but shows no game over
		// screen.
		Touch(water);
		Assert.Contains(World.Log, line => line.StartsWith("Audio Player: play Death"));
		Assert.Contains("Audio Player: play Plunge", World.Log);
		Assert.False(screen.activeSelf);

		Touch(new Vector3(-25, 0, 0));
		// The second touch shows the screen with RETRY selected.
		Touch(water);
		Assert.True(screen.activeSelf);
		Assert.Same(World.Find("RETRY"), EventSystem.current.currentSelectedGameObject);
		// Half a second of Vertical input must not move the dead player off the water point.
		Input.SetAxis("Vertical", 1);
		World.Run(0.5f);
		Input.SetAxis("Vertical", 0);
		Assert.Equal(water, player.position);

		// Retry is refused while the screen fades in.
		World.Run(1.2f);
		Program.Call(new[] { "call", "RETRY", "SetReference.PlayerDeathManager_SpawnPlayer" });
		Assert.False(World.Get<PlayerDeathManager>("Player").respawning);
		World.Run(0.4f);
		// After 0.4 s more, the background has reached its halfTransparent colour.
		Assert.Equal(World.Get<FadeInAndOutDeathScreen>("GameOverUI/BG").halfTransparent, screen.GetComponent<Image>().color);

		// Holding Jump for 3 s respawns at CheckPoint2's point, hides the screen and fires
		// OnRespawn exactly once.
		Input.SetButton("Jump", true);
		World.Run(3f);
		Input.SetButton("Jump", false);
		Assert.Equal(World.Find("CheckPoint2/RespawnPoint").transform.position, player.position);
		Assert.False(screen.activeSelf);
		Assert.Equal(1, respawns);

		// Full health again: one touch does not kill.
		Touch(water);
		Assert.False(screen.activeSelf);
	}

	/// <summary>
	/// Sets the camera's x, runs 0.1 s and returns the camera's world yaw in degrees, from 0 to
	/// 360.
	/// </summary>
	static float CameraYaw(float x)
	{
		World.Get<CameraBehaviour>("CAMERA").SetCameraX(x);
		World.Run(0.1f);
		return World.Find("CAMERA").transform.rotation.eulerAngles.y;
	}

	[Fact]
	public void SetCameraXWrapsThenClampsAndIgnoresAReversedClamp()
	{
		World.Load(1);
		CameraBehaviour camera = World.Get<CameraBehaviour>("CAMERA");
		camera.SetCameraXClamp(90, 270);
		// 370 wraps to 10, which the 90 to 270 clamp raises to 90; -20 wraps to 340, which it
		// lowers to 270.
		Assert.Equal(90, CameraYaw(370), 1);
		Assert.Equal(270, CameraYaw(-20), 1);
		// With a minimum above the maximum, no clamp applies, so 100 stays 100.
		camera.SetCameraXClamp(270, 90);
		Assert.Equal(100, CameraYaw(100), 1);
	}

	[Fact]
	public void CameraEasesOnlyItsHeightWhileThePlayerJumps()
	{
		World.Load(1);
		Transform camera = World.Find("CAMERA").transform;
		float y = camera.position.y;
		World.Tap("Jump");
		World.Run(0.2f);
		Assert.True(camera.position.y > y);
		// While the jump raises the camera, its z stays at -5 to three decimals.
		Assert.Equal(-5, camera.position.z, 3);
	}

	[Fact]
	public void BlockingOffsetPullsInOnlyWhenAllThreeRaysHit()
	{
		World.Load(1);
		Transform camera = World.Find("CAMERA").transform;
		// Behind the head, covering the middle ray and the left one (detectionWidth 0.2) only.
		GameObject post = new GameObject("Post");
		// The post's centre z is -2, between the player and the camera's resting z of -5.
		post.transform.position = new Vector3(-0.1f, 1.48f, -2);
		BoxCollider box = post.AddComponent<BoxCollider>();
		box.size = new Vector3(0.3f, 1, 0.2f);
		World.Run(0.2f);
		// Only two rays are blocked, so the camera stays at -5.
		Assert.Equal(-5, camera.position.z, 2);

		box.size = new Vector3(1, 1, 0.2f);
		World.Run(0.2f);
		// All three rays hit, so the camera pulls in to -1.9: the post's face toward the player,
		// given its depth of 0.2.
		Assert.Equal(-1.9f, camera.position.z, 2);
	}
}
