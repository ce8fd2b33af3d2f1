// Stand-in for the ad networks' interstitial SDKs: no ad is shown here; each one asked for is
// printed with its network.
using UnityEngine;

public static class InterstitialAds
{
	public static void Show(string network)
	{
		Engine.Print("[interstitial] " + network);
	}
}
