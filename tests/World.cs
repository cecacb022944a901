using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the example builds it, on a fresh engine, and runs the player loop.
/// </summary>
public static class World
{
	public static readonly List<string> Log = new List<string>();

	static World()
	{
		Engine.Output += line => Log.Add(line);
	}

	/// <summary>Resets the engine and the game's statics, then loads build scene 0 (menu) or 1 (level).</summary>
	public static void Load(int scene)
	{
		Engine.Reset();
		foreach (Type type in typeof(OthliStatistics).Assembly.GetTypes())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// Events and singletons outlive a scene in the game; a test starts the program anew.
				if (!field.IsLiteral && !field.IsInitOnly && (typeof(Delegate).IsAssignableFrom(field.FieldType) || typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)))
					field.SetValue(null, null);
			}
		}
		Log.Clear();
		Program.RegisterScenes();
		SceneManager.LoadScene(scene);
		Run(0.1f);
	}

	public static void Run(float seconds)
	{
		Engine.Run(seconds);
	}

	/// <summary>A button down for one frame, then up.</summary>
	public static void Tap(string button)
	{
		Input.SetButton(button, true);
		Engine.Step(1f / 60f);
		Input.SetButton(button, false);
		Engine.Step(1f / 60f);
	}

	public static GameObject Find(string path)
	{
		return Program.Find(path);
	}

	public static T Get<T>(string path) where T : Component
	{
		return Find(path).GetComponent<T>();
	}
}
