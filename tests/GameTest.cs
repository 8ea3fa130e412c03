// The base of every test: the game keeps its state in statics and writes its save files in the
// working folder, so each test runs alone, in a fresh temporary folder, with the statics as they
// were when the process started.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static readonly List<(FieldInfo, object)> initial = new List<(FieldInfo, object)>();
	readonly string folder;
	readonly string previous;

	static GameTest()
	{
		foreach (Type type in typeof(SaveAndLoad).Assembly.GetTypes())
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && !type.IsGenericTypeDefinition) initial.Add((f, f.GetValue(null)));
	}

	protected GameTest()
	{
		foreach (var (field, value) in initial) field.SetValue(null, value);
		previous = Directory.GetCurrentDirectory();
		folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Directory.SetCurrentDirectory(folder);
		Runner.output = null;
		Engine.Reset();
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.SetCurrentDirectory(previous);
		Directory.Delete(folder, true);
	}

	/// <summary>Starts at a scene and runs it until its scripts have started.</summary>
	protected static void StartAt(string scene)
	{
		Runner.Start(scene);
		Runner.Wait(0.1f);
	}

	/// <summary>Runs frames until the named scene is loaded, for at most the seconds.</summary>
	protected static void WaitFor(string scene, float seconds)
	{
		for (int i = 0; i < seconds * 10 && Runner.scene != scene && !Runner.ended; i++) Runner.Wait(0.1f);
		Assert.Equal(scene, Runner.scene);
	}
}
