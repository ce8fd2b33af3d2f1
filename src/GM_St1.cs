/*
 * Runs one room-escape stage. Start binds a handler to each named gimmick in two groups, and each
 * handler plays a sound, shows a numbered message through the UI, or toggles scene objects. The
 * three-dial lock gates the ending: once the dials match the stored answer, ClearFlg is set and a
 * door tap slides the door open. The door's animation event then reveals the Clear target, and
 * tapping it saves the stage and swaps the top banner for a rectangle ad. The sink and toilet run
 * timed coroutines that fade sprites by alpha, with their colliders turned off meanwhile so taps
 * cannot overlap a running fade.
 */
using UnityEngine;
using System.Collections;

public class GM_St1 : MonoBehaviour {
	[SerializeField] NGUIManager ui;
	[SerializeField] GimmicGroup gimmic_group;
	[SerializeField] StageGroup stage_group;
	[SerializeField] GameObject sink_tap;				//	蛇口
	[SerializeField] GameObject[] sink_cap;				//	シンクの栓
	[SerializeField] GameObject sink_water;				//	シンクの水
	[SerializeField] SpriteRenderer sink_cap_sprite;	//	栓してるかどうか判定
	[SerializeField] GameObject toilet_code;			//	トイレの水流す紐
	[SerializeField] GameObject[] toilet_cover;			//	トイレのフタ
	[SerializeField] SpriteRenderer[] toilet_water;		//	水の流すやつ
	[SerializeField] GameObject tank_cover;				//	タンクのフタ
	/// <summary>
	/// Rest position captured in Start; TankCoverAction treats the cover as closed only while its
	/// local position still equals this value.
	/// </summary>
	Vector3 tank_coverpos;								//	タンクのフタ
	[SerializeField] SpriteRenderer[] bed_sheets;			//	シーツ
	[SerializeField] GameObject bed_pillow;				//	枕
	/// <summary>
	/// Rest position captured in Start; PillowAction treats the pillow as in place only while its
	/// local position equals this value.
	/// </summary>
	Vector3 bed_pillowpos;								//	枕
	[SerializeField] GameObject hole;					//	hole2用
	[SerializeField] GameObject hole_cover;				//	hole2用
	[SerializeField] GameObject Clear;					//	クリア用タッチ判定
	[SerializeField] Animation Door;					//	ドアアニメ
	[SerializeField] tk2dSprite[] Dirt;					//	汚れ
	[SerializeField] GameObject Tenkey;					//	テンキー
	[SerializeField] GameObject[] Dial;					//	テンキー回転ボタン2 0
	[SerializeField] tk2dSprite[] TenkeyLamp;			//	テンキーランプ
	[SerializeField] tk2dSprite[] TenkeyNumber;			//	テンキー数字
	[SerializeField] GameObject TutoCollider;			//	チュートリアル解除のため用タッチ判定
	/// <summary>
	/// Set only by ClearCheck once all three dials match; DoorTap reads it to choose between
	/// opening and the shaking refusal.
	/// </summary>
	bool ClearFlg=false;								//	テンキークリア判定
	/// <summary>
	/// False until the first flush finishes. While it is false, a flush fades the dirt and ToiletUp
	/// shows message 12, so both happen only before the first completed flush.
	/// </summary>
	bool DirtAnime=false;								//	汚れアニメ済み判定
	[SerializeField] GameObject[] Hidden;				//  隠しアイテム

	//	フラグ
	bool[] waterEarn = new bool[2]{false, false};		//	とりあえずシンク用だけ
	/// <summary>
	/// Current digit of each dial, from 0 to 9, compared index by index with AnswerNum.
	/// </summary>
	int[]  ClearNum = new int[3]{ 0, 0, 0 };			//	テンキーの入力数字保存数は3つ
	/// <summary>
	/// Presses only count upward and wrap, so from a fresh start the first dial needs one press,
	/// the second six and the third four.
	/// </summary>
	int[] AnswerNum = new int[3]{1,6,4};				//	答えのNum

