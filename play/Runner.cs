// Runs the game's frames through the engine stand-in: the scene loader, key presses, waiting,
// and what a player would see. Program.cs reads commands into it; the tests call it directly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Runner
{
	/// <summary>Where scene loads, the quit and script errors are reported; null reports nothing.</summary>
	public static TextWriter output;
	/// <summary>A scene name that has no builder; the run ends when one is loaded.</summary>
	public static string missingScene;
	static readonly HashSet<string> errorsSeen = new HashSet<string>();

	public static bool ended { get { return Application.isQuitting || missingScene != null; } }
	public static string scene { get { return Application.loadedLevelName; } }

	/// <summary>Starts the game at a scene, as the engine starts its first scene.</summary>
	public static void Start(string sceneName)
	{
		Engine.Reset();
		missingScene = null;
		Application.sceneLoader = Load;
		Engine.onError = e =>
		{
			string line = e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			if (errorsSeen.Add(line)) output?.WriteLine("error: " + line);
		};
		Engine.LoadScene(sceneName);
	}

	static void Load(string sceneName)
	{
		if (!Scenes.table.TryGetValue(sceneName, out Action build))
		{
			missingScene = sceneName;
			output?.WriteLine("scene " + sceneName + " is not built here: the run ends");
			return;
		}
		output?.WriteLine("scene: " + sceneName);
		build();
	}

	/// <summary>Runs frames until the seconds have passed or the run ends.</summary>
	public static void Wait(float seconds)
	{
		int frames = (int)Math.Round(seconds * 60);
		for (int i = 0; i < frames && !ended; i++)
		{
			Engine.Step();
			if (Application.isQuitting) output?.WriteLine("quit");
		}
	}

	/// <summary>Presses a key for one frame, then lets the game run a moment.</summary>
	public static void Press(KeyCode key, float after = 0.25f)
	{
		Input.SetKey(key, true);
		Wait(1f / 60);
		Input.SetKey(key, false);
		Wait(after);
	}

	/// <summary>Holds a key for the seconds, then lets it go.</summary>
	public static void Hold(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		Wait(seconds);
		Input.SetKey(key, false);
	}

	/// <summary>What a player would see: each active object that shows something, in the order it was made.</summary>
	public static List<string> Show()
	{
		var lines = new List<string>();
		foreach (GameObject go in Engine.sceneObjects)
		{
			if (go == null || !go.activeInHierarchy) continue;
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled && text.color.a > 0 && text.text != "") lines.Add("text " + go.name + ": " + text.text.Replace("\n", " / "));
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.enabled && sprite.color.a > 0) lines.Add("picture " + go.name);
			CameraFade fade = go.GetComponent<CameraFade>();
			if (fade != null && fade.alpha > 0) lines.Add("fade " + fade.alpha.ToString("0.00"));
		}
		return lines;
	}

	/// <summary>Whether an active object of that name is on the screen now.</summary>
	public static bool Shows(string name) { return GameObject.Find(name) != null; }
}
