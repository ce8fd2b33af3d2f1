/*
 * Runs one escape-room stage. Start binds a handler to each named tap event in three gimmick
 * groups, sets the starting scene state and restores saved hidden items. Taps then drive small
 * puzzles that share state held in fields. Lifting the sheets, soap or toilet lid reveals pickups.
 * The sink fills only with the tap on and the cap in place. A two-stage keyhole needs a gimlet and
 * then a hair pin from the top toolbar. A three-digit keypad sets ClearFlg, which lets the door
 * open, after which the Clear object saves the stage and shows the clear screen.
 */
using UnityEngine;
using System.Collections;

public class GM_St21 : MonoBehaviour
{
	[SerializeField]
	NGUIManager ui;
	[SerializeField]
	StageGroup stage_group;
	[SerializeField]
	GimmicGroup gimmic_group;		//ギミッグループ格納
	[SerializeField]
	GimmicItemGroup gimmic_item_group;		//ギミックアイテムグループ格納

	[SerializeField]
	GameObject sink_tap;
	[SerializeField]
	GameObject[] sink_cap;
	[SerializeField]
	GameObject sink_water;
	[SerializeField]
	SpriteRenderer sink_cap_sprite;

	[SerializeField]
	GameObject toilet_code;
	[SerializeField]
	GameObject[] toilet_cover;
	[SerializeField]
	SpriteRenderer[] toilet_water;
	[SerializeField]
	GameObject tank_cover;
	/// <summary>
	/// Rest position captured in Start; TankCoverAction treats the cover as closed only while its
	/// position equals this value.
	/// </summary>
	Vector3 tank_coverpos;

	[SerializeField]
	SpriteRenderer[] bed_sheets;
	[SerializeField]
	GameObject bed_pillow;
	Vector3 bed_pillowpos;

	[SerializeField]
	GameObject hole;
	[SerializeField]
	GameObject hole_cover;

	[SerializeField]
	NGUI_Toolbar_T toolT;
	[SerializeField]
	NGUI_Toolbar_B toolB;

	[SerializeField]
	GameObject Clear;

	[SerializeField]
	Animation Door;
	/// <summary>
	/// Set only by a correct keypad code in ClearCheck; DoorTap reads it to choose between opening
	/// and refusing.
	/// </summary>
	bool ClearFlg = false;

	[SerializeField]
	GameObject[] Item;

	[SerializeField]
	tk2dSprite Note;
	[SerializeField]
	GameObject Mirror;

	[SerializeField]
	GameObject Soap;
	Vector3 Soappos;

	[SerializeField]
	GameObject[] Gum;

	[SerializeField]
	GameObject TableCenter;
	[SerializeField]
	GameObject[] TableLeft;
	[SerializeField]
	GameObject TableRight;

	[SerializeField]
	GameObject Tenkey;
	[SerializeField]
	tk2dSprite[] Dial;
	[SerializeField]
	tk2dSprite[] TenkeyLamp;
	[SerializeField]
	GameObject ClearBtn;
	[SerializeField]
	tk2dSprite[] Alphabet;
	/// <summary>
	/// Count of digits entered so far, from 0 to ClearNum.Length; it is also the index of the next
	/// free ClearNum slot.
	/// </summary>
	int TenkeyCnt = 0;
	[SerializeField]
	GameObject Who;

	[SerializeField]
	GameObject[] Hidden;

	/// <summary>
	/// False until the gimlet is used on the keyhole; it switches which tool KeyHoleTap looks for.
	/// </summary>
	bool KeyHoleFlg;

	/// <summary>
	/// Index 0 is true while the tap water runs and index 1 is true while the sink cap is in place;
	/// WaterEarnCheck reads both.
	/// </summary>
	bool[] waterEarn = new bool[2];

	//数字入力用
	string[] ClearNum = new string[3]; //仮入力配列
	/// <summary>
	/// ClearCheck compares slot by slot, so the digits must be entered in order: 8, then 7, then 2.
	/// </summary>
	string[] AnswerNum = new string[3] { "8", "7", "2" }; //正解配列