	// Use this for initialization
	void Start () {
		AudioController.Play( "ステージ開始" );
		if ( Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow( "上段バナー" );
			Singleton<AdManager>.Instance.BannerShow( "下段バナー" );
		}
		// Handlers are looked up by name string, so renaming a gimmick in the scene needs the
		// matching string changed here.
		stage_group.GetGimmicEvent("Chair").DownEvent = ChairUp;				//	ダウン時のイベントを登録
		stage_group.GetGimmicEvent("Table").DownEvent = TableUp;				//	table奥
		stage_group.GetGimmicEvent("Trush").DownEvent = TrushUp;				//	ゴミ箱
		stage_group.GetGimmicEvent("Sink").DownEvent = SinkUp;					//	シンク
		stage_group.GetGimmicEvent("Toilet").DownEvent = ToiletUp;				//	トイレ（タンクカバー）
		stage_group.GetGimmicEvent("Tank").DownEvent = TankUp;					//	トイレ
		stage_group.GetGimmicEvent("Pipe").DownEvent = PipeUp;					//	トイレ
		stage_group.GetGimmicEvent("Window").DownEvent = WindowUp;				//	窓
		stage_group.GetGimmicEvent("Bed_B").DownEvent = Bed_B_Up;				//	ベッド下段
		stage_group.GetGimmicEvent("Bed_T").DownEvent = Bed_T_Up;				//	ベッド上段
		stage_group.GetGimmicEvent("Pillow").DownEvent = PillowAction;
		stage_group.GetGimmicEvent("Hole").DownEvent = HoleUp;					//	隠しホール
		stage_group.GetGimmicEvent("Poster").DownEvent = PosterUp;				//	ポスター
		stage_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;				//	テンキー
		stage_group.GetGimmicEvent("Door").DownEvent = DoorTap;					//	ドア
		stage_group.GetGimmicEvent("Clear").DownEvent = ClearTap;				//	クリア

		// Same binding for the detail gimmicks in gimmic_group: Dial0 to Dial2 drive the lock, and
		// Green, Prison, Brain and Maze open popups by name.
		gimmic_group.GetGimmicEvent("Chair2").DownEvent = Chair2Up;				//	ダウン時のイベントを登録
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
		gimmic_group.GetGimmicEvent("Dial0").DownEvent = TenkeyPush0;
		gimmic_group.GetGimmicEvent("Dial1").DownEvent = TenkeyPush1;
		gimmic_group.GetGimmicEvent("Dial2").DownEvent = TenkeyPush2;
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;

		// Sets the starting state: sink unplugged and dry, toilet lid in its second sprite, second
		// sheet sprite hidden, and the hole hidden until its cover is tapped.
		sink_cap[0].SetActive (false);
		sink_water.SetActive (false);
		toilet_cover[0].SetActive (false);
		// Captured before any handler can move these objects, because the toggles compare against
		// the stored values.
		tank_coverpos = tank_cover.transform.localPosition;	
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;	
		hole.SetActive (false);
		// Hidden item i is shown when the PlayerPrefs key "HiddenItem_" plus i holds "get". A
		// missing key reads as "none" and leaves the item as it is in the scene.
		for (int i = 0; i < Hidden.Length; i++) {
			if(PlayerPrefs.GetString("HiddenItem_"+i, "none") == "get"){
				Hidden[i].SetActive(true);
			}
		}
	}

	//	チュートリアル！！フォーカスアウトした判定を実行
	public void TutoEnd(){
		// Calls made after the first one find the collider already inactive and change nothing.
		if (TutoCollider.activeSelf) {
			TutoCollider.SetActive (false);
		}
	}

	void PopUpDisp0(){
		PopUpDisp("Green");
	}

	void PopUpDisp1(){
		PopUpDisp("Prison");
	}

