using UnityEngine;

/// <summary>
/// NGUI widget extensions.
/// </summary>
public static class NGUIExtention
{
	// 色はそのままでアルファだけ変える
	public static void SetColor(this UIWidget widget, float alpha)
	{
		Color color = widget.color;
		color.a = alpha;
		widget.color = color;
	}
}
