using UnityEngine;

/// <summary>
/// The scene's one object of type T; looked up again once it is destroyed, null when the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance equals null, so the next scene's object is found again.
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
