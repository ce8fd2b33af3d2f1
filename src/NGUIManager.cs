using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// NGUIManager
/// </summary>
public class NGUIManager : Singleton <NGUIManager> {

	// ギミック ////////////////////////////////////////////////////////////////////////////////////
	
	// GM
	[SerializeField] private GameObject GM;
	
	// ギミックグループ
	[SerializeField] private GimmicGroup gimmic_group;
	
	// ギミックアイテムグループ
	[SerializeField] private GimmicItemGroup gimmic_item_group;

	// ギミックを表示させるフラグ
	public bool gimmic_up_flg;
	
	// ギミックアイテムを表示させるフラグ
	public bool gimmic_item_up_flg;


	// インフォ ////////////////////////////////////////////////////////////////////////////////////
	
	// インフォ
	[SerializeField] private NGUI_Info info;


	// カットイン //////////////////////////////////////////////////////////////////////////////////
	
	// カットイン
	[SerializeField] private NGUI_Cutin cut_in;

	
	// ツールバーTオブジェクト /////////////////////////////////////////////////////////////////////

	// ツールバーTオブジェクト
	[SerializeField] private NGUI_Toolbar_T toolT;


	// ツールバーBオブジェクト /////////////////////////////////////////////////////////////////////

	// ツールバーBオブジェクト
	[SerializeField] private NGUI_Toolbar_B toolB;

	
	// レクタングルオブジェクト ////////////////////////////////////////////////////////////////////
	
	// レクタングルオブジェクト
	[SerializeField] private GameObject Rectangle;


	// チュートリアルオブジェクト //////////////////////////////////////////////////////////////////
	
	// チュートリアルオブジェクト
	[SerializeField] private GameObject Tuto;
	
	
	// フェードオブジェクト ////////////////////////////////////////////////////////////////////////
	
	// フェードオブジェクト
	[SerializeField] private GameObject Fead;
	
	// フェードオブジェクト
	[SerializeField] private UISprite FeadBG;


	// ポップアップオブジェクト ////////////////////////////////////////////////////////////////////
	
	// ポップアップオブジェクト
	[SerializeField] private GameObject PopUp;
	
	// ポップアップクリック防止のコライダー
	[SerializeField] private GameObject UpCollider;

	// アプリのURL
	string app_url = string.Empty;

	/// <summary>
	/// Start
	/// </summary>
	private void Start ()
	{		
		// カットインの処理開始
		cut_in.AnimationStart();
	}
		
	#region "ギミック処理"
	
	/// <summary>
	/// ギミックの表示
	/// </summary>
	public void GimmicDisp()
	{
		// SE
		AudioController.Play("アップ画面");
		
		// ギミックを表示するフラグをセット
		gimmic_up_flg = true;
		
		// ツールバー下オブジェクトへ通知
		toolB.GimmicDisp();
		
		// アップ画面をクリックした時に後ろが反応しない用にコライダーをつける
		UpCollider.SetActive(true);

		// 広告が存在していたら
		if(Singleton<AdManager>.Instance != null){
			
			// 下段バナーを非表示にする
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			
			// アップ画面バナーを表示する
			Singleton<AdManager>.Instance.BannerShow("アップ画面バナー");
		}
	}
	
	/// <summary>
	/// ギミックの非表示
	/// </summary>
	public void GimmicUnDisp()
	{
		// SE
		AudioController.Play("ボタン");
		
		// ギミックを表示するフラグを解除
		gimmic_up_flg = false;
		
		// アップ画面をクリックした時の防止用のコライダーを解除
		UpCollider.SetActive(false);
		
		// ツールバー下オブジェクトへ通知
		toolB.GimmicUnDisp();
		
		// 再表示チェックをグループホルダが持っているかを変数に格納
		bool Redisplay_flg = gimmic_group.RedisplayCheck();

		// ギミックグループホルダへ通知
		gimmic_group.GimmicUnDisp();
		
		// 広告が存在していたら
		if(Singleton<AdManager>.Instance != null){
			
			// 下段バナーを表示する
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
			
			// アップ画面バナーを非表示にする
			Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
		}

		// もし再表示がtrueだったら
		if(Redisplay_flg){

			// ギミックグループホルダーへ通知
			gimmic_group.Redisplay();

			// The collider is switched on again only after the off-state above, because the
			// redisplayed gimmick needs the same click guard as a fresh display.
			UpCollider.SetActive(true);
		}
	}
	
