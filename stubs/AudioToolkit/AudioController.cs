// Stand-in for Audio Toolkit's AudioController: there is no sound device, so each sound id that
// is played or stopped is recorded and printed.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	public static readonly List<string> Played = new List<string>();
	private static readonly HashSet<string> playing = new HashSet<string>();

	public static void Play(string audioID)
	{
		Played.Add(audioID);
		playing.Add(audioID);
		Engine.Print("[sound] " + audioID);
	}

	public static void Stop(string audioID)
	{
		playing.Remove(audioID);
		Engine.Print("[sound stop] " + audioID);
	}

	public static bool IsPlaying(string audioID) { return playing.Contains(audioID); }
}
