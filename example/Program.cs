using System;

/// <summary>
/// The start: `dotnet run --project example` opens the Title scene and reads commands, one a
/// line, until quit or the end of the input. PlayerPrefs are kept in the file that the
/// PLAYERPREFS setting names (playerprefs.prefs by default).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.prefs";
		Host host = new Host(prefs, Console.WriteLine);
		host.Load("Title");
		string line;
		while ((line = Console.ReadLine()) != null && host.Run(line)) { }
		Host.Server.Dispose();
	}
}
