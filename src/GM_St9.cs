/*
 * Runs one escape-room stage: Start wires each named tap target in the stage and gimmick groups to
 * a handler, then sets the starting look of the sink, toilet, bed and hole. Most handlers toggle
 * objects, play a sound or show a text through ui; a few chain into a goal. The sink needs the tap
 * running and the plug in to fill. Three found items are combined through the top toolbar's
 * selected slot: paper on the cup yields a new cup, which goes onto the cups. Four keypad digits
 * matching AnswerNum set ClearFlg, so the door slides open instead of shaking.
 */
using UnityEngine;
using System.Collections;

public class GM_St9 : MonoBehaviour {
	[SerializeField] NGUIManager ui = null;
	[SerializeField] StageGroup stage_group = null;
	[SerializeField] GimmicGroup gimmic_group = null;
	[SerializeField] GimmicItemGroup gimmic_item_group = null;
	[SerializeField] GameObject sink_tap = null;
	[SerializeField] GameObject[] sink_cap = null;
	[SerializeField] GameObject sink_water = null;
	[SerializeField] SpriteRenderer sink_cap_sprite = null;
	[SerializeField] GameObject toilet_code = null;
	[SerializeField] GameObject[] toilet_cover = null;
	[SerializeField] SpriteRenderer[] toilet_water = null;
	[SerializeField] GameObject tank_cover = null;
	/// <summary>
	/// Start position recorded in Start; TankCoverAction treats the cover as closed only while it
	/// sits exactly here.
	/// </summary>
	Vector3 tank_coverpos;
	[SerializeField] SpriteRenderer[] bed_sheets = null;
	[SerializeField] GameObject bed_pillow;
	/// <summary>
	/// Start position recorded in Start; PillowAction toggles between this and a raised height.
	/// </summary>
	Vector3 bed_pillowpos;
	[SerializeField] GameObject hole = null;
	[SerializeField] GameObject hole_cover = null;
	[SerializeField] NGUI_Toolbar_T toolT = null;
	[SerializeField] NGUI_Toolbar_B toolB = null;
	[SerializeField] GameObject[] Item;
	[SerializeField] tk2dSprite Handcuffs = null;
	[SerializeField] tk2dSprite ItemCup0 = null;
	[SerializeField] SpriteRenderer Cups;
	[SerializeField] GameObject Clear;
	[SerializeField] Animation Door;
	[SerializeField] GameObject Tenkey;
	[SerializeField] GameObject ClearBtn;
	[SerializeField] tk2dSprite[] Dial;
	[SerializeField] tk2dSprite[] TenkeyLamp;
	[SerializeField] tk2dSprite[] TenkeyNumber;
	/// <summary>
	/// Set only by a correct keypad code in ClearCheck and read by DoorTap; once true it is never
	/// cleared.
	/// </summary>
	bool ClearFlg;
	[SerializeField] GameObject[] Hidden;

	/// <summary>
	/// Number of digits entered so far, from 0 to ClearNum.Length (4); it is also the next slot to
	/// write.
	/// </summary>
	private int TenkeyCnt;
	/// <summary>
	/// Index 0 is true while the tap water is on, index 1 while the plug is in; WaterEarnCheck
	/// reads both.
	/// </summary>
	private bool[] waterEarn = new bool[2];
	/// <summary>
	/// Entered digits in press order; slots start null and are reset to empty strings after a wrong
	/// code, and either value fails the match.
	/// </summary>
	private string[] ClearNum = new string[4]; 
	/// <summary>
	/// Expected code, compared slot by slot against ClearNum in press order.
	/// </summary>
	private string[] AnswerNum = new string[4] {"0","3","1","8"};

