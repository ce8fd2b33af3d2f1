/*
 * Shows a stage hint in a web view and swaps it with the ad banner. HintShow works out a top
 * margin from an optional world anchor and starts HintView, which creates a new WebViewObject,
 * loads the hint page for the stage and applies that margin. SetVisibilityOn hides the banner
 * chosen by the NGUIManager flags, posts a hint-use log, enables HintCollider and shows the view,
 * while SetVisibilityOff shows the banner again and hides the collider and view. Both visibility
 * methods use the web view made by HintView, so HintShow has to run first.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class AdWebViewMenu : MonoBehaviour {
	
	string UrlMenu;
	WebViewObject webViewObjectMenu;
	int height;
	NGUIManager UI;
	
	[SerializeField]GameObject HintCollider;
	
	void Start () {
		UI = GameObject.Find ("UI Root").GetComponent<NGUIManager>();
	}


	public void HintShow(int StNo,Transform pos = null,Camera adcame = null)
	{
		if(pos != null && adcame != null)
		{
			// Screen y counts up from the bottom, so this is the anchor's distance from the top
			// edge; e.g. a 1280-pixel screen with the anchor at y 1000 gives 280.
			height =  Screen.height - (int)adcame.WorldToScreenPoint(pos.position).y;
		}
		else
		{
			height = 0;
		}
		
		StartCoroutine("HintView",StNo);
	}
	
	public IEnumerator HintView(int StageNo)
	{
		UrlMenu = "http://game-server.example/escapeprison/hint_android.php?os=1&"+ 10142 + "&stage=" + StageNo + "&" + "review" + "=" + "ReviewOK";
		webViewObjectMenu = (new GameObject("webViewObjectMenu")).AddComponent<WebViewObject>();
		webViewObjectMenu.Init((msg) => {
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
		});
		
		webViewObjectMenu.LoadURLWithData(UrlMenu);

		webViewObjectMenu.SetMargins(0,height,0,0);

		yield return 0;
	}
	
	public void SetVisibilityOn()
	{
		if(Singleton<AdManager>.Instance != null && Singleton<NGUIManager>.Instance != null && UI != null)
		{
			if(UI.gimmic_up_flg || UI.gimmic_item_up_flg)
			{
				Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
			}
			else
			{
				Singleton<AdManager>.Instance.BannerHide("下段バナー");
			}
			
		}

		StartCoroutine(logToServer());
		
		HintCollider.SetActive(true);
		webViewObjectMenu.SetVisibility(true);
	}
	
	public void SetVisibilityOff()
	{
		if(Singleton<AdManager>.Instance != null && Singleton<NGUIManager>.Instance != null && UI != null)
		{
			if(UI.gimmic_up_flg || UI.gimmic_item_up_flg)
			{
				Singleton<AdManager>.Instance.BannerShow("アップ画面バナー");
			}
			else
			{
				Singleton<AdManager>.Instance.BannerShow("下段バナー");
			}
		}

		HintCollider.SetActive (false);
		webViewObjectMenu.SetVisibility(false);
		
	}
	private IEnumerator logToServer() {
		
		WWWForm form = new WWWForm();
		form.AddField("hash", PlayerPrefs.GetString("hash"), Encoding.UTF8);
		form.AddField("os", (int)AdSetting.OS.Android);
		string url = "http://game-server.example/escapeprison/" + "hint_update.php";
		using (WWW www = new WWW(url, form)) {
			
			yield return www;
			try {
				
			} catch (System.Exception e) {
				Debug.LogWarning("エラー : " + e.Message);
			}
		}
	}
}
