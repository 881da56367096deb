// The tests play through the Player's Play class, as a player types commands.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Helpers
{
	// A PlayerPrefs file holding these int keys, for a scene to start from.
	public static string Prefs(params (string key, int value)[] keys)
	{
		string file = Path.GetTempFileName();
		PlayerPrefs.File = file;
		foreach (var k in keys) PlayerPrefs.SetInt(k.key, k.value);
		return file;
	}

	// Plays the commands, one a line; each must be carried out with no script throwing.
	public static Play Run(this Play play, string commands)
	{
		foreach (string line in commands.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
		{
			Assert.True(play.Do(line), "could not: " + line);
			Assert.True(Engine.Exceptions == 0, "a script threw at: " + line);
		}
		return play;
	}

	// The door is open: the clear object can be tapped, and its tap saves stage n and shows the joint.
	public static Play Cleared(this Play play, int n)
	{
		Assert.True(Obj("Clear").collider.enabled);
		play.Run("tap Clear");
		Assert.Equal(n, PlayerPrefs.GetInt("StageNo" + n));
		Assert.True(Obj("Joint").activeSelf);
		return play;
	}

	// A run whose printed lines are kept.
	public static (Play play, List<string> lines) Start(string scene)
	{
		List<string> lines = new List<string>();
		return (new Play(scene, 1, Prefs(), lines.Add), lines);
	}

	// The lines hold these, in this order.
	public static void InOrder(List<string> lines, params string[] expected)
	{
		int at = 0;
		foreach (string e in expected)
		{
			at = lines.FindIndex(at, l => l.Trim() == e);
			Assert.True(at >= 0, "not in order: " + e);
		}
	}

	public static GameObject Obj(string name) { return Stage.Find(name); }
	public static string SpriteOf(string name) { return Obj(name).GetComponent<tk2dSprite>().GetCurrentSpriteDef().name; }
}
