/*
 * Decides whether an ad frame may appear, then shows or hides it. Awake reads the rate, package
 * name and ad switch from PlayerPrefs and adds an InstallCheckPlugin, which EnableDisplay needs.
 * Display and Close then toggle the frame and, if one is assigned, the ActWebView.
 */
using UnityEngine;

public class ActPackage : MonoBehaviour {

	public GameObject frame;

	public ActWebView actwebview;

	private bool view_stat;	// 表示・非表示判定
	
	private float delay_time;	// 遅延表示タイム

	private bool autoshow;

	private int rate;	// 確立

	private string installed;	// インストール確認アプリ
	
	private string adenable;	// 広告表示設定

	private InstallCheckPlugin ic;

	// 表示非表示
	public bool ViewStat{
		get{ return view_stat;}
	}

	void Awake () {
		// パラメータ取得
		rate = PlayerPrefs.GetInt("actadRate", 0);
		installed = PlayerPrefs.GetString("actadPackage", string.Empty);
		adenable = PlayerPrefs.GetString("adEnable", "adoff");
		
		// プラグイン
		ic = this.gameObject.AddComponent<InstallCheckPlugin>();

	}


	void Start () {
	
	}

	public bool EnableDisplay(){
		// 広告表示設定
		// adonのときのみ読み込む
		if(adenable != "adon"){
			return false;
		}

		// インストールチェック
		//　インストール済なら再生会しない
		if(ic.isInstalled(installed)){
			Debug.LogWarning("ActAd: already installed : package="+installed);
			return false;
		}

		//　をかける確立
		if(Random.Range(0,10) < rate){
			Debug.Log("ActAd: Display OK");
			return true;
		}
		Debug.Log("ActAd: dont Displayed");
		return false;
	}
	

	// 表示
	public void Display(){
		Debug.Log ("ActAd:  Display start!!!!!!!");
		if (actwebview != null) {
			actwebview.visible = true;
		}
		frame.SetActive(true);
	}
	
	// 非表示
	public void Close(){
		
		AudioController.Play("ボタン"); //ボタン音出力ドンドンパフパフ

		Debug.Log ("ActAd:  Close start!!!!!!!");
		if (actwebview != null) {
			actwebview.visible = false;
		}
		frame.SetActive(false);
	}
	
}
