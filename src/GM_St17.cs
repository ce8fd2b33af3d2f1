/*
 * Runs one room stage by wiring tap handlers to named gimmick events in three groups, setting the
 * scene's starting state and restoring saved hidden items in Start. The puzzles pass state through
 * fields. The sink tap and cap set the two waterEarn flags that WaterEarnCheck reads to fill or
 * drain the sink. With both flags set and the elephant hint item selected, removing the cap swaps
 * that item for another one. Pulling every nail with the pin item selected lets PlatePush reveal
 * the code input. OnAnswerInput stores the typed text, ClearCheck compares it and sets ClearFlg,
 * and DoorTap reads ClearFlg to open the door. DoorOpenEnd shows the Clear object, and tapping it
 * runs ClearTap, which saves the stage.
 */
using UnityEngine;
using System.Collections;

public class GM_St17 : MonoBehaviour
{
	[SerializeField]
	private NGUIManager		ui;
	[SerializeField]
	private StageGroup		stage_group;
	[SerializeField]
	private GimmicGroup		gimmic_group;
	[SerializeField]
	private GimmicItemGroup	gimmic_item_group;

	[SerializeField]
	private GameObject sink_tap;
	[SerializeField]
	private GameObject[] sink_cap;
	[SerializeField]
	private GameObject sink_water;
	[SerializeField]
	private SpriteRenderer sink_cap_sprite;

	[SerializeField]
	private GameObject toilet_code;
	[SerializeField]
	private GameObject[] toilet_cover;
	[SerializeField]
	private SpriteRenderer[] toilet_water;

	[SerializeField]
	private GameObject tank_cover;
	/// <summary>
	/// Resting local position captured in Start before any tap; TankCoverAction compares against it
	/// to tell whether the cover is closed.
	/// </summary>
	private Vector3 tank_coverpos;

	[SerializeField]
	private SpriteRenderer[] bed_sheets;

	[SerializeField]
	private GameObject bed_pillow;
	/// <summary>
	/// Resting pillow position captured in Start; PillowAction toggles relative to it.
	/// </summary>
	private Vector3 bed_pillowpos;

	[SerializeField]
	private GameObject hole;
	[SerializeField]
	private GameObject hole_cover;

	[SerializeField]
	private NGUI_Toolbar_T toolT;
	[SerializeField]
	private NGUI_Toolbar_B toolB;

	[SerializeField]
	private GameObject	Clear;
	[SerializeField]
	private Animation	Door;
	/// <summary>
	/// Set only by a correct ClearCheck and never reset here; DoorTap chooses between the opening
	/// and refusing animations from it.
	/// </summary>
	private bool		ClearFlg = false;

	[SerializeField]
	private GameObject[]	Item;
	[SerializeField]
	private tk2dSprite		Elephant;
	[SerializeField]
	private GameObject[]	Nail;
	[SerializeField]
	private GameObject[]	Plate;
	[SerializeField]
	private GameObject[]	DialObj;

	[SerializeField]
	private GameObject	Tenkey;
	[SerializeField]
	private tk2dSprite[]	TenkeyLamp;
	[SerializeField]
	private GameObject	ClearBtn;

	[SerializeField]
	private Camera	ui_camera;
	[SerializeField]
	private Camera	view_camera;
	[SerializeField]
	private Transform	DisplayObj;
	[SerializeField]
	private GameObject	InputText;
	[SerializeField]
	private UILabel	Answer;
	/// <summary>
	/// Latest trimmed input from OnAnswerInput; a wrong answer in ClearCheck empties it again.
	/// </summary>
	private string	ClearString = string.Empty;
	/// <summary>
	/// ClearCheck accepts the input if it equals any entry here.
	/// </summary>
	private string[]	AnswerString = {"6410", "6410"};

	[SerializeField]
	private GameObject[]	Hidden;

	/// <summary>
	/// Index 0 is true while the tap water runs, index 1 while the sink cap is on (ShinkCapOn
	/// state); WaterEarnCheck fills only when both are true.
	/// </summary>
	private bool[]		waterEarn = new bool[2];