	void Start ()
	{
		AudioController.Play ("ステージ開始");

		//広告
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow ("上段バナー");
			Singleton<AdManager>.Instance.BannerShow ("下段バナー");
		}

		// Handlers are assigned as parameterless method groups, so each tappable name gets its own
		// small method; several are empty and only make the tap do nothing here.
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
		// Two tap targets, TableRight and TableRight2, share one handler.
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
		gimmic_group.GetGimmicEvent("KeyHole").DownEvent = KeyHoleTap;
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
		gimmic_group.GetGimmicEvent("Item3").DownEvent = ItemGet3;
		gimmic_group.GetGimmicEvent("Soap").DownEvent = SoapAction;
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

		gimmic_item_group.GetGimmicEvent("Note").DownEvent = NoteTap;
		gimmic_item_group.GetGimmicEvent("Mirror").DownEvent = MirrorTap;

		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;

		// These starting states match the default false values in waterEarn: cap [0] hidden is the
		// cap-off state, and sink_water hidden means the tap is off.
		sink_cap [0].SetActive (false);
		sink_water.SetActive (false);
		toilet_cover [0].SetActive (false);
		// Rest positions must be captured before any tap, because the toggle handlers compare
		// against them to tell open from closed.
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets [1].SetActive (false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive (false);
		Mirror.SetActive (false);
		Soappos = Soap.transform.localPosition;

		for(int i=0; i<Hidden.Length; i++)
		{
			// Keys are "HiddenItem_0", "HiddenItem_1" and so on; a missing key returns "none", so
			// only entries saved as "get" are shown and the others keep their scene state.
			if(PlayerPrefs.GetString("HiddenItem_" + i, "none") == "get")
			{
				Hidden[i].SetActive(true);
			}
		}

	}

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
	/// The four PopUpDisp wrappers differ only in the name passed here.
	/// </summary>
	void PopUpDisp(string app_name)
	{
		ui.BtnPopupPush(app_name);
	}

	void ClearTap ()
	{
		// The collider goes off first so that a second tap cannot start ClearAnime again.
		Clear.collider2D.enabled = false;
		StartCoroutine (ClearAnime ());
	}

	IEnumerator ClearAnime ()
	{
		Debug.Log ("あとで乱数");
		// Saving happens before the 0.3 s wait, so it is done even if the clear screen appears
		// later.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");

		yield return new WaitForSeconds (0.3f);

		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerHide ("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow (string.Empty);
		}
		//クリア画面遷移
		ui.RectangleDisp ();
	}


	void DoorTap ()
	{
		// The collider is disabled in both branches, and only DoorCloseEnd turns it back on.
		Door.gameObject.collider2D.enabled = false;

		if (ClearFlg)
		{
			Door.Play ("DoorSlide");
			AudioController.Play ("ドア揺らす");
		}
		else
		{
			Door.Play ("DoorNo");

			ui.TextDisp(0);
		}
	}

	/// <summary>
	/// Stops the door animation and shows Clear, whose tap ends the stage through ClearTap.
	/// </summary>
	void DoorOpenEnd ()
	{
		Door.Stop ();
		Clear.SetActive (true);
	}

	void DoorCloseEnd ()
	{
		Door.Stop ();
		Door.gameObject.collider2D.enabled = true;
	}

	/// <summary>
	/// Digits are drawn newest-first: slot i shows ClearNum[TenkeyCnt-1-i]. After 8 then 7
	/// (TenkeyCnt 2), Alphabet[0] shows "st21_a_7" and Alphabet[1] shows "st21_a_8". The Who sprite
	/// is hidden once a digit is shown.
	/// </summary>
	void TenkeyDisp()
	{
		for (int i = 0; i < TenkeyCnt; i++) {
			Alphabet [i].renderer.enabled = true;
			Alphabet [i].SetSprite ("st21_a_" + ClearNum [TenkeyCnt - 1 - i].ToString ());
		}

		if (Who.renderer.enabled)
			Who.renderer.enabled = false;
	}

