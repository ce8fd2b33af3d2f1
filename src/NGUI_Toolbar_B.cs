/*
 * Drives the lower toolbar. It rotates four tagged stage backgrounds through the centre when an
 * arrow is pressed, and it shows or hides the arrows, the two close buttons and a message label as
 * gimmick, item and text views open and close. StageArrow updates StageState with wrap-around and
 * passes the old index to StageMove, which moves only two backgrounds per press. For example, from
 * state 0 a right press sets state 1, moves background 0 to background 1's old spot and puts
 * background 1 at the centre. The text view takes precedence: while the label shows, the gimmick
 * close button stays hidden.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// NGUI_Toolbar_B
/// </summary>
public class NGUI_Toolbar_B : MonoBehaviour {
	
	// 背景オブジェクト
	private GameObject[] StageBG;
	
	// 背景オブジェクトポジション
	private Vector3[] StageBGPos;
	
	// 中央の保存変数
	private Vector3 TempCenterPos;
	
	// 左矢印ボタンオブジェクト
	[SerializeField] private GameObject LeftBtn;
	// 右矢印ボタンオブジェクト
	[SerializeField] private GameObject RightBtn;
	
	// ギミックを閉じるボタンのオブジェクト
	[SerializeField] private GameObject UpCloseBtn;
	
	// ギミックアイテムを閉じるボタンのオブジェクト
	[SerializeField] private GameObject UpItemCloseBtn;
	
	// テキストを閉じるボタンのオブジェクト
	[SerializeField] private GameObject TextCloseBtn;
	
	// テキストのオブジェクト
	[SerializeField] private UILabel Text;

	// テキストの内容順番
	string[] Line = new string[]{"開きそうにない",
							   		"引出しを開けた",
							   		"特に気になるものはない",
							   		"水が溜まっている",
							   		"蛇口をひねった",
							   		"水が出ている",
							   		"頑丈そうだ",
							   		"光がもれている",
							   		"カバーを取った",
							   		"脱獄用の道具を隠す穴だ",
							   		"ベッドの下をのぞき込んだ",
							   		"ポスターに何か書いてある",
							   		"トイレが汚れている",
							   		"数字が現れた！",
							   		"スポンジを手に入れた",
							   		"シーツが汚れている",
							   		"マークがあらわれた！",
							   		"ネジが緩んでいる！",
							   		"パイプがとれた",
							   		"懐中電灯を手に入れた",
							   		"クラゲの絵だ\n周りに色が塗られている",
							   		"牛とカンガルーの絵だ！",
							   		"象の絵だ！",
							   		"何かのメモだ",
							   		"熱くて触れない！",
							   		"電球を外した！！",
							   		"熱くて触れない！",
							   		"壁に何か浮かんでいるが\n見切れてしまっている",
							   		"壁に何か浮かんでいる！",
							   		"枕カバーを手に入れた",
							   		"コードが切れている！",
							   		"コードのビニールを剥いた",
							   		"釘を使って通電させた！",
							   		"鍵が掛かっている",
							   		"鍵が開いた！",
							   		"ラジオペンチを手に入れた",
							   		"接着剤を手に入れた",
							   		"釘を手に入れた",
							   		"手では開けられない",
							   		"缶切りで開けた！",
							   		"フタに何か書かれている",
							   		"ドライバーを手に入れた",
							   		"缶切りを手に入れた",
							   		"針金を手に入れた",
							   		"手錠が開いた！",
							   		"コップは物が映り込むほど磨かれている",
							   		"缶切りで開けた！",
							   		"錆びたコップを手に入れた",
							   		"錆びが落ちた！",
							   		"ヤスリを手に入れた",
							   		"洗濯物の回収に来ている",
							   		"ネジを外した！",
							   		"洗濯物が散らばっている",
							   		"汚れた靴下を手に入れた",
							   		"看守服を手に入れた",
							   		"模様が描かれている",
							   		"ドライバーを手に入れた",
							   		"電球が付いてない",
							   		"赤い電球を手に入れた",
							   		"電球を取り付けた",
							   		"数字が浮かんでいる",
							   		"壁に模様が描かれている",
							   		"青い電球を手に入れた",
							   		"鉛筆を手に入れた",
							   		"鉛筆の先を削った",
							   		"記号が浮かんだ！",
							   		"カッターの刃を手に入れた",
							   		"何か光っている",
							   		"鍵を手に入れた！",
							   		"ワイヤーを手に入れた",
							   		"磁石を巻きつけた",
							   		"磁石を手に入れた",
							   		"楽譜のメモを手に入れた",
							   		"取っ手を手に入れた",
							   		"取っ手をとり付けた",
							   		"虫眼鏡を手に入れた",
							   		"取ってがない・・・",
							   		"本は鍵が掛かっている",
							   		"本の鍵が開いた！",
							   		"鍵を手に入れた",
							   		"本を手に入れた",
							   		"しおりを手に入れた",
							   		"著者はだれか・・・？",
							   		"数字が書いてある",
							   		"何かの部品を手に入れた！",
							   		"板をはがした",
							   		"コンパスが出来た！",
							   		"ドライバーを手に入れた",
							   		"文字に色が付いた！",
							   		"象が描かれた紙を手に入れた！",
							   		"何か模様が描かれている",
							   		"画鋲を手に入れた！",
							   		"針が折れている・・・",
							   		"鏡の台座を手に入れた",
							   		"鏡が完成した！",
							   		"何か模様が浮かんでいる",
							   		"何か光っている！",
							   		"コインを手に入れた",
							   		"金色のコインだ",
							   		"銀色のコインだ",
							   		"銅色のコインだ",
							   		"黒色のコインだ",
							   		"鏡を手に入れた",
							   		"スプーンを手に入れた",
							   		"夕日が射している",
							   		"鏡を手に入れた",
							   		"本の貸し出しが巡回で来ている",
							   		"旗が振られている絵だ",
							   		"どういう意味だ？",
							   		"本を手に入れた",
							   		"メモを手に入れた",
							   		"色々な国旗が並んでいる",
							   		"ごみ箱の底が取れた！",
							   		"玉が入った瓶を手に入れた",
							   		"図が描かれている",
							   		"マス目が書かれている",
							   		"名前を聞いてきてるのだろうか？",
							   		"ガムが鍵穴に詰まっている",
							   		"穴の中のガムが取れた！",
							   		"ノートを手に入れた",
							   		"マス目に図柄が書かれている！",
							   		"鍵が開いた！",
							   		"キリを手に入れた",
							   		"ヘアピンを手に入れた",
							   		"手鏡を手に入れた",
							   		"表示がバグっている",
							   		"何か細いものがあれば押せそうだ",
							   		"クシャクシャになった\n紙を手に入れた",
							   		"模様が描いてある",
							   		"ボールペンを手にれた",
							   		"L字型の金属片を手に入れた",
							   		"角を削った！",
							   		"ヤスリを手に入れた",
							   		"角が合わない・・・",
							   		"ネジを外した",
							   		"金属板を手に入れた",
							   		"数字が並んでいる",
							   		"ドリンクの絵が描かれている",
							   		"アルファベットが並んでいる",
							   		"うまく力が入らない",
							   		"ネジに切れ込みを付けた！",
							   		"メモが書かれている",
							   		"ドライバーを手に入れた",
							   		"カッターの刃を手に入れた",
							   		"カッターで裂いた",
							   		"カッターの持ち手を手に入れた",
							   		"カッターが完成した！",
							   		"ネジ穴があっていない",
							   		"何も入ってないな・・・",
							   		"文字が浮かび上がった！",
							   		"懐中電灯を手に入れた",
							   		"通常のOFFの表示と違う",
							   		"仲間からの合図だ\nこちらも合図を返さないと",
							   		"うまくやってくれたみたいだ\n看守が火事にかかっている間に脱獄だ！",
							   		"点呼が来たら逃亡がすぐにバレてしまう・・・！\n何とか点呼を避ける方法は・・・",
							   		"本当にまたここから出ていいのか？",
							   		"靴下がキレイになった",
							   		"違うようだ"};
	
	// 現在のステージ背景位置
	public int StageState;
	
	// ステージ背景リスト
	private List<StageBg> stagebg_list = new List<StageBg>();
	/// <summary>
	/// Wraps one background object and caches its transform, so positions can be read and written
	/// without looking the transform up each time.
	/// </summary>
	public class StageBg {
		public GameObject obj;
		
		/// <summary>
		/// Reads and writes world-space position through the cached transform.
		/// </summary>
		public Vector3 Position{
			set { cachetransform.position = value; }
			get { return cachetransform.position; }
		}
		
		private Transform cachetransform;
		
		/// <summary>
		/// _obj must not be null, because its transform is read here at once.
		/// </summary>
		public StageBg(GameObject _obj)
		{
			this.obj = _obj;
			this.cachetransform = obj.transform;
		}
	}
	
	/// <summary>
	/// Awake
	/// </summary>
	void Awake()
	{
		StageBG = new GameObject[4];
		StageBGPos = new Vector3[4];
		
		// 背景オブジェクトをリストに追加
		for(int i=0; i<4; i++){
			
			// タグから背景オブジェクトを取得する
			GameObject bg = GameObject.FindGameObjectWithTag("BG" + i);

			// List<StageBg>に作ったインスタンスを格納する
			stagebg_list.Add (new StageBg (bg));
		}

		// 中央の位置を退避させておく
		TempCenterPos = stagebg_list[0].Position;
	}
	
	/// <summary>
	/// ステージ移動矢印ボタン
	/// </summary>
	/// <param name='vectol'>左右どちらのボタンを押下したか</param>
	public void StageArrow(string vectol)
	{
		// 現在の状態を格納
		int prevstage = StageState;

		// 現在の状態
		int curstage = 0;

		// 右ボタンが押された場合
		if(vectol == "RightBtn"){

			// 現在の状態+1を代入	
			curstage = prevstage + 1;

			// ポジション状態保存変数が4になったら
			if(curstage == 4){

				// ポジション状態保存変数を0
				curstage = 0;
			}
		}

		// 左ボタン押下時
		if(vectol == "LeftBtn"){

			// A left press wraps the other way: from 0 it goes to -1 and is reset to 3. Any vectol
			// other than the two button names leaves curstage at 0, so the view returns to
			// background 0.
			curstage = prevstage - 1;

			// ポジション状態保存変数が-1になったら
			if(curstage == -1){

				// ポジション状態保存変数を3
				curstage = 3;
			}
		}

		// 現在の状態を更新
		StageState = curstage;

		// ポジション変更メソッド実行
		StageMove(prevstage);

	}

	/// <summary>
	/// ステージ背景のポジション変更
	/// </summary>
	/// <param name='prevstage'>現在の表示状態</param>
	public void StageMove(int prevstage)
	{
		// 前の背景を新しい背景の位置に移す
		stagebg_list[prevstage].Position = stagebg_list[StageState].Position;
		
		// 新しい背景を中央に置く
		stagebg_list[StageState].Position = TempCenterPos;
	}
	
	/// <summary>
	/// 矢印ボタンが押されるようにする
	/// </summary>
	public void ArrowBtnColliderOn()
	{
		// Turns input back on for both arrows without changing whether they are shown, which
		// SetActive controls separately.
		LeftBtn.collider2D.enabled = true;
		RightBtn.collider2D.enabled = true;
	}
	
	/// <summary>
	/// 矢印ボタンが押されないようにする
	/// </summary>
	public void ArrowBtnColliderOff()
	{
		// Blocks arrow presses while leaving the arrows visible.
		LeftBtn.collider2D.enabled = false;
		RightBtn.collider2D.enabled = false;
	}
	
	/// <summary>
	/// 閉じるボタンが押されるようにする
	/// </summary>
	public void UpCloseBtnColliderOn()
	{
		// Only the collider changes. Whether the gimmick close button is shown is decided by
		// GimmicDisp, GimmicUnDisp and TextDisp.
		UpCloseBtn.collider2D.enabled = true;
	}
	
	/// <summary>
	/// 閉じるボタンが押されないようにする
	/// </summary>
	public void UpCloseBtnColliderOff()
	{
		UpCloseBtn.collider2D.enabled = false;
	}
	
	/// <summary>
	/// アイテム閉じるボタンが押されるようにする
	/// </summary>
	public void UpItemCloseBtnColliderOn()
	{
		// Works like the gimmick close button's toggle, but for the item close button, which
		// GimmicItemDisp and GimmicItemUnDisp show and hide.
		UpItemCloseBtn.collider2D.enabled = true;
	}
	
	/// <summary>
	/// アイテム閉じるボタンが押されないようにする
	/// </summary>
	public void UpItemCloseBtnColliderOff()
	{
		UpItemCloseBtn.collider2D.enabled = false;
	}
	
	/// <summary>
	/// ギミックを表示した時のツールバー下の矢印ボタンと閉じるボタンの表示と非表示
	/// </summary>
	public void GimmicDisp()
	{
		// 矢印ボタンを非表示
		LeftBtn.SetActive(false);
		// The arrows are hidden so the backgrounds cannot rotate while a gimmick close-up is open.
		RightBtn.SetActive(false);
		
		// ギミック閉じるボタンを表示
		if(!Text.gameObject.activeSelf){
			
			// The gimmick close button appears only when no text label is showing. When text is
			// showing, its own close button handles closing, and the manager's TextUnDisp then
			// closes the gimmick as well.
			UpCloseBtn.SetActive(true);
			
			// ギミック閉じるボタンを非表示
		}else{
			
			UpCloseBtn.SetActive(false);			
		}
	}
	
	/// <summary>
	/// ギミックを非表示にした時のツールバー下の矢印ボタンと閉じるボタンの表示と非表示
	/// </summary>
	public void GimmicUnDisp()
	{
		// 矢印ボタンを表示
		LeftBtn.SetActive(true);
		// The gimmick close button is always hidden here, even when text had already hidden it.
		RightBtn.SetActive(true);
		
		// ギミック閉じるボタンを非表示
		UpCloseBtn.SetActive(false);
	}
	
	/// <summary>
	/// ギミックアイテムを表示した時のツールバー下の矢印ボタンと閉じるボタンの表示と非表示
	/// </summary>
	public void GimmicItemDisp()
	{
		// 矢印ボタンを非表示
		LeftBtn.SetActive(false);
		RightBtn.SetActive(false);
		
		// ギミックアイテム閉じるボタンを表示
		UpItemCloseBtn.SetActive(true);
		
		// テキストが表示されていたら
		if(Text.gameObject.activeSelf){
			
			// テキストを非表示にする
			Text.gameObject.SetActive(false);
			// Opening the item view dismisses any open text along with its close button, so only
			// the item close button remains.
			TextCloseBtn.SetActive(false);
		}
	}
	
	/// <summary>
	/// ギミックアイテムを非表示にした時のツールバー下の矢印ボタンと閉じるボタンの表示と非表示
	/// </summary>
	public void GimmicItemUnDisp()
	{
		// 矢印ボタンを表示
		LeftBtn.SetActive(true);
		// Restores the arrows and hides only the item close button; the text label is left as it
		// is.
		RightBtn.SetActive(true);
		
		// ギミックアイテム閉じるボタンを非表示
		UpItemCloseBtn.SetActive(false);
	}
	
	/// <summary>
	/// テキスト表示時のツールバー下の矢印ボタンと閉じるボタンの表示と非表示
	/// </summary>
	/// <param name='TextNo'>テキストの位置</param>
	public void TextDisp(int TextNo)
	{
		// 矢印ボタンを非表示
		LeftBtn.SetActive(false);
		// TextNo indexes Line directly, so it must be between 0 and Line.Length - 1; for example,
		// 0 shows the first entry. Several entries repeat, so the index, not the text, identifies
		// a message.
		RightBtn.SetActive(false);
		
		// テキストを格納
		Text.text = Line[TextNo];
		
		// テキスト表示
		Text.gameObject.SetActive(true);
		
		// テキストを閉じるボタンを表示
		TextCloseBtn.SetActive(true);
		
		// ギミックを閉じるボタンが表示されてたら
		if(UpCloseBtn.activeSelf){
			
			// ギミックを閉じるボタンを非表示
			UpCloseBtn.SetActive(false);
		}
		
		// ギミックアイテムを閉じるボタンが表示されてたら
		if(UpItemCloseBtn.activeSelf){
			
			// ギミックアイテムを閉じるボタンを非表示
			UpItemCloseBtn.SetActive(false);
		}
	}
	
	/// <summary>
	/// テキストを非表示にした時のツールバー下の矢印ボタンと閉じるボタンの表示と非表示
	/// </summary>
	public void TextUnDisp()
	{
		// 矢印ボタンを表示
		LeftBtn.SetActive(true);
		// Closing the text brings the arrows back. The manager then closes any gimmick or item
		// view that is still flagged open.
		RightBtn.SetActive(true);
		
		// テキストを非表示
		Text.gameObject.SetActive(false);
		
		// テキストを閉じるボタンを非表示
		TextCloseBtn.SetActive(false);
	}
}
