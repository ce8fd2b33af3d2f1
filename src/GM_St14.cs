/*
 * Runs one escape-room stage. Start binds each tap target in two gimmick groups to a handler, sets
 * the starting visibility, and restores collected hidden items from PlayerPrefs. Most handlers
 * toggle objects, play a sound or show a message through ui. Three puzzles keep state across taps:
 * the three dials feed ClearNum into ClearCheck, which sets ClearFlg for DoorTap; the sink
 * combines waterEarn flags to fade the water sprite; and the knob from ItemGet0 must be selected
 * in the toolbar for TableHoleTap to unlock the drawers.
 */
using UnityEngine;
using System.Collections;

public class GM_St14 : MonoBehaviour {
	[SerializeField] NGUIManager ui;
	[SerializeField] StageGroup stage_group;
	[SerializeField] GimmicGroup gimmic_group;
	[SerializeField] GimmicItemGroup gimmic_item_group;

	// 各ギミックの表示対象
	[SerializeField] GameObject sink_tap;
	[SerializeField] GameObject[] sink_cap;
	[SerializeField] GameObject sink_water;
	[SerializeField] SpriteRenderer sink_cap_sprite;
	[SerializeField] GameObject toilet_code;
	[SerializeField] GameObject[] toilet_cover;
	[SerializeField] SpriteRenderer[] toilet_water;
	[SerializeField] GameObject tank_cover;
	/// <summary>
	/// Closed position of the tank cover, captured in Start before any tap. TankCoverAction tests
	/// exact equality with it to choose between opening and closing.
	/// </summary>
	Vector3 tank_coverpos;
	[SerializeField] SpriteRenderer[] bed_sheets;
	[SerializeField] GameObject bed_pillow;
	/// <summary>
	/// Resting position of the pillow, captured in Start. PillowAction compares against it the same
	/// way.
	/// </summary>
	Vector3 bed_pillowpos;
	[SerializeField] GameObject hole;
	
	[SerializeField] GameObject hole_cover;

	[SerializeField] NGUI_Toolbar_T toolT;
	[SerializeField] NGUI_Toolbar_B toolB;

	// クリアゲート
	[SerializeField] GameObject Clear;
	[SerializeField] Animation Door;
	/// <summary>
	/// Set only by ClearCheck once all three dials match, and never reset. DoorTap reads it to
	/// choose between opening the door and rattling it.
	/// </summary>
	bool ClearFlg = false;

	// ゲットアイテム
	[SerializeField] GameObject[] Item;

	// 表示変更ギミック
	[SerializeField] GameObject[] TableHole;
	[SerializeField] GameObject TableCenter,TableLeft;
	[SerializeField] GameObject[] TableRight;
	[SerializeField] GameObject[] Dial;
	[SerializeField] tk2dSprite[] TenkeyLamp; // 南京錠鍵の解錠灯
	[SerializeField] GameObject Tenkey;
	[SerializeField] GameObject Modify_grass;
	[SerializeField] GameObject[] Hidden;

	/// <summary>
	/// Index 0 is true while the tap runs (TapAction), and index 1 is true while the sink cap is on
	/// (ShinkCapOn). WaterEarnCheck needs both to fill the sink.
	/// </summary>
	bool[] waterEarn = new bool[2];

	// 鍵の答えの数字
	int[] ClearNum = new int[3]{0,0,0};
	/// <summary>
	/// ClearNum holds each dial's current step index into Angle, and AnswerNum holds the required
	/// index. For example, dial 0 needs four presses from the start: index 4 gives Angle 180, dial
	/// 1 lands on 90 and dial 2 on 270.
	/// </summary>
	int[] AnswerNum = new int[3]{4,6,2};

	/// <summary>
	/// Z rotation for each of the eight dial steps. TenkeyPush wraps the index back to 0 after the
	/// last entry.
	/// </summary>
	int[] Angle = new int[8]{0,315,270,225,180,130,90,45};