	void TenkeyPush0()
	{
		TenkeyPush("0");
	}
	void TenkeyPush1()
	{
		TenkeyPush("1");
	}
	void TenkeyPush2()
	{
		TenkeyPush("2");
	}
	void TenkeyPush3()
	{
		TenkeyPush("3");
	}
	void TenkeyPush4()
	{
		TenkeyPush("4");
	}
	void TenkeyPush5()
	{
		TenkeyPush("5");
	}
	void TenkeyPush6()
	{
		TenkeyPush("6");
	}
	void TenkeyPush7()
	{
		TenkeyPush("7");
	}
	void TenkeyPush8()
	{
		TenkeyPush("8");
	}
	void TenkeyPush9()
	{
		TenkeyPush("9");
	}

	void TenkeyPush(string no)
	{
		AudioController.Play ("テンキーボタン");

		// Once three digits are stored, further presses still play the sound but are ignored until
		// ClearCheck resets the entry.
		if(TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = no;
			TenkeyCnt++;
			TenkeyDisp();
		}
	}

	/// <summary>
	/// Counts the positions that match AnswerNum. Unfilled slots hold null or string.Empty and
	/// never equal a digit, so a short entry always fails. For example, 8,7,2 gives 3 and opens the
	/// lock, while 8,2,7 gives 1 and resets.
	/// </summary>
	void ClearCheck ()
	{
		int NumCnt = 0;
		//正解と一致する桁を数える
		for (int i = 0; i < ClearNum.Length; i++) {
			if (ClearNum [i] == AnswerNum [i]) {
				NumCnt++;
			}
		}

		if (NumCnt == ClearNum.Length) {
			AudioController.Play ("テンキークリア");

			// On success every keypad collider is turned off so the code cannot be entered again,
			// and ClearFlg unlocks the door.
			Tenkey.collider2D.enabled = false;

			for (int i = 0; i < Dial.Length; i++) {
				// Dials without a collider are skipped.
				if (Dial [i].collider2D) {
					Dial [i].collider2D.enabled = false;
				}
			}
				
			TenkeyLamp [0].SetSprite ("up_front_lock_lamp_green");
			TenkeyLamp [1].SetSprite ("up_front_lock_lamp_off");
			TenkeyLamp [2].SetSprite ("up_front_lock_lamp_green");
			TenkeyLamp [3].SetSprite ("up_front_lock_lamp_off");

			ClearBtn.collider2D.enabled = false;

			ui.TextDisp(121);

			ClearFlg = true;
		} else {
			AudioController.Play ("テンキーエラー");

			// On failure the entry resets to empty. This loop indexes Alphabet up to
			// ClearNum.Length, so Alphabet needs at least three entries.
			TenkeyCnt = 0;
			for (int i = 0; i < ClearNum.Length; i++) {
				ClearNum [i] = string.Empty;
				Alphabet [i].renderer.enabled = false;
			}
			if (!Who.renderer.enabled)
				Who.renderer.enabled = true;
		}
	}

	void TenkeyUp()
	{
		ui.TextDisp (116);
	}

	void HoleCoverTap()
	{
		ui.TextDisp (8);
		hole_cover.SetActive (false);
		hole.SetActive (true);
	}

	/// <summary>
	/// Toggles the pillow between its rest position and y = 3.7. Unity's Vector3 == allows tiny
	/// float differences, so the restored position counts as rest again.
	/// </summary>
	void PillowAction()
	{
		if (bed_pillowpos == bed_pillow.transform.localPosition) 
		{
			Vector3 value = bed_pillow.transform.localPosition;
			value.y = 3.7f;
			bed_pillow.transform.localPosition = value ;
		}
		else
		{
			bed_pillow.transform.localPosition = bed_pillowpos ;
		}

	}

	/// <summary>
	/// Lifting the sheet reveals Item[1], the mirror pickup, by enabling its renderer and collider.
	/// After ItemGet1 deactivates that object, these toggles no longer show it.
	/// </summary>
	void BedSheetsOn()
	{
		AudioController.Play ("シーツめくる");

		bed_sheets [0].SetActive (false);
		bed_sheets [1].SetActive (true);
		Item[1].renderer.enabled = true;
		Item[1].collider2D.enabled = true;
	}

