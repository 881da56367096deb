// Stand-in for the game's servers (the hosts the scripts post to), answered in-process: it keeps
// every post it gets (clears, hint views, hash and score), answers the tweet text request from the
// posted point and serves the settings XML from settings.xml beside it.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class GameServer
{
	public static readonly List<(string path, Dictionary<string, string> fields)> Posts = new List<(string, Dictionary<string, string>)>();

	public static string Answer(string url, Dictionary<string, string> fields)
	{
		string path = new Uri(url).AbsolutePath;
		Posts.Add((path, new Dictionary<string, string>(fields)));
		Engine.Print("server " + path + (fields.Count == 0 ? "" : " " + string.Join("&", fields)));
		if (path.EndsWith(".xml")) return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.xml"));
		if (path.EndsWith("/str_a.php")) return "ステージ" + fields["point"] + "まで脱出したにゃん！";
		return "OK";
	}
}
