// Stand-in for Audio Toolkit's AudioController: there is no sound device, so each sound id that
// is played or stopped is printed, and the playing ones are kept for IsPlaying.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	private static readonly HashSet<string> playing = new HashSet<string>();

	public static void Play(string audioID)
	{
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