	void BedSheetsOff()
	{
		AudioController.Play ("シーツめくる");

		bed_sheets [0].SetActive (true);
		bed_sheets [1].SetActive (false);
		Item[1].renderer.enabled = false;
		Item[1].collider2D.enabled = false;
	}

	void TankCoverAction()
	{
		AudioController.Play ("トイレのタンク開閉");

		// When open, the cover is lifted to y = 1.58 and tilted to 355° about z; closing restores
		// both the position and the rotation.
		if (tank_coverpos == tank_cover.transform.localPosition) 
		{
			Vector3 value = tank_cover.transform.localPosition;
			value.y = 1.58f;
			tank_cover.transform.localPosition = value ;
			tank_cover.transform.localRotation = Quaternion.Euler( 0f, 0f, 355f ) ;
		}
		else
		{
			tank_cover.transform.localPosition = tank_coverpos ;
			tank_cover.transform.localRotation = Quaternion.Euler( 0f, 0f, 0f ) ;
		}
	}

	void TapAction()
	{
		AudioController.Play ("蛇口");

		// Both branches record the new tap state and rerun WaterEarnCheck, which decides whether
		// anything changes.
		if (sink_water.activeSelf == true) {
			sink_water.SetActive (false);
			waterEarn[0] = false;

			StartCoroutine (WaterEarnCheck ());
		} else {
			sink_water.SetActive (true);
			waterEarn[0] = true;

			StartCoroutine (WaterEarnCheck ());
		}
	}

	void ShinkCapOn()
	{
		AudioController.Play ("シンクのフタ開閉");

		sink_cap [0].SetActive (true);
		sink_cap [1].SetActive (false);
		waterEarn[1] = true;

		StartCoroutine (WaterEarnCheck ());
	}

	void ShinkCapOff()
	{
		AudioController.Play ("シンクのフタ開閉");

		sink_cap [0].SetActive (false);
		sink_cap [1].SetActive (true);
		waterEarn[1] = false;

		StartCoroutine (WaterEarnCheck ());
	}

	/// <summary>
	/// Fills the sink (alpha 0 to 1 over 1 s) only when the tap is on, the cap is in place and the
	/// water is fully clear. It drains (1 to 0) when the cap is off and the water is full, whatever
	/// the tap state. Turning the tap off with the cap in place leaves the water as it is.
	/// </summary>
	IEnumerator WaterEarnCheck()
	{
		if (waterEarn[0] == true && waterEarn[1] == true) {

			if (sink_cap_sprite.color.a == 0) {
				// Sink colliders stay off during the fade so that no second fade can overlap it.
				sink_tap.collider2D.enabled = false;
				sink_cap [0].collider2D.enabled = false;
				sink_cap [1].collider2D.enabled = false;

				AudioController.Play ("水たまる");

				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1f;
				// The last pass always has diff > interval, and Mathf.Lerp clamps t to 1, so alpha
				// ends at exactly 1 or 0. The exact equality tests above rely on this.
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
		} else if (waterEarn[1] == false) {
			if (sink_cap_sprite.color.a == 1) {
				sink_tap.collider2D.enabled = false;
				sink_cap [0].collider2D.enabled = false;
				sink_cap [1].collider2D.enabled = false;

				AudioController.Play ("水流す");

				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1f;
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

	/// <summary>
	/// Both coroutines run at once: a quick press pulse on the handle and the flush sequence.
	/// </summary>
	void CodeAction()
	{
		StartCoroutine (ToiletCodeScale ());
		StartCoroutine (ToiletWaterAnime ());
	}

	/// <summary>
	/// Scales the handle from 1 up to 1.02 and back, over 0.05 s each way.
	/// </summary>
	IEnumerator ToiletCodeScale()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp (1, 1.02f, diff / interval);
			toilet_code.transform.localScale = new Vector3 (value, value, 1f);
			yield return null;
		}

		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp (1.02f, 1f, diff / interval);
			toilet_code.transform.localScale = new Vector3 (value, value, 1f);
			yield return null;
		}

	}

	/// <summary>
	/// The handle collider stays off for the whole sequence, about 3.9 s plus frame time. Water [1]
	/// fades in over 0.5 s and holds for 0.5 s. Both layers then fade out over 1.5 s and [0]
	/// collapses to zero scale. After 0.8 s, [0] regrows to 1.4257 while fading in over 0.6 s.
	/// </summary>
	IEnumerator ToiletWaterAnime()
	{
		AudioController.Play ("トイレの水流す");

		toilet_code.collider2D.enabled = false;

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0, 1, diff / interval);
			toilet_water [1].color = new Color (1, 1, 1, alpha);
			yield return null;
		}