	void Start() {
		AudioController.Play("ステージ開始");
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		// Handlers are bound by the object names used in the scene, so renaming a target there
		// breaks the link here.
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
		gimmic_group.GetGimmicEvent("TableRight").DownEvent = TableRightUp;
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
		gimmic_group.GetGimmicEvent("Handcuffs").DownEvent = HandcuffsAction;
		gimmic_group.GetGimmicEvent("Cups").DownEvent = CupsAction;
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
		
		gimmic_group.GetGimmicEvent("Dial0").DownEvent = TenkeyPush0;
		gimmic_group.GetGimmicEvent("Dial1").DownEvent = TenkeyPush1;
		gimmic_group.GetGimmicEvent("Dial2").DownEvent = TenkeyPush2;
		gimmic_group.GetGimmicEvent("Dial3").DownEvent = TenkeyPush3;
		gimmic_group.GetGimmicEvent("Dial4").DownEvent = TenkeyPush4;
		gimmic_group.GetGimmicEvent("Dial5").DownEvent = TenkeyPush5;
		gimmic_group.GetGimmicEvent("Dial6").DownEvent = TenkeyPush6;
		gimmic_group.GetGimmicEvent("Dial7").DownEvent = TenkeyPush7;
		gimmic_group.GetGimmicEvent("Dial8").DownEvent = TenkeyPush8;
		gimmic_group.GetGimmicEvent("Dial9").DownEvent = TenkeyPush9;
		gimmic_group.GetGimmicEvent("ClearBtn").DownEvent = ClearCheck;

		gimmic_item_group.GetGimmicEvent("ItemCup0").DownEvent = ItemCupAction;
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;
		
		// The plug starts out (cap 0 hidden, cap 1 shown) and the water off, which matches
		// waterEarn starting as all false.
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);
		// The positions must be captured before any tap moves these objects, because the toggles
		// compare against them.
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);
		
		//非表示オブジェクト表示
		for (int i = 0; i < Hidden.Length; i++) {
			if (PlayerPrefs.GetString ("HiddenItem_" + i, "none") == "get") {
				Hidden [i].SetActive (true);
			}
		}
	}

	void PopUpDisp0() { PopUpDisp("Green"); }
	void PopUpDisp1() { PopUpDisp("Prison"); }
	void PopUpDisp2() { PopUpDisp("Brain"); }
	void PopUpDisp3() { PopUpDisp("Maze"); }
	void PopUpDisp(string app_name) {
		ui.BtnPopupPush (app_name);
	}

	void ClearTap() {
		// Disabling the collider first keeps repeat taps from starting ClearAnime, and so the
		// save, more than once.
		Clear.transform.collider2D.enabled = false;
		StartCoroutine (ClearAnime());
	}

	IEnumerator ClearAnime() {
		Debug.Log("あとで乱数");
		// Saves the stage before the 0.3 second wait, so the save happens even if the ad and
		// rectangle steps that follow are never reached.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		yield return new WaitForSeconds (0.3f);
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerHide ("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}
		ui.RectangleDisp ();
	}

	void DoorTap() {
		// The door stays untappable after either animation; no code in this class calls
		// DoorCloseEnd, which is what enables it again.
		Door.gameObject.collider2D.enabled = false;
		if (ClearFlg) {
			Door.Play("DoorSlide");
			AudioController.Play("ドアクリア");
		} else {
			Door.Play("DoorNo");
			ui.TextDisp (0);
			AudioController.Play("ドア揺らす");
		}
	}

	/// <summary>
	/// Not called anywhere in this class; it stops the door animation and reveals the Clear target
	/// that ClearTap reacts to.
	/// </summary>
	void DoorOpenEnd() {
		Door.Stop ();
		Clear.SetActive (true);
	}
	
	void DoorCloseEnd() {
		Door.Stop ();
		Door.gameObject.collider2D.enabled = true;
	}
	
	void TenkeyDisp() {
		// Shows the latest digit in slot 0 and older ones after it, for example after pressing 0
		// then 3 (TenkeyCnt 2), slot 0 shows "3" and slot 1 shows "0".
		for (int i = 0; i < TenkeyCnt; i++) {
			TenkeyNumber[i].renderer.enabled = true;
			TenkeyNumber[i].SetSprite(ClearNum[TenkeyCnt - 1 - i].ToString());
		}
	}

	void TenkeyPush0() { 
		AudioController.Play("テンキーボタン");
		// Presses after the fourth digit are ignored, apart from the sound, until ClearCheck
		// clears the entry.
		if (TenkeyCnt != ClearNum.Length) {
			ClearNum [TenkeyCnt] = "0";
			TenkeyCnt++;
			TenkeyDisp ();
		}
	}
	
	void TenkeyPush1() { 
		AudioController.Play("テンキーボタン");
		if (TenkeyCnt != ClearNum.Length) {	
			ClearNum [TenkeyCnt] = "1";
			TenkeyCnt++;
			TenkeyDisp ();
		}
	}
	
	void TenkeyPush2() { 
		AudioController.Play("テンキーボタン");
		if (TenkeyCnt != ClearNum.Length) {
			ClearNum [TenkeyCnt] = "2";
			TenkeyCnt++;
			TenkeyDisp ();
		}
	}
	
	void TenkeyPush3() { 
		AudioController.Play("テンキーボタン");
		if (TenkeyCnt != ClearNum.Length) {
			ClearNum [TenkeyCnt] = "3";
			TenkeyCnt++;
			TenkeyDisp ();
		}
	}
	
	void TenkeyPush4() { 
		AudioController.Play("テンキーボタン");
		if (TenkeyCnt != ClearNum.Length) {
			ClearNum [TenkeyCnt] = "4";
			TenkeyCnt++;
			TenkeyDisp ();
		}
	}
	
	void TenkeyPush5() { 
		AudioController.Play("テンキーボタン");
		if (TenkeyCnt != ClearNum.Length) {
			ClearNum [TenkeyCnt] = "5";
			TenkeyCnt++;
			TenkeyDisp ();
		}
	}
	
	void TenkeyPush6() { 
		AudioController.Play("テンキーボタン");
		if (TenkeyCnt != ClearNum.Length) {
			ClearNum [TenkeyCnt] = "6";
			TenkeyCnt++;
			TenkeyDisp ();
		}
	}
	
	void TenkeyPush7() { 
		AudioController.Play("テンキーボタン");
		if (TenkeyCnt != ClearNum.Length) {
			ClearNum [TenkeyCnt] = "7";
			TenkeyCnt++;
			TenkeyDisp ();
		}
	}
	
	void TenkeyPush8() { 
		AudioController.Play("テンキーボタン");
		if (TenkeyCnt != ClearNum.Length) {
			ClearNum [TenkeyCnt] = "8";
			TenkeyCnt++;
			TenkeyDisp ();
		}
	}
	
	void TenkeyPush9() { 
		AudioController.Play("テンキーボタン");
		if (TenkeyCnt != ClearNum.Length) {
			ClearNum [TenkeyCnt] = "9";
			TenkeyCnt++;
			TenkeyDisp ();
		}
	}
	
	void ClearCheck() {
		int cnt = 0;
		// Counts matching positions; fewer than four digits always fails, because the unused slots
		// hold null or empty strings.
		for (int i = 0; i < ClearNum.Length; i++) {
			if(ClearNum[i] == AnswerNum[i]) {
				cnt++;
			}
		}
		
		if (cnt == ClearNum.Length) {
			AudioController.Play("テンキークリア");
			Tenkey.collider2D.enabled = false;
			
			// Locks every dial that has a collider, together with the keypad and the check button,
			// so the code can't be entered again once solved.
			for (int i = 0; i < Dial.Length; i++) {
				if(Dial[i].collider2D) {
					Dial[i].collider2D.enabled = false;
				}
			}
			
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			ClearBtn.collider2D.enabled = false;
			
			ClearFlg = true;
		} else {
			// A wrong code wipes all four slots and hides every digit, so the next attempt starts
			// from slot 0.
			TenkeyCnt = 0;
			
			for (int i = 0;i < ClearNum.Length; i++) {
				ClearNum[i] = string.Empty;
				TenkeyNumber[i].renderer.enabled = false;
			}
			AudioController.Play("テンキーエラー");
		}
	}

	void TenkeyUp() { }

	void HoleCoverTap() {
		ui.TextDisp (8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}
	
	void PillowAction() {
		// Exact vector equality against the start position decides the direction: at start it
		// lifts to y 3.7, anywhere else it snaps back.
		if (bed_pillowpos == bed_pillow.transform.localPosition) {
			Vector3 temp = bed_pillow.transform.localPosition;
			temp.y = 3.7f;
			bed_pillow.transform.localPosition = temp;
		}
		else {
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}
	
	void BedSheetsOn() {
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
		// The collider of Item[1] is on only while the sheet is turned back, so that item can be
		// picked up only then.
		Item[1].collider2D.enabled = true;
	}

	void BedSheetsOff() {
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
		Item[1].collider2D.enabled = false;
	}
	
	void TankCoverAction() {
		AudioController.Play("トイレのタンク開閉");
		// Open puts the cover at y 1.58 with a 355 degree tilt; any position other than the start
		// one counts as open and resets both.
		if (tank_coverpos == tank_cover.transform.localPosition) {
			Vector3 temp = tank_cover.transform.localPosition;
			temp.y = 1.58f;
			tank_cover.transform.localPosition  = temp;
			tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 355);
		} else {
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 0);
		}
	}
	
	void TapAction() {
		AudioController.Play("蛇口");
		// Each tap flips the water and rechecks; turning the water off while the plug is in
		// matches neither branch of WaterEarnCheck, so the filled basin stays.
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
		StartCoroutine (WaterEarnCheck ());
	}
	
	void ShinkCapOff() {
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine (WaterEarnCheck ());
	}

	IEnumerator WaterEarnCheck () {
		// Fills only when tap and plug are both on and the basin is fully empty (alpha exactly 0).
		// It drains only when the plug is out and the basin is fully full (alpha exactly 1).
		if (waterEarn [0] && waterEarn [1]) {
			if (sink_cap_sprite.color.a == 0) {
				// The tap and both caps are locked during a fade, so no second fade can start
				// halfway and leave alpha between 0 and 1.
				sink_tap.collider2D.enabled = false;
				sink_cap [0].collider2D.enabled = false;
				sink_cap [1].collider2D.enabled = false;
				AudioController.Play("水たまる");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				// The loop runs one frame past the interval; Mathf.Lerp clamps t to 1, so the last
				// frame sets alpha to exactly 1 and the equality checks above still work.
				while (diff <= interval) {
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp (0, 1, diff / interval);
					sink_cap_sprite.color = new Color (1, 1, 1, alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap [0].collider2D.enabled = true;
				sink_cap [1].collider2D.enabled = true;
			}
		} else if (!waterEarn [1]) {
			// Reached when the plug is taken out, whether or not the water runs; the drain fades
			// alpha from 1 to 0 over one second.
			if (sink_cap_sprite.color.a == 1) {
				sink_tap.collider2D.enabled = false;
				sink_cap [0].collider2D.enabled = false;
				sink_cap [1].collider2D.enabled = false;
				AudioController.Play("水流す");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				while (diff <= interval) {
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp (1, 0, diff / interval);
					sink_cap_sprite.color = new Color (1, 1, 1, alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap [0].collider2D.enabled = true;
				sink_cap [1].collider2D.enabled = true;
			}
		}
	}
	
	void CodeAction() {
		// Both coroutines run at once: the handle pulses while the flush animation plays.
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}

	IEnumerator ToiletCodeScale() {
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		// Scales up to 1.02 over 0.05 s and back over another 0.05 s; clamped Lerp leaves the
		// scale at exactly 1.0 at the end.
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.0f, 1.02f, diff/interval);
			toilet_code.transform.localScale = new Vector3 (value, value, 1);
			yield return null;
		}
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.02f, 1.0f, diff/interval);
			toilet_code.transform.localScale = new Vector3 (value, value, 1);
			yield return null;
		}
	}


	IEnumerator ToiletWaterAnime() {
		AudioController.Play("トイレの水流す");
		// The flush handle stays locked until the whole sequence ends, about 0.5 + 0.5 + 1.5 + 0.8
		// + 0.6 seconds, roughly 3.9 s plus frame overshoot.
		toilet_code.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0, 1, diff/interval);
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		// The second sprite has faded in and now holds for 0.5 s before both fade out together.
		yield return new WaitForSeconds (interval);
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1, 0, diff/interval);
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		// Scale 0 hides the bowl water while it refills; the next phase grows it back from 0.
		toilet_water [0].transform.localScale = Vector3.zero;
		yield return new WaitForSeconds (0.8f);
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		// Refill grows scale and alpha together over 0.6 s, for example at diff 0.3 the scale is
		// about 0.713 and alpha 0.5.
		float target = 1.4257f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0, 1, diff/interval);
			float scale = Mathf.Lerp(0, target, diff / interval);
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water [0].transform.localScale = new Vector3(scale, scale, 1);
			yield return null;
		}
		// Sets the final scale explicitly so the sprite ends at the target size.
		toilet_water[0].transform.localScale = new Vector3 (target, target, 1);
		yield return null;
		toilet_code.collider2D.enabled = true;
	}
	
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

	void ChairUp() { }
	
	void Chair2Up() { 
		AudioController.Play("いすアップ");
	}

	void TableUp() {  }
	void TableCenterUp() { }

	void TableLeftUp() {
		AudioController.Play("引き出し開閉");
		ui.TextDisp (1);
	}

	void TableRightUp() {
		AudioController.Play("引き出し開閉");
		ui.TextDisp (1);
	}

	void TableTopUp() { }

	void TrushUp() {
		AudioController.Play("ゴミ箱アップ");
		ui.TextDisp (2);
	}
		
	void SinkUp() { }
	void ToiletUp() { }
	void TankUp() { }
	void PipeUp() { }

	void WindowUp() {
		ui.TextDisp (7);
	}

	void Bed_B_Up() {
		ui.TextDisp (10);
	}

	void Bed_T_Up() { }

	void HoleUp() {  }

	void Hole2Tap() {
		ui.TextDisp (9);
	}

	void PosterUp() {
		ui.TextDisp (11);
	}

	void PipeUpObjDisp() { }

	void HandcuffsAction() {
		bool flg = false;
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
			// Passes when any top-toolbar slot is both selected and holds the wire sprite; without
			// that the tap does nothing.
			if (toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_wire") {
				flg = true;
			}
		}
		if (flg) {
			Handcuffs.SetSprite ("up_right_handcuffs_02");
			// Consumes the wire and swaps the handcuff sprite; nothing here stops a second wire
			// from being used, but only one is handed out.
			ui.ItemDelete("item_box_wire");
			ui.TextDisp (44);
			AudioController.Play("テンキークリア");
		}
	}
	
	void ItemCupAction() {
		bool flg = false;
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
			if (toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_rasp_paper")  {
				flg = true;
			}
		}
		if (flg) {
			ui.ItemDelete("item_box_rasp_paper");
			// Paper and the plain cup are both used up and replaced by the polished cup. The loop
			// then marks the new cup's slot as pushed and raised, with the selected box sprite.
			ui.ItemDelete("item_box_cup0");
			ui.ItemGet ("item_box_cup1");
			for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
				if (toolT.SpriteName [i] == "item_box_cup1") {
					toolT.ItemPushFlg [i] = true;
					toolT.ItemUpFlg [i] = true;
					toolT.UseItemBox [i].spriteName = "item_box_02";
				}
			}
			StartCoroutine (CupPolish());
		}
	}
	
	IEnumerator CupPolish() {
		// The close button and the cup's collider are locked for the 0.5 s fade, so the view can't
		// be closed or the cup tapped mid-polish.
		toolB.UpItemCloseBtnColliderOff ();
		ItemCup0.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		AudioController.Play("ヤスリ");
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (1, 0, diff / interval);
			ItemCup0.color = new Color (1, 1, 1, alpha);
			yield return null;
		}
		// Once the fade ends, the zoomed item view switches to the polished cup.
		ui.GimmicItemUnDisp();
		ui.GimmicItemDisp("item_box_cup1");
		toolB.UpItemCloseBtnColliderOn ();
		ui.TextDisp (48);
	}

	void CupsAction() {
		bool flg = false;
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
			// Only the polished cup counts; selecting the plain cup here does nothing.
			if (toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_cup1")  {
				flg = true;
			}
		}
		if (flg) {
			// Showing the cups renderer is the only visible effect; no flag in this class records
			// it.
			Cups.renderer.enabled = true;
			ui.ItemDelete ("item_box_cup1");
			AudioController.Play("コップ置く");
		}
	}

	void ItemGet0() {
		// Each pickup hides its scene object, so it is collected only once per stage load.
		Item [0].SetActive (false);
		ui.ItemGet ("item_box_cup0");
		ui.TextDisp (47);
	}
	
	void ItemGet1() {
		Item [1].SetActive (false);
		ui.ItemGet ("item_box_rasp_paper");
		ui.TextDisp (49);
	}

	void ItemGet2() {
		Item [2].SetActive (false);
		ui.ItemGet ("item_box_wire");
		ui.TextDisp (43);
	}
	
	void GimmicItemUnUse(string ItemBoxName) { }
}
