// Stand-in for the audio plug-in (a device): it records and prints what it was asked to play or stop.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	public static readonly List<string> Played = new List<string>();
	public static string Music;

	public static void Play(string audioID) { Played.Add(audioID); Engine.Print("sound " + audioID); }
	public static void Stop(string audioID) { Played.Remove(audioID); Engine.Print("sound stopped " + audioID); }
	public static void PlayMusic(string audioID) { Music = audioID; Engine.Print("music " + audioID); }
}