	void PopUpDisp2(){
		PopUpDisp("Brain");
	}

	void PopUpDisp3(){
		PopUpDisp("Maze");
	}

	/// <summary>
	/// The four popup handlers all funnel here, each passing its fixed name to the UI.
	/// </summary>
	void PopUpDisp(string app_name){
		ui.BtnPopupPush (app_name);
	}

	//	クリアアニメ
	void ClearTap () {
		// The collider goes off first so that a second tap during the wait cannot start ClearAnime
		// again.
		Clear.collider2D.enabled = false;
		StartCoroutine (ClearAnime ());
	}

	IEnumerator ClearAnime(){
        Debug.Log("あとで乱数");
		// Saves by sending a message to a scene object found by name, so an object named
		// SavetoSaver has to exist in the scene.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		// After 0.3 s the top banner is hidden and the rectangle ad shown, but only when an ad
		// manager instance exists; the UI rectangle is shown either way.
		yield return new WaitForSeconds (0.3f);
		if ( Singleton<AdManager>.Instance != null) {
			Singleton <AdManager>.Instance.BannerHide ( "上段バナー" );
			Singleton <AdManager>.Instance.RectangleShow (string.Empty);
		}
		ui.RectangleDisp ();
	}


	void DoorTap () {
		// The collider goes off for either outcome and only DoorCloseEnd turns it back on, so the
		// refusal clip has to raise that event or the door stays untappable.
		Door.gameObject.collider2D.enabled = false;
		if (ClearFlg) {
			Door.Play ("DoorSlide");
			AudioController.Play ("ドアクリア");
		} else {
			Door.Play ("DoorNo");
			ui.TextDisp(0);
			AudioController.Play ("ドア揺らす");
		}
	}

	#region ドアのアニメイベント

	/// <summary>
	/// Runs at the end of the opening slide: it stops the clip and activates the Clear target that
	/// ClearTap handles.
	/// </summary>
	void DoorOpenEnd () {
		Door.Stop ();
		Clear.SetActive (true);
	}

	/// <summary>
	/// Restores the door's collider after a refused attempt so the player can try again.
	/// </summary>
	void DoorCloseEnd () {
		Door.Stop ();
		Door.gameObject.collider2D.enabled = true;
	}
	#endregion

	//	テンキー、1つ目
	void TenkeyPush0(){
		// Each press advances the first dial by one and wraps from 9 back to 0, e.g. 9 becomes 10,
		// which is reset to 0.
		AudioController.Play( "テンキーボタン" );
		ClearNum [0]++;
		if(ClearNum [0] == 10){
			ClearNum [0] = 0;
		}
		// TenkeyNumber entries i and i+3 show the same digit, keeping both displays in step; the
		// other two dials follow the same pattern.
		TenkeyNumber [0].SetSprite ("up_front_lock_dial_" + ClearNum[0] );
		TenkeyNumber [3].SetSprite ("up_front_lock_dial_" + ClearNum[0] );
		ClearCheck ();
	}

	//	テンキー、2つ目
	void TenkeyPush1(){
		// Second dial, with the same wrap; it drives sprites 1 and 4.
		AudioController.Play( "テンキーボタン" );
		ClearNum [1]++;
		if(ClearNum [1] == 10){
			ClearNum [1] = 0;
		}
		TenkeyNumber [1].SetSprite ("up_front_lock_dial_" + ClearNum[1] );
		TenkeyNumber [4].SetSprite ("up_front_lock_dial_" + ClearNum[1] );
		ClearCheck ();
	}

	//	テンキー、3つ目
	void TenkeyPush2(){
		// Third dial, with the same wrap; it drives sprites 2 and 5.
		AudioController.Play( "テンキーボタン" );
		ClearNum [2]++;
		if(ClearNum [2] == 10){
			ClearNum [2] = 0;
		}
		TenkeyNumber [2].SetSprite ("up_front_lock_dial_" + ClearNum[2] );
		TenkeyNumber [5].SetSprite ("up_front_lock_dial_" + ClearNum[2] );
		ClearCheck ();
	}

