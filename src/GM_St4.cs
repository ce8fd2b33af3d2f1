/*
 * Runs one escape-room stage: Start binds a tap handler to each named gimmick in the stage group
 * and the gimmick group, sets the starting visibility of the props, records the rest positions of
 * the tank cover and pillow, and turns on hidden items saved in PlayerPrefs. Most props swap
 * between two states when tapped, and the sink fills or drains through WaterEarnCheck, which reads
 * the two flags in waterEarn. A five-digit keypad fills ClearNum, and ClearCheck compares it with
 * AnswerNum and sets ClearFlg. With ClearFlg set, a door tap plays the slide animation;
 * DoorOpenEnd then shows Clear, and tapping Clear saves the stage and swaps the adverts.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// GM_St4
/// </summary>
public class GM_St4 : MonoBehaviour{

	/// <summary>
	/// Shows numbered text messages through TextDisp, game popups and the closing rectangle
	/// display.
	/// </summary>
	[SerializeField] private NGUIManager ui;	/// NGUマネージャー
	[SerializeField] private GimmicGroup gimmic_group;	///	ギミックのグループ
	[SerializeField] private StageGroup stage_group;	///	ステージのグループ

	[SerializeField] private GameObject sink_tap;	///	蛇口のオブジェクト
	[SerializeField] private GameObject[] sink_cap;	///	シンクのフタのオブジェクト
	[SerializeField] private GameObject sink_water;	///	シンクの水のオブジェクト
	[SerializeField] private SpriteRenderer sink_cap_sprite;	///	シンクの水のスプライト
	/// <summary>
	/// Slot 0 is true while the tap water is on and slot 1 is true while the sink cap is on
	/// (ShinkCapOn); the sink fills only when both are true.
	/// </summary>
	private bool[] waterEarn = new bool[2];	///	条件を満たしたかチェック用


	[SerializeField] private GameObject toilet_code;	///	トイレのコードオブジェクト
	[SerializeField] private GameObject[] toilet_cover;	///	トイレのフタオブジェクト
	[SerializeField] private SpriteRenderer[] toilet_water;	/// トイレの水のスプライト

	[SerializeField] private GameObject tank_cover;	///	タンクのフタオブジェクト
	/// <summary>
	/// Set in Start to the cover's resting position; TankCoverAction compares the current position
	/// with it to decide whether to open or close.
	/// </summary>
	private Vector3 tank_coverpos;

	[SerializeField] private SpriteRenderer[] bed_sheets;	///	ベットシーツのスプライト
	[SerializeField] private GameObject bed_pillow;	///	ベットまくらのオブジェクト
	/// <summary>
	/// Set in Start; PillowAction compares the pillow's current position with it to choose between
	/// lifting and restoring.
	/// </summary>
	private Vector3 bed_pillowpos;

	[SerializeField] private GameObject hole;	///	穴のオブジェクト
	[SerializeField] private GameObject hole_cover;	///	穴のフタのオブジェクト

	[SerializeField] private NGUI_Toolbar_T toolT;	///	記事編集ツールバー

	[SerializeField] private GameObject Clear;	/// 部屋クリア
	[SerializeField] private Animation Door;	///	ドア
	/// <summary>
	/// Set only by a correct ClearCheck, and never cleared in this class; DoorTap reads it to
	/// choose between sliding and rattling the door.
	/// </summary>
	private bool ClearFlg;	///	クリア可能か
	/// <summary>
	/// Holds the entered digits in the order they were pressed; TenkeyCnt is the next free slot,
	/// and a wrong check resets every slot to an empty string.
	/// </summary>
	private string[] ClearNum = new string[5];	///	入力ボタン格納用
	/// <summary>
	/// Compared slot by slot with ClearNum, so the digits must be entered in this exact order.
	/// </summary>
	private string[] AnswerNum = new string[5]{"4","8","0","6","2"};	///	答えの並び
	/// <summary>
	/// Ranges from 0 to 5 and is both the number of digits entered and the index the next digit is
	/// written to.
	/// </summary>
	private int TenkeyCnt;	///	入力ボタン個数
	[SerializeField] private GameObject Tenkey;	///	テンキー
	[SerializeField] private tk2dSprite[] Dial;	///	テンキーのに付随するオブジェクト達
	[SerializeField] private tk2dSprite[] TenkeyLamp;	///	テンキーのランプ
	[SerializeField] private GameObject[] Book; 	///	見本の本
	[SerializeField] private GameObject ClearBtn;	///	入力クリアボタン
	/// <summary>
	/// Display slots for the entered digits; slot 0 shows the newest digit (see TenkeyDisp).
	/// </summary>
	[SerializeField] private tk2dSprite[] Alphabet;	///	入力された数値格納用

	/// <summary>
	/// Element i is turned on when PlayerPrefs key "HiddenItem_" + i holds "get".
	/// </summary>
	[SerializeField] private GameObject[] Hidden;	///	隠し

	/// <summary>
	/// 初期化
	/// </summary>
	void Start(){
		// 効果音を再生
		AudioController.Play("ステージ開始");

		// 広告再生
		if(Singleton<AdManager>.Instance != null){
			// The banners are requested only when the ad manager singleton exists, so the stage
			// also runs without one.
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		// 各ギミックにデリゲート作成【ステージ】
		{
			// Each stage object is matched to its handler by name; several handlers have empty
			// bodies, so those taps do nothing in this class.
			stage_group.GetGimmicEvent( "Chair" ).DownEvent  = ChairUp;
			stage_group.GetGimmicEvent( "Table" ).DownEvent  = TableUp;
			stage_group.GetGimmicEvent( "Trush" ).DownEvent  = TrushUp;
			stage_group.GetGimmicEvent( "Sink" ).DownEvent   = SinkUp;
			stage_group.GetGimmicEvent( "Toilet" ).DownEvent = ToiletUp;
			stage_group.GetGimmicEvent( "Tank" ).DownEvent   = TankUp;
			stage_group.GetGimmicEvent( "Pipe" ).DownEvent   = PipeUp;
			stage_group.GetGimmicEvent( "Window" ).DownEvent = WindowUp;
			stage_group.GetGimmicEvent( "Bed_B" ).DownEvent  = Bed_B_Up;
			stage_group.GetGimmicEvent( "Bed_T" ).DownEvent  = Bed_T_Up;
			stage_group.GetGimmicEvent( "Pillow" ).DownEvent = PillowAction;
			stage_group.GetGimmicEvent( "Hole" ).DownEvent   = HoleUp;
			stage_group.GetGimmicEvent( "Poster" ).DownEvent = PosterUp;
			stage_group.GetGimmicEvent( "Tenkey" ).DownEvent = TenkeyUp;
			stage_group.GetGimmicEvent( "Door" ).DownEvent   = DoorTap;
			stage_group.GetGimmicEvent( "Clear" ).DownEvent  = ClearTap;
		}

		// 各ギミックにデリゲート作成【ギミックグループ】
		{
			// Dial0 to Dial9 map one to one to TenkeyPush0 to TenkeyPush9, and Cap0/Cap1 and
			// Cover0/Cover1 are the open/close pairs for the sink cap and the toilet cover.
			gimmic_group.GetGimmicEvent("Zoo").DownEvent = ZooTap;
			gimmic_group.GetGimmicEvent( "Zoos" ).DownEvent = ZoosTap;
			gimmic_group.GetGimmicEvent( "Chair2" ).DownEvent = Chair2Up;
			gimmic_group.GetGimmicEvent( "TableCenter" ).DownEvent = TableCenterUp;
			gimmic_group.GetGimmicEvent( "TableLeft" ).DownEvent = TableLeftUp;
			gimmic_group.GetGimmicEvent( "TableRight" ).DownEvent = TableRightUp;
			gimmic_group.GetGimmicEvent( "TableTop" ).DownEvent = TableTopUp;
			gimmic_group.GetGimmicEvent( "Tap" ).DownEvent = TapAction;
			gimmic_group.GetGimmicEvent( "Cap0" ).DownEvent = ShinkCapOff;
			gimmic_group.GetGimmicEvent( "Cap1" ).DownEvent = ShinkCapOn;
			gimmic_group.GetGimmicEvent( "Code" ).DownEvent = CodeAction;
			gimmic_group.GetGimmicEvent( "Cover0" ).DownEvent = CoverOff;
			gimmic_group.GetGimmicEvent( "Cover1" ).DownEvent = CoverOn;
			gimmic_group.GetGimmicEvent( "TankCover" ).DownEvent = TankCoverAction;
			gimmic_group.GetGimmicEvent( "Sheet0" ).DownEvent = BedSheetsOn;
			gimmic_group.GetGimmicEvent( "Sheet1" ).DownEvent = BedSheetsOff;
			gimmic_group.GetGimmicEvent( "HoleCover" ).DownEvent = HoleCoverTap;
			gimmic_group.GetGimmicEvent( "Hole2" ).DownEvent = Hole2Tap;
			gimmic_group.GetGimmicEvent( "Book0" ).DownEvent = Book0Disp;
			gimmic_group.GetGimmicEvent( "Book1" ).DownEvent = Book1Disp;
			gimmic_group.GetGimmicEvent( "Elephant" ).DownEvent = ElephantTap;
			gimmic_group.GetGimmicEvent( "Dial0" ).DownEvent = TenkeyPush0;
			gimmic_group.GetGimmicEvent( "Dial1" ).DownEvent = TenkeyPush1;
			gimmic_group.GetGimmicEvent( "Dial2" ).DownEvent = TenkeyPush2;
			gimmic_group.GetGimmicEvent( "Dial3" ).DownEvent = TenkeyPush3;
			gimmic_group.GetGimmicEvent( "Dial4" ).DownEvent = TenkeyPush4;
			gimmic_group.GetGimmicEvent( "Dial5" ).DownEvent = TenkeyPush5;
			gimmic_group.GetGimmicEvent( "Dial6" ).DownEvent = TenkeyPush6;
			gimmic_group.GetGimmicEvent( "Dial7" ).DownEvent = TenkeyPush7;
			gimmic_group.GetGimmicEvent( "Dial8" ).DownEvent = TenkeyPush8;
			gimmic_group.GetGimmicEvent( "Dial9" ).DownEvent = TenkeyPush9;
			gimmic_group.GetGimmicEvent( "ClearBtn" ).DownEvent = ClearCheck;
			gimmic_group.GetGimmicEvent( "Green" ).DownEvent = PopUpDisp0;
			gimmic_group.GetGimmicEvent( "Prison" ).DownEvent = PopUpDisp1;
			gimmic_group.GetGimmicEvent( "Brain" ).DownEvent = PopUpDisp2;
			gimmic_group.GetGimmicEvent( "Maze" ).DownEvent = PopUpDisp3;
		}

		// 初期化
		{
			// Starting state: sink cap closed sprite hidden, water off, toilet cover[0] hidden,
			// second sheet hidden, hole hidden and book page 2 hidden, which match the "off" side
			// of each toggle.
			sink_cap[0].SetActive(false);
			sink_water.SetActive(false);
			toilet_cover[0].SetActive(false);
			// The rest positions must be captured before any tap; otherwise the toggles would
			// compare against the zero vector and never see the prop as resting.
			tank_coverpos = tank_cover.transform.localPosition;
			bed_sheets[1].SetActive(false);
			bed_pillowpos = bed_pillow.transform.localPosition;
			hole.SetActive(false);
			Book[1].SetActive(false);
		}

		// 隠しアイテムチェック
		for(int i = 0;i < Hidden.Length;i++){
			// A missing key returns "none", so only a saved "get" turns an item on; this loop
			// never turns an item off.
			if(PlayerPrefs.GetString("HiddenItem_" + i, "none") == "get"){
				Hidden[i].SetActive(true);
			}
		}

	}

	// 各ゲーム紹介ポップアップ
	private void PopUpDisp0(){
		// These wrappers pass a fixed name so that each popup can be bound as a parameterless
		// DownEvent handler.
		PopUpDisp("Green");
	}
	private void PopUpDisp1(){
		PopUpDisp("Prison");
	}
	private void PopUpDisp2(){
		PopUpDisp("Brain");
	}
	private void PopUpDisp3(){
		PopUpDisp("Maze");
	}
	/// <summary>
	/// ポップアップ表示
	/// </summary>
	private void PopUpDisp(string app_name){
		ui.BtnPopupPush(app_name);
	}
	/// <summary>
	/// 部屋から出る
	/// </summary>
	private void ClearTap(){
		// Turning the collider off first stops repeated taps from starting a second save and ad
		// sequence.
		Clear.collider2D.enabled = false;
		StartCoroutine(ClearAnime());
	}

	/// <summary>
	/// クリア時アニメ処理
	/// </summary>
	private IEnumerator ClearAnime(){
		Debug.Log("あとで乱数");

		// データを保存
		GameObject.Find("SavetoSaver").SendMessage ("StageSave");

		// The save runs at once, and the ad change follows 0.3 seconds later.
		yield return new WaitForSeconds(0.3f);

		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			// Only the upper banner is hidden before the rectangle is shown; the lower banner
			// stays.
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}

		// Runs whether or not the ad manager exists.
		ui.RectangleDisp();

	}

	/// <summary>
	/// ドア見た目
	/// </summary>
	private void DoorTap(){
		// The collider is turned off on every tap; DoorCloseEnd turns it back on, but DoorOpenEnd
		// does not, so the door stays untappable once it has opened.
		Door.gameObject.collider2D.enabled = false;
		if(ClearFlg){
			Door.Play("DoorSlide");
			AudioController.Play("ドアクリア");
		}else{
			Door.Play("DoorNo");
			ui.TextDisp(0);
			AudioController.Play("ドア揺らす");
		}
	}
	/// <summary>
	/// ドア見た目
	/// </summary>
	private void DoorOpenEnd(){
		// Ends the slide, stops the animation and reveals Clear, whose tap leads to ClearTap.
		Door.Stop();
		Clear.SetActive(true);
	}
	/// <summary>
	/// Ends the rattle and makes the door tappable again.
	/// </summary>
	private void DoorCloseEnd(){
		Door.Stop();
		Door.gameObject.collider2D.enabled = true;
	}

	/// <summary>
	/// テンキーの見た目表示
	/// </summary>
	private void TenkeyDisp(){
		// Slot i shows ClearNum[TenkeyCnt - 1 - i], so the digits appear newest first; after
		// pressing 4 then 8, TenkeyCnt is 2, slot 0 shows "8" and slot 1 shows "4".
		for(int i = 0;i < TenkeyCnt;i++){
			Alphabet[i].renderer.enabled = true;
			Alphabet[i].SetSprite ("st3_a_" + ClearNum[TenkeyCnt - (i + 1)].ToString());
		}
	}
	/// <summary>
	/// テンキーボタン0押した時の処理
	/// </summary>
	private void TenkeyPush0(){
		// The key sound plays even when the entry is full, but once TenkeyCnt equals 5 the press
		// is ignored, so extra digits never overwrite earlier ones.
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt != ClearNum.Length){
			ClearNum[TenkeyCnt] = "0";
			TenkeyCnt++;
			TenkeyDisp();

		}
	}
	/// <summary>
	/// テンキーボタン1押した時の処理
	/// </summary>
	private void TenkeyPush1(){
		// Same as TenkeyPush0 with digit "1"; the ten push handlers differ only in the digit
		// string they store.
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt != ClearNum.Length){
			ClearNum[TenkeyCnt] = "1";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	/// <summary>
	/// テンキーボタン2押した時の処理
	/// </summary>
	private void TenkeyPush2(){
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt != ClearNum.Length){
			ClearNum[TenkeyCnt] = "2";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	/// <summary>
	/// テンキーボタン3押した時の処理
	/// </summary>
	private void TenkeyPush3(){
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt != ClearNum.Length){
			ClearNum[TenkeyCnt] = "3";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	/// <summary>
	/// テンキーボタン4押した時の処理
	/// </summary>
	private void TenkeyPush4(){
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt != ClearNum.Length){
			ClearNum[TenkeyCnt] = "4";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	/// <summary>
	/// テンキーボタン5押した時の処理
	/// </summary>
	private void TenkeyPush5(){
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt != ClearNum.Length){
			ClearNum[TenkeyCnt] = "5";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	/// <summary>
	/// テンキーボタン6押した時の処理
	/// </summary>
	private void TenkeyPush6(){
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt != ClearNum.Length){
			ClearNum[TenkeyCnt] = "6";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	/// <summary>
	/// テンキーボタン7押した時の処理
	/// </summary>
	private void TenkeyPush7(){
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt != ClearNum.Length){
			ClearNum[TenkeyCnt] = "7";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	/// <summary>
	/// テンキーボタン8押した時の処理
	/// </summary>
	private void TenkeyPush8(){
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt != ClearNum.Length){
			ClearNum[TenkeyCnt] = "8";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	/// <summary>
	/// テンキーボタン9押した時の処理
	/// </summary>
	private void TenkeyPush9(){
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt != ClearNum.Length){
			ClearNum[TenkeyCnt] = "9";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}

	/// <summary>
	/// クリアエリア
	/// </summary>
	private void ClearCheck(){
		// Counts the positions where the entry matches the answer, and only all five matching
		// counts as a clear; unfilled slots hold null or empty strings and never match, so a short
		// entry fails.
		int check = 0;
		for(int i = 0;i < ClearNum.Length;i++){
			if(ClearNum[i] == AnswerNum[i]){
				check++;
			}
		}
		if(check == ClearNum.Length){
			AudioController.Play("テンキークリア");
			// Locks the keypad and every dial, skipping any dial that has no collider, so the
			// solved code can't be changed.
			Tenkey.collider2D.enabled = false;
			for(int i = 0;i < Dial.Length;i++){
				if(Dial[i].collider2D){
					Dial[i].collider2D.enabled = false;
				}
			}
			// The lamps are set to alternating green and off to show the solved state.
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			ClearBtn.collider2D.enabled = false;
			ClearFlg = true;
		}else{
			AudioController.Play("テンキーエラー");
			// On a wrong entry the count is reset and every slot is blanked and hidden; this loop
			// indexes Alphabet up to ClearNum.Length, so Alphabet needs at least five elements.
			TenkeyCnt = 0;
			for(int i = 0;i < ClearNum.Length;i++){
				ClearNum[i] = string.Empty;
				Alphabet[i].renderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// テンキー
	/// </summary>
	private void TenkeyUp(){
	}

	/// <summary>
	/// 穴カバー
	/// </summary>
	private void HoleCoverTap(){
		// One-way: no handler here shows the cover again or hides the hole.
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}

	/// <summary>
	/// ベットまくらのアクション
	/// </summary>
	private void PillowAction(){
		// Unity's Vector3 == allows a tiny tolerance; at rest the pillow is lifted to y 3.7 with x
		// and z kept, and in any other position it goes back to rest.
		if(bed_pillowpos == bed_pillow.transform.localPosition){
			Vector3 tmppos = bed_pillow.transform.localPosition;
			tmppos.y = 3.7f;
			bed_pillow.transform.localPosition = tmppos;
		}else{
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}

	/// <summary>
	/// ベットシーツアクション
	/// </summary>
	private void BedSheetsOn(){
		// Swaps which sheet sprite is visible; BedSheetsOff swaps them back.
		AudioController.Play ("シーツめくる");
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
	}
	/// <summary>
	/// ベットシーツアクション
	/// </summary>
	private void BedSheetsOff(){
		AudioController.Play ("シーツめくる");
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
	}

	/// <summary>
	/// タンクのフタアクション
	/// </summary>
	private void TankCoverAction(){
		// The sound plays both ways; when open, the cover sits at y 1.58 and is tilted to 355
		// degrees about z, and when closed it gets back its stored position and zero rotation.
		AudioController.Play ("トイレのタンク開閉");
		if(tank_coverpos == tank_cover.transform.localPosition){
			Vector3 tmppos = tank_cover.transform.localPosition;
			tmppos.y = 1.58f;
			tank_cover.transform.localPosition = tmppos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,355);
		}else{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}

	/// <summary>
	/// 蛇口
	/// </summary>
	private void TapAction(){
		// Flips the water and records the new state in waterEarn[0], then starts WaterEarnCheck to
		// fill or drain as needed.
		AudioController.Play ("蛇口");
		if(sink_water.activeSelf){
			sink_water.SetActive(false);
			waterEarn[0] = false;
			StartCoroutine (WaterEarnCheck ());
		}else{
			sink_water.SetActive(true);
			waterEarn[0] = true;
			StartCoroutine (WaterEarnCheck ());
		}
	}
	/// <summary>
	/// フタON
	/// </summary>
	private void ShinkCapOn(){
		// Shows sink_cap[0] as the closed cap and records that in waterEarn[1] before checking the
		// water.
		AudioController.Play ("シンクのフタ開閉");
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		waterEarn[1] = true;
		StartCoroutine (WaterEarnCheck ());
	}
	/// <summary>
	/// フタOFF
	/// </summary>
	private void ShinkCapOff(){
		AudioController.Play ("シンクのフタ開閉");
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine (WaterEarnCheck ());
	}

	/// <summary>
	/// 水たまるチェック用
	/// </summary>
	private IEnumerator WaterEarnCheck(){
		// Fills when the tap is on, the cap is on and the water sprite is fully transparent, and
		// drains when the cap is off and the sprite is fully opaque; turning the tap off with the
		// cap on matches neither case, so the water stays.
		if(waterEarn[0] && waterEarn[1]){
			if(sink_cap_sprite.color.a == 0){
				// The tap and both caps stay untappable during the one-second fade so that no
				// second check overlaps it.
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play ("水たまる");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1;
				// On the last pass diff is past the interval and Lerp clamps to 1, so alpha ends
				// at exactly 1; the exact alpha tests above depend on this.
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp (0,1,diff / interval);
					sink_cap_sprite.color = new Color(1,1,1,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}else if(!waterEarn[1]){
			// Drains only from a fully filled state, fading alpha from 1 to exactly 0.
			if(sink_cap_sprite.color.a == 1){
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play ("水流す");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1;
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp (1,0,diff / interval);
					sink_cap_sprite.color = new Color(1,1,1,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
	}

	/// <summary>
	/// コード引っ張った時の処理
	/// </summary>
	private void CodeAction(){
		// Both coroutines start together, so the cord pulse and the water animation overlap.
		StartCoroutine (ToiletCodeScale ());
		StartCoroutine (ToiletWaterAnime ());
	}
	/// <summary>
	/// タッチ時に膨らむ
	/// </summary>
	/// <returns>The code scale.</returns>
	private IEnumerator ToiletCodeScale(){
		// Grows the cord to 1.02 over 0.05 seconds and then back, with z scale fixed at 1;
		// clamping in Lerp leaves it at exactly 1.
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp (1,1.02f,diff / interval);
			toilet_code.transform.localScale = new Vector3(value,value,1);
			yield return null;
		}
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp (1.02f,1,diff / interval);
			toilet_code.transform.localScale = new Vector3(value,value,1);
			yield return null;
		}
	}
	/// <summary>
	/// トイレの水が流れるアニメ
	/// </summary>
	/// <returns>The water anime.</returns>
	private IEnumerator ToiletWaterAnime(){
		// Timeline: toilet_water[1] fades in over 0.5 s, holds for 0.5 s, both sprites fade out
		// over 1.5 s, there is a 0.8 s pause, then toilet_water[0] grows and fades in over 0.6 s,
		// about 3.9 s in all with the cord untappable.
		AudioController.Play ("トイレの水流す");
		toilet_code.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0,1,diff / interval);
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		yield return new WaitForSeconds (interval);
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (1,0,diff / interval);
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		// Collapsing the scale lets the refill grow from nothing.
		toilet_water[0].transform.localScale = Vector3.zero;

		yield return new WaitForSeconds (0.8f);
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0,1,diff / interval);
			float scale = Mathf.Lerp (0,target,diff / interval);
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[0].transform.localScale = new Vector3(scale,scale,1);
			yield return null;
		}
		// Pins the final scale to the target even if the last frame stopped short of it.
		toilet_water[0].transform.localScale = new Vector3(target,target,1);
		yield return null;

		// Turned back on only after the whole sequence, so a second pull can't start a second
		// animation.
		toilet_code.collider2D.enabled = true;

	}

	/// <summary>
	/// トイレのフタON OFF
	/// </summary>
	private void CoverOn(){
		// Shows toilet_cover[0] and hides [1]; CoverOff does the reverse.
		AudioController.Play ("トイレのフタ開閉");
		toilet_cover[0].SetActive(true);
		toilet_cover[1].SetActive(false);
	}
	/// <summary>
	/// トイレのフタON OFF
	/// </summary>
	private void CoverOff(){
		AudioController.Play ("トイレのフタ開閉");
		toilet_cover[0].SetActive(false);
		toilet_cover[1].SetActive(true);
	}

	/// <summary>
	/// イス
	/// </summary>
	private void ChairUp(){
	}

	/// <summary>
	/// イス別
	/// </summary>
	private void Chair2Up(){
		// Only plays a sound.
		AudioController.Play ("いすアップ");
	}

	/// <summary>
	/// テーブル
	/// </summary>
	private void TableUp(){
	}
	/// <summary>
	/// テーブル真ん中
	/// </summary>
	private void TableCenterUp(){
	}
	/// <summary>
	/// テーブル左側
	/// </summary>
	private void TableLeftUp(){
		// Both drawers play the same sound and message 1.
		AudioController.Play ("引き出し開閉");
		ui.TextDisp (1);
	}
	/// <summary>
	/// テーブル右側
	/// </summary>
	private void TableRightUp(){
		AudioController.Play ("引き出し開閉");
		ui.TextDisp (1);
	}
	/// <summary>
	/// テーブルトップ
	/// </summary>
	private void TableTopUp(){
		// Shows message 20, the same one Book0Disp shows, but only while page 2 of the book is
		// visible.
		if(Book[1].activeSelf){
			ui.TextDisp (20);
		}
	}


	/// <summary>
	/// ゴミ箱
	/// </summary>
	private void TrushUp(){
		AudioController.Play ("ゴミ箱アップ");
		ui.TextDisp (2);
	}



	/// <summary>
	/// シンク
	/// </summary>
	private void SinkUp(){
	}
	/// <summary>
	/// トイレ
	/// </summary>
	private void ToiletUp(){
	}
	/// <summary>
	/// タンク
	/// </summary>
	private void TankUp(){
	}
	/// <summary>
	/// パイプ
	/// </summary>
	private void PipeUp(){
	}
	/// <summary>
	/// 窓
	/// </summary>
	private void WindowUp(){
		ui.TextDisp (7);
	}
	/// <summary>
	/// ベット下段
	/// </summary>
	private void Bed_B_Up(){
		ui.TextDisp (10);
	}
	/// <summary>
	/// ベット上段
	/// </summary>
	private void Bed_T_Up(){
	}
	/// <summary>
	/// 穴
	/// </summary>
	private void HoleUp(){
	}
	/// <summary>
	/// 穴の中
	/// </summary>
	private void Hole2Tap(){
		// Reached only after HoleCoverTap has revealed the hole.
		ui.TextDisp (9);
	}
	/// <summary>
	/// ポスター
	/// </summary>
	private void PosterUp(){
		ui.TextDisp (11);
	}
	/// <summary>
	/// ズー
	/// </summary>
	private void ZooTap(){
		// Zoo and Zoos both show message 21.
		ui.TextDisp (21);
	}
	/// <summary>
	/// ズーズ
	/// </summary>
	private void ZoosTap(){
		ui.TextDisp (21);
	}

	/// <summary>
	/// 象さんタッチ
	/// </summary>
	private void ElephantTap(){
		ui.TextDisp (22);
	}

	/// <summary>
	/// 本１ページ目見た目
	/// </summary>
	private void Book0Disp(){
		// Turns to page 2 and shows message 20; Book1Disp turns back without a message.
		AudioController.Play ("本開く");
		Book[0].SetActive(false);
		Book[1].SetActive(true);
		ui.TextDisp (20);
	}
	/// <summary>
	/// 本２ページ目見た目
	/// </summary>
	private void Book1Disp(){
		AudioController.Play ("本開く");
		Book[0].SetActive(true);
		Book[1].SetActive(false);
	}

	/// <summary>
	/// 指定アイテム取り外し
	/// </summary>
	/// <param name="ItemBoxName">
	/// 外したいGimmickItemBoxName
	/// </param>
	private void GimmicItemUnUse(string ItemBoxName){
	}
}
