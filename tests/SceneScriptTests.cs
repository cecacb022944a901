/*
 * Tests that interacting at the flame lever toggles the bridge and the Othli flame, together with
 * their sounds.
 */
using Scripts.Particles;
using UnityEngine;
using Xunit;

public class SceneScriptTests
{
	[Fact]
	public void FlameLeverTogglesBridgeAndOthliFlame()
	{
		World.Load(1);
		World.Find("Player").transform.position = World.Find("FLAMES/FlameLever").transform.position;
		World.Run(0.1f);
		ParticleSystem flame = World.Get<ParticleSystem>("FLAMES/OthliFlame");

		World.Tap("Interact");
		Assert.True(World.Find("FLAMES/Bridge").activeSelf);
		Assert.True(flame.isPlaying);
		Assert.Contains("Audio OthliFlame: play ignite", World.Log);
		Assert.Contains("Audio OthliFlame: play fire_loop", World.Log);

		// Waits 1.1 s before the second interaction, which turns the bridge and flame off and
		// stops the fire loop.
		World.Run(1.1f);
		World.Tap("Interact");
		Assert.False(World.Find("FLAMES/Bridge").activeSelf);
		Assert.False(flame.isPlaying);
		Assert.Contains("Audio OthliFlame: stop fire_loop", World.Log);
	}
}
