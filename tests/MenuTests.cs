/*
 * Tests of the menu, the loading flow, GameState storage, the pause menu and the music crossfade.
 * Call sends a program call to a method on an object path. The longer tests play from the menu
 * through the level and its ending back to the menu, then check that only one LoadingScreen and
 * one GameState exist and that no destroyed object keeps a handler on a static event.
 */
using System.Reflection;
using Scripts.Game;
using Scripts.Game.Enums;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MenuTests
{
	static void Call(string path, string method)
	{
		Program.Call(new[] { "call", path, method });
	}

	[Fact]
	public void StartGameFromMenuLoadsLevelAndPlaysStartCutscene()
	{
		World.Load(0);
		Call("LOADING", "LoadingScreen.StartGame");
		World.Run(3.5f);
		// StartGame loads the level scene and stops the menu music within 3.5 s.
		Assert.Contains("Scene loaded: Assets/Scenes/0-1.0Level.unity", World.Log);
		Assert.Contains(World.Log, line => line.StartsWith("Audio MainMenuSound: stop"));
		Assert.True(World.Find("UI/CutsceneStart").activeSelf);
		// The start cutscene shows with the player disabled; one Jump tap closes it and makes the
		// player alive.
		Assert.Equal(PlayerState.Disabled, GameState.Instance.GetPlayerState());
		World.Tap("Jump");
		Assert.False(World.Find("UI/CutsceneStart").activeSelf);
		Assert.Equal(PlayerState.Alive, GameState.Instance.GetPlayerState());
	}

	[Fact]
	public void GameStateSetOverwritesAndGetDefaults()
	{
		World.Load(1);
		GameState state = GameState.Instance;
		// Missing keys read as null, 0, false and null.
		Assert.Null(state.GetString("missing"));
		Assert.Equal(0, state.GetInt("missing"));
		Assert.False(state.GetBool("missing"));
		Assert.Null(state.GetWorldLocation("missing"));
		state.SetInt("key", 1);
		state.SetInt("key", 2);
		state.SetString("key", "a");
		state.SetString("key", "b");
		// Later sets overwrite earlier ones, and ints, strings and bools under the same key are
		// kept apart: key reads 2, "b" and true at once.
		state.SetBool("key", true);
		Assert.Equal(2, state.GetInt("key"));
		Assert.Equal("b", state.GetString("key"));
		Assert.True(state.GetBool("key"));
	}

	[Fact]
	public void CopiesMadeByLaterLoadsDestroyThemselves()
	{
		World.Load(0);
		Call("LOADING", "LoadingScreen.StartGame");
		World.Run(3.5f);
		GameState first = GameState.Instance;
		first.SetInt("key", 7);

		// The end: ending video, credits, back to the menu.
		World.Find("Player").transform.position = new Vector3(-30, 0, 30);
		World.Run(45);
		Assert.Single(Object.FindObjectsOfType<LoadingScreen>());
		Assert.True(World.Find("LOADING/MENU").activeSelf);
		Assert.Same(World.Find("LOADING/MENU/StartButton"), World.Get<EventSystem>("LOADING/EventSystem").currentSelectedGameObject);

		// Credits from the menu do not load the menu again.
		Call("LOADING", "LoadingScreen.Credits");
		World.Run(31);
		// Across the whole run, "Calling main menu" is logged only once.
		Assert.Single(World.Log, line => line == "Calling main menu");

		Call("LOADING", "LoadingScreen.StartGame");
		World.Run(3.5f);
		// After a second StartGame, one GameState exists, it is the first one, and it still holds
		// 7.
		Assert.Single(Object.FindObjectsOfType<GameState>());
		Assert.Same(first, GameState.Instance);
		Assert.Equal(7, GameState.Instance.GetInt("key"));

		// No object that an earlier load made and destroyed stays subscribed to the game's static events.
		foreach (System.Type type in typeof(OthliStatistics).Assembly.GetTypes())
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (field.GetValue(null) is System.Delegate handlers)
					foreach (System.Delegate handler in handlers.GetInvocationList())
						Assert.True(!(handler.Target is Object target) || target, field.Name + ": " + handler.Method.Name);
	}

	[Fact]
	public void PauseMenuToggles()
	{
		World.Load(1);
		GameObject menu = World.Find("PauseMenuUI");
		Assert.False(menu.activeSelf);
		World.Tap("Menu");
		Assert.True(menu.activeSelf);
		Assert.Same(World.Find("PauseMenuUI/ButtonContinue"), World.Get<EventSystem>("EventSystem").currentSelectedGameObject);
		World.Tap("Menu");
		Assert.False(menu.activeSelf);
		World.Tap("Menu");
		// A Run tap while paused closes the pause menu.
		World.Tap("Run");
		Assert.False(menu.activeSelf);

		World.Tap("Menu");
		Call("PauseMenuUI/ButtonContinue", "ButtonContinue.OnClick");
		Assert.False(menu.activeSelf);
		World.Run(0.1f);
		// ButtonPress is played and not stopped after the continue click.
		Assert.Contains(World.Log, line => line.EndsWith("play ButtonPress"));
		Assert.DoesNotContain(World.Log, line => line.EndsWith("stop ButtonPress"));
		Call("PauseMenuUI/ButtonExit", "ButtonExit.OnClick");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void MusicCrossfadeEndsOnNewClip()
	{
		World.Load(1);
		StaticAudioManager manager = World.Get<StaticAudioManager>("MusicAudioManager");
		AudioSource canyon = World.Get<AudioSource>("MusicAudioManager/Audio Source 1");
		AudioClip chase = Assets.Clip("Chase", 60);
		// A crossfade to the new clip over 2 s.
		manager.Trigger(chase, 2);
		World.Run(1);
		AudioSource playing = manager.GetPlayingAudioSource();
		Assert.NotSame(canyon, playing);
		// Halfway through, the old and the new source both play at a volume between 0.4 and 0.6.
		Assert.InRange(canyon.volume, 0.4f, 0.6f);
		Assert.InRange(playing.volume, 0.4f, 0.6f);
		World.Run(1.1f);
		// After the fade, the new source plays the clip at volume 1 and the old one has stopped.
		Assert.Same(chase, playing.clip);
		Assert.True(playing.isPlaying);
		Assert.Equal(1f, playing.volume);
		Assert.False(canyon.isPlaying);

		// The music trigger keeps playing when it is given a clip of the same name again.
		StartMusicTrigger trigger = World.Get<StartMusicTrigger>("MUSICTRIGGER");
		trigger.Trigger(chase);
		// The second clip is a separate object with the same name, and the trigger keeps playing.
		trigger.Trigger(Assets.Clip("Chase", 60));
		Assert.True(World.Get<AudioSource>("MUSICTRIGGER").isPlaying);
	}
}
