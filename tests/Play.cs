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

	public string All { get { return string.Join("\n", Host.Lines); } }

	public void Dispose()
	{
		Host.UseProxy(Host.Server.Proxy);
		File.Delete(prefs);
	}
}