	void Start()
	{
		// ステージスタート時に効果音を再生
		AudioController.Play("ステージ開始");
		// Banners are requested only when an ad manager instance exists; the stage works without
		// one.
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		// ギミックイベントの登録
		stage_group.GetGimmicEvent("Chair").DownEvent = ChairUp;			// 椅子タップ
		stage_group.GetGimmicEvent("Table").DownEvent = TableUp;			// テーブルタップ
		stage_group.GetGimmicEvent("Trush").DownEvent = TrushUp;			// ゴミ箱タップ
		stage_group.GetGimmicEvent("Sink").DownEvent = SinkUp;				// シンクタップ
		stage_group.GetGimmicEvent("Toilet").DownEvent = ToiletUp;			// トイレタップ
		stage_group.GetGimmicEvent("Tank").DownEvent = TankUp;				// タンクタップ
		stage_group.GetGimmicEvent("Pipe").DownEvent = PipeUp;				// 配管タップ
		stage_group.GetGimmicEvent("Window").DownEvent = WindowUp;			// 窓タップ
		stage_group.GetGimmicEvent("Bed_B").DownEvent = Bed_B_Up;			// 下ベッドタップ
		stage_group.GetGimmicEvent("Bed_T").DownEvent = Bed_T_Up;			// 上ベッドタップ
		stage_group.GetGimmicEvent("Pillow").DownEvent = PillowAction;		// まくらタップ
		stage_group.GetGimmicEvent("Hole").DownEvent = HoleUp;				// 穴タップ
		stage_group.GetGimmicEvent("Poster").DownEvent = PosterUp;			// ポスタータップ
		stage_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;			// テンキータップ
		stage_group.GetGimmicEvent("Door").DownEvent = DoorTap;				// DoorTap
		stage_group.GetGimmicEvent("Clear").DownEvent = ClearTap;			// Clear

		// Handlers on gimmic_group belong to the close-up objects, while stage_group above holds
		// the room-level tap areas, several of which have empty handlers.
		gimmic_group.GetGimmicEvent("Chair2").DownEvent = Chair2Up;			// 椅子タップ
		gimmic_group.GetGimmicEvent("TableCenter").DownEvent = TableCenterUp;// テーブル下タップ
		gimmic_group.GetGimmicEvent("TableLeft").DownEvent = TableLeftUp;	// テーブル左タップ
		gimmic_group.GetGimmicEvent("TableRight").DownEvent = TableRightUp;	// テーブル右タップ
		gimmic_group.GetGimmicEvent("TableTop").DownEvent = TableTopUp;		// テーブル上タップ

		gimmic_group.GetGimmicEvent("Tap").DownEvent = TapAction;			// 蛇口タップ
		gimmic_group.GetGimmicEvent("Cap0").DownEvent = ShinkCapOff;		// シンクのフタタップ
		gimmic_group.GetGimmicEvent("Cap1").DownEvent = ShinkCapOn;			// シンクのフタタップ

		gimmic_group.GetGimmicEvent("Code").DownEvent = CodeAction;			// トイレのレバー引っ張る
		gimmic_group.GetGimmicEvent("Cover0").DownEvent = CoverOff;			// トイレのフタ開く
		gimmic_group.GetGimmicEvent("Cover1").DownEvent = CoverOn;			// トイレのフタ閉める
		gimmic_group.GetGimmicEvent("TankCover").DownEvent = TankCoverAction;// タンクのフタがタップされた

		gimmic_group.GetGimmicEvent("Sheet0").DownEvent = BedSheetsOn;			// ベッドシーツ開く
		gimmic_group.GetGimmicEvent("Sheet1").DownEvent = BedSheetsOff;			// ベッドシーツ閉じる

		gimmic_group.GetGimmicEvent("HoleCover").DownEvent = HoleCoverTap;	// 穴のフタがタップされた
		gimmic_group.GetGimmicEvent("Hole2").DownEvent = Hole2Tap;			// 穴

		gimmic_group.GetGimmicEvent("Zoo").DownEvent = ZooTap;				// 動物タップ
		gimmic_group.GetGimmicEvent("Zoos").DownEvent = ZoosTap;			// 動物タップ

		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;			// アイテムタップ
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;			// アイテムタップ
		gimmic_group.GetGimmicEvent("Plate").DownEvent = PlatePush;			// 板がタップされた
		gimmic_group.GetGimmicEvent("Nail0").DownEvent = NailPush0;			// 釘がタップされた
		gimmic_group.GetGimmicEvent("Nail1").DownEvent = NailPush1;			// 釘がタップされた
		gimmic_group.GetGimmicEvent("Nail2").DownEvent = NailPush2;			// 釘がタップされた
		gimmic_group.GetGimmicEvent("Nail3").DownEvent = NailPush3;			// 釘がタップされた
		gimmic_group.GetGimmicEvent("ClearBtn").DownEvent = ClearCheck;		// クリアボタンがタップされた

		// The item group carries the two inspectable pickups, the elephant and the pin.
		gimmic_item_group.GetGimmicEvent("Elephant").DownEvent = ElephantTap;
		gimmic_item_group.GetGimmicEvent("Pin").DownEvent = PinTap;

		// ポップアップメニュー
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;		// 緑に関するポップアップ
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;		// 監獄に関するポップアップ
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;		// 脳に関するポップアップ
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;			// 迷路に関するポップアップ

		// Projects DisplayObj from the scene camera to screen space and back through the UI
		// camera, so the input field sits over the in-scene display; z is zeroed to keep it on the
		// UI plane.
		Vector3 screen = view_camera.WorldToScreenPoint( DisplayObj.position );
		Vector3 world = ui_camera.ScreenToWorldPoint( screen );
		world.z = 0f;
		InputText.transform.position = world;

		// Starting state: cap-on sprite, water, closed toilet cover, second sheet, hole, clear
		// button and input are hidden until their puzzles show them.
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);
		// Both positions must be captured here, before any handler moves the objects, or the
		// toggles would compare against a moved position.
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);
		ClearBtn.SetActive(false);
		InputText.SetActive(false);

		// 持ちもの復元
		for( int i=0; i<Hidden.Length; i++ ) {
			if( PlayerPrefs.GetString("HiddenItem_" + i.ToString(), "none") == "get" ) {
				Hidden[i].SetActive(true);
			}
		}
	}

	// @brief		アプリポップアップメニューを表示
	void PopUpDisp0()
	{
		PopUpDisp("Green");
	}
	void PopUpDisp1()
	{
		PopUpDisp("Prison");
	}
	void PopUpDisp2()
	{
		PopUpDisp("Brain");
	}
	void PopUpDisp3()
	{
		PopUpDisp("Maze");
	}
	/// <summary>
	/// All four popup wrappers forward their app name unchanged to the UI manager.
	/// </summary>
	void PopUpDisp( string app_name )
	{
		ui.BtnPopupPush( app_name );
	}

	// 扉をタップ
	void ClearTap()
	{
		// Disabling the collider first keeps repeated taps from starting a second ClearAnime.
		Clear.collider2D.enabled = false;
		StartCoroutine( ClearAnime() );
	}
	
	// クリア演出
	private IEnumerator ClearAnime()
	{
		Debug.Log("あとで乱数");
		// GameObject.Find is a scene-wide lookup by name, so an active object named SavetoSaver
		// must be in the scene to receive StageSave.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		yield return new WaitForSeconds(0.3f);
		// The banners are hidden 0.3 s after the save.
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerHide( "上段バナー" );
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}
		// The rectangle display runs whether or not an ad manager exists.
		ui.RectangleDisp();
	}

	// 扉をタップ
	void DoorTap() {
		// Every door tap disables the door collider; only DoorCloseEnd turns it back on, so after
		// a refused tap the door stays untappable until that method runs.
		Door.gameObject.collider2D.enabled = false;
		if( ClearFlg ) {
			Door.Play("DoorSlide");
			AudioController.Play("ドアクリア");
		} else {
			Door.Play("DoorNo");
			ui.TextDisp(0);
			AudioController.Play("ドア揺らす");
		}
	}
	/// <summary>
	/// Stops the animation and reveals Clear, whose tap is handled by ClearTap.
	/// </summary>
	void DoorOpenEnd() {
		Door.Stop();
		Clear.SetActive( true );
	}
	void DoorCloseEnd() {
		Door.Stop();
		Door.gameObject.collider2D.enabled = true;
	}

	// 板をタップ
	void PlatePush() {
		// NailFlg stays true only if no element of Nail is active; the loop exits at the first
		// active nail.
		bool NailFlg = true;
		for( int i=0; i<Nail.Length; i++ ) {
			if( Nail[i].activeSelf ) {
				NailFlg = false;
				break;
			}
		}
		// Once the nails are gone, the plates give way to the dials and code input, and activating
		// ClearBtn also enables the TenkeyUp and GimmicUnDisp toggles.
		if( NailFlg ) {
			Plate[0].SetActive(false);
			Plate[1].SetActive(false);
			DialObj[0].SetActive(true);
			DialObj[1].SetActive(true);
			InputText.SetActive(true);
			ClearBtn.SetActive(true);
			// 暗号
			AudioController.Play("トイレのタンク開閉");
		}
	}
	
	// 釘をタップ
	void NailPush0() {
		// A nail comes out only if a toolbar slot is both pressed and showing the pin sprite. Each
		// handler removes the pair at index n and n+4, so all four handlers must fire before
		// PlatePush sees every nail inactive.
		for( int i=0; i<toolT.ItemPushFlg.Length; i++ ) {
			if( toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_pin" ) {
				AudioController.Play("蛇口");
				Nail[0].SetActive(false);
				Nail[4].SetActive(false);
			}
		}
	}
	void NailPush1() {
		for( int i=0; i<toolT.ItemPushFlg.Length; i++ ) {
			if( toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_pin" ) {
				AudioController.Play("蛇口");
				Nail[1].SetActive(false);
				Nail[5].SetActive(false);
			}
		}
	}
	void NailPush2() {
		for( int i=0; i<toolT.ItemPushFlg.Length; i++ ) {
			if( toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_pin" ) {
				AudioController.Play("蛇口");
				Nail[2].SetActive(false);
				Nail[6].SetActive(false);
			}
		}
	}
	void NailPush3() {
		for( int i=0; i<toolT.ItemPushFlg.Length; i++ ) {
			if( toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_pin" ) {
				AudioController.Play("蛇口");
				Nail[3].SetActive(false);
				Nail[7].SetActive(false);
			}
		}
	}

	// クリアボタン
	void ClearCheck() {
		// The comparison is exact on the already trimmed input, so "6410 " from the field becomes
		// "6410" in OnAnswerInput and matches.
		bool AnswerFlg = false;
		for( int i=0; i<AnswerString.Length; i++ ) {
			if( AnswerString[i] == ClearString ) {
				AnswerFlg = true;
			}
		}
		if( AnswerFlg ) {
			// 正解
			AudioController.Play("テンキークリア");
			// After a correct answer the keypad, input and clear button stop taking taps, so the
			// code cannot be entered again, and the lamps change to their solved sprites.
			Tenkey.collider2D.enabled = false;
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			InputText.collider2D.enabled = false;
			ClearBtn.collider2D.enabled = false;
			ClearFlg = true;
		}
		else {
			// ハズレ
			AudioController.Play("テンキーエラー");
			// A wrong answer clears both the stored string and the visible label, so the next
			// attempt starts empty.
			ClearString = string.Empty;
			Answer.text = string.Empty;
		}
	}

	// 穴のフタをタップ
	void HoleCoverTap() {
		// One-way: the cover is hidden and the hole shown, and nothing here restores the cover.
		ui.TextDisp( 8 );
		hole_cover.SetActive( false );
		hole.SetActive( true );
	}

	// 枕をタップ
	void PillowAction() {
		// Toggle by position: at rest the pillow is raised to y = 3.7, and from anywhere else it
		// returns to its start. Unity's Vector3 == allows a tiny tolerance.
		if( bed_pillowpos == bed_pillow.transform.localPosition ) {
			Vector3 pos = bed_pillow.transform.localPosition;
			pos.y = 3.7f;
			bed_pillow.transform.localPosition = pos;
		}
		else {
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}

	// ベッドシーツをタップ
	private void BedSheetsOn() {
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
	}
	private void BedSheetsOff() {
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
	}

	// タンクのフタがタップされた
	void TankCoverAction() {
		AudioController.Play("トイレのタンク開閉");
		// At rest the cover moves to y = 1.58 and tilts to 355°; otherwise both position and
		// rotation are restored.
		if( tank_coverpos == tank_cover.transform.localPosition ) {
			Vector3 pos = tank_cover.transform.localPosition;
			pos.y = 1.58f;
			tank_cover.transform.localPosition = pos;
			tank_cover.transform.localRotation = Quaternion.Euler( 0, 0, 355 );
		}
		else {
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler( 0, 0, 0 );
		}
	}

	// 蛇口をタップ
	void TapAction() {
		AudioController.Play("蛇口");
		// Flips the water and waterEarn[0], then WaterEarnCheck decides from both flags and the
		// current alpha whether to fill, drain or do nothing.
		if( sink_water.activeSelf ) {
			sink_water.SetActive(false);
			waterEarn[0] = false;
			StartCoroutine( WaterEarnCheck() );
		}
		else {
			sink_water.SetActive(true);
			waterEarn[0] = true;
			StartCoroutine( WaterEarnCheck() );
		}
	}
	
	// シンクのカバーをタップ
	void ShinkCapOn() {
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		// Putting the cap on sets waterEarn[1]; if the tap is already running, this starts the
		// fill.
		waterEarn[1] = true;
		StartCoroutine( WaterEarnCheck() );
	}
	void ShinkCapOff() {
		AudioController.Play("シンクのフタ開閉");
		// With the sink full and the elephant hint 01 selected, the cap stays on and the item is
		// exchanged; in every other case the cap comes off and the water drains.
		if( waterEarn[0] && waterEarn[1] ) {
			bool ElephantFlg = false;
			for( int i=0; i<toolT.ItemPushFlg.Length; i++ ) {
				if( toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_hint_elephant_01" ) {
					ElephantFlg = true;
				}
			}
			if( ElephantFlg ) {
				ui.ItemDelete( "item_box_hint_elephant_01");
				ui.ItemGet( "item_box_hint_elephant_03" );
				// After ItemGet, the slot showing the new sprite is marked pressed and raised and
				// given the item_box_02 frame, so the new item starts out selected.
				for( int i=0; i<toolT.ItemPushFlg.Length; i++ ) {
					if( toolT.SpriteName[i] == "item_box_hint_elephant_03" ) {
						toolT.ItemPushFlg[i] = true;
						toolT.ItemUpFlg[i] = true;
						toolT.UseItemBox[i].spriteName = "item_box_02";
					}
				}
				ui.GimmicItemDisp( "item_box_hint_elephant_03" );
				ui.TextDisp( 88 );
			}
			else {
				sink_cap[0].SetActive(false);
				sink_cap[1].SetActive(true);
				waterEarn[1] = false;
				StartCoroutine( WaterEarnCheck() );
			}
		}
		else {
			sink_cap[0].SetActive(false);
			sink_cap[1].SetActive(true);
			waterEarn[1] = false;
			StartCoroutine( WaterEarnCheck() );
		}
	}
	
	// 水演出
	private IEnumerator WaterEarnCheck()
	{
		// Fills only when both flags are set and alpha is exactly 0, and drains only when the cap
		// is off and alpha is exactly 1. Example: tap on with cap on fills the sink; turning the
		// tap off afterwards leaves waterEarn[1] true, so neither branch runs and the water stays.
		if( waterEarn[0] && waterEarn[1] ) {
			// 水たまる
			if( sink_cap_sprite.color.a == 0 ) {
				// Tap and cap colliders are off for the one-second fade, so no second check can
				// start while alpha is between 0 and 1.
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play("水たまる");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				// The last pass has diff past the interval, and Lerp clamps t to 1, so alpha ends
				// at exactly 1, which the drain check later needs.
				while (diff <= interval) {
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
					sink_cap_sprite.color = new Color(1.0f, 1, 1, alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
		else
		if( !waterEarn[1] ) {
			// 水捨てる
			if( sink_cap_sprite.color.a == 1 ) {
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play("水流す");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				// Likewise clamped to exactly 0, so a later fill's alpha == 0 test passes.
				while (diff <= interval) {
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
					sink_cap_sprite.color = new Color(1.0f, 1, 1, alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
	}

	// トイレのレバーをタップ
	void CodeAction() {
		// Both coroutines start together: the lever pulses while the water animation runs.
		StartCoroutine( ToiletCodeScale() );
		StartCoroutine( ToiletWaterAnime() );
	}
	// 引いたレバーを戻す
	private IEnumerator ToiletCodeScale()
	{
		// Scales the lever up to 1.02 over 0.05 s and back; the clamped last frame leaves the
		// scale at exactly 1.
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.0f, 1.02f, diff / interval);
			toilet_code.transform.localScale = new Vector3(value, value, 1);
			yield return null;
		}
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.02f, 1.0f, diff / interval);
			toilet_code.transform.localScale = new Vector3(value, value, 1);
			yield return null;
		}
	}
	private IEnumerator ToiletWaterAnime()
	{
		AudioController.Play("トイレの水流す");
		// The lever stays untappable until the end of this sequence, about 0.5 + 0.5 + 1.5 + 0.8 +
		// 0.6 = 3.9 s, so flushes cannot overlap.
		toilet_code.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
			toilet_water[1].color = new Color( 1.0f, 1, 1, alpha );	// パーティクル
			yield return null;
		}
		yield return new WaitForSeconds(interval);
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
			toilet_water[0].color = new Color( 1.0f, 1, 1, alpha );	// 水
			toilet_water[1].color = new Color( 1.0f, 1, 1, alpha );	// パーティクル
			yield return null;
		}
		// The water is shrunk to zero while invisible, then regrows to full size as it fades back
		// in.
		toilet_water[0].transform.localScale = Vector3.zero;		// リセット
		yield return new WaitForSeconds(0.8f);
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
			float scale = Mathf.Lerp(0.0f, target, diff / interval);
			toilet_water[0].color = new Color( 1.0f, 1, 1, alpha );
			toilet_water[0].transform.localScale = new Vector3(scale,scale,1);
			yield return null;
		}
		// Sets the exact target scale after the loop so the bowl water ends at 1.4257 regardless
		// of frame timing.
		toilet_water[0].transform.localScale = new Vector3(target,target,1);
		yield return null;
		toilet_code.collider2D.enabled = true;
	}
	// トイレのフタをタップ
	void CoverOn() {
		// The two cover objects are swapped so exactly one state is shown.
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(true);
		toilet_cover[1].SetActive(false);
	}
	void CoverOff() {
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(false);
		toilet_cover[1].SetActive(true);
	}

	// 椅子をタップ
	void ChairUp()
	{
	}
	// 椅子をタップ
	void Chair2Up()
	{
		AudioController.Play("いすアップ");
	}

	// テーブルをタップ
	void TableUp()
	{
	}
	// テーブル下をタップ
	void TableCenterUp()
	{
	}
	// テーブル左をタップ
	void TableLeftUp()
	{
		AudioController.Play("引き出し開閉");
		ui.TextDisp( 1 );	// 「開かないようだ」
	}
	// テーブル右をタップ
	void TableRightUp()
	{
		AudioController.Play("引き出し開閉");
		ui.TextDisp( 1 );	// 「開かないようだ」
	}
	// テーブル上をタップ
	void TableTopUp()
	{
		ui.TextDisp( 20 );	// 「片付けされている」
	}


	// ゴミ箱をタップ
	void TrushUp()
	{
		AudioController.Play("ゴミ箱アップ");
		ui.TextDisp( 2 );	// 「ゴミが詰まっている」
	}

	// シンクをタップ
	void SinkUp()
	{
	}

	// トイレをタップ
	void ToiletUp()
	{
	}


	// トイレタンクをタップ
	void TankUp()
	{
	}

	// 配管をタップ
	void PipeUp()
	{
	}


	// 窓をタップ
	void WindowUp()
	{
		ui.TextDisp( 7 );	// 窓には鉄格子が
	}


	// ベッド下をタップ
	void Bed_B_Up()
	{
		ui.TextDisp( 10 );	// くぼみにものがおける
	}

	// 上ベッドをタップ
	void Bed_T_Up()
	{
	}

	// 穴をタップ
	void HoleUp()
	{
	}
	void Hole2Tap()
	{
		ui.TextDisp( 9 );	// うさぎの可愛いボタンをゲット
	}

	// ポスターをタップ
	void PosterUp()
	{
		ui.TextDisp( 11 );	// ベッドのいいところ発見
	}

	// 配管をタップしたときの配管オブジェクトのアクション
	void PipeUpObjDisp()
	{
	}

	// 動物をタップ
	void ZooTap()
	{
		ui.TextDisp( 21 );	// お気に入りの動物達がいるようだ
	}
	void ZoosTap()
	{
		ui.TextDisp( 21 );	// お気に入りの動物達がいるようだ
	}

	// 象をタップ
	void ElephantTap()
	{
		// The elephant ornament toggles between sprites 01 and 02, and the message appears only
		// when switching to 02.
		if( Elephant.GetCurrentSpriteDef().name == "item_hint_elephant_01" ) {
			Elephant.SetSprite( "item_hint_elephant_02" );
			ui.TextDisp( 90 );	// 象の置物が斜めになっている
		}
		else {
			Elephant.SetSprite( "item_hint_elephant_01" );
		}
	}

	// 鉛筆をタップ
	void PinTap()
	{
		ui.TextDisp( 92 );	// 先が尖っているので釘の代わりに使えそうだ
	}

	// 鉛筆のアイテム取得
	void ItemGet0()
	{
		// Pickups hide the scene object and add an inventory sprite; the pin sprite is what the
		// nail handlers look for.
		Item[0].SetActive(false);
		ui.ItemGet( "item_box_pin" );
		ui.TextDisp( 91 );
	}
	// 象のアイテム取得
	void ItemGet1()
	{
		Item[1].SetActive(false);
		// This sprite is the one ShinkCapOff checks for and exchanges for elephant 03.
		ui.ItemGet( "item_box_hint_elephant_01" );
		ui.TextDisp( 89 );
	}
	
	public void OnAnswerInput( string text )
	{
		// TrimEnd removes only trailing newlines, spaces and full-width spaces; leading whitespace
		// stays and would fail the match.
		ClearString = text.TrimEnd(new char[]{'\n',' ','　'});
	}
	// テンキー
	private void TenkeyUp()
	{
		// The input reopens only after PlatePush has activated ClearBtn, so the keypad does
		// nothing before the nails are removed.
		if( ClearBtn.activeSelf ) {
			InputText.SetActive(true);
		}
	}

	public void GimmicUnDisp()
	{
		// Hides the input only under the same condition TenkeyUp uses to show it.
		if( ClearBtn.activeSelf ) {
			InputText.SetActive(false);
		}
	}
	
	// アイテム使用できない
	private void GimmicItemUnUse( string ItemBoxName )
	{
	}
}