	/// <summary>
	/// Handlers are bound before the initial state is set. The stored tank and pillow positions
	/// must be read here, before any tap moves them.
	/// </summary>
	void Start () {
		AudioController.Play("ステージ開始");
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		// These DownEvent delegates are the only way taps reach this class. Several handlers bound
		// here are empty, so those taps do nothing in this class.
		stage_group.GetGimmicEvent("Chair").DownEvent = ChairUp;
		stage_group.GetGimmicEvent("Table").DownEvent = TableUp;
		stage_group.GetGimmicEvent("Trush").DownEvent = TrushUp;
		stage_group.GetGimmicEvent("Sink").DownEvent = SinkUp;
		stage_group.GetGimmicEvent("Toilet").DownEvent = ToiletUp;
		stage_group.GetGimmicEvent("Tank").DownEvent = TankUp;
		stage_group.GetGimmicEvent("Pipe").DownEvent = PipeUp;
		stage_group.GetGimmicEvent("Window").DownEvent = WindowUp;
		stage_group.GetGimmicEvent("Bed_B").DownEvent = Bed_B_Up;
		stage_group.GetGimmicEvent("Bed_T").DownEvent = Bed_T_Up;
		stage_group.GetGimmicEvent("Pillow").DownEvent = PillowAction;
		stage_group.GetGimmicEvent("Hole").DownEvent = HoleUp;
		stage_group.GetGimmicEvent("Poster").DownEvent = PosterUp;
		stage_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;
		stage_group.GetGimmicEvent("Door").DownEvent = DoorTap;
		stage_group.GetGimmicEvent("Clear").DownEvent = ClearTap;
		
		gimmic_group.GetGimmicEvent("Chair2").DownEvent = Chair2Up;
		gimmic_group.GetGimmicEvent("TableCenter").DownEvent = TableCenterUp;
		gimmic_group.GetGimmicEvent("TableLeft").DownEvent = TableLeftUp;
		// TableLeft2 and TableRight2 share their handlers with TableLeft and TableRight.
		gimmic_group.GetGimmicEvent("TableLeft2").DownEvent = TableLeftUp;
		gimmic_group.GetGimmicEvent("TableRight").DownEvent = TableRightUp;
		gimmic_group.GetGimmicEvent("TableRight2").DownEvent = TableRightUp;
		gimmic_group.GetGimmicEvent("TableTop").DownEvent = TableTopUp;
		gimmic_group.GetGimmicEvent("Tap").DownEvent = TapAction;
		gimmic_group.GetGimmicEvent("Cap0").DownEvent = ShinkCapOff;
		gimmic_group.GetGimmicEvent("Cap1").DownEvent = ShinkCapOn;
		gimmic_group.GetGimmicEvent("Code").DownEvent = CodeAction;
		gimmic_group.GetGimmicEvent("Cover0").DownEvent = CoverOff;
		gimmic_group.GetGimmicEvent("Cover1").DownEvent = CoverOn;
		gimmic_group.GetGimmicEvent("TankCover").DownEvent = TankCoverAction;
		gimmic_group.GetGimmicEvent("Sheet0").DownEvent = BedSheetsOn;
		gimmic_group.GetGimmicEvent("Sheet1").DownEvent = BedSheetsOff;
		gimmic_group.GetGimmicEvent("HoleCover").DownEvent = HoleCoverTap;
		gimmic_group.GetGimmicEvent("Hole2").DownEvent = Hole2Tap;
		gimmic_group.GetGimmicEvent("TableHole").DownEvent = TableHoleTap; // アイテム判定有
		gimmic_group.GetGimmicEvent("modify_grass").DownEvent = HintUp; // アイテム判定有

		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		
		gimmic_group.GetGimmicEvent("Dial0").DownEvent = TenkeyPush0;
		gimmic_group.GetGimmicEvent("Dial1").DownEvent = TenkeyPush1;
		gimmic_group.GetGimmicEvent("Dial2").DownEvent = TenkeyPush2;
		
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;
		
		// Starts with the cap-off picture, no water, and the toilet's second cover image and
		// second sheet shown. This matches waterEarn starting false on both flags.
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);
		// A hidden object is shown only when its HiddenItem_i key holds "get". The default "none"
		// leaves it as the scene set it.
		for (int i=0; i < Hidden.Length; i++) if (PlayerPrefs.GetString("HiddenItem_"+i.ToString(), "none") == "get") Hidden[i].SetActive(true);
	}
	// アプリリンクポップアップ
	void PopUpDisp0() {PopUpDisp("Green");}
	void PopUpDisp1() {PopUpDisp("Prison");}
	void PopUpDisp2() {PopUpDisp("Brain");}
	void PopUpDisp3() {PopUpDisp("Maze");}
	/// <summary>
	/// All four popup taps pass their app name to ui.BtnPopupPush.
	/// </summary>
	void PopUpDisp(string app_name) {ui.BtnPopupPush(app_name);}
	// ゲート部分
	void ClearTap() {
		// The collider is turned off before the coroutine starts, so a second tap cannot save or
		// show ads twice.
		Clear.collider2D.enabled = false;
		StartCoroutine(ClearAnime());
	}
	/// <summary>
	/// Sends StageSave to the object found by name, waits 0.3 s, then swaps the top banner for a
	/// rectangle ad (when an AdManager exists) and asks ui for the rectangle display.
	/// </summary>
	IEnumerator ClearAnime() {
		Debug.Log("あとで乱数");
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		yield return new WaitForSeconds(0.3f);
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}
		ui.RectangleDisp();
	}
