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
	/// as is ("wait 1", "press ..."); a bare word is a tap ("Door" = "tap Door", "Dial0*3" = three taps) except the
	/// toolbar buttons: text, close, left, right and slotN (see Button), pressed only while they show.</summary>
	public string Script(string script)
	{
		int from = Host.Lines.Count;
		foreach (string c in script.Split(';').Select(c => c.Trim()).Where(c => c.Length > 0))
		{
			if (c.Contains(" ")) { Host.Run(c); continue; }
			string[] w = c.Split('*');
			string[] button = Button(w[0]);
			for (int i = 0; i < (w.Length > 1 ? int.Parse(w[1]) : 1); i++)
			{
				if (button == null) { Host.Run("tap " + w[0]); continue; }
				GameObject go = Host.Find(button[0]);
				Assert.True(go != null && go.activeInHierarchy && (go.collider2D == null || go.collider2D.enabled), c + ": the button is not showing");
				Host.Run("press \"UI Root\" " + button[1]);
			}
		}
		return string.Join("\n", Host.Lines.Skip(from));
	}

	// The button a player presses for a shorthand, and the message it sends to the UI Root.
	private static string[] Button(string word)
	{
		switch (word)
		{
			case "text": return new[] { "toolB/TextCloseBtn", "TextUnDisp" };
			case "close": return new[] { "toolB/UpCloseBtn", "GimmicUnDisp" };
			case "left": return new[] { "toolB/LeftBtn", "StageArrow LeftBtn" };
			case "right": return new[] { "toolB/RightBtn", "StageArrow RightBtn" };
		}
		return word.Length == 5 && word.StartsWith("slot") && char.IsDigit(word[4]) ? new[] { "UseItemBox" + word[4], "UseItem UseItemBox" + word[4] } : null;
	}

	public string All { get { return string.Join("\n", Host.Lines); } }

	public void Dispose()
	{
		Host.UseProxy(Host.Server.Proxy);
		File.Delete(prefs);
	}
}
