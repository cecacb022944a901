/*
 * Loads the level and checks that one second of play logs no error.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LevelStartsWithNoError()
	{
		World.Load(1);
		World.Run(1f);
		Assert.DoesNotContain(World.Log, line => line.StartsWith("Error"));
		Assert.NotNull(World.Get<OthliStatistics>("Player"));
	}
}
