/*
 * Places a WebViewObject ad either as a full-width strip or over a given rectangle. BannerInit or
 * RectangleInit creates the view, loads the page, sets margins and may show it. Show, Hide and
 * IsWebView only change visibility, and they reach no view until one of those has run.
 */
using UnityEngine;

public class AdWebViewBanner : MonoBehaviour {

	private float webdpiratio;	//DPI比率
	private int left;
	private int top;
	private int right;
	private int bottom;
	private WebViewObject webviewobject;
	private bool iswebview;	// 表示・非表示

	// 表示非表示
	public bool IsWebView{
		get{ return iswebview;}
		set{
			iswebview = value;
			if(webviewobject != null){
				webviewobject.SetVisibility(iswebview);
			}
		}
	}

	// バナーの生成
	public void BannerInit(Camera adcamera, AdSetting.WebView.BannerList param, float _webdpiratio){
		webdpiratio = _webdpiratio;
		// With ratio 1.5 on a 1080x1920 screen, top is 1920 - 75 = 1845 and left is 1080 - 960 =
		// 120.
		top = Screen.height - (int)(100f * webdpiratio * 0.5f);
		left = Screen.width - (int)(640f * webdpiratio);

		string url = string.Empty;
		if(param.gravity == 0){
			url = PublicMethod.StringBuild("http://adserver.example/escapeprison/", "header.php?aid=", "YOUR_AD_ID");
		}else{
			url = PublicMethod.StringBuild("http://adserver.example/escapeprison/", "footer.php?aid=", "YOUR_AD_ID");
		}

		webviewobject = this.gameObject.AddComponent<WebViewObject>();
		webviewobject.Init (msg => Debug.Log (string.Format ("CallFromJS[{0}]", msg)));
		webviewobject.LoadURLWithData (url);

		// 位置を調整
		if(param.gravity == 0){
			// Gravity 0 makes 1845 the bottom margin and sets top to 0, giving margins 120, 0,
			// 120, 1845, a 75-pixel strip at the top. Other gravities keep top at 1845 and reuse
			// bottom as already held, which is 0 on a first call.
			bottom = top;
			top = 0;
			right = left;
			webviewobject.SetMargins (left, top, right, bottom);
		}else{
			right = left;
			webviewobject.SetMargins (left, top, right, bottom);
		}

		if(param.automaticDisplay){
			IsWebView = true;
		}
	}

	// レクタングルの生成
	public void RectangleInit(Camera adcamera, Bounds bounds, AdSetting.WebView.BannerList param, float _webdpiratio){
		webdpiratio = _webdpiratio;

		string url = string.Empty;
		url = PublicMethod.StringBuild("http://adserver.example/escapeprison/", "rectangle.php?aid=", "YOUR_AD_ID");

		webviewobject = this.gameObject.AddComponent<WebViewObject>();
		webviewobject.Init (msg => Debug.Log (string.Format ("CallFromJS[{0}]", msg)));
		webviewobject.LoadURLWithData (url);

		// 位置を調整
		top = Screen.height - (int)adcamera.WorldToScreenPoint (Vector3.up * bounds.max.y).y;
		left = Screen.width - (int)(adcamera.WorldToScreenPoint (Vector3.right * bounds.max.x).x * 0.5f * webdpiratio);
		right = Screen.width - left - (int)(adcamera.WorldToScreenPoint (bounds.max).x - adcamera.WorldToScreenPoint (bounds.min).x);
		bottom = Screen.height - top - (int)(adcamera.WorldToScreenPoint (bounds.max).y - adcamera.WorldToScreenPoint (bounds.min).y);
		webviewobject.SetMargins (left, top, right, bottom);

		if(param.automaticDisplay){
			IsWebView = true;
		}
	}

	// 表示
	public void Show(){
		IsWebView = true;
	}

	// 非表示
	public void Hide(){
		IsWebView = false;
	}
}
