// Stand-in for the InstallCheckPlugin Android plug-in: there is no Android here, so it answers
// from a list of installed packages that the host or a test fills, empty by default.
using System.Collections.Generic;
using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour
{
	public static readonly HashSet<string> Installed = new HashSet<string>();

	public bool isInstalled(string packageName) { return Installed.Contains(packageName); }
}