	/// <summary>
	/// ギミックアイテムを表示する
	/// </summary>
	/// <param name='ItemBoxName'>使用するアイテムの名前</param>
	public void GimmicItemDisp(string ItemBoxName)
	{
		// SE
		AudioController.Play("アップ画面");
			
		// アップ画面で表示しているかのフラグをセットする
		gimmic_item_up_flg = true;

		// ギミックグループへ通知
		gimmic_group.GimmicUnDisp();
	
		// ギミックアイテムグループへ通知
		gimmic_item_group.GimmicItemDisp(ItemBoxName);
		
		// ツールバー下オブジェクトへ通知
		toolB.GimmicUnDisp();		
		
		// ツールバー下オブジェクトへ通知
		toolB.GimmicItemDisp();
		
		// アップ画面をクリックした時の防止用のコライダーを付ける
		UpCollider.SetActive(true);
		
		// 広告が存在していたら
		if(Singleton<AdManager>.Instance != null){
			
			// 下段バナーを非表示にする
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			
			// アップ画面バナーを表示する
			Singleton<AdManager>.Instance.BannerShow("アップ画面バナー");
		}	
	}
	
	/// <summary>
	/// ギミックアイテムの非表示
	/// </summary>
	public void GimmicItemUnDisp()
	{
		// SE
		AudioController.Play("ボタン");
		
		// アップ画面で表示しているかのフラグを消去する
		gimmic_item_up_flg = false;
		
		// ギミックアイテムグループへ通知
		gimmic_item_group.GimmicItemUnDisp();
		
		// ツールバー下オブジェクトへ通知
		toolB.GimmicItemUnDisp();
		
		// アップ画面をクリックした時の防止用のコライダーを解除
		UpCollider.SetActive(false);
		
		// 広告が存在していたら
		if(Singleton<AdManager>.Instance != null){
			
			// 下段バナーを表示する
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
			
			// アップ画面バナーを非表示にする
			Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
		}		
	}	
	
	/// <summary>
	/// テキストの表示
	/// </summary>
	/// <param name='TextNo'>表示したいテキストの位置</param>
	public void TextDisp(int TextNo)
	{
		// ツールバー下オブジェクト
		toolB.TextDisp(TextNo);
		
		// アップ画面をクリックした時の防止用のコライダーを付ける
		UpCollider.SetActive(true);
	}
	
	/// <summary>
	/// テキストの非表示
	/// </summary>
	public void TextUnDisp()
	{
		// SE
		AudioController.Play("ボタン");
		
		// ツールバー下オブジェクトへ通知
		toolB.TextUnDisp();
		
		// アップ画面をクリックした時の防止用のコライダーを解除
		UpCollider.SetActive(false);

		// もし、ギミックが表示していたら
		if (gimmic_up_flg) {
			// ギミックを非表示にする
			GimmicUnDisp();
		}
		// もし、ギミックアイテムが表示していたら
		if (gimmic_item_up_flg) {
			
			// ギミックアイテムを非表示する
			GimmicItemUnDisp();
		}
	}
	
	#endregion
	
	#region "インフォ処理"
	
	/// <summary>
	/// メニューボタンが押されたとき
	/// </summary>
	public void MenuBtnPush()
	{
		// Forwards only; the menu toggles itself between open and closed based on its current
		// button sprite.
		info.MenuBtnPush();
	}
	
	/// <summary>
	/// ステージの左右の矢印が押されたとき
	/// </summary>
	/// <param name='vectol'>押された矢印の名前</param>
	public void StageArrow(string vectol)
	{	
		// SE
		AudioController.Play("ボタン");
		
		// Only the background layout changes here; the arrow buttons themselves stay visible.
		toolB.StageArrow(vectol);
	}
	
	#endregion
	
	#region "カットイン処理"
	
	#endregion
	
	#region "ツールバー上処理"
	
	/// <summary>
	/// アイテムボックスにアイテムが入った時
	/// </summary>
	/// <param name='GetItemName'>追加するアイテムボックス名</param>
	public void ItemGet(string GetItemName)
	{	
		// SE
		AudioController.Play("アイテムゲット");
		
		// ツールバー上オブジェクトへ通知
		toolT.ItemGet(GetItemName);
	}
	
	/// <summary>
	/// アイテムボックスからアイテムを削除するとき
	/// </summary>
	/// <param name='UseItemName'>消去するアイテムの名前</param>
	public void ItemDelete(string UseItemName)
	{
	    // No sound is played here, unlike item pickup, so item use stays silent apart from
	    // whatever the caller plays.
	    toolT.ItemDelete(UseItemName);
	}	
	
	/// <summary>
	/// ギミックアイテムの表示を解除する
	/// </summary>
	/// <param name='ItemBoxName'>使えるようにするアイテムの名前</param>
	public void GimmicItemUnUse(string ItemBoxName) 
	{	
		// GMへ通知
		GM.SendMessage("GimmicItemUnUse",ItemBoxName);
	}
	
