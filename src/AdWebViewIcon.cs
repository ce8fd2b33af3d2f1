/*
 * Shows a web icon ad over a named scene object. WebIconDisp measures that object's renderer
 * bounds with the main camera and builds a query with OS, AID, device and icon size. It then
 * creates a GameObject named webViewObjectIcon holding the WebViewObject, which VisibilityOn,
 * VisibilityOff and iconDestory act on.
 */
using UnityEngine;

public class AdWebViewIcon : MonoBehaviour {

	[SerializeField] OS os;	//OS設定
	public int AID;	//AID
	public bool automaticDisplay;	//Icon表示
	public string UrlAdWebViewIcon;
	WebViewObject webViewObjectIcon;
	GameObject Adobject;
	

	//OS種別
	private enum OS{
		Android = 1,
		iOS = 2,
	}
	
	void Awake(){
		
	}
	// Use this for initialization
	void Start () {

	}

	public void WebIconDisp(string TargetIconBaseName){
		Adobject = GameObject.Find (TargetIconBaseName);			//アイコンを表示させたいゲームオブジェクトを取得
				// Icon size is the object's on-screen width scaled by the stored DpiRatio: bounds
				// from screen x 100 to 300 with ratio 2 give 400, and an unset ratio reads as 0.
				int IconSize = (int)((Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.max.x, 0, 0)).x - Camera.main.WorldToScreenPoint(new Vector3(Adobject.renderer.bounds.min.x, 0, 0)).x) * PlayerPrefs.GetFloat("DpiRatio"))	;			//ゲームオブジェクトの座標をサイトが認識できるよう変換
		// The lookup by name keeps a repeated call from creating a second icon view while one
		// exists.
		if (GameObject.Find ("webViewObjectIcon") == null ) {
						Debug.Log ("AdWebViewIcon==DispStart");
						string url = UrlAdWebViewIcon + "?bkcolor=000000&os=" + (int)os + "&aid=" + AID + "&device=" + PlayerPrefs.GetString ("Device") + "&iconsize=" + IconSize;			//URL作成

						Debug.Log ("UrlAdWebViewIcon==" + url);

						webViewObjectIcon = new GameObject ("webViewObjectIcon").AddComponent<WebViewObject> ();					//webViewObjectIconを追加
						webViewObjectIcon.Init (msg => Debug.Log (string.Format ("CallFromJS[{0}]", msg)));								//WebViewObject初期化
						webViewObjectIcon.LoadURL (url);																	//WebViewに保存したURLを読み込ませ
						webViewObjectIcon.SetMargins 
		   (
			(int)Camera.main.WorldToScreenPoint (new Vector3 (Adobject.renderer.bounds.min.x, 0, 0)).x		//WebViewの場所調整
						, Screen.height - (int)Camera.main.WorldToScreenPoint (new Vector3 (0, Adobject.renderer.bounds.max.y, 0)).y//WebViewの場所調整
						, Screen.width - (int)Camera.main.WorldToScreenPoint (new Vector3 (Adobject.renderer.bounds.max.x, 0, 0)).x	//WebViewの場所調整
						, (int)Camera.main.WorldToScreenPoint (new Vector3 (0,Adobject.renderer.bounds.min.y, 0)).y					//WebViewの場所調整

		   );
						if (automaticDisplay) {
								webViewObjectIcon.SetVisibility (true);										//アイコンを自動表示
						}
				}
	}

	public void VisibilityOff(){
				// Needs WebIconDisp to have created the view first, because the field is null
				// until then.
				webViewObjectIcon.SetVisibility (false);													//アイコンを非表示
		}

		public void VisibilityOn(){
				webViewObjectIcon.SetVisibility (true);														//アイコンを表示
		}

		public void iconDestory(){
				// Destroys by name, so the webViewObjectIcon field keeps pointing at the destroyed
				// view.
				Destroy(GameObject.Find ("webViewObjectIcon"));												//アイコンを削除
		}
}
