/*
 * Runs one escape-room stage. Start binds tap handlers on objects from three gimmick groups to the
 * methods here, sets the scene objects to their opening state, and restores saved hidden-item
 * markers from PlayerPrefs. Puzzles share fields on this component: the sink fill reads the two
 * flags in waterEarn, the bookshelf swaps books until their x positions equal BookClearPos, and
 * the magnet and wire combine into longer wires that lead to the key. Using the key sets ClearFlg,
 * which DoorTap reads to open the door; DoorOpenEnd then shows Clear, and tapping Clear saves the
 * stage. Item selection is read from toolT's parallel arrays ItemPushFlg and SpriteName, matched
 * by index.
 */
using UnityEngine;
using System.Collections;

public class GM_St13 : MonoBehaviour
{
	[SerializeField]
	private NGUIManager ui;
	[SerializeField]
	private StageGroup		stage_group;
	[SerializeField]
	private GimmicGroup		gimmic_group;
	[SerializeField]
	private GimmicItemGroup	gimmic_item_group;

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
	/// Rest position, captured in Start before any tap; TankCoverAction compares the current
	/// position against it to tell whether the cover is lifted.
	/// </summary>
	Vector3 tank_coverpos;

	/// <summary>
	/// Index 0 is set by TapAction when the water runs; index 1 is set by ShinkCapOn and cleared by
	/// ShinkCapOff. WaterEarnCheck fills the sink only when both are true, and drains it when index
	/// 1 is false.
	/// </summary>
	bool[] waterEarn = new bool[2];

	[SerializeField]
	SpriteRenderer[] bed_sheets;
	[SerializeField]
	GameObject bed_pillow;
	/// <summary>
	/// Rest position of the pillow, captured in Start; PillowAction toggles against it.
	/// </summary>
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
	/// Stays false until KeyHoleTap uses the key. DoorTap reads it to choose the sliding animation
	/// or the refusal animation.
	/// </summary>
	bool ClearFlg = false;

	[SerializeField]
	GameObject[] Item;
	[SerializeField]
	GameObject Wire;
	[SerializeField]
	GameObject Shelf;
	[SerializeField]
	GameObject Shine;
	[SerializeField]
	SpriteRenderer Shinesprite;
	[SerializeField]
	GameObject WireLong;

	[SerializeField]
	GameObject Tenkey;
	[SerializeField]
	GameObject KeyHole;
	[SerializeField]
	tk2dSprite[] TenkeyLamp;
	[SerializeField]
	GameObject[] Book;
	/// <summary>
	/// Target local x for each Book index. ClearCheck uses exact float equality, so a book only
	/// counts when it sits in a position that carries exactly this value.
	/// </summary>
	float[] BookClearPos = {1.1f, -1.1f, 0.55f, -0.55f, 0.0f};
	/// <summary>
	/// ChoiceFlg marks that one book is lifted. ChoiceNo holds that book's index as a string, which
	/// the second tap parses with int.Parse; it is empty when no book is lifted.
	/// </summary>
	private bool ChoiceFlg = false;
	private string ChoiceNo = "";

	[SerializeField]
	GameObject HiddenItem;
	[SerializeField]
	GameObject[] Hidden;