		yield return new WaitForSeconds (interval);

		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (1, 0, diff / interval);
			toilet_water [0].color = new Color (1, 1, 1, alpha);
			toilet_water [1].color = new Color (1, 1, 1, alpha);
			yield return null;
		}
		toilet_water [0].transform.localScale = Vector3.zero;

		yield return new WaitForSeconds (0.8f);

		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0, 1, diff / interval);
			float scale = Mathf.Lerp (0, target, diff / interval);
			toilet_water [0].color = new Color (1, 1, 1, alpha);
			toilet_water [0].transform.localScale = new Vector3 (scale, scale, 1f);
			yield return null;
		}
		// Pins the final scale exactly to target after the loop.
		toilet_water [0].transform.localScale = new Vector3 (target, target, 1f);


		yield return null;

		toilet_code.collider2D.enabled = true;
	}

	/// <summary>
	/// Closing the lid hides Item[3], the gimlet pickup, and opening it reveals the gimlet again.
	/// </summary>
	void CoverOn()
	{
		AudioController.Play ("トイレのフタ開閉");

		toilet_cover [0].SetActive (true);
		toilet_cover [1].SetActive (false);
		Item[3].renderer.enabled = false;
		Item[3].collider2D.enabled = false;
	}

	void CoverOff()
	{
		AudioController.Play ("トイレのフタ開閉");

		toilet_cover [0].SetActive (false);
		toilet_cover [1].SetActive (true);
		Item[3].renderer.enabled = true;
		Item[3].collider2D.enabled = true;
	}

	void ChairUp()
	{
	}

	void Chair2Up()
	{
		AudioController.Play ("いすアップ");
	}

	void TableUp()
	{
	}

	void TableCenterUp()
	{
	}
	void TableLeftUp()
	{
		AudioController.Play ("引き出し開閉");

		ui.TextDisp (1);
	}
	void TableRightUp()
	{
		AudioController.Play ("引き出し開閉");

		ui.TextDisp (1);
	}

	void TableTopUp()
	{
	}

	void TrushUp()
	{
		AudioController.Play ("ゴミ箱アップ");

		ui.TextDisp (2);
	}

	void SinkUp()
	{
	}


	void ToiletUp()
	{
	}

	void TankUp()
	{
	}

	void PipeUp()
	{
	}

	void WindowUp()
	{
		ui.TextDisp (7);
	}

	void Bed_B_Up()
	{
		ui.TextDisp (10);
	}

	void Bed_T_Up()
	{
	}

	void HoleUp()
	{
	}

	void Hole2Tap()
	{
		ui.TextDisp (9);
	}

	void PosterUp()
	{
		ui.TextDisp (11);
	}

	void PipeUpObjDisp()
	{
	}

	/// <summary>
	/// The first stage needs a selected toolbar slot whose sprite is the gimlet; it consumes the
	/// gimlet and hides the Gum pieces. The second stage needs the hair pin; it consumes the pin,
	/// opens the table and locks the close button until TableLeftDisp finishes. A wrong tool in the
	/// second stage does nothing. SpriteName must be at least as long as ItemPushFlg.
	/// </summary>
	void KeyHoleTap()
	{
		bool isUseTool = false;

		if (KeyHoleFlg == false) {
			for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
				if (toolT.ItemPushFlg [i] == true) {
					if (toolT.SpriteName [i] == "item_box_gimlet") {
						isUseTool = true;
					}
				}
			}
		} else {
			for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
				if (toolT.ItemPushFlg [i] == true) {
					if (toolT.SpriteName [i] == "item_box_hair_pin") {
						isUseTool = true;
					}
				}
			}
		}

		if (KeyHoleFlg == false) {
			if (isUseTool == true) {
				KeyHoleFlg = true;

				ui.ItemDelete("item_box_gimlet");

				for (int i = 0; i < Gum.Length; i++) {
					Gum [i].SetActive (false);
				}

				ui.TextDisp (118);
			} else {
				ui.TextDisp (117);
			}

		} else {
			if (isUseTool == true) {
				AudioController.Play ("テンキークリア");

				ui.ItemDelete("item_box_hair_pin");
				TableCenter.SetActive (false);
				TableLeft [0].collider2D.enabled = true;
				TableRight.collider2D.enabled = true;
				toolB.UpCloseBtnColliderOff ();

				StartCoroutine (TableLeftDisp ());
			}
		}

	}

	/// <summary>
	/// After 1 s it hides the gimmick view, shows the opened left drawer and re-enables the close
	/// button that KeyHoleTap disabled.
	/// </summary>
	IEnumerator TableLeftDisp()
	{ 
		yield return new WaitForSeconds (1f);
		gimmic_group.GimmicUnDisp ();
		TableLeft [1].SetActive (true);
		toolB.UpCloseBtnColliderOn ();
	}

	/// <summary>
	/// Lifting the soap to y = 0.36 reveals Item[2], the hair pin; putting it back hides the pin
	/// again.
	/// </summary>
	void SoapAction()
	{
		if (Soappos == Soap.transform.localPosition) 
		{
			Vector3 value = Soap.transform.localPosition;
			value.y = 0.36f;
			Soap.transform.localPosition = value ;
			Item[2].renderer.enabled = true;
			Item[2].collider2D.enabled = true;
		}
		else
		{
			Soap.transform.localPosition = Soappos ;
			Item[2].renderer.enabled = false;
			Item[2].collider2D.enabled = false;
		}

	}

	/// <summary>
	/// The note has two pages: tapping page 01 turns to page 02. On page 02, a selected mirror
	/// shows Mirror, consumes the mirror and disables the note; any other tap turns back to page
	/// 01. The mirror therefore works only while page 02 is shown.
	/// </summary>
	void NoteTap()
	{
		AudioController.Play ("本開く");

		if (Note.GetCurrentSpriteDef ().name == "item_note_01") {
			Note.SetSprite ("item_note_02");
			ui.TextDisp (120);
		} else {
			bool isUseTool = false;
			
			for (int i = 0; i < toolT.ItemPushFlg.Length; i++) {
				if (toolT.ItemPushFlg [i] == true) {
					if (toolT.SpriteName [i] == "item_box_mirror") {
						isUseTool = true;
					}
				}
			}
			
			if (isUseTool == true) {
				Mirror.SetActive (true);
				Note.collider2D.enabled = false;
				ui.ItemDelete ("item_box_mirror");
			} else {
				Note.SetSprite ("item_note_01");
			}
		}
	}

	void MirrorTap()
	{
	}

	/// <summary>
	/// Each ItemGet removes its scene pickup, adds it to the inventory and shows its text. Item[0]
	/// is the note, [1] the mirror, [2] the hair pin and [3] the gimlet.
	/// </summary>
	void ItemGet0()
	{
		Item [0].SetActive (false);
		ui.ItemGet ("item_box_note_01");
		ui.TextDisp (119);
	}

	void ItemGet1()
	{
		Item [1].SetActive (false);
		ui.ItemGet ("item_box_mirror");
		ui.TextDisp (124);
	}

	void ItemGet2()
	{
		Item [2].SetActive (false);
		ui.ItemGet ("item_box_hair_pin");
		ui.TextDisp (123);
	}

	void ItemGet3()
	{
		Item [3].SetActive (false);
		ui.ItemGet ("item_box_gimlet");
		ui.TextDisp (122);
	}

	void GimmicItemUnUse(string ItemBoxName)
	{
	}

}
