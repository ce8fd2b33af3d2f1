/*
 * Runs one escape-room stage: Start binds tap handlers from the stage, gimmick and item groups to
 * methods here, hides the alternate object states, and restores saved hidden items. Most handlers
 * swap between two objects, toggle a transform against a position captured in Start, or run a
 * time-based fade or scale coroutine that turns colliders off until it finishes. The stage is
 * cleared in order: the keypad answer sets ClearFlg, the door tap checks it, DoorOpenEnd shows the
 * Clear object, and tapping that saves the stage and shows the ad rectangle. Update counts device
 * shakes to drop an item and resets the memo view.
 */
using UnityEngine;
using System.Collections;

public class GM_St19 : MonoBehaviour {
	[SerializeField]
	private NGUIManager ui;
	[SerializeField]
	private StageGroup stage_group;
	[SerializeField]
	private GimmicGroup gimmic_group;
	[SerializeField]
	private GimmicItemGroup gimmic_item_group;
	[SerializeField]
	private GameObject sink_tap, sink_water;
	[SerializeField]
	private GameObject[] sink_cap;
	[SerializeField]
	private GameObject toilet_code;
	[SerializeField]
	private GameObject[] toilet_cover;
	[SerializeField]
	private SpriteRenderer sink_cap_sprite;
	[SerializeField]
	private SpriteRenderer[] toilet_water;
	[SerializeField]
	private GameObject tank_cover;
	/// <summary>
	/// Resting local position of the tank cover, captured in Start; TankCoverAction treats any
	/// other position as the open state.
	/// </summary>
	private Vector3 tank_coverpos;
	[SerializeField]
	private SpriteRenderer[] bed_sheets;
	[SerializeField]
	private GameObject bed_pillow;
	/// <summary>
	/// Resting local position of the pillow, captured in Start so PillowAction can tell raised from
	/// resting by exact comparison.
	/// </summary>
	private Vector3 bed_pillowpos;
	[SerializeField]
	private GameObject hole,hole_cover;
	[SerializeField]
	private NGUI_Toolbar_T toolT;
	[SerializeField]
	private NGUI_Toolbar_B toolB;
	[SerializeField]
	private GameObject Clear;
	/// <summary>
	/// Index 0 is true while the tap's water is on and index 1 while the sink cap is on;
	/// WaterEarnCheck reads both to decide whether to fill or drain.
	/// </summary>
	private bool[] waterEarn = new bool[2];
	[SerializeField]
	private Animation Door;
	/// <summary>
	/// Set only by a correct keypad answer in ClearCheck; DoorTap reads it to choose between the
	/// opening and the refusing animation.
	/// </summary>
	private bool ClearFlg = false;

	[SerializeField]
	private GameObject[] Item, Book;
	[SerializeField]
	private tk2dSprite BookSprite;
	[SerializeField]
	private GameObject ScrollView,Memo;
	[SerializeField]
	private GameObject Tenkey;
	[SerializeField]
	private tk2dSprite[] TenkeyLamp;
	[SerializeField]
	private GameObject ClearBtn;

	[SerializeField]
	private Camera ui_camera;
	[SerializeField]
	private Camera view_camera;
	[SerializeField]
	private Transform DisplayObj;
	[SerializeField]
	private GameObject InputText;
	[SerializeField]
	private UILabel Answer;
	/// <summary>
	/// Trimmed keypad input from OnAnswerInput, compared with AnswerString in ClearCheck and
	/// emptied on a wrong answer.
	/// </summary>
	private string ClearString = string.Empty;
	private string AnswerString = "8";
	[SerializeField]
	private GameObject[] Hidden;

	/// <summary>
	/// Starts true, so the first counted shake must be preceded by a tilt below -0.5 on the x axis.
	/// </summary>
	private bool ShakeCheckFlg = true;
	private bool ShakeEndFlg = false;
	private int CheckCnt = 0;
	[SerializeField]
	private GameObject item_box_book_02,item_box_memo;
	
