using UnityEngine;

/// <summary>
/// Base for scripts that move or scale their own transform.
/// </summary>
public class BaseObject : MonoBehaviour
{
	// キャッシュしたトランスフォーム
	private Transform cachetransform;

	protected virtual void Awake()
	{
		cachetransform = this.transform;
	}

	public Vector3 LocalScale
	{
		get { return cachetransform.localScale; }
		set { cachetransform.localScale = value; }
	}
}
