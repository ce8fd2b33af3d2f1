/*
 * On scene start, shows the stage number as two digit sprites and picks one taunt line at random
 * for the label. Stage 7 gives sprites 0 and 7, and stage 12 gives 1 and 2. Only scenes whose name
 * starts with st followed by a number set the digits.
 */
using UnityEngine;

/// <summary>
/// NGUI_Rectangle
/// </summary>
public class NGUI_Rectangle : MonoBehaviour {
	
	// 数字
	[SerializeField] private UISprite[] Nums;
	
	// レクタングルオブジェクト
	[SerializeField] private UILabel Text;

	// 進行状況を管理するオブジェクト
	private int NowStage;
	
	// テキスト
	private string[] berwick_text = new string[] {"逃げられると思ったのか？","懲りんやつだ\nさらに刑期を増やしてやろう。","脱獄なんぞ\n脳みそ沸いてんのか？","バカめ！！何度やっても\n同じ事だぞ","貴様は猿以下だな\n少しは学んだらどうだ？","死ななきゃ分からんのか？\nあきらめろ‼\ufe0e"};
	
	/// <summary>
	/// Start
	/// </summary>
	private void Start ()
	{
		// 今表示しているステージ番号とシーン名を同じにしているのでシーン名から現在地のステージ番号を取得
		if(Application.loadedLevelName.Substring(0,2) == "st") {
			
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
	
		// テキストをランダム表示
		int i = Random.Range(0, berwick_text.Length);
		// Random.Range with integer bounds excludes the upper bound, so i can be any index of the
		// six lines.
		Text.text = berwick_text[i];		
	}
}