// クリアゲートの開閉
	void DoorTap() {
		// Every tap disables the door. Only DoorCloseEnd enables it again, so once the door opens
		// it stays untappable.
		Door.gameObject.collider2D.enabled = false;
		if (ClearFlg) {
			Door.Play("DoorSlide");
			AudioController.Play("ドアクリア");
		}else {
			Door.Play("DoorNo");
			ui.TextDisp(0);
			AudioController.Play("ドア揺らす");
		}
	}
	/// <summary>
	/// Not called within this class. It stops the animation and shows the Clear gate, whose tap
	/// leads to ClearTap.
	/// </summary>
	void DoorOpenEnd() {
		Door.Stop();
		Clear.SetActive(true);
	}
	void DoorCloseEnd() {
		Door.Stop();
		Door.gameObject.collider2D.enabled = true;
	}
	/// <summary>
	/// Advances dial 0 one step and turns both of its images (Dial[0] and Dial[3]) to the same
	/// angle. From index 7 the increment reaches 8, which wraps to 0, so the angle becomes 0. The
	/// other two dials work the same way with offsets 1/4 and 2/5.
	/// </summary>
	void TenkeyPush0() {
		AudioController.Play("テンキーボタン");
		ClearNum[0]++;
		if( ClearNum[0] == Angle.Length){ClearNum[0] = 0;}
		Dial[0].transform.localRotation = Quaternion.Euler(0, 0, Angle[ClearNum[0]]);
		Dial[3].transform.localRotation = Quaternion.Euler(0, 0, Angle[ClearNum[0]]);
		ClearCheck();
	}
	void TenkeyPush1() {
		AudioController.Play("テンキーボタン");
		ClearNum[1]++;
		if( ClearNum[1] == Angle.Length){ClearNum[1] = 0;}
		Dial[1].transform.localRotation = Quaternion.Euler(0, 0, Angle[ClearNum[1]]);
		Dial[4].transform.localRotation = Quaternion.Euler(0, 0, Angle[ClearNum[1]]);
		ClearCheck();
	}
	void TenkeyPush2() {
		AudioController.Play("テンキーボタン");
		ClearNum[2]++;
		if( ClearNum[2] == Angle.Length){ClearNum[2] = 0;}
		Dial[2].transform.localRotation = Quaternion.Euler(0, 0, Angle[ClearNum[2]]);
		Dial[5].transform.localRotation = Quaternion.Euler(0, 0, Angle[ClearNum[2]]);
		ClearCheck();
	}
	/// <summary>
	/// Runs after every dial press and counts the dials whose index equals AnswerNum. On a full
	/// match it disables the keypad and every dial collider that exists, which freezes the
	/// combination, then switches lamps and sets ClearFlg.
	/// </summary>
	void ClearCheck(){
		int count = 0;
		for(int i = 0; i < ClearNum.Length; i++){if (ClearNum[i] == AnswerNum[i]){count++;}}
		if(count == ClearNum.Length) {
			AudioController.Play("テンキークリア");
			Tenkey.collider2D.enabled = false;
			for(int i = 0; i < Dial.Length; i++){if (Dial[i].collider2D) Dial[i].collider2D.enabled = false;}
			// Lamps 0 and 2 turn green, and lamps 1 and 3 turn off.
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			ClearFlg = true;
		}
	}

	void TenkeyUp() {}

	/// <summary>
	/// One-way: the hole cover is removed, and nothing in this class puts it back.
	/// </summary>
	void HoleCoverTap() {
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}


	/// <summary>
	/// Toggles the pillow between its stored position and a raised y of 3.7, keeping x and z.
	/// </summary>
	void PillowAction() {
		if (bed_pillowpos == bed_pillow.transform.localPosition) {
			var pos = bed_pillow.transform.localPosition;
			pos.y = 3.7f;
			bed_pillow.transform.localPosition = pos;
		} else {
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}


	/// <summary>
	/// BedSheetsOn and BedSheetsOff swap which of the two sheet objects is visible.
	/// </summary>
	void BedSheetsOn() {
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
	}

	void BedSheetsOff() {
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
	}


	/// <summary>
	/// Opening raises the cover to y 1.58 and tilts it to 355 degrees. Any other position counts as
	/// open, so the next tap restores the stored pose.
	/// </summary>
	void TankCoverAction() {
		AudioController.Play("トイレのタンク開閉");
		if (tank_coverpos == tank_cover.transform.localPosition) {
			var pos = tank_cover.transform.localPosition;
			pos.y = 1.58f;
			tank_cover.transform.localPosition = pos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,360f - 5);
		} else {
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}
	/// <summary>
	/// Toggles the water and waterEarn[0] together. Both branches run WaterEarnCheck so the sink
	/// reacts to the new combination.
	/// </summary>
	void TapAction() {
		AudioController.Play("蛇口");
		if (sink_water.activeSelf) {
			sink_water.SetActive(false);
			waterEarn[0] = false;
			StartCoroutine(WaterEarnCheck());
		} else {
			sink_water.SetActive(true);
			waterEarn[0] = true;
			StartCoroutine(WaterEarnCheck());
		}
	}
	void ShinkCapOn() {
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		waterEarn[1] = true;
		StartCoroutine(WaterEarnCheck());
	}
	void ShinkCapOff() {
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine(WaterEarnCheck());
	}
	/// <summary>
	/// Fills the sink only when tap and cap are both on and the fill sprite is fully clear. It
	/// drains only when the cap is off and the sprite is fully opaque. Turning the tap off with the
	/// cap on leaves the water in place. Colliders are off during each one-second fade so the flags
	/// can't change mid-fade.
	/// </summary>
	IEnumerator WaterEarnCheck() {
		if (waterEarn[0] && waterEarn[1]) {
			if (sink_cap_sprite.color.a == 0) {
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play("水たまる");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1;
				// The loop stops only after diff passes interval. The last pass has t above 1,
				// which Lerp clamps, so alpha ends at exactly 1 (or 0). The equality checks above
				// depend on this.
				while (diff <= interval) {
					diff = Time.timeSinceLevelLoad - starttime;
					var alpha = Mathf.Lerp(0, 1, diff / interval);
					sink_cap_sprite.color = new Color(1,1,1,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		} else {
			if (!waterEarn[1]) {
				if (sink_cap_sprite.color.a == 1) {
					sink_tap.collider2D.enabled = false;
					sink_cap[0].collider2D.enabled = false;
					sink_cap[1].collider2D.enabled = false;
					AudioController.Play("水流す");
					float starttime = Time.timeSinceLevelLoad;
					float diff = Time.timeSinceLevelLoad - starttime;
					float interval = 1;
					while (diff <= interval) {
						diff = Time.timeSinceLevelLoad - starttime;
						var alpha = Mathf.Lerp(1, 0, diff / interval);
						sink_cap_sprite.color = new Color(1,1,1,alpha);
						yield return null;
					}
					sink_tap.collider2D.enabled = true;
					sink_cap[0].collider2D.enabled = true;
					sink_cap[1].collider2D.enabled = true;
				}
			}
		}
	}
	/// <summary>
	/// Both coroutines run in parallel: a small pulse of the handle and the flush sequence.
	/// </summary>
	void CodeAction() {
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}
	/// <summary>
	/// Scales the handle up to 1.02 over 0.05 s, then back to 1 over the same time.
	/// </summary>
	IEnumerator ToiletCodeScale() {
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			var value = Mathf.Lerp(1, 1.02f, diff / interval);
			toilet_code.transform.localScale = new Vector3(value, value, 1);
			yield return null;
		}
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			var value = Mathf.Lerp(1.02f, 1, diff / interval);
			toilet_code.transform.localScale = new Vector3(value, value, 1);
			yield return null;
		}
	}
	/// <summary>
	/// Flush sequence: fades in water 1 (0.5 s), holds 0.5 s, fades both out (1.5 s), collapses
	/// water 0, waits 0.8 s, then grows and fades water 0 back in (0.6 s). The handle collider
	/// stays off for the roughly 3.9 s so a flush can't overlap another.
	/// </summary>
	IEnumerator ToiletWaterAnime() {
		AudioController.Play("トイレの水流す");
		toilet_code.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			var alpha = Mathf.Lerp(0, 1, diff / interval);
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		// interval is reused here as the hold time before the fade-out.
		yield return new WaitForSeconds(interval);
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			var alpha = Mathf.Lerp(1, 0, diff / interval);
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		toilet_water[0].transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(0.8f);
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			var alpha = Mathf.Lerp(0, 1, diff / interval);
			var scale = Mathf.Lerp(0, target, diff / interval);
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[0].transform.localScale = new Vector3(scale, scale, 1);
			yield return null;
		}
		// Sets the final scale explicitly, then waits one frame before allowing the next flush.
		toilet_water[0].transform.localScale = new Vector3(target, target, 1);
		yield return null;
		toilet_code.collider2D.enabled = true;
	}

	/// <summary>
	/// CoverOn and CoverOff swap which of the two toilet cover images is active.
	/// </summary>
	void CoverOn() {
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(true);
		toilet_cover[1].SetActive(false);
	}
	void CoverOff() {
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(false);
		toilet_cover[1].SetActive(true);
	}

	void ChairUp() {
	}
	void Chair2Up() {
		AudioController.Play("いすアップ");
	}
	void TableUp() {
	}
	void TableCenterUp() {
	}
	/// <summary>
	/// TableHoleTap enables these drawer colliders. Both sides share this handler, message 1 and
	/// the drawer sound.
	/// </summary>
	void TableLeftUp() {
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}
	void TableRightUp() {
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}
	void TableTopUp() {
	}
	void TrushUp() {
		AudioController.Play("ゴミ箱アップ");
		ui.TextDisp(2);
	}
	void SinkUp() {
	}
	void ToiletUp() {
	}
	void TankUp() {
	}
	void PipeUp() {
	}
	void WindowUp() {
		ui.TextDisp(7);
	}
	void Bed_B_Up() {
		ui.TextDisp(10);
	}
	void Bed_T_Up() {
	}
	void HoleUp() {

	}
	void Hole2Tap() {
		ui.TextDisp(9);
	}
	void PosterUp() {
		ui.TextDisp(11);
	}
	void PipeUpObjDisp() {
	}
//ヒントギミック *模様のあるかみ上げる*
	void HintUp() {
		bool pushed = false;
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
				if (toolT.ItemPushFlg[i]){
				if(toolT.SpriteName[i] == "item_box_modify_grass"){pushed = true;}
				}
		}
		if(pushed){
		gimmic_group.GimmicUnDisp();
		Singleton<NGUIManager>.Instance.GimmicDisp();
		Modify_grass.SetActive(true);
	}
	}
//ツールバーのアイテムを使った判定
	void TableHoleTap() {
		bool pushed = false;
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
				if (toolT.ItemPushFlg[i]){
				if(toolT.SpriteName[i] == "item_box_knob_01"){pushed = true;}
				}
		}
		if(pushed){
			AudioController.Play("テンキークリア");
			TableHole[0].SetActive(false);
			TableHole[1].SetActive(false);
			TableCenter.collider2D.enabled = false;
			TableLeft.collider2D.enabled = true;
			TableRight[0].collider2D.enabled = true;
			TableRight[1].collider2D.enabled = true;
			ui.ItemDelete("item_box_knob_01");
			ui.TextDisp(74);
		}else{
			ui.TextDisp(76);
		}
	}
//アイテムゲット
	void ItemGet0() {
		Item[0].SetActive(false);
		ui.ItemGet("item_box_knob_01");
		ui.TextDisp(73);
	}
	void ItemGet1() {
		Item[1].SetActive(false);
		ui.ItemGet("item_box_modify_grass");
		ui.TextDisp(75);
	}
	void GimmicItemUnUse(string ItemBoxName) {
	}
	
	
	
}