	// Use this for initialization
	void Start () {
		// ステージ開始SE再生
		AudioController.Play("ステージ開始");

		if(Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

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
		stage_group.GetGimmicEvent("Shelf").DownEvent = ShelfTap;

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
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		gimmic_item_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
		gimmic_item_group.GetGimmicEvent("Memo").DownEvent = MemoDisp;
		gimmic_item_group.GetGimmicEvent("Book").DownEvent = BookChange;
		gimmic_item_group.GetGimmicEvent("Book1").DownEvent = Book1Tap;
		gimmic_group.GetGimmicEvent("ClearBtn").DownEvent = ClearCheck;
		
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;

		// Projects the display object into screen space with the scene camera, then back into
		// world space with the UI camera, so the input text sits over the display object; z is
		// zeroed to keep it on the UI plane.
		Vector3 pos = view_camera.WorldToScreenPoint(DisplayObj.position);
		Vector3 worldPos = ui_camera.ScreenToWorldPoint(pos);
		worldPos.z = 0;
		InputText.transform.position = worldPos;
		
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);

		InputText.SetActive(false);

		// Each hidden object whose preference key is "HiddenItem_" plus its index holds "get" is
		// shown; any other value, including the "none" default, leaves it as set in the scene.
		for(int a = 0; a < Hidden.Length; a++) 
		{
			if(PlayerPrefs.GetString("HiddenItem_" + a.ToString(),"none") == "get")
			{
				Hidden[a].SetActive(true);
			}
		}

        ui.TextDisp(106);
	}
        void PopUpDisp0() {
            PopUpDisp("Green");
        }
        void PopUpDisp1() {
            PopUpDisp("Prison");
        }
        void PopUpDisp2() {
            PopUpDisp("Brain");
        }
        void PopUpDisp3() {
            PopUpDisp("Maze");
	}
	void PopUpDisp(string app_name) {
            ui.BtnPopupPush(app_name);
	}

	void ClearTap() {
		// Turning the collider off first means repeated taps cannot start the save and ad sequence
		// more than once.
		Clear.collider2D.enabled = false;
		StartCoroutine(ClearAnime());
	}

	IEnumerator ClearAnime() {
		Debug.Log("あとで乱数");
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		
		yield return new WaitForSeconds(0.3f);
		if(Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}
		ui.RectangleDisp();
	}

	void DoorTap() {
		// The door stays untappable until DoorCloseEnd runs and turns the collider back on.
		Door.gameObject.collider2D.enabled = false;

		if(ClearFlg) {
			Door.Play("DoorSlide");
			AudioController.Play("ドアクリア");
		}
		else {
			Door.Play("DoorNo");
			ui.TextDisp(0);
			AudioController.Play("ドア揺らす");
		}
	}

	/// <summary>
	/// Stops the door animation and reveals the Clear object, which ClearTap then handles.
	/// </summary>
	void DoorOpenEnd() {
		Door.Stop();
		Clear.SetActive(true);
	}
	void DoorCloseEnd() {
		Door.Stop();
		Door.gameObject.collider2D.enabled = true;
	}

	void ClearCheck() {
		// Plain string equality: input "8" clears, while "08" or an empty entry goes to the error
		// branch and clears both the stored input and the label.
		if(AnswerString == ClearString)
		{
			AudioController.Play("テンキークリア");
			Tenkey.collider2D.enabled = false;
			// The lamps are set to a green, off, green, off pattern to show the lock is released.
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			InputText.collider2D.enabled = false;
			ClearBtn.collider2D.enabled = false;

			ClearFlg = true;
		}
		else
		{
			AudioController.Play("テンキーエラー");
			ClearString = string.Empty;
			Answer.text = string.Empty;
		}
	}

	void TenkeyUp() {
		InputText.SetActive(true);
	}

	public void OnAnswerInput(string text) {
		// Trailing newlines, ASCII spaces and full-width spaces are removed, so "8\n " becomes
		// "8"; leading characters are kept.
		ClearString = text.TrimEnd(new char[] { '\n',' ','　' });
	}

	public void GimmicUnDisp() {
		InputText.SetActive(false);
	}

	void HoleCoverTap() {
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}