	//	クリア判定
	void ClearCheck () {
		// Counts the positions where a dial equals the answer, and only all three matching clears.
		// For example, dials 1, 6, 3 give a count of 2 and nothing happens.
		int count = 0;
		for (int i = 0; i < ClearNum.Length; i++) {
			if (ClearNum [i] == AnswerNum [i]) {
				count++;
			}
		}
		if (count == ClearNum.Length) {
			AudioController.Play( "テンキークリア" );
			// On success the lock and every dial that has a collider stop taking taps, so the
			// digits freeze on the answer and this branch runs once.
			Tenkey.collider2D.enabled = false;
			for (int i = 0; i < Dial.Length; i++) {
				if(Dial[i].collider2D){
					Dial [i].collider2D.enabled = false;
				}
			}
			TenkeyLamp [0].SetSprite ("up_front_lock_lamp_green");
			TenkeyLamp [1].SetSprite ("up_front_lock_lamp_off");
			TenkeyLamp [2].SetSprite ("up_front_lock_lamp_green");
			TenkeyLamp [3].SetSprite ("up_front_lock_lamp_off");
			ClearFlg = true;
		}
	}
	void TenkeyUp () {
	}


	//	Hole2
	void HoleCoverTap () {
		// Shows message 8 and swaps the cover for the hole, whose Hole2 gimmick shows message 9;
		// nothing in this class puts the cover back.
		ui.TextDisp(8);
		hole_cover.SetActive (false);
		hole.SetActive (true);
	}

