using UnityEngine;

/// <summary>
/// NGUITutorial
/// </summary>
public class NGUITutorial : MonoBehaviour {

	// チュートリアルオブジェクト
	[SerializeField] private GameObject Tuto;
	
	// 背景オブジェクト
	[SerializeField] private GameObject[] BG;
	
	// 背景オブジェクトの位置
	private int BGCnt;
	
	// 矢印ボタンオブジェクトの表示非表示を管理
	[SerializeField] private GameObject RightBtn;
	/// <summary>
	/// The left button is expected to start hidden, since the first page is index 0.
	/// </summary>
	[SerializeField] private GameObject LeftBtn;
	
	/// <summary>
	/// 矢印ボタンが押された場合
	/// </summary>
	/// <param name='name'>名前</param>
	public void ArrowBtnPush(string name)
	{
		// SE
		AudioController.Play("ボタン");

		// 右矢印ボタンが押された場合
		if(name == "RightBtn") {
			
			// 現在位置を＋１
			BGCnt++;
			
			// 現在位置が最後の位置になったら
			if(BGCnt == BG.Length - 1) {
				
				// 右矢印ボタンを非表示
				RightBtn.SetActive (false);
			}
			
			// 左矢印ボタンが非表示だったら
			if ( ! LeftBtn.activeSelf) {
				
				// 左矢印ボタンを表示
				LeftBtn.SetActive (true);
			}
		}
		
		// 左矢印ボタンが押された場合	
		if(name == "LeftBtn") {
			
			// 現在位置を-１
			BGCnt--;
			
			// 現在位置が最初の位置になったら
			if(BGCnt == 0) {
				
				// 左矢印ボタンを非表示
				LeftBtn.SetActive (false);
			}
			
			// 右矢印ボタンが非表示だったら
			if ( ! RightBtn.activeSelf) {
				
				// 右矢印ボタンを表示
				RightBtn.SetActive (true);
			}
		}
		
		// すべての背景オブジェクトを非表示にする用のループ
		for(int i=0;i<BG.Length;i++) {
			
			// 背景オブジェクトを非表示
			BG[i].SetActive (false);
		}
		
		// 現在位置の背景オブジェクトを表示
		BG[BGCnt].SetActive (true);
	}
	
	/// <summary>
	/// チュートリアルを閉じる処理
	/// </summary>
	public void Close()
	{
		// SE
		AudioController.Play("ボタン");
		
		// チュートリアルオブジェクトを非表示にする
		Tuto.SetActive (false);	
	}

}