	//ギミックにイベントを割り当てます
	void	Start(){
		AudioController.Play("ステージ開始");
		// The banner calls are guarded, as in ClearAnime.
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		// Lookups are by object name, so each name must exist in stage_group for its handler to be
		// bound.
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
		stage_group.GetGimmicEvent("Shine").DownEvent = ShinePush;
		stage_group.GetGimmicEvent("WireLong").DownEvent = WirelongGet;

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
        gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
        // Item3, Wire0 and Magnet are looked up in gimmic_item_group, not gimmic_group.
        gimmic_item_group.GetGimmicEvent("Item3").DownEvent = ItemGet3;
		gimmic_group.GetGimmicEvent("Book0").DownEvent = BookPush0;
		gimmic_group.GetGimmicEvent("Book1").DownEvent = BookPush1;
		gimmic_group.GetGimmicEvent("Book2").DownEvent = BookPush2;
		gimmic_group.GetGimmicEvent("Book3").DownEvent = BookPush3;
		gimmic_group.GetGimmicEvent("Book4").DownEvent = BookPush4;
		gimmic_group.GetGimmicEvent("KeyHole").DownEvent = KeyHoleTap;
		gimmic_item_group.GetGimmicEvent("Wire0").DownEvent = ItemDokking0;
		gimmic_item_group.GetGimmicEvent("Magnet").DownEvent = ItemDokking1;

		//ポップアップ
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;

		// Opening state: waterEarn starts all false, which matches the sink water being off and
		// sink_cap[0] hidden. The tank and pillow positions are stored before any handler can move
		// them.
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);
		Shine.SetActive(false);
		WireLong.SetActive(false);

		// A marker is shown only when its key "HiddenItem_" + index holds "get". A missing key
		// reads as "none" and stays hidden. ItemGet0 writes key 3, so that marker also appears in
		// later sessions.
		for(int i = 0; i < Hidden.Length; i++){
			if(PlayerPrefs.GetString("HiddenItem_" + i, "none") == "get"){
				Hidden[i].SetActive(true);
			}
		}

