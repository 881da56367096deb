// The start: `dotnet run --project Player -- SCENE` builds the scene and plays the commands read
// from standard input, one a line (see README). PlayerPrefs are kept in the file named by
// GAME_PREFS (default: playerprefs.txt in the user's application data folder).
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = Environment.GetEnvironmentVariable("GAME_PREFS");
		if (string.IsNullOrEmpty(prefs))
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "escape-game");
			Directory.CreateDirectory(dir);
			prefs = Path.Combine(dir, "playerprefs.txt");
		}
		Play play = new Play(args.Length > 0 ? args[0] : "Title", 1, prefs, Console.WriteLine);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			play.Do(line);
		}
	}
}