	void PillowAction() {
		// Exact equality with the stored resting position means the pillow is down, so it is
		// raised to y 3.7; any other position snaps it back.
		if(bed_pillowpos == bed_pillow.transform.localPosition) {
			Vector3 pos = bed_pillow.transform.localPosition;
			pos.y = 3.7f;
			bed_pillow.transform.localPosition = pos;
		}
		else {
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}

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

	void TankCoverAction() {
		AudioController.Play("トイレのタンク開閉");
		// At rest the cover is lifted to y 1.58 and tilted to 355 degrees, five degrees clockwise;
		// otherwise both position and rotation are reset.
		if(tank_coverpos == tank_cover.transform.localPosition) {
			Vector3 pos = tank_cover.transform.localPosition;
			pos.y = 1.58f;
			tank_cover.transform.localPosition = pos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,355);
		}
		else {
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}

	void TapAction() {
		AudioController.Play("蛇口");
		// Each branch flips the water state and re-runs WaterEarnCheck, which decides from both
		// flags whether the basin should change.
		if(sink_water.activeSelf) {
			sink_water.SetActive(false);
			waterEarn[0] = false;
			StartCoroutine(WaterEarnCheck());
		}
		else {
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
	/// Fills the basin over one second when the tap and cap are both on and the basin is empty, and
	/// drains it when the cap is off and the basin is full. With the tap off and the cap on,
	/// neither branch runs, so the water level stays. The tap and both cap colliders are disabled
	/// during a fade so another tap cannot start an overlapping one.
	/// </summary>
	IEnumerator WaterEarnCheck() {

		if(waterEarn[0] && waterEarn[1]) {
			// Exact float checks work because each fade's final frame has diff beyond the
			// interval, and Mathf.Lerp clamps t to 1, so alpha ends at exactly 0 or 1.
			if(sink_cap_sprite.color.a == 0) {
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;

				AudioController.Play("水たまる");

				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1;

				while(diff <= interval) {
					diff = Time.timeSinceLevelLoad - starttime;

					float alpha = Mathf.Lerp(0,1,(diff/interval));
					sink_cap_sprite.color = new Color(1,1,1,alpha);

					yield return null;
				}

				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		} else if(!(waterEarn[1])) {
			if(sink_cap_sprite.color.a == 1) {

				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;

				AudioController.Play("水流す");

				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1;

				while(diff <= interval) {
					diff = Time.timeSinceLevelLoad - starttime;

					float alpha = Mathf.Lerp(1,0,(diff/interval));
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
	/// Both coroutines start together: the handle pulse lasts about 0.1 seconds while the water
	/// sequence runs for several seconds.
	/// </summary>
	void CodeAction()	{
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}

	/// <summary>
	/// Pulses the handle from scale 1 up to 1.02 and back, 0.05 seconds each way, on x and y only.
	/// </summary>
	IEnumerator ToiletCodeScale() {
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;

		while(diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;

			float value = Mathf.Lerp(1,1.02f,(diff/interval));
			toilet_code.transform.localScale = new Vector3(value,value,1);

			yield return null;
		}

		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;

		while(diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;

			float value = Mathf.Lerp(1.02f,1,(diff/interval));
			toilet_code.transform.localScale = new Vector3(value,value,1);

			yield return null;
		}
	}

	/// <summary>
	/// The flush runs in stages: the overlay fades in over 0.5 seconds, holds 0.5, both sprites
	/// fade out over 1.5, the bowl water collapses to zero scale, then after 0.8 seconds it grows
	/// back to 1.4257 while fading in over 0.6, about 3.9 seconds in all. The handle collider is
	/// off for the whole sequence.
	/// </summary>
	IEnumerator ToiletWaterAnime() {
		AudioController.Play("トイレの水流す");
		toilet_code.collider2D.enabled = false;

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;

		while(diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;

			float alpha = Mathf.Lerp(0,1,(diff/interval));
			toilet_water[1].color = new Color(1,1,1,alpha);

			yield return null;
		}

		yield return new WaitForSeconds(interval);
		interval = 1.5f;

		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;

			float alpha = Mathf.Lerp(1,0,(diff/interval));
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

		while(diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;

			float alpha = Mathf.Lerp(0,1,(diff/interval));
			float scale = Mathf.Lerp(0,target,(diff/interval));
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[0].transform.localScale = new Vector3(scale,scale,1);

			yield return null;
		}

		// Snaps to the exact target, since the last loop frame may not land on it.
		toilet_water[0].transform.localScale = new Vector3(target,target,1);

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
	void ChairUp() {
	}
	void Chair2Up() {
		AudioController.Play("いすアップ");
	}
	void TableUp() {
	}
	void TableCenterUp() {
	}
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
	
	void PipeUpObjDisp()
	{

	}


	void ShelfTap() {
	}
	
	void Book1Tap() {
		ui.TextDisp(107);
	}

	void BookChange() {
		AudioController.Play("本開く");
		// Toggles between the closed and opened book sprites; the hint text 108 is shown only when
		// opening.
		if(BookSprite.GetCurrentSpriteDef().name == "item_book_01") {
			BookSprite.SetSprite("item_book_01_3");
			ui.TextDisp(108);
		}
		else {
			BookSprite.SetSprite("item_book_01");
		}
	}
	
	void ItemGet0() {
		// Picking up the first book also hides both Book objects in the scene along with the
		// pickup.
		Item[0].SetActive(false);
		Book[0].SetActive(false);
		Book[1].SetActive(false);
		ui.ItemGet("item_box_book_01");
		ui.TextDisp(109);
	}
	void ItemGet1() {
		Item[1].SetActive(false);
		ui.ItemGet("item_box_book_02");
		ui.TextDisp(109);
	}
	void ItemGet2() {
		// The second book is swapped for the memo in the toolbar, then the slot holding the memo
		// sprite is marked pushed and raised and given the "item_box_02" frame so it appears
		// selected before the memo is displayed.
		toolT.ItemDelete("item_box_book_02");
		ui.ItemGet("item_box_memo");
		// The same index is used on ItemPushFlg, SpriteName, ItemUpFlg and UseItemBox, so those
		// toolbar arrays must be the same length.
		for(int a = 0; a < toolT.ItemPushFlg.Length; a++)
		{
			if(toolT.SpriteName[a] == "item_box_memo")
			{
				toolT.ItemPushFlg[a] = true; 
				toolT.ItemUpFlg[a] = true; 
				toolT.UseItemBox[a].spriteName = "item_box_02";
			}
		}
		ui.GimmicItemDisp("item_box_memo");
		ui.TextDisp(110);
	}
	
	void GimmicItemDisp()
	{
		
	}

	void MemoDisp() {
		// Hides the memo and shows its scroll view; Update reverses this once the memo item box is
		// hidden.
		Memo.SetActive(false);
		ScrollView.SetActive(true);
		ui.TextDisp(111);
	}

	public void GimmicItemUnDisp()
	{
		
	}


	void Update() {

		// Shake detection runs only while the second book's item box is shown and stops for good
		// once ShakeEndFlg is set.
		if(item_box_book_02.activeSelf && !ShakeEndFlg) {
			Vector3 pos = Input.acceleration;

			// A shake is a tilt above 0.5 on x after a tilt below -0.5 has rearmed the flag, so
			// holding the device tilted counts once. The fifth shake starts ItemFall exactly once.
			if(pos.x > 0.5 && !ShakeCheckFlg)
			{
				CheckCnt++;
				ShakeCheckFlg = true;

				if(CheckCnt == 5)
				{
					ShakeEndFlg = true; 
					StartCoroutine(ItemFall());
				}
			} 
			if(pos.x < -0.5 && ShakeCheckFlg)
			{
				ShakeCheckFlg = false;
			}
		}
		// When the memo item box closes while the memo is hidden, the memo is restored and the
		// scroll view hidden, so the next display begins from the memo.
		if(!item_box_memo.activeSelf && !Memo.activeSelf) {
			Memo.SetActive(true);
			ScrollView.SetActive(false);
		}
	}
	/// <summary>
	/// Drops Item[2] to local y -1.5 while turning it from 360 toward 315 degrees over two seconds,
	/// then enables its collider so it can be picked up.
	/// </summary>
	IEnumerator ItemFall() {
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 2.0f;

		Vector3 tagetpos = Item[2].transform.localPosition;
		tagetpos.y = -1.5f;

		float rotetion = 360;
		float tagetrotation = 315;

		while(diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			// Each frame lerps from the current position and angle rather than the start, so the
			// motion eases out; once diff passes the interval, t clamps to 1 and the final frame
			// lands on the targets.
			Item[2].transform.localPosition = Vector3.Lerp(Item[2].transform.localPosition,tagetpos,diff/interval);
			rotetion = Mathf.Lerp(rotetion,tagetrotation,diff/interval);
			Item[2].transform.localRotation = Quaternion.Euler(0,0,rotetion);
			
			yield return null;
		}
		Item[2].collider2D.enabled = true;
	}

	void GimmicItemUnUse(string ItemBoxName)
	{
	}
}