		ui.TextDisp(106);
	}

	void PopUpDisp0(){	PopUpDisp("Green");		}
	void PopUpDisp1(){	PopUpDisp("Prison");	}
	void PopUpDisp2(){	PopUpDisp("Brain");		}
	void PopUpDisp3(){	PopUpDisp("Maze");		}

	/// <summary>
	/// Every popup gimmick routes its app name through this single call to ui.BtnPopupPush.
	/// </summary>
	void PopUpDisp(string app_name){	ui.BtnPopupPush(app_name);		}

	/* ステージクリア */
	void ClearTap(){
		// The collider is turned off before the coroutine starts, so a second tap during the 0.3 s
		// wait cannot send a second save.
		Clear.collider2D.enabled = false;
		StartCoroutine(ClearAnime());
	}
	IEnumerator ClearAnime(){
		Debug.Log("あとで乱数");
		// The save goes by SendMessage to the scene object named SavetoSaver. If that object is
		// missing, GameObject.Find returns null.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		yield return new WaitForSeconds(0.3f);
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow ("");
		}
		ui.RectangleDisp();
	}

	/* 扉 */
	void DoorTap(){
		// The collider is turned off on both paths. Only DoorCloseEnd turns it back on; neither
		// end method is called from this class, and DoorOpenEnd leaves the door untappable and
		// reveals Clear instead.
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
	void DoorOpenEnd(){
		Door.Stop();
		Clear.SetActive(true);
	}
	void DoorCloseEnd(){
		Door.Stop();
		Door.gameObject.collider2D.enabled = true;
	}

	/* 本棚 */
	void BookPush0(){
		if(!ChoiceFlg){
			Vector3 book = Book[0].transform.localPosition;
			book.y = 0.9f;
			Book[0].transform.localPosition = book;
			ChoiceNo = "0";
			ChoiceFlg = true;
		}else{
			if(ChoiceNo == "0"){
				Vector3 book = Book[0].transform.localPosition;
				book.y = 0.45f;
				Book[0].transform.localPosition = book;
				ChoiceNo = "";
				ChoiceFlg = false;
			}else{
				Vector3 book1 = Book[0].transform.localPosition;
				Vector3 book2 = Book[int.Parse(ChoiceNo)].transform.localPosition;
				book2.y = 0.45f;
				Book[0].transform.localPosition = book2;
				Book[int.Parse(ChoiceNo)].transform.localPosition = book1;
				ChoiceNo = "";
				ChoiceFlg = false;
				ClearCheck();
			}
		}
	}
	/// <summary>
	/// Same two-tap swap as BookPush0, for index 1.
	/// </summary>
	void BookPush1(){
		if(!ChoiceFlg){
			Vector3 book = Book[1].transform.localPosition;
			book.y = 0.9f;
			Book[1].transform.localPosition = book;
			ChoiceNo = "1";
			ChoiceFlg = true;
		}else{
			if(ChoiceNo == "1"){
				Vector3 book = Book[1].transform.localPosition;
				book.y = 0.45f;
				Book[1].transform.localPosition = book;
				ChoiceNo = "";
				ChoiceFlg = false;
			}else{
				Vector3 book1 = Book[1].transform.localPosition;
				Vector3 book2 = Book[int.Parse(ChoiceNo)].transform.localPosition;
				book2.y = 0.45f;
				Book[1].transform.localPosition = book2;
				Book[int.Parse(ChoiceNo)].transform.localPosition = book1;
				ChoiceNo = "";
				ChoiceFlg = false;
				ClearCheck();
			}
		}
	}
	/// <summary>
	/// Same two-tap swap as BookPush0, for index 2.
	/// </summary>
	void BookPush2(){
		if(!ChoiceFlg){
			Vector3 book = Book[2].transform.localPosition;
			book.y = 0.9f;
			Book[2].transform.localPosition = book;
			ChoiceNo = "2";
			ChoiceFlg = true;
		}else{
			if(ChoiceNo == "2"){
				Vector3 book = Book[2].transform.localPosition;
				book.y = 0.45f;
				Book[2].transform.localPosition = book;
				ChoiceNo = "";
				ChoiceFlg = false;
			}else{
				Vector3 book1 = Book[2].transform.localPosition;
				Vector3 book2 = Book[int.Parse(ChoiceNo)].transform.localPosition;
				book2.y = 0.45f;
				Book[2].transform.localPosition = book2;
				Book[int.Parse(ChoiceNo)].transform.localPosition = book1;
				ChoiceNo = "";
				ChoiceFlg = false;
				ClearCheck();
			}
		}
	}
	/// <summary>
	/// Same two-tap swap as BookPush0, for index 3.
	/// </summary>
	void BookPush3(){
		if(!ChoiceFlg){
			Vector3 book = Book[3].transform.localPosition;
			book.y = 0.9f;
			Book[3].transform.localPosition = book;
			ChoiceNo = "3";
			ChoiceFlg = true;
		}else{
			if(ChoiceNo == "3"){
				Vector3 book = Book[3].transform.localPosition;
				book.y = 0.45f;
				Book[3].transform.localPosition = book;
				ChoiceNo = "";
				ChoiceFlg = false;
			}else{
				Vector3 book1 = Book[3].transform.localPosition;
				Vector3 book2 = Book[int.Parse(ChoiceNo)].transform.localPosition;
				book2.y = 0.45f;
				Book[3].transform.localPosition = book2;
				Book[int.Parse(ChoiceNo)].transform.localPosition = book1;
				ChoiceNo = "";
				ChoiceFlg = false;
				ClearCheck();
			}
		}
	}
	/// <summary>
	/// Same two-tap swap as BookPush0, for index 4.
	/// </summary>
	void BookPush4(){
		if(!ChoiceFlg){
			Vector3 book = Book[4].transform.localPosition;
			book.y = 0.9f;
			Book[4].transform.localPosition = book;
			ChoiceNo = "4";
			ChoiceFlg = true;
		}else{
			if(ChoiceNo == "4"){
				Vector3 book = Book[4].transform.localPosition;
				book.y = 0.45f;
				Book[4].transform.localPosition = book;
				ChoiceNo = "";
				ChoiceFlg = false;
			}else{
				Vector3 book1 = Book[4].transform.localPosition;
				Vector3 book2 = Book[int.Parse(ChoiceNo)].transform.localPosition;
				book2.y = 0.45f;
				Book[4].transform.localPosition = book2;
				Book[int.Parse(ChoiceNo)].transform.localPosition = book1;
				ChoiceNo = "";
				ChoiceFlg = false;
				ClearCheck();
			}
		}
	}
	/// <summary>
	/// Counts how many book indices sit at their target x. Solving needs all BookClearPos.Length
	/// matches, so Book must have at least that many entries. On success the shelf and book
	/// colliders go off before ShelfAnimation starts, so a late tap cannot move a book.
	/// </summary>
	void ClearCheck(){
		int count = 0;
		for(int i = 0; i < BookClearPos.Length; i++){
			if(BookClearPos[i] == Book[i].transform.localPosition.x){
				count++;
			}
		}
		if(count == BookClearPos.Length){
			AudioController.Play("テンキークリア");
			Shelf.collider2D.enabled = false;
			for(int i = 0; i < Book.Length; i++){
				if(Book[i].collider2D){
					Book[i].collider2D.enabled = false;
				}
			}
			StartCoroutine(ShelfAnimation());
		}
	}
	/// <summary>
	/// The toolbar close and arrow buttons stay disabled for the full 1 s. Halfway through, the
	/// shelf is replaced by the shine and the gimmick view is closed.
	/// </summary>
	IEnumerator ShelfAnimation(){
		toolB.UpCloseBtnColliderOff();
		toolB.ArrowBtnColliderOff();
		yield return new WaitForSeconds(0.5f);
		Shelf.SetActive(false);
		Shine.SetActive(true);
		StartCoroutine(ShineAnime());
		ui.GimmicUnDisp();
		yield return new WaitForSeconds(0.5f);
		toolB.UpCloseBtnColliderOn();
		toolB.ArrowBtnColliderOn();
	}
	/// <summary>
	/// The shine fades and shrinks from 1 to 0 over 0.3 s, stays hidden for 3 s, then pops back to
	/// full over 0.05 s. The loop updates diff before using it, so the last t can exceed 1.
	/// Mathf.Lerp clamps t, so the last frame lands exactly on 0 or 1.
	/// </summary>
	IEnumerator ShineAnime(){
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.3f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
			Shinesprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);
			Shinesprite.transform.localScale = new Vector3(alpha, alpha, 1f);
			yield return null;
		}
		yield return new WaitForSeconds(3);
		interval = 0.05f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
			Shinesprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);
			Shinesprite.transform.localScale = new Vector3(alpha, alpha, 1f);
			yield return null;
		}
		// Each cycle starts the next cycle as a new coroutine. The chain ends once Shine is
		// inactive, which WirelongGet does, but the cycle already running still finishes.
		if(Shine.activeSelf){
			StartCoroutine(ShineAnime());
		}
	}

	/* テンキー */
	void TenkeyUp(){

	}

	/* 穴 */
	void HoleCoverTap(){
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}

	/* ベッド */
	void PillowAction(){
		// Vector3 == in Unity is approximate equality. At the rest position the pillow rises to y
		// 3.7; from anywhere else it snaps back to rest.
		if(bed_pillowpos == bed_pillow.transform.localPosition){
			Vector3 local = bed_pillow.transform.localPosition;
			local.y = 3.7f;
			bed_pillow.transform.localPosition = local;
		}else{
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}
	void BedSheetsOn(){
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
		// Item[2] is revealed by toggling its renderer and collider, not by activating it. After
		// ItemGet2 deactivates it, flipping the sheet no longer brings it back.
		Item[2].renderer.enabled = true;
		Item[2].collider2D.enabled = true;
	}
	void BedSheetsOff(){
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
		Item[2].renderer.enabled = false;
		Item[2].collider2D.enabled = false;
	}

	/* トイレ */
	void TankCoverAction(){
		AudioController.Play("トイレのタンク開閉");
		// When at rest, the cover is lifted to y 1.58 and tilted to 355° (5° the other way);
		// otherwise both position and rotation are restored.
		if(tank_coverpos == tank_cover.transform.localPosition){
			Vector3 local = tank_cover.transform.localPosition;
			local.y = 1.58f;
			tank_cover.transform.localPosition = local;
			tank_cover.transform.localRotation = Quaternion.Euler(0f, 0f, 355f);
		}else{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
	}
	//***************
	//蛇口
	//***************
	void TapAction(){
		AudioController.Play("蛇口");
		// Both branches update waterEarn[0] first, then let WaterEarnCheck decide whether the sink
		// changes.
		if(sink_water.activeSelf){
			sink_water.SetActive(false);
			waterEarn[0] = false;
			StartCoroutine(WaterEarnCheck());
		}else{
			sink_water.SetActive(true);
			waterEarn[0] = true;
			StartCoroutine(WaterEarnCheck());
		}
	}

	//***************
	//シンク
	//***************
	//開く
	void ShinkCapOn(){
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		waterEarn[1] = true;
		StartCoroutine(WaterEarnCheck());
	}
	//閉じる
	void ShinkCapOff(){
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine(WaterEarnCheck());
	}
	/// <summary>
	/// Fills only when tap and cap flags are both true and the water alpha is exactly 0. Drains
	/// only when the cap flag is false and alpha is exactly 1. Turning the tap off while the cap
	/// flag is true changes nothing. Tap and cap colliders are off for the 1 s fade, so a second
	/// fade cannot overlap. The clamped Lerp ends on exactly 1 or 0, which the next check's
	/// equality needs.
	/// </summary>
	IEnumerator WaterEarnCheck(){
		if(waterEarn[0] == true && waterEarn[1] == true){
			if(sink_cap_sprite.color.a == 0){
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play("水たまる");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
					sink_cap_sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}else if(waterEarn[1] == false){
			if(sink_cap_sprite.color.a == 1){
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play("水流す");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
					sink_cap_sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
	}

	//***************
	//コード
	//***************
	void CodeAction(){
		// Both coroutines run side by side: a short press pulse on the handle and the longer flush
		// sequence.
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}
	/// <summary>
	/// Scales the handle from 1.00 to 1.02 over 0.05 s, then back to 1.00 over another 0.05 s.
	/// </summary>
	IEnumerator ToiletCodeScale(){
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float scale = Mathf.Lerp(1.00f, 1.02f, diff / interval);
			toilet_code.transform.localScale = new Vector3(scale, scale, 1f);
			yield return null;
		}
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float scale = Mathf.Lerp(1.02f, 1.00f, diff / interval);
			toilet_code.transform.localScale = new Vector3(scale, scale, 1f);
			yield return null;
		}
	}
	/// <summary>
	/// The handle's collider is off for the whole flush, roughly 0.5 + 0.5 + 1.5 + 0.8 + 0.6 = 3.9
	/// s plus frames, so a flush cannot restart midway. Steps: fade in toilet_water[1], hold, fade
	/// out both sprites, collapse toilet_water[0] to zero scale, wait, then grow it back to 1.4257
	/// while fading it in.
	/// </summary>
	IEnumerator ToiletWaterAnime(){
		AudioController.Play("トイレの水流す");
		toilet_code.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
			toilet_water[1].color = new Color(1.0f, 1.0f, 1.0f, alpha);
			yield return null;
		}
		yield return new WaitForSeconds(interval);
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
			toilet_water[0].color = new Color(1.0f, 1.0f, 1.0f, alpha);
			toilet_water[1].color = new Color(1.0f, 1.0f, 1.0f, alpha);
			yield return null;
		}
		toilet_water[0].transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(0.8f);
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
			float scale = Mathf.Lerp(0.0f, target, diff / interval);
			toilet_water[0].color = new Color(1.0f, 1.0f, 1.0f, alpha);
			toilet_water[0].transform.localScale = new Vector3(scale, scale, 1f);
			yield return null;
		}
		// Writes the exact target scale after the loop, so the resting size does not depend on the
		// last frame's t.
		toilet_water[0].transform.localScale = new Vector3(target, target, 1f);
		yield return null;
		toilet_code.collider2D.enabled = true;
	}

	//***************
	//トイレの蓋
	//***************
	//開く
	void CoverOn(){
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(true);
		toilet_cover[1].SetActive(false);
	}
	//閉じる
	void CoverOff(){
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(false);
		toilet_cover[1].SetActive(true);
	}

	/* 家具 */
	void ChairUp(){

	}

	void Chair2Up(){
		AudioController.Play("いすアップ");
	}

	void TableUp(){

	}
	
	void TableCenterUp(){

	}

	void TableLeftUp(){
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}
	
	void TableRightUp(){
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}

	void TableTopUp(){

	}

	void TrushUp(){
		AudioController.Play("ゴミ箱アップ");
		ui.TextDisp(2);
	}

	/* 構造部 */
	void SinkUp(){

	}
	void ToiletUp(){

	}
	void TankUp(){

	}
	void PipeUp(){

	}
	void WindowUp(){
		ui.TextDisp(7);
	}
	void Bed_B_Up(){
		ui.TextDisp(10);
	}
	void Bed_T_Up(){

	}
	void HoleUp(){

	}
	void Hole2Tap(){
		ui.TextDisp(9);
	}

	void PosterUp(){
		ui.TextDisp(11);
	}

	void PipeUpObjDisp(){

	}

	void ShelfTap(){

	}

	/// <summary>
	/// Tapping the wire gimmick works only while the magnet is the selected item. ItemDokking1 is
	/// the reverse pairing, so either order reaches WireGet.
	/// </summary>
	void ItemDokking0(){
		bool pushed = false;
		for(int i=0; i < toolT.ItemPushFlg.Length; i++){
			if(toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_box_magnet"){
				pushed = true;
			}
		}
		if(pushed){
			WireGet();
		}
	}
	void ItemDokking1(){
		bool pushed = false;
		for(int i=0; i < toolT.ItemPushFlg.Length; i++){
			if(toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_box_wire_01"){
				pushed = true;
			}
		}
		if(pushed){
			WireGet();
		}
	}
	/// <summary>
	/// Replaces the magnet and the first wire with the combined wire, then marks the new item's
	/// slot as selected and raised. That lets ShinePush accept it without a separate selection tap.
	/// </summary>
	void WireGet(){
		AudioController.Play("アイテムゲット");
		toolT.ItemDelete("item_box_magnet");
		toolT.ItemDelete("item_box_wire_01");
		toolT.ItemGet("item_box_wire_02");
		for(int i=0; i < toolT.ItemPushFlg.Length; i++){
			if(toolT.SpriteName[i] == "item_box_wire_02"){
				toolT.ItemPushFlg[i] = true;
				toolT.ItemUpFlg[i] = true;
				toolT.UseItemBox[i].spriteName = "item_box_02";
			}
		}
		ui.GimmicItemDisp("item_box_wire_02");
		ui.TextDisp(70);
	}

	/// <summary>
	/// Needs the combined wire selected; otherwise message 67 is shown. On success the wire is used
	/// up and the shine's collider goes off, so only WireLong can be tapped next.
	/// </summary>
	void ShinePush(){
		bool pushed = false;
		for(int i=0; i < toolT.ItemPushFlg.Length; i++){
			if(toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_box_wire_02"){
				pushed = true;
			}
		}
		if(pushed){
			toolT.ItemDelete("item_box_wire_02");
			Shine.collider2D.enabled = false;
			WireLong.SetActive(true);
			AudioController.Play("ワイヤー投げる");
		}else{
			ui.TextDisp(67);
		}
	}
	/// <summary>
	/// Hiding Shine also ends the ShineAnime chain after its current cycle. Like WireGet, this
	/// auto-selects the new wire slot.
	/// </summary>
	void WirelongGet(){
		AudioController.Play("アイテムゲット");
		Shine.SetActive(false);
		WireLong.SetActive(false);
		toolT.ItemGet("item_box_wire_03");
		for(int i=0; i < toolT.ItemPushFlg.Length; i++){
			if(toolT.SpriteName[i] == "item_box_wire_03"){
				toolT.ItemPushFlg[i] = true;
				toolT.ItemUpFlg[i] = true;
				toolT.UseItemBox[i].spriteName = "item_box_02";
			}
		}
		ui.GimmicItemDisp("item_box_wire_03");
	}

	/// <summary>
	/// Needs the key selected; with no key selected the tap does nothing. On success the keyhole
	/// and keypad are locked out, the lamps are set, and ClearFlg lets the door open.
	/// </summary>
	void KeyHoleTap(){
		bool pushed = false;
		for(int i=0; i < toolT.ItemPushFlg.Length; i++){
			if(toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_box_key"){
				pushed = true;
			}
		}
		if(pushed){
			AudioController.Play("テンキークリア");
			toolT.ItemDelete("item_box_key");
			Tenkey.collider2D.enabled = false;
			KeyHole.collider2D.enabled = false;
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			ClearFlg = true;
		}
	}

	/// <summary>
	/// The hidden-item reveal plays only on the first pickup ever: once key 3 is saved as "get",
	/// later pickups skip it, and Start restores the marker instead.
	/// </summary>
	void ItemGet0(){
		Item[0].SetActive(false);
		Wire.SetActive(false);
		ui.ItemGet("item_box_wire_01");
		ui.TextDisp(69);
		string itemGetStr = PlayerPrefs.GetString("HiddenItem_3", "none");
		if(itemGetStr == "none"){
			StartCoroutine(HiddenItemAnime());
			PlayerPrefs.SetString("HiddenItem_3", "get");
			Hidden[3].SetActive(true);
		}
	}
	void ItemGet1(){
		Item[1].SetActive(false);
		ui.ItemGet("item_box_magnet");
		ui.TextDisp(71);
	}
	void ItemGet2(){
		Item[2].SetActive(false);
		ui.ItemGet("item_box_music_score");
		ui.TextDisp(72);
	}
	/// <summary>
	/// Trades the long wire for the key, and gives the first wire back. The key slot is
	/// auto-selected so KeyHoleTap can accept it right away.
	/// </summary>
	void ItemGet3(){
		toolT.ItemDelete("item_box_wire_03");
		ui.ItemGet("item_box_key");
		ui.ItemGet("item_box_wire_01");
		for(int i=0; i < toolT.ItemPushFlg.Length; i++){
			if(toolT.SpriteName[i] == "item_box_key"){
				toolT.ItemPushFlg[i] = true;
				toolT.ItemUpFlg[i] = true;
				toolT.UseItemBox[i].spriteName = "item_box_02";
			}
		}
		ui.GimmicItemDisp("item_box_key");
		ui.TextDisp(68);
	}
	/// <summary>
	/// Each frame lerps from the current position, not the start, with a growing t, so the motion
	/// eases out and reaches the target once t clamps to 1. The item slides to x 138, holds for 1.5
	/// s, then returns to the position captured at the start.
	/// </summary>
	IEnumerator HiddenItemAnime(){
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1.0f;
		Vector3 HiddenItemPos = HiddenItem.transform.localPosition;
		Vector3 Targetpos = HiddenItemPos;
		Targetpos.x = 138.0f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			HiddenItem.transform.localPosition = Vector3.Lerp(HiddenItem.transform.localPosition, Targetpos, diff / interval);
			yield return null;
		}
		yield return new WaitForSeconds(1.5f);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			HiddenItem.transform.localPosition = Vector3.Lerp(HiddenItem.transform.localPosition, HiddenItemPos, diff / interval);
			yield return null;
		}
	}


	void GimmicItemUnUse(string ItemBoxName){

	}
}
