using UnityEngine;

/// <summary>
/// NGUI_Toolbar_T
/// </summary>
public class NGUI_Toolbar_T : MonoBehaviour {
	
	// NGUIManager
	[SerializeField] private NGUIManager UI;

	// アイテムを使うときの画面にあるアイテムボックス
	public UISprite[] UseItemBox;
	
	// アイテムを拾った時のアイテムボックス
	public UISprite[] ItemBox;
	
	// アイテムボックスの名前を保存しておく名前
	public string[] SpriteName;
	
	// アイテムボックスに入れているアイテムを使ったかの判定
	public bool[] ItemPushFlg;
	
	// ギミックアイテムを使ったかの判定
	public bool[] ItemUpFlg;

	// カメラ
	[SerializeField] private Camera ui_camera;

	// ヒントビューイベント
	[SerializeField] AdWebViewMenu hintview;

	// ボタン[ヒント]
	public GameObject BtnHint;
	
	// ヒント画面
	public GameObject Hint;

	/// <summary>
	/// Start
	/// </summary>
	private void Start()
	{
		// 空にしておく
		SpriteName = new string[UseItemBox.Length];
		// 初期化しておく
		ItemPushFlg = new bool[UseItemBox.Length];
		// 初期化しておく
		ItemUpFlg = new bool[UseItemBox.Length];
		
		// 今表示しているステージ番号とシーン名を同じにしているのでシーン名から現在地のステージ番号を取得
		if(Application.loadedLevelName.Substring(0, 2) == "st") {
		
			// 今表示しているステージ番号とシーン名を同じにしているのでシーン名から現在地のステージ番号を取得
			int ReachStage = int.Parse(Application.loadedLevelName.Substring(2));
		
			// ヒントを表示
			hintview.HintShow(ReachStage, hintview.transform, ui_camera);
		}
	}
	
	/// <summary>
	/// アイテムを使用する方の赤枠を押したら動く処理
	/// </summary>
	/// <param name='No'>アイテムボックスの番号</param>
	public void UseItem(int No)
	{			
		// アイテムの入っているボックスがactiveではなかったら突破
		if(!ItemBox[No].enabled){
			// An empty slot is shown with a disabled sprite, so pressing it does nothing.
			return;
		}
		
		// SE
		AudioController.Play("アイテムボックス");
		
		// アイテムボックス名を格納
		SpriteName[No] = ItemBox[No].spriteName;
		
		// このアイテムが通常状態だったら
		if(!ItemPushFlg[No]) {

			// 二段階目にする
			UseItemBox[No].spriteName = "item_box_02";
			
			// 二段階目になっているフラグをセット
			ItemPushFlg[No] = true;
			
			// The first press only highlights the slot and does not open the item yet.
			return;
		}
		
		// このアイテムが二段階目だったら
		if (!ItemUpFlg[No]) {
			
			// 二段階目にする
			UseItemBox[No].spriteName = "item_box_02";
			
			// 二段階目になっているフラグをセット
			ItemUpFlg[No] = true;
			
			// NGUIManagerへ通知
			UI.GimmicItemDisp(ItemBox[No].spriteName);

			
		// ギミックアイテムを表示していたら
		} else {
			
			// アイテムを使用する方の赤枠を通常状態にする
			UseItemBox[No].spriteName = "item_box_01";
			
			// すべてのフラグをはずす
			ItemPushFlg[No] = false;
			// A third press resets both flags, so the next press starts at highlighting again.
			ItemUpFlg[No] = false;

						
			// NGUIManagerへ通知
			UI.GimmicItemUnUse(ItemBox[No].spriteName);
		}
	}

	/// <summary>
	/// ギミックアイテムを非表示にする
	/// </summary>
	/// <param name='ItemBoxName'>ギミックアイテムの名前</param>
	public void GimmicItemUnDisp(string ItemBoxName)
	{
		// Only the first matching slot is reset because of the break below.
		for(int i=0;i<ItemBox.Length;i++) {
			
			// アイテムが時える状態になっていて引数と同じアイテムボックス名だったら
			if(ItemBox[i].enabled && ItemBox[i].spriteName == ItemBoxName) {
				
				// アイテムを使用する方の赤枠を通常状態にする
				UseItemBox[i].spriteName = "item_box_01";
				
				// すべてのフラグをはずす
				ItemPushFlg[i] = false;
				// Both flags reset so the slot starts again at its first stage.
				ItemUpFlg[i] = false;
				
				// Item names are not checked for duplicates, so only the first matching slot is
				// affected.
				break;
			}
		}		
	}
	
	/// <summary>
	/// アイテムをとる
	/// </summary>
	/// <param name='GetItemName'>アイテムの名前</param>
	public void ItemGet(string GetItemName)
	{
		// アイテムボックスをループ
		for (int i=0; i<ItemBox.Length; i++) {
			
			// 空いているアイテムボックスだったら
			if(!ItemBox[i].enabled){
				
				// 画像を渡す
				ItemBox[i].spriteName = GetItemName;
			
				// アイテムボックス名を格納
				SpriteName[i] = GetItemName;
				
				// An enabled sprite marks the slot as full.
				ItemBox[i].enabled = true;

				// The sprite is resized to its texture size, so items of different sizes keep
				// their proportions.
				ItemBox[i].MakePixelPerfect();
				// Fills only the first empty slot; if every slot is full the item is dropped
				// without notice.
				break;
			}
		}		
	}
	
	/// <summary>
	/// アイテムボックスからアイテムを削除する
	/// </summary>
	/// <param name='UseItemName'>消去するアイテムの名前</param>
	public void ItemDelete(string UseItemName)
	{		
		// アイテムボックスをループ
		for (int i=0; i<ItemBox.Length; i++) {
			
			// Every slot with the name is cleared, unlike GimmicItemUnDisp, which stops at the
			// first.
			if(ItemBox[i].spriteName == UseItemName){
				
				// アイテムボックス名を開放
				SpriteName[i] = string.Empty;
				
				
				// The sprite name stays but disabling marks the slot empty, so ItemGet can reuse
				// it.
				ItemBox[i].enabled = false;
				
				// Resetting both flags means a refilled slot starts at its first stage.
				ItemPushFlg[i] = false;
				
				// The use-box sprite is reset together with the flags so the frame and state
				// agree.
				ItemUpFlg[i] = false;
				
				// 画像を渡す
				UseItemBox[i].spriteName = "item_box_01";
			}
		}
	}
	
	/// <summary>
	/// ヒントボタンを押した時
	/// </summary>
	public void HintBtnPush()
	{
		// BtnHintがtrue時
		if(BtnHint.activeSelf){
			
			// BtnHintを非表示
			BtnHint.SetActive(false);
			
			// Hintを表示
			Hint.SetActive(true);
			
			// ヒントビューオブジェクトに通知
			hintview.SetVisibilityOn();
			
		// BtnHintがfalse時
		} else {
			
			// BtnHintを表示
			BtnHint.SetActive(true);
			
			// Hintを非表示
			Hint.SetActive(false);
			
			// ヒントビューオブジェクトに通知
			hintview.SetVisibilityOff();
		}
	}
}
