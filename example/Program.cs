// Starts the game: the first argument names the PlayerPrefs file; commands come on stdin.
using System;
using UnityEngine;

public static class Program {
	public static void Main (string[] args) {
		Scene.Build(args.Length > 0 ? args[0] : "playerprefs.txt");
		Engine.Frame();
		Console.WriteLine(Scene.Shown());
		string line;
		while (!Engine.Quitting && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line != "" && !line.StartsWith("#")) Console.WriteLine(Scene.Run(line));
		}
	}
}
