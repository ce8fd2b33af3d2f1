using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh host on its own PlayerPrefs file: the tests' way into the game.
/// </summary>
public sealed class Play : IDisposable
{
	public readonly Host Host;
	private readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

	public Play(string scene = null)
	{
		Host = new Host(prefs);
		if (scene != null) { Host.Load(scene); }
	}

	/// <summary>Runs typed commands, one a line, and returns what they printed.</summary>
	public string Run(params string[] commands)
	{
		int from = Host.Lines.Count;
		foreach (string c in commands) { Host.Run(c); }
		return string.Join("\n", Host.Lines.Skip(from));
	}

	/// <summary>Runs a script like Run. Commands split at ';' (trimmed, empty ones skipped); one with a space is passed
	/// as is ("wait 1", "press ..."); a bare word is a tap ("Door" = "tap Door", "Dial0*3" = three taps) except
	/// text, close and slotN = press "UI Root" TextUnDisp / GimmicUnDisp / UseItem UseItemBoxN, and left and right
	/// = the room's arrows ("left*2": twice).</summary>
	public string Script(string script)
	{
		return Run(script.Split(';').Select(c => c.Trim()).Where(c => c.Length > 0).SelectMany(c =>
			c.Contains(" ") ? new[] { c }
			: c == "text" ? new[] { "press \"UI Root\" TextUnDisp" }
			: c == "close" ? new[] { "press \"UI Root\" GimmicUnDisp" }
			: c.Length == 5 && c.StartsWith("slot") && char.IsDigit(c[4]) ? new[] { "press \"UI Root\" UseItem UseItemBox" + c[4] }
			: Enumerable.Repeat(c.Split('*')[0] == "left" || c.Split('*')[0] == "right" ? "press \"UI Root\" StageArrow " + (c.StartsWith("left") ? "LeftBtn" : "RightBtn")
				: "tap " + c.Split('*')[0], c.Contains("*") ? int.Parse(c.Split('*')[1]) : 1)).ToArray());
	}

	public string All { get { return string.Join("\n", Host.Lines); } }

	public void Dispose()
	{
		Host.UseProxy(Host.Server.Proxy);
		File.Delete(prefs);
	}
}