	//	枕のアクション
	void PillowAction () {
		// Toggles by position: at the stored rest position the pillow moves to local y 3.7, and
		// anywhere else it snaps back. Unity's Vector3 equality is approximate, so tiny float
		// drift still counts as rest.
		if (bed_pillowpos == bed_pillow.transform.localPosition) {
			Vector3 pillowpos = bed_pillow.transform.localPosition;
			pillowpos.y = 3.7f;
			bed_pillow.transform.localPosition = pillowpos;
		} else {
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}

	//	シーツのアクション
	void BedSheetsOn () {
		AudioController.Play( "シーツめくる" );
		// The two sheet sprites are shown one at a time, and BedSheetsOff reverses the swap.
		bed_sheets [0].SetActive (false);
		bed_sheets [1].SetActive (true);
	}
	void BedSheetsOff () {
		AudioController.Play( "シーツめくる" );
		bed_sheets [0].SetActive (true);
		bed_sheets [1].SetActive (false);
	}

	//	タンクのフタのアクション
	void TankCoverAction () {
		AudioController.Play( "トイレのタンク開閉" );
		// Same position test as the pillow. When closed, the cover rises to y 1.58 and tilts to
		// 355 degrees on z; when open, its position and a zero rotation are restored.
		if (tank_coverpos == tank_cover.transform.localPosition) {
			Vector3 tankpos = tank_cover.transform.localPosition;
			tankpos.y = 1.58f;
			tank_cover.transform.localPosition = tankpos;
			tank_cover.transform.localRotation = Quaternion.Euler (0, 0, 355); 
		} else {
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler (0, 0, 0); 
		}
	}

	//	蛇口のアクション
	void TapAction () {
		AudioController.Play( "蛇口" );
		ui.TextDisp(4);
		// Toggles the running water and records the state in waterEarn[0]; the coroutine then
		// decides whether the basin fills.
		if (sink_water.activeSelf) {
			sink_water.SetActive (false);
			waterEarn [0] = false;
			StartCoroutine (WaterEarnCheck ());
		} else {
			sink_water.SetActive (true);
			waterEarn [0] = true;
			StartCoroutine (WaterEarnCheck ());
		}
	}

	//	フタしめる
	void ShinkCapOn () {
		AudioController.Play( "シンクのフタ開閉" );
		sink_cap [0].SetActive (true);
		sink_cap [1].SetActive (false);
		// Plugging sets waterEarn[1], and the basin fills only if the tap is also running.
		waterEarn [1] = true;
		StartCoroutine (WaterEarnCheck ());
	}

	void ShinkCapOff () {
		AudioController.Play( "シンクのフタ開閉" );
		sink_cap [0].SetActive (false);
		sink_cap [1].SetActive (true);
		// Unplugging clears waterEarn[1], which drains a full basin whatever the tap state.
		waterEarn [1] = false;
		StartCoroutine (WaterEarnCheck ());
	}


	//	シンク処理終わり
	IEnumerator WaterEarnCheck () {
		// waterEarn[0] means the tap is running and waterEarn[1] means the plug is in. Filling
		// needs both, plus an empty basin with alpha exactly 0.
		if (waterEarn [0] && waterEarn [1]) {
			// Exact alpha tests hold because the fade's last step has diff past interval, Lerp
			// clamps t to 1, and alpha ends exactly at 1 or 0.
			if (sink_cap_sprite.color.a == 0) {
				// Tap and plug colliders stay off for the one-second fade, so no toggle can start
				// a second fade partway through.
				sink_tap.collider2D.enabled = false;
				sink_cap [0].collider2D.enabled = false;
				sink_cap [1].collider2D.enabled = false;
				AudioController.Play( "水たまる" );
				// Alpha follows elapsed level time, so 0.5 s in gives alpha 0.5.
				float starttime = Time.timeSinceLevelLoad;  
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1f;
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp (0f, 1f, diff / interval);
					sink_cap_sprite.color = new Color (1, 1, 1, alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap [0].collider2D.enabled = true;
				sink_cap [1].collider2D.enabled = true;

				ui.TextDisp(3);
			}
		} else if (!waterEarn [1]) {
			if(sink_cap_sprite.color.a == 1){
				sink_tap.collider2D.enabled = false;
				sink_cap [0].collider2D.enabled = false;
				sink_cap [1].collider2D.enabled = false;
				AudioController.Play( "水流す" );
				float starttime = Time.timeSinceLevelLoad;  
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1f;
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp (1f, 0f, diff / interval);
					sink_cap_sprite.color = new Color (1, 1, 1, alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap [0].collider2D.enabled = true;
				sink_cap [1].collider2D.enabled = true;
			}
		}
	}



//	流す瞬間のアクション
	void CodeAction () {
		// Both coroutines start in the same frame, so the cord pulse and the flush run side by
		// side.
		StartCoroutine (ToiletCodeScale ());
		StartCoroutine (ToiletWaterAnime ());
	}
	//	紐のアクション
	IEnumerator ToiletCodeScale () {
		// Pulses the cord's scale from 1 to 1.02 over 0.05 s, then back to 1 over another 0.05 s.
		float starttime = Time.timeSinceLevelLoad;  
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float scale = Mathf.Lerp (1f, 1.02f, diff / interval);
			toilet_code.transform.localScale = new Vector3 (scale, scale, 1);
			yield return null;
		}
		starttime = Time.timeSinceLevelLoad;  
 		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float scale = Mathf.Lerp (1.02f, 1f, diff / interval);
			toilet_code.transform.localScale = new Vector3 (scale, scale, 1);
			yield return null;
		}
	}
	//	水のアニメ
	IEnumerator ToiletWaterAnime () {
		AudioController.Play( "トイレの水流す" );
		// The cord collider stays off for the whole sequence, about 3.9 s plus frames (0.5 + 0.5 +
		// 1.5 + 0.8 + 0.6), so a flush cannot restart partway through.
		toilet_code.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;  
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0f, 1f, diff / interval);
			toilet_water[1].color = new Color (1, 1, 1, alpha);
			yield return null;
		}
		yield return new WaitForSeconds(interval);
		// The dirt sprite swap and fade happen only before the first completed flush.
		if (!DirtAnime) {
			Dirt[0].SetSprite("up_rear_toilet_no_02");
		}

		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;  
		diff = Time.timeSinceLevelLoad - starttime;
		// Fades both water sprites from 1 to 0 over 1.5 s, and the dirt as well the first time.
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (1f, 0f, diff / interval);
			toilet_water[0].color = new Color (1, 1, 1, alpha);
			toilet_water[1].color = new Color (1, 1, 1, alpha);
			if (!DirtAnime) {
				Dirt[0].color = new Color (1, 1, 1, alpha);
			}
			yield return null;
		}
		// Zero scale hides water[0] so that the refill can grow it from nothing.
		toilet_water[0].transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(0.8f);

		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;  
		diff = Time.timeSinceLevelLoad - starttime;
		// The refill grows water[0] from scale 0 to 1.4257 while alpha rises to 1 over 0.6 s; the
		// scale is then set to the target exactly.
		float target = 1.4257f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0f, 1f, diff / interval);
			float scale = Mathf.Lerp (0f, target, diff / interval);
			toilet_water[0].color = new Color (1, 1, 1, alpha);
			toilet_water[0].transform.localScale = new Vector3 (scale, scale, 1);
			yield return null;
		}
		toilet_water[0].transform.localScale = new Vector3 (target, target, 1);
		yield return null;
		// The first completed flush shows message 13 and sets DirtAnime, so later flushes skip the
		// dirt and this text.
		if (!DirtAnime) {
			ui.TextDisp (13);
			DirtAnime = true;
		}
		toilet_code.collider2D.enabled = true;
	}

