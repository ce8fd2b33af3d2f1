/*
 * Hosts a WebViewObject on this GameObject. Awake creates and initialises it, and Start loads the
 * ad page and fits its margins to this object's renderer bounds as seen by the AdManager camera.
 */
using UnityEngine;
using System.Text;

public class ActWebView : MonoBehaviour {
	private bool _visible = false;

	private WebViewObject w;

	//wwwプロパティ
	public bool visible{
		get{return _visible;}
		// The value is stored even while w is null, but it only reaches the web view once w
		// exists.
		set{
			_visible = value;
			if(w){
				w.SetVisibility(_visible);
			}
		}
	}

	//バナーの生成
	void Awake(){
		w = this.gameObject.AddComponent<WebViewObject>();

		w.Init ((msg) => {
			if(msg.Equals("click")){
				Debug.Log("OnClick");
			}else{
				Debug.Log(string.Format("CallFromJS[{0}]",msg));
			}
		});
	}

	void Start(){
		StringBuilder url = new StringBuilder ();
		url.Append ("http://adserver.example/escapeprison/adview.php");
		url.Append ("?os=");
		url.Append ("android");		// for android
		url.Append ("&version=");
		url.Append ("102");	// 102 でいくんでねぇ

		// POSTでサイトにリクエストを投げる
		w.LoadURLWithData (url.ToString ());

		// サイズを調整
		int left = (int)(Singleton<AdManager>.Instance.AdCamera.WorldToScreenPoint (new Vector3 (renderer.bounds.min.x, 0, 0)).x);
		int bottom = (int)Singleton<AdManager>.Instance.AdCamera.WorldToScreenPoint (new Vector3 (0, renderer.bounds.min.y, 0)).y;
		// Margins are distances from each screen edge, so the right and top margins subtract the
		// projected max corner from the screen size: with width 1080 and max x at 900, right is
		// 180.
		int right = Screen.width - (int)(Singleton<AdManager>.Instance.AdCamera.WorldToScreenPoint (new Vector3 (renderer.bounds.max.x, 0, 0)).x);
		int top = Screen.height - (int)(Singleton<AdManager>.Instance.AdCamera.WorldToScreenPoint (new Vector3 (0, renderer.bounds.max.y, 0)).y);

		w.SetMargins (left, top, right, bottom);

	}

}
