// Stand-in for the ad networks' interstitial SDKs: no ad is shown here; each one asked for is
// recorded with its network and printed.
using System.Collections.Generic;
using UnityEngine;

public static class InterstitialAds
{
	public static readonly List<string> Shown = new List<string>();

	public static void Show(string network)
	{
		Shown.Add(network);
		Engine.Print("[interstitial] " + network);
	}
}
