/*
 * Runs one escape-room stage. Start attaches tap handlers from three gimmick groups to private
 * methods, places the keypad input field over a display object, sets the starting visibility of
 * scene props and restores hidden items from PlayerPrefs. Most handlers toggle props, play sounds
 * or show text through ui. The sink handlers share the waterEarn flags, which decide whether the
 * sink fades full or empty. Keypad input flows from OnAnswerInput into ClearString and then
 * ClearCheck, which sets ClearFlg. DoorTap reads ClearFlg, and after DoorOpenEnd shows Clear,
 * ClearTap saves and shows the result screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GM_St23 : MonoBehaviour
{
	// Ui
	[SerializeField] private NGUIManager ui = null;

	// Gimmic
	[SerializeField] private StageGroup   stage_group    = null;
	[SerializeField] private GimmicGroup  gimmic_group   = null;
	[SerializeField] private GimmicItemGroup gimmic_item_group = null;

	[SerializeField] private GameObject   sink_tap       = null;
	/// <summary>
	/// Two-state pair: ShinkCapOn shows index 0 and hides index 1, and ShinkCapOff does the
	/// reverse.
	/// </summary>
	[SerializeField] private GameObject[] sink_cap       = null;
	[SerializeField] private GameObject   sink_water     = null;
	/// <summary>
	/// Its alpha is the sink's fill state: exactly 0 means empty and exactly 1 means full.
	/// WaterEarnCheck fades only from one of these two values.
	/// </summary>
	[SerializeField] private SpriteRenderer sink_cap_sprite = null;
	[SerializeField] private GameObject   toilet_code    = null;
	[SerializeField] private GameObject[] toilet_cover   = null;
	[SerializeField] private SpriteRenderer[] toilet_water = null;
	[SerializeField] private GameObject   tank_cover     = null;
	/// <summary>
	/// Closed position captured in Start. TankCoverAction treats an exact match with it as
	/// "closed".
	/// </summary>
	private Vector3 tank_coverpos;

	/// <summary>
	/// Index 0 and index 1 are opposite states toggled by BedSheetsOn and BedSheetsOff. Start hides
	/// index 1.
	/// </summary>
	[SerializeField] private SpriteRenderer[]   bed_sheets = null;
	[SerializeField] private GameObject   bed_pillow     = null;
	/// <summary>
	/// Rest position captured in Start and compared exactly by PillowAction to choose the toggle
	/// direction.
	/// </summary>
	private Vector3 bed_pillowpos;

	[SerializeField] private GameObject   hole           = null;
	[SerializeField] private GameObject   hole_cover     = null;

	// Toolbar
	[SerializeField] private NGUI_Toolbar_T toolT        = null;
	[SerializeField] private NGUI_Toolbar_B toolB        = null;

	[SerializeField] private GameObject   Clear          = null;
	[SerializeField] private Animation    Door           = null;

	/// <summary>
	/// Set only by a correct keypad answer in ClearCheck. It decides whether DoorTap opens the door
	/// or rejects the tap.
	/// </summary>
	private bool ClearFlg = false;

	/// <summary>
	/// Indices 0 to 2 are hidden by ItemGet0, ItemGet1 and ItemGet2 when they are picked up.
	/// </summary>
	[SerializeField] private GameObject[] Item           = null;
	[SerializeField] private GameObject   Plate          = null;
	/// <summary>
	/// While this is active, ItemGet2 cannot hand out the plate. Using the modified tool
	/// deactivates it.
	/// </summary>
	[SerializeField] private GameObject   Nail           = null;
	// UIDisp
	[SerializeField] private tk2dSprite   ItemPlate      = null;

	// 電卓
	[SerializeField] private GameObject   Tenkey         = null;
	/// <summary>
	/// Needs at least four entries, because ClearCheck sets indices 0 to 3.
	/// </summary>
	[SerializeField] private tk2dSprite[] TenkeyLamp     = null;
	[SerializeField] private GameObject   ClearBtn       = null;

	[SerializeField] private Camera       ui_camera      = null;
	[SerializeField] private Camera       view_camera    = null;
	[SerializeField] private Transform    DisplayObj     = null;
	[SerializeField] private GameObject   InputText      = null;
	[SerializeField] private UILabel      Answer	     = null;
	/// <summary>
	/// Entry i is shown when the PlayerPrefs key "HiddenItem_" + i holds "get".
	/// </summary>
	[SerializeField] private GameObject[] Hidden         = null;
	/// <summary>
	/// Keypad text after trimming. It is cleared after a wrong answer.
	/// </summary>
	private string ClearString	= string.Empty;
	/// <summary>
	/// Compared for exact string equality with ClearString, so extra leading characters make the
	/// answer fail.
	/// </summary>
	private string AnswerString = "713";

	/// <summary>
	/// The handlers must be attached here before any tap can reach them.
	/// </summary>
	private void Start()
	{
		AudioController.Play("ステージ開始");
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		stage_group.GetGimmicEvent("Chair").DownEvent       = ChairUp;
		stage_group.GetGimmicEvent("Table").DownEvent       = TableUp;
		stage_group.GetGimmicEvent("Trush").DownEvent       = TrushUp;
		stage_group.GetGimmicEvent("Sink").DownEvent        = SinkUp;
		stage_group.GetGimmicEvent("Toilet").DownEvent      = ToiletUp;
		stage_group.GetGimmicEvent("Tank").DownEvent        = TankUp;
		stage_group.GetGimmicEvent("Pipe").DownEvent        = PipeUp;
		stage_group.GetGimmicEvent("Window").DownEvent      = WindowUp;
		stage_group.GetGimmicEvent("Bed_B").DownEvent       = Bed_B_Up;
		stage_group.GetGimmicEvent("Bed_T").DownEvent       = Bed_T_Up;
		stage_group.GetGimmicEvent("Pillow").DownEvent      = PillowAction;
		stage_group.GetGimmicEvent("Hole").DownEvent        = HoleUp;
		stage_group.GetGimmicEvent ("Poster").DownEvent     = PosterUp;
		stage_group.GetGimmicEvent("Tenkey").DownEvent      = TenkeyUp;
		stage_group.GetGimmicEvent("Door").DownEvent        = DoorTap;
		stage_group.GetGimmicEvent("Clear").DownEvent       = ClearTap;

		gimmic_group.GetGimmicEvent("Chair2").DownEvent     = Chair2Up;
		gimmic_group.GetGimmicEvent("TableCenter").DownEvent = TableCenterUp;
		gimmic_group.GetGimmicEvent("TableLeft").DownEvent  = TableLeftUp;
		gimmic_group.GetGimmicEvent("TableRight").DownEvent = TableRightUp;
		gimmic_group.GetGimmicEvent("TableTop").DownEvent   = TableTopUp;

		gimmic_group.GetGimmicEvent("Tap").DownEvent        = TapAction;
		gimmic_group.GetGimmicEvent("Cap0").DownEvent       = ShinkCapOff;
		gimmic_group.GetGimmicEvent("Cap1").DownEvent       = ShinkCapOn;
		gimmic_group.GetGimmicEvent("Code").DownEvent       = CodeAction;
		gimmic_group.GetGimmicEvent("Cover0").DownEvent     = CoverOff;
		gimmic_group.GetGimmicEvent("Cover1").DownEvent     = CoverOn;
		gimmic_group.GetGimmicEvent("TankCover").DownEvent  = TankCoverAction;

		gimmic_group.GetGimmicEvent("Sheet0").DownEvent     = BedSheetsOn;
		gimmic_group.GetGimmicEvent("Sheet1").DownEvent     = BedSheetsOff;
		gimmic_group.GetGimmicEvent("HoleCover").DownEvent  = HoleCoverTap;
		gimmic_group.GetGimmicEvent("Hole2").DownEvent      = Hole2Tap;
		gimmic_group.GetGimmicEvent("Item0").DownEvent      = ItemGet0;
		// This one is attached on stage_group, unlike the other Item handlers, which use
		// gimmic_group.
		stage_group.GetGimmicEvent("Item1").DownEvent       = ItemGet1;
		gimmic_group.GetGimmicEvent("Item2").DownEvent      = ItemGet2;

		gimmic_group.GetGimmicEvent("ClearBtn").DownEvent   = ClearCheck;
		gimmic_item_group.GetGimmicEvent("Rect").DownEvent  = RectAction;
		gimmic_group.GetGimmicEvent("Plate").DownEvent      = PlateUp;


		// UIActionEvent//////////////////////////////////////////
		gimmic_group.GetGimmicEvent("Hint").DownEvent       = HintTap;
		gimmic_item_group.GetGimmicEvent("ItemPlate").DownEvent    = ItemPlateAction;


		gimmic_group.GetGimmicEvent("Green").DownEvent      = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent     = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent      = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent       = PopUpDisp3;
		/////////////////////////////////////////////////////////

		Vector3 screen   = view_camera.WorldToScreenPoint(DisplayObj.position);
		Vector3 world    = ui_camera.ScreenToWorldPoint(screen);
		world.z = 0.0f;
		InputText.transform.position = world;

		// Starting states: cap open (index 1 shown), water off, toilet cover on index 1, sheet on
		// index 0, and the hole hidden until HoleCoverTap.
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);
		// Must run before any tank or pillow toggle, because those toggles compare against the
		// captured positions.
		tank_coverpos = tank_cover.transform.localPosition;

		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);

		InputText.SetActive(false);

		for(int i = 0; i < Hidden.Length; ++i)
		{
			// The "none" default means a missing key leaves the item hidden.
			if(PlayerPrefs.GetString("HiddenItem_" + i, "none") == "get")Hidden[i].SetActive(true);
		}
	}

	private void PopUpDisp0(){PopUpDisp("Green");}
	private void PopUpDisp1(){PopUpDisp("Prison");}
	private void PopUpDisp2(){PopUpDisp("Brain");}
	private void PopUpDisp3(){PopUpDisp("Maze");}

	private void PopUpDisp(string app_name)
	{
		ui.BtnPopupPush(app_name);
	}

	private void ClearTap()
	{
		// Disabling the collider first stops a second tap from starting another save-and-display
		// run.
		Clear.collider2D.enabled = false;
		StartCoroutine(ClearAnime());
	}

	/// <summary>
	/// Saves at once, then shows the ad rectangle and result screen after 0.3 s. GameObject.Find
	/// returns null when nothing is named "SavetoSaver", so that object must exist in the scene.
	/// </summary>
	private IEnumerator ClearAnime()
    {
		Debug.Log("あとで乱数");
        GameObject.Find("SavetoSaver").SendMessage("StageSave");

        yield return new WaitForSeconds(0.3f);
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}
		ui.RectangleDisp();
    }

	private void DoorTap()
	{
		// The collider is turned off in both branches. DoorCloseEnd turns it back on.
		Door.gameObject.collider2D.enabled = false;

		if(ClearFlg)
		{
			Door.Play("DoorSlide");
			AudioController.Play("ドアクリア");
		}
		else
		{
			Door.Play("DoorNo");
			ui.TextDisp(0);
			AudioController.Play("ドア揺らす");
		}
	}

	/// <summary>
	/// Stops the door animation and shows the Clear object that ClearTap listens on.
	/// </summary>
	private void DoorOpenEnd()
	{
		Door.Stop();
		Clear.SetActive(true);
	}

	private void DoorCloseEnd()
	{
		Door.Stop();
		Door.gameObject.collider2D.enabled = true;
	}

	/// <summary>
	/// A match sets the lamps, locks the keypad, input field and clear button colliders, and sets
	/// ClearFlg. A mismatch empties both the stored string and the label so the next attempt starts
	/// fresh.
	/// </summary>
	private void ClearCheck()
	{
		if(AnswerString == ClearString)
		{
			AudioController.Play("テンキークリア");
			Tenkey.collider2D.enabled = false;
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
			ClearString = string.Empty;
			Answer.text = string.Empty;
			AudioController.Play("テンキーエラー");
		}
	}

	private void TenkeyUp()
	{
		InputText.SetActive(true);
	}

	/// <summary>
	/// Public counterpart of TenkeyUp that hides the input field again.
	/// </summary>
	public void GimmicUnDisp()
	{
		InputText.SetActive(false);
	}

	private void HoleCoverTap()
	{
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}

	private void PillowAction()
	{
		// At rest, only y is raised to 3.7 and x and z are kept. Any other position snaps back to
		// the stored rest position.
		if(bed_pillowpos == bed_pillow.transform.localPosition)
		{
			Vector3 pos = bed_pillow.transform.localPosition;
			pos.y = 3.7f;
			bed_pillow.transform.localPosition = pos;
		}
		else
		{
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}

	private void BedSheetsOn()
	{
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
	}

	private void BedSheetsOff()
	{
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
	}

	private void TankCoverAction()
	{
		AudioController.Play("トイレのタンク開閉");
		// Closed opens to y 1.58 tilted 355° about z. Any other state restores both the stored
		// position and zero rotation.
		if(tank_coverpos == tank_cover.transform.localPosition)
		{
			Vector3 pos = tank_cover.transform.localPosition;
			pos.y = 1.58f;
			tank_cover.transform.localPosition = pos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,355);
		}
		else
		{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}

	/// <summary>
	/// waterEarn[0] records whether the tap is running, and each toggle reruns the fill check.
	/// </summary>
	private void TapAction()
	{
		AudioController.Play("蛇口");
		if(sink_water.activeSelf)
		{
			sink_water.SetActive(false);
			waterEarn[0] = false;
			StartCoroutine(WaterEarnCheck());
		}
		else
		{
			sink_water.SetActive(true);
			waterEarn[0] = true;
			StartCoroutine(WaterEarnCheck());
		}
	}

	private void ShinkCapOn()
	{
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		waterEarn[1] = true;
		StartCoroutine(WaterEarnCheck());
	}

	private void ShinkCapOff()
	{
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine(WaterEarnCheck());
	}

	/// <summary>
	/// [0] means the tap is on and [1] means the cap is in. Both true fills the sink. Cap out
	/// drains it. Tap off with the cap in matches neither branch, so the water stays as it is.
	/// </summary>
	private bool[] waterEarn = new bool[2];
	private IEnumerator WaterEarnCheck()
	{
		if(waterEarn[0] && waterEarn[1])
		{
			// This runs only from exactly empty, so a sink that is already full is not refilled.
			// The tap and cap colliders are off during the fade, so taps cannot interrupt it.
			if(sink_cap_sprite.color.a == 0.0f)
			{
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;

				AudioController.Play("水たまる");

				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;

				while(diff <= interval)
				{
					// diff is updated before the lerp, so the last pass has t ≥ 1. Mathf.Lerp
					// clamps t and writes exactly 1. Example: diff 0.5 gives alpha 0.5.
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
					sink_cap_sprite.color = new Color(1.0f,1.0f,1.0f,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
		else if(!waterEarn[1])
		{
			// Drains only from exactly full. The last pass clamps to exactly 0 for the same reason
			// as the fill loop.
			if(sink_cap_sprite.color.a == 1.0f)
			{
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;

				AudioController.Play("水流す");

				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				
				while(diff <= interval)
				{
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
					sink_cap_sprite.color = new Color(1.0f,1.0f,1.0f,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
	}

	/// <summary>
	/// Both coroutines start on the same tap and run in parallel.
	/// </summary>
	private void CodeAction()
	{
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}

	/// <summary>
	/// Pulses the scale up to 1.02 over 0.05 s and back down over another 0.05 s.
	/// </summary>
	private IEnumerator ToiletCodeScale()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.0f, 1.02f, diff / interval);
			toilet_code.transform.localScale = new Vector3(value,value,1.0f);
			yield return null;
		}
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.02f, 1.0f, diff / interval);
			toilet_code.transform.localScale = new Vector3(value,value,1.0f);
			yield return null;
		}
	}

	/// <summary>
	/// Sequence: fade in water[1] over 0.5 s, hold 0.5 s, fade both out over 1.5 s, collapse
	/// water[0], wait 0.8 s, then grow and fade water[0] back in over 0.6 s. The code collider
	/// stays off throughout, so a flush cannot restart mid-way.
	/// </summary>
	private IEnumerator ToiletWaterAnime()
	{
		AudioController.Play("トイレの水流す");
		toilet_code.collider2D.enabled = false;


		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
			toilet_water[1].color = new Color(1.0f,1.0f,1.0f,alpha);
			yield return null;
		}
		yield return new WaitForSeconds(interval);

		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
			toilet_water[0].color = new Color(1.0f,1.0f,1.0f,alpha);
			toilet_water[1].color = new Color(1.0f,1.0f,1.0f,alpha);
			yield return null;
		}
		toilet_water[0].transform.localScale = Vector3.zero;

		yield return new WaitForSeconds(0.8f);

		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
			float scale = Mathf.Lerp(0.0f, target, diff / interval);
			toilet_water[0].color = new Color(1.0f,1.0f,1.0f,alpha);
			toilet_water[0].transform.localScale = new Vector3(scale,scale,1.0f);
			yield return null;
		}
		// Sets the exact final scale after the loop.
		toilet_water[0].transform.localScale = new Vector3(target,target,1.0f);

		yield return null;
		toilet_code.collider2D.enabled = true;
	}

	private void CoverOn()
	{
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(true);
		toilet_cover[1].SetActive(false);
	}

	private void CoverOff()
	{
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(false);
		toilet_cover[1].SetActive(true);
	}

	// ポップアップ画面表示
	private void ChairUp(){
	}
	private void Chair2Up(){
		AudioController.Play("いすアップ");
	}
	private void TableUp(){
	}
	private void TableCenterUp(){
	}
	private void TableLeftUp(){
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}
	private void TableRightUp(){
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}
	private void TableTopUp(){
	}
	private void TrushUp(){
		AudioController.Play("ゴミ箱アップ");
		ui.TextDisp(2);
	}
	private void SinkUp(){
	}
	private void ToiletUp(){
	}
	private void TankUp(){
	}
	private void PipeUp(){
	}
	private void WindowUp(){
		ui.TextDisp(7);
	}
	private void Bed_B_Up(){
		ui.TextDisp(10);
	}
	private void Bed_T_Up(){
	}
	private void HoleUp(){
	}
	private void Hole2Tap(){
		ui.TextDisp(9);
	}

	// UIPopUpDisp
	private void PosterUp(){
		ui.TextDisp(137);
	}
	private void PipeUpObjDisp(){
	}

	private void PlateUp(){
	}
	
	private void HintTap(){
		ui.TextDisp(138);

	}
	
	// ステージ内アイテムを使用する時
	private void ItemPlateAction(){
		if(ItemPlate.GetCurrentSpriteDef().name == "item_metal_plate_01")
		{
			ItemPlate.SetSprite("item_metal_plate_02");
			ui.TextDisp(136);
		}
		else
		{
			ItemPlate.SetSprite("item_metal_plate_01");
		}
	}
	/// <summary>
	/// Runs only if a selected toolbar slot holds the rasp paper. It removes the paper and tool 01,
	/// grants tool 02, and shows it as the item in hand.
	/// </summary>
	private void RectAction(){
		bool useflg = false;
		for(int i = 0; i < toolT.ItemPushFlg.Length; ++i)
		{
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_rasp_paper"){useflg = true;}
		}
		if(useflg)
		{
			ui.ItemDelete("item_box_rasp_paper");
			ui.ItemDelete("item_box_l_tool_01");
			toolT.ItemGet("item_box_l_tool_02");
			AudioController.Play("ヤスリ");

			// Finds the slot by sprite name after ItemGet, then marks it pressed and raised with
			// the selected box sprite, as if the player had chosen it.
			for(int i = 0; i < toolT.ItemPushFlg.Length; ++i)
			{
				if(toolT.SpriteName[i] == "item_box_l_tool_02")
				{
					toolT.ItemPushFlg[i] = true;
					toolT.ItemUpFlg[i]   = true;
					toolT.UseItemBox[i].spriteName = "item_box_02";
				}
			}
			ui.GimmicItemDisp("item_box_l_tool_02");

			ui.TextDisp(131);
		}
	}
	// アイテムを手に入れる時
	private void ItemGet0(){
		Item[0].SetActive(false);
		ui.ItemGet("item_box_rasp_paper");
		ui.TextDisp(132);
	}
	private void ItemGet1(){
		Item[1].SetActive(false);
		ui.ItemGet("item_box_l_tool_01");

		ui.TextDisp(130);
	}
	/// <summary>
	/// Checks run in priority order. Holding tool 01 only shows text 133. Holding tool 02 uses it
	/// up and removes the Nail. Otherwise the plate is granted only once the Nail is gone, so
	/// getting it takes one tap with the tool and a later tap without it.
	/// </summary>
	private void ItemGet2(){
		bool useflg = false;
		bool getflg = false;
		for(int i = 0; i < toolT.ItemPushFlg.Length; ++i)
		{
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_l_tool_02"){useflg = true;}
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_l_tool_01"){getflg = true;}
		}
		if(getflg)
		{
			ui.TextDisp(133);
			return;
		}
		if(useflg)
		{
			AudioController.Play("蛇口");
			ui.ItemDelete("item_box_l_tool_02");
			Nail.SetActive(false);
			return;
		}
		if(!Nail.activeSelf)
		{
			ui.ItemGet("item_box_metal_plate_01");
			Item[2].SetActive(false);
			Plate.SetActive(false);
			ui.TextDisp(135);
		}
	}


	/// <summary>
	/// Trims only trailing newlines, spaces and ideographic spaces (U+3000). For example, "713 \n"
	/// becomes "713", but leading characters are kept.
	/// </summary>
	public void	OnAnswerInput(string text)
	{
		ClearString = text.TrimEnd(new char[]{'\n', ' ', '\u3000'});
	}
	private void GimmicItemUnUse(string ItemBoxName)
	{
	}
}
