using UnityEngine;
using System.Collections;

/// <summary>
/// NGUI_Cutin
/// </summary>
public class NGUI_Cutin : MonoBehaviour {

	// カットインのアニメーション
	[SerializeField] private Animation Cutin;

	// コライダ
	[SerializeField] private UISprite Collider;

	// カットイン(日替わり)
	[SerializeField] private UI2DSprite Cutin_day;
    // カットイン(線画)
	[SerializeField] private UI2DSprite[] Cutin_Wire;
	
	// 数字
	[SerializeField] private UISprite[] Nums;
	
	// 進行状況を管理するオブジェクト
	private int NowStage;
	
	// コライダー
	[SerializeField] private GameObject CutinCollider;
	
	// InputEventTrigger
	[SerializeField] private InputEventTrigger InputObj;
	
	/// <summary>
	/// Awake
	/// </summary>
	private void Awake ()
	{
		// コライダーを取ってくる
		CutinCollider = GameObject.FindGameObjectWithTag("Collider");
		
		// InputEventTriggerを取ってくる
		InputObj = GameObject.FindGameObjectWithTag("Input").GetComponent<InputEventTrigger>();
	}
	
	/// <summary>
	/// Start
	/// </summary>
	private void Start ()
	{
		// 現在のシーン名の1-2文字目がstか
		if(Application.loadedLevelName.Substring(0, 2) == "st"){
			
			// 今表示しているステージ番号とシーン名を同じにしているのでシーン名から現在地のステージ番号を取得
			NowStage = int.Parse(Application.loadedLevelName.Substring(2));
			
			// ステージ数が1位だったら
			if(NowStage < 10) {   
				
				// 10の位を0で表示
				Nums[0].spriteName = 0.ToString();
				
				// 1の位を表示
				Nums[1].spriteName = NowStage.ToString();
				
			} else {
				
				// 現在地から10の位を取ってくる
				Nums[0].spriteName = (NowStage / 10 % 10).ToString();
				
				// 現在地から1の位を取ってくる
				Nums[1].spriteName = (NowStage / 1 % 10).ToString();
			}
		}
	}
	
	/// <summary>
	/// アニメーションのスタート処理
	/// </summary>
	public void AnimationStart()
	{	
		// カットインアニメーション再生
		Cutin.Play();
	}
	
	/// <summary>
	/// カットインアニメーションが終了した時
	/// </summary>
	public void AnimationEnd()
	{
		// カットインアニメーション再生終了
		Cutin.Stop();
		
		// カットイン(日替わり)アニメ開始
		StartCoroutine (CutinAnimeStart());
	}
	
	/// <summary>
	/// カットインのアニメスタート
	/// </summary>
	/// <returns>The anime start.</returns>
	IEnumerator CutinAnimeStart()
	{
		// 開始時間
		float starttime = Time.timeSinceLevelLoad;
		// 現在の時間 - 開始時間
		float diff = Time.timeSinceLevelLoad - starttime;
		// 間隔
		float interval = 0.5f;
		
		// カットインのフェードアニメーション処理
		while(diff <= interval){

			// 現在の時間 - 開始時間
			diff = Time.timeSinceLevelLoad - starttime;
			
			// だんだんと見えるようにする
			float _alpha = Mathf.Lerp(0, 1, diff / interval);
			
			// カットイン(日替わり)
			Cutin_day.color = new Color (1, 1, 1, _alpha);
			
			// ループ分と開始時間を一致させるためにループの一番後ろに持ってくる
			yield return null;
		}
		

		// カットインを見せるための待機時間
		yield return new WaitForSeconds (interval * 2);
		
		// 開始時間
		starttime = Time.timeSinceLevelLoad;
		// 現在の時間 - 開始時間
		diff = Time.timeSinceLevelLoad - starttime;

		// カットインのフェードアニメーション処理
		while(diff <= interval){
			
			// 現在の時間 - 開始時間
			diff = Time.timeSinceLevelLoad - starttime;
			// だんだんと消す
			float _alpha = Mathf.Lerp(1, 0, diff / interval);
			
			// カットイン(日替わり)
			Cutin_day.color = new Color (1, 1, 1, _alpha);
			
			// カットイン(線画)
			Cutin_Wire[0].color = new Color (1, 1, 1, _alpha);
			// Both wire sprites fade with the same alpha as the daily cut-in so they vanish
			// together.
			Cutin_Wire[1].color = new Color (1, 1, 1, _alpha);

			// コライダー
			Collider.SetColor(_alpha);
			
			// ループ分と開始時間を一致させるためにループの一番後ろに持ってくる
			yield return null;
		}
		
		// カットインのコライダーをfalseにする
		CutinCollider.SetActive(false);
		
		// InputEventTriggerにカットインの初期チュートリアル処理が終了したことを知らせる
		InputObj.InitEnd ();
		
		// もし現在のステージが1ならチュートリアルを表示させる
		if(NowStage == 1) {
			
			// Stage 1 opens the tutorial automatically once the intro has cleared and input has
			// been enabled.
			Singleton<NGUIManager>.Instance.BtnTutoPush();
		}

		// カットインのアニメーションオブジェクトを削除
		Destroy(Cutin.gameObject);
	}
}
