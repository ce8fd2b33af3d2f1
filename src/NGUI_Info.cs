/*
 * Opens and closes an in-game menu panel, animating it out of the menu button and back again.
 * MenuBtnPush picks the direction from the dummy button's sprite name, which MenuDisp and
 * MenuUnDisp swap as their first visible step. Each coroutine disables the real button's collider
 * until its animation ends, so a second press cannot start an overlapping run. Opening the menu
 * may also request an interstitial ad.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// NGUI_Info
/// </summary>
public class NGUI_Info : MonoBehaviour {

	// メニューボタン
	[SerializeField] private UISprite MenuBtn;
	// メニューボタン(見せかけ)
	[SerializeField] private UISprite DummyBtn;

	// メニュー
	[SerializeField] private GameObject Menu;
	
	// メニュー用のコライダー
	[SerializeField] private GameObject[] MenuCollider;

	// メニューの位置
	private Vector3 MenuInitPos;
	
	// インタースティシャル広告を表示する確率
	int interstitialmenurate;

	/// <summary>
	/// Start
	/// </summary>
	private void Start ()
	{	
		// オブジェクトがついている方から入る
		Menu.transform.position = MenuBtn.transform.position;
		
		// 初期位置を格納
		MenuInitPos = Menu.transform.localPosition;
		
		// Percent chance, read from player prefs with a default of 10, that opening the menu
		// requests an interstitial ad.
		interstitialmenurate = PlayerPrefs.GetInt("interstitialmenurate",10);
	}

	/// <summary>
	/// メニューボタンが押されたとき
	/// </summary>
	public void MenuBtnPush()
	{	
		// 今の画像が[メニュー]だったら
		if(DummyBtn.spriteName == "btn_menu_01"){
			
			// メニュー表示
			StartCoroutine(MenuDisp());
			
		// 今の画像が[戻る]だったら
		} else {
			
			// メニュー非表示
			StartCoroutine(MenuUnDisp());
		}
	}
	
	/// <summary>
	/// メニューボタンを表示
	/// </summary>
	/// <returns>The disp.</returns>
	IEnumerator MenuDisp()
	{	
		// コライダー非表示にし、押されない様にしておく
		MenuBtn.collider2D.enabled = false;
		
		// 見せかけのメニューのスプライトを変更する
		DummyBtn.spriteName = "btn_menu_02";
		
		// メニューの表示
		Menu.SetActive(true);
		
		// メニューコライダーの表示
		MenuCollider[0].SetActive(true);
		MenuCollider[1].SetActive(true);
		
		float start_time = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - start_time;
		// The animation runs for about 0.4 seconds of level time, measured from start_time.
		float interval = 0.4f;
		
		// 目標座標
		Vector3 targetpos = Vector3.zero;
		// 目標スケール
		Vector3 targetsclale = Vector3.one;
		
		// ポジション変更処理
		while(diff <= interval)
		{
			// 現在の時間 - 開始時間
			diff = Time.timeSinceLevelLoad - start_time;
			// Each frame lerps from the current transform, not from a fixed start, so the motion
			// eases out. Once diff passes interval, the factor clamps to 1 and the transform lands
			// on the target.
			Menu.transform.localPosition = Vector3.Lerp(Menu.transform.localPosition, targetpos, diff / interval);
			Menu.transform.localScale = Vector3.Lerp(Menu.transform.localScale, targetsclale, diff / interval);
			// On the last pass diff is already past interval, so the loop skips the yield and the
			// snap below runs in the same frame.
			if(diff <= interval){
				yield return null;
			}
		}
		
		// 座標を渡す
		Menu.transform.localPosition = targetpos;
		Menu.transform.localScale = targetsclale;
		
		// コライダー表示
		MenuBtn.collider2D.enabled = true;
		
		// Random.Range with integer bounds returns 0 to 99, so the default rate of 10 requests the
		// ad on roughly one opening in ten. When no AdManager exists, no ad is requested.
		if(Random.Range(0,100) < interstitialmenurate && Singleton<AdManager>.Instance != null){
			
			Singleton<AdManager>.Instance.InterstitialMenuShow();
		}
		
	}
	
	/// <summary>
	/// メニューボタンを非表示
	/// </summary>
	/// <returns>The un disp.</returns>
	IEnumerator MenuUnDisp()
	{
		// コライダー非表示にし、押されない様にしておく
		MenuBtn.collider2D.enabled = false;
		
		// 見せかけのメニューのスプライトを変更する
		DummyBtn.spriteName = "btn_menu_01";
		
		// メニューコライダーの非表示
		MenuCollider[0].SetActive(false);
		MenuCollider[1].SetActive(false);
		
		float start_time = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - start_time;
		float interval = 0.4f;
		
		// 目標座標
		Vector3 targetpos = MenuInitPos;
		// 目標スケール
		Vector3 targetsclale = Vector3.zero;
		
		// ポジション変更処理
		while(diff <= interval)
		{
			// 現在の時間 - 開始時間
			diff = Time.timeSinceLevelLoad - start_time;
			Menu.transform.localPosition = Vector3.Lerp(Menu.transform.localPosition, targetpos, diff / interval);
			Menu.transform.localScale = Vector3.Lerp(Menu.transform.localScale, targetsclale, diff / interval);
			if(diff <= interval){
				yield return null;
			}
		}
		
		// 座標を渡す
		Menu.transform.localPosition = targetpos;
		// Scale zero at MenuInitPos mirrors the open state, whose target was scale one at the
		// local origin.
		Menu.transform.localScale = targetsclale;
		
		// メニューの非表示
		Menu.SetActive(false);
		
		// コライダー表示
		MenuBtn.collider2D.enabled = true;
			
	}

}
