using UnityEngine;

public class ButtonTweenScale : BaseObject {

	private Vector2 initscale;
	private bool isinit;
	private bool tweenstart;
	[SerializeField] private Vector2 pressed = Vector2.one * 1.03f;
	[SerializeField] private float interval = 0.1f;

	/// <summary>
	/// Init runs from Awake and from StarUp, so the base setup and the captured rest scale happen
	/// only once, whichever comes first.
	/// </summary>
	protected override void Awake(){
		Init();
	}

	private void Init(){
		if(isinit){return;}
		base.Awake();
		initscale = (Vector2)LocalScale;
		isinit = true;
	}

	public void StarUp(){
		// Further presses are ignored until the running tween ends.
		if(tweenstart){return;}
		Init();
		tweenstart = true;
		StartCoroutine(ITween());
	}

	/// <summary>
	/// Scales up to pressed over half the interval and back over the other half, e.g. 0.1 s gives
	/// 0.05 s each; only x and y are tweened, and z keeps its value.
	/// </summary>
	private System.Collections.IEnumerator ITween(){
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float half = interval/2;
		while(diff <= half){
			diff = Time.timeSinceLevelLoad - starttime;
			Vector2 scale = Vector2.Lerp(initscale,pressed,diff/half);
			LocalScale = new Vector3(scale.x, scale.y, LocalScale.z);
			yield return null;
		}
		
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= half){
			diff = Time.timeSinceLevelLoad - starttime;
			Vector2 scale = Vector2.Lerp(pressed,initscale,diff/half);
			LocalScale = new Vector3(scale.x, scale.y, LocalScale.z);
			yield return null;
		}
		tweenstart = false;
	}
}