	/// <summary>
	/// 使用しているアイテムの名前を送る
	/// </summary>
	/// <param name='ItemBoxName'></param>
	public void GimmicItemName (string ItemBoxName)
	{
		// ツールバー上オブジェクトへ通知
		toolT.GimmicItemUnDisp (ItemBoxName);
	}
	
	/// <summary>
	/// アイテムを使う
	/// </summary>
	/// <param name='ItemBoxName'>使うアイテムの名前</param>
	public void UseItem (string ItemBoxName)
	{
		// ドロップしたアイテムボックスの名前からどこの箱から表示させているかを求める
	    int BoxNo = int.Parse(ItemBoxName.Substring(ItemBoxName.Length-1));
		
		// ツールバー上オブジェクトへ通知
	    toolT.UseItem(BoxNo);
	}
	
	/// <summary>
	/// ヒントボタンを押した時
	/// </summary>
	public void HintBtnPush()
	{
		// SE
		AudioController.Play("ボタン");
		
		// ツールバー上オブジェクトへ通知
		toolT.HintBtnPush();
	}
	
	#endregion
	
	#region "レクタングル"
	
	/// <summary>
	/// レクタングルオブジェクトを表示する
	/// </summary>
	public void RectangleDisp()
	{
		// Shown and hidden by callers; this manager does not track whether the rectangle is
		// visible.
		Rectangle.SetActive(true);
	}
	
	/// <summary>
	/// レクタングルオブジェクトを非表示にする
	/// </summary>
	public void RectangleUnDisp()
	{
		// Safe to call when already hidden, since SetActive(false) on an inactive object has no
		// effect.
		Rectangle.SetActive(false);
	}
	
	#endregion	
	
	#region "ボタンオブジェクト処理(インフォメニュー)"
	
	/// <summary>
	/// 不具合報告
	/// </summary>
	public void BtnReportPush()
	{
		// SE
		AudioController.Play("ボタン");
		
		// 相手先のメールアドレス
		string mailAddress = "support@mail.example";
		
		// 件名
		string subject = "脱出ゲーム：不具合報告";
		// EscapeURL encodes spaces as "+", which mail clients would show literally, so they are
		// turned into "%20".
		subject = WWW.EscapeURL(subject).Replace("+", "%20");
		
		// Appended after escaping; the suffix holds only URL-safe characters, so it needs no
		// encoding.
		subject += "ver102";

		// メーラーを起動
		Application.OpenURL("mailto:" + mailAddress + "?subject=" + subject);
	}

	/// <summary>
	/// ツイートモジュール起動
	/// </summary>
	public void BtnTweetPush()
	{
		// SE
		AudioController.Play("ボタン");

		// Runs as a coroutine because the tweet text must be fetched from the server before the
		// intent URL can be built.
		StartCoroutine(Tweet());
	}

	/// <returns>The coroutine.</returns>
	IEnumerator Tweet()
	{
		// The server builds the tweet text from the posted score, so the client sends only the
		// command and the point value.
		string getMessageUrl = "http://api.example/escapeprison/twitter/str_a.php";
		WWWForm form = new WWWForm();
		form.AddField ("com", 1);
		// MyScore defaults to 0 when it has never been saved.
		form.AddField ("point", PlayerPrefs.GetInt("MyScore"));

		// Posting a form makes this a POST request.
		WWW www = new WWW(getMessageUrl, form);

		// 完了を待つ
		yield return www;

		// ツイート文
		string format = "https://twitter.com/intent/tweet?&text={0}";
		// The response text is escaped before it is placed in the query string, so spaces and
		// Japanese characters survive.
		string url = string.Format(format, WWW.EscapeURL(www.text));
		// 起動
		Application.OpenURL(url);
	}

	/// <summary>
	/// ライン送信テスト用
	/// </summary>
	public void BtnLinePush()
	{
		// SE
		AudioController.Play("ボタン");
		
		// When lineurl is unset the message carries only the title prefix.
		string itunes = "『脱出ゲーム』→" + PlayerPrefs.GetString("lineurl",string.Empty);
		// The whole message is escaped once, including the URL it contains, because it travels as
		// a single query value.
		string url = "http://line.me/R/msg/text/?" + WWW.EscapeURL(itunes);
		// Opens the LINE share screen; the player still has to pick a recipient.
		Application.OpenURL(url);
	}

	/// <summary>
	/// 面白アプリ
	/// </summary>
	public void BtnAsobiPush()
	{
		// SE
		AudioController.Play("ボタン");

		// Opens outside the app; the game keeps running behind the browser.
		Application.OpenURL("http://bit.ly/1k6V9r7");
	}

