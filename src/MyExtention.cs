using UnityEngine;

/// <summary>
/// Component extensions.
/// </summary>
public static class MyExtention
{
	// コンポーネントのGameObjectを表示・非表示
	public static void SetActive(this Component component, bool value)
	{
		component.gameObject.SetActive(value);
	}
}