//	トイレのフタのアクション
	void CoverOn () {
		AudioController.Play( "トイレのフタ開閉" );
		// The two lid sprites are shown one at a time, and opening the lid also shows message 3.
		toilet_cover [0].SetActive (true);
		toilet_cover [1].SetActive (false);		
	}
	void CoverOff () {
		AudioController.Play( "トイレのフタ開閉" );
		ui.TextDisp(3);
		toilet_cover [0].SetActive (false);
		toilet_cover [1].SetActive (true);
	}

//	タップ処理
	void ChairUp () {
	}
	void Chair2Up () {
		AudioController.Play( "いすアップ" );
	}
	void TableUp () {
	}
	//	テーブル（奥
	void TableCenterUp () {
	}
	//	テーブル（引き出し左
	void TableLeftUp () {
		// The left and right drawers share the same sound and message 1.
		AudioController.Play( "引き出し開閉" );
		ui.TextDisp(1);
	}
	//	テーブル（引き出し右
	void TableRightUp () {
		AudioController.Play( "引き出し開閉" );
		ui.TextDisp(1);
	}
	//	テーブル（引き出し上
	void TableTopUp () {
	}
	void TrushUp () {
		AudioController.Play( "ゴミ箱アップ" );
		ui.TextDisp(2);
	}
	void SinkUp () {

	}
	void ToiletUp () {
		// Shows message 12 only until the first flush completes.
		if (!DirtAnime) {
			ui.TextDisp (12);
		}
	}
	void TankUp () {
	}
	void PipeUp () {
	}
	/// <summary>
	/// The window, lower bed, Hole2 and poster each show a fixed message index through ui.TextDisp:
	/// 7, 10, 9 and 11.
	/// </summary>
	void WindowUp () {
		ui.TextDisp(7);
	}
	void Bed_B_Up () {
		ui.TextDisp(10);
	}
	void Bed_T_Up () {
	}
	void HoleUp () {
	}
	void Hole2Tap () {
		ui.TextDisp(9);
	}
	void PosterUp () {
		ui.TextDisp(11);
	}

	void GimmicItemUnUse (string ItemBoxName) {
	}
}
