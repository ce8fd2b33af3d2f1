// Stand-in for unity-webview's WebViewObject: there is no browser, so the URL, the margins and
// the visibility are recorded and printed.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string Url { get; private set; }
	public int[] Margins { get; private set; } = new int[4];
	public bool Visible { get; private set; }

	public void Init(Action<string> callback) { }

	public void LoadURL(string url)
	{
		Url = url;
		Engine.Print("[webview] " + name + " load " + url);
	}

	public void LoadURLWithData(string url) { LoadURL(url); }

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Margins = new[] { left, top, right, bottom };
		Engine.Print("[webview] " + name + " margins " + left + "," + top + "," + right + "," + bottom);
	}

	public void SetVisibility(bool visibility)
	{
		Visible = visibility;
		Engine.Print("[webview] " + name + (visibility ? " shown" : " hidden"));
	}
}