	/// <summary>
	/// チュートリアルを開く
	/// </summary>
	public void BtnTutoPush()
	{
		// SE
		AudioController.Play("ボタン");
		
		// チュートリアルオブジェクトを表示する
		Tuto.SetActive(true);
	}
	
	/// <summary>
	/// アプリプロモーション用ボタンを押したとき
	/// </summary>
	/// <param name='app_name'>表示させたいアプリの名前</param>
	public void BtnPopupPush(string app_name)
	{
		// SE
		AudioController.Play("ボタン");
				
		// アプリ名をチェック
		switch (app_name) {
			// The URL is only stored here; it opens later when the player confirms the popup.
			case "Green": app_url = "http://bit.ly/1Phb8Ag"; break; // なぞのミドリ 脱出ゲーム
			case "Prison": app_url = "http://bit.ly/1hxAfPY"; break; // 監獄脱出ゲーム
			case "Brain": app_url = "http://bit.ly/1Phb2si"; break; // 脳ペディア
			case "Maze": app_url = "http://bit.ly/1Wyl8L3"; break; // 脱出ゲーム 狩人の館
			// An unknown name clears the URL but still shows the popup, so confirming it opens an
			// empty URL.
			default: app_url = string.Empty; break;
		}

		// ポップアップを表示する
		PopUp.SetActive(true);
	}
	
	/// <summary>
	/// ポップアップの処理
	/// </summary>
	public void PopupDisp()
	{
		// The popup stays open after this call; it closes only through PopupUnDisp.
		AudioController.Play("ボタン");
		
		// app_url holds whatever BtnPopupPush last set and is cleared on close.
		Application.OpenURL(app_url);
	}
	
	/// <summary>
	/// ポップアップの処理[閉じる]
	/// </summary>
	public void PopupUnDisp()
	{		
		// SE
		AudioController.Play("ボタン");
		
		// ポップアップを非表示にする
		PopUp.SetActive(false);
		
		// 空にしておく
		app_url = string.Empty;
	}
	
	#endregion
	
	#region "遷移処理"
	
	/// <summary>
	/// 次のステージに進む
	/// </summary>
	public void SceneNext()
	{	
		// SE
		AudioController.Play("ボタン");
		
		// 今表示しているステージ番号とシーン名を同じにしているのでシーン名から現在地のステージ番号を取得
		int i = int.Parse(Application.loadedLevelName.Substring(2));
		// Scene names are "st" plus the stage number, e.g. "st7" gives 7 and the next scene is
		// "st8".
		++i;

		// No upper bound is checked, so the scene after the last stage must exist in the build.
		string scene_name = "st" + i.ToString();

		// シーン遷移へ
		SceneChange (scene_name);
	}
	
	/// <summary>
	/// シーン遷移の処理
	/// </summary>
	/// <param name='scene_name'>次のシーン名</param>
	public void SceneChange(string scene_name)
	{
		// 遷移用のフェードを表示する
		Fead.SetActive(true);
		
		// フェードアニメーションコルーチン
		StartCoroutine(FeadInAnime(scene_name));
	}
	
	/// <summary>
	/// フェード
	/// </summary>
	/// <param name='scene_name'>シーン名</param>
	/// <returns>The in anime.</returns>
	IEnumerator FeadInAnime(string scene_name)
	{
		// 開始時間
		float starttime = Time.timeSinceLevelLoad;
		// 現在の時間 - 開始時間
		float diff = Time.timeSinceLevelLoad - starttime;
		// 間隔
		float interval = 0.4f;
		
		// フェードアウト処理
		while(diff <= interval){

			// 現在の時間 - 開始時間
			diff = Time.timeSinceLevelLoad - starttime;
			// 黒の四角をだんだんと見えるようにする
			float _alpha = Mathf.Lerp(0, 1, diff / interval);
			
			// Alpha runs from 0 to 1 over 0.4 s; e.g. 0.2 s in gives 0.5.
			FeadBG.SetColor(_alpha);

			// ループ分と開始時間を一致させるためにループの一番後ろに持ってくる
			yield return null;
		}

		// One extra frame lets the fully black fade render before loading begins.
		yield return null;
		
		// シーン遷移
		Application.LoadLevel(scene_name);
	}
	
	#endregion
	
	/// <summary>
	/// Runs on resume as well as on pause; the ad is shown only when the app comes back to the
	/// foreground.
	/// </summary>
	void OnApplicationPause(bool Pause) {
		
		// 広告が存在していたら
		if(!Pause && Singleton<AdManager>.Instance != null){
			
			// インタースティシャル広告を呼び出す
			Singleton<AdManager>.Instance.InterstitialShow();
		}
	}
}
