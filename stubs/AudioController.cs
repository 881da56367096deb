// Stand-in for the audio plug-in (a device): it records what it was asked to play or stop.
using System.Collections.Generic;

public static class AudioController
{
	public static readonly List<string> Played = new List<string>();
	public static string Music;

	public static void Play(string audioID) { Played.Add(audioID); }
	public static void Stop(string audioID) { Played.Remove(audioID); }
	public static void PlayMusic(string audioID) { Music = audioID; }
}
