// The start of the game: `dotnet run --project play [--scene NAME]`, then one command a line on
// standard input: a key's name (Z, X, UpArrow, ...), `hold KEY SECONDS`, `wait SECONDS` or `show`.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string first = Scenes.First;
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--scene") first = args[i + 1];
		// The logo loads the save files; a run started past it loads them as the logo would have.
		if (first != Scenes.First) SaveAndLoad.Load();
		Runner.output = Console.Out;
		Runner.Start(first);
		string line;
		while (!Runner.ended && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "show")
			{
				Console.WriteLine("[" + Runner.scene + "]");
				foreach (string shown in Runner.Show()) Console.WriteLine("  " + shown);
			}
			else if (words[0] == "wait" && words.Length == 2) Runner.Wait(Seconds(words[1]));
			else if (words[0] == "hold" && words.Length == 3 && Key(words[1], out KeyCode held)) Runner.Hold(held, Seconds(words[2]));
			else if (words.Length == 1 && Key(words[0], out KeyCode key)) Runner.Press(key);
			else Console.WriteLine("? " + line + " (a key's name, hold KEY SECONDS, wait SECONDS or show)");
		}
		return 0;
	}

	static bool Key(string name, out KeyCode key)
	{
		return Enum.TryParse(name, true, out key) && key != KeyCode.None;
	}

	static float Seconds(string text)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 0;
	}
}
