using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A one-shot 2D effect: shown at a position, played, then handed back to its pool inactive.
/// </summary>
public class AnimationCompleted2D : MonoBehaviour
{
	// 再生時間
	[SerializeField] private float interval = 0.3f;

	private Action animationEnd;

	public virtual void StartUp(Vector3 pos, Action animaend = null)
	{
		animationEnd = animaend;
		this.transform.position = pos;
		this.gameObject.SetActive(true);
		StartCoroutine(Play());
	}

	private IEnumerator Play()
	{
		yield return new WaitForSeconds(interval);
		if (animationEnd != null)
		{
			animationEnd();
		}
		// プールへ戻す
		this.gameObject.SetActive(false);
	}
}
