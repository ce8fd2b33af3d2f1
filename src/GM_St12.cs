using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the state of one room: Start binds every tappable object to a handler. Three puzzles share
/// the fields below: the sink fill and drain, the toilet flush, and combining items in the toolbar.
/// The six-digit dial code sets ClearFlg, and only then will the door slide open.
/// </summary>
public class GM_St12 : MonoBehaviour
{
	[SerializeField]
	private NGUIManager ui;

	[SerializeField]
	private StageGroup stage_group;

	[SerializeField]
	private GimmicGroup gimmic_group;

	[SerializeField]
	private GimmicItemGroup gimmic_item_group;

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
	/// Rest position of the tank cover, captured in Start. TankCoverAction compares the live
	/// position against it to decide whether to open or close, so anything else that moves the
	/// cover also flips that toggle.
	/// </summary>
	private Vector3 tank_coverpos;

	[SerializeField]
	private SpriteRenderer[] bed_sheets;

	[SerializeField]
    private GameObject bed_pillow;

	/// <summary>
	/// Rest position of the pillow, captured in Start and used by PillowAction the same way
	/// tank_coverpos is used for the tank cover.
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
    private GameObject Clear;

	[SerializeField]
	private Animation Door;

	/// <summary>
	/// Set only by a correct code in ClearCheck. DoorTap reads it to choose between the opening and
	/// the refusing animation.
	/// </summary>
	private bool ClearFlg;

	[SerializeField]
	private GameObject[] Item;

	[SerializeField]
	private GameObject[] Book;

	[SerializeField]
	private SpriteRenderer Memo;

    [SerializeField]
	private GameObject[] Dial;

	[SerializeField]
	private tk2dSprite[] TenkeyLamp;

	[SerializeField]
	private GameObject Tenkey;

	[SerializeField]
	private GameObject[] Hidden;

	[SerializeField]
    private GameObject Text;

    [SerializeField]
    private GameObject TextCloseBtn;

    [SerializeField]
    private GameObject UpCloseBtn;

    /// <summary>
    /// Count of digits entered so far, from 0 to ClearNum.Length. It is also the index of the slot
    /// the next dial press writes to. A wrong code resets it to 0.
    /// </summary>
    private int TenkeyCnt;

	/// <summary>
	/// Slot 0 is true while the tap runs and slot 1 is true while the cap is in. Both start false,
	/// matching the initial scene set up in Start. WaterEarnCheck reads both slots to decide
	/// whether to fill, drain or do nothing.
	/// </summary>
	private bool[] waterEarn = new bool[2];

    /// <summary>
    /// Digits entered so far. The slots start null and are reset to empty strings after a wrong
    /// code, so a partly entered code never matches.
    /// </summary>
    private string[] ClearNum = new string[6];

    /// <summary>
    /// ClearCheck walks ClearNum.Length and indexes this array in step with it, so it must be at
    /// least as long as ClearNum.
    /// </summary>
    private string[] AnswerNum = new string[6]
    {
        "1",
        "0",
        "1",
        "0",
        "1",
        "0"
    };

    // Start is called before the first frame update
    private void Start()
	{
		AudioController.Play("ステージ開始");
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		// Plain assignment replaces any handler the event held before, so each object name maps to
		// exactly one method. The names must match the objects in each group.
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
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		gimmic_group.GetGimmicEvent("Book0").DownEvent = BookChange;
		gimmic_group.GetGimmicEvent("Book1").DownEvent = BookItemUse;
		gimmic_group.GetGimmicEvent("Memo").DownEvent = MemoAction;
		// Both item-view handlers lead to PenChange: tapping the pencil while the cutter is
		// selected, or tapping the cutter while the pencil is selected.
		gimmic_item_group.GetGimmicEvent("pen0").DownEvent = PenCheck0;
		gimmic_item_group.GetGimmicEvent("cutter").DownEvent = PenCheck1;
		gimmic_group.GetGimmicEvent("Dial0").DownEvent = TenkeyPush0;
		gimmic_group.GetGimmicEvent("Dial1").DownEvent = TenkeyPush1;
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;
		// Puts the scene in its starting state: cap out, water off, first toilet cover image and
		// first book page hidden, and the hole shut. This matches waterEarn starting all false.
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
        toilet_cover[0].SetActive(false);
        tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);
		Book[1].SetActive(false);
		// Restores hidden items collected earlier. A missing key falls back to "none", so that
		// object keeps whatever active state the scene authored.
		for (int i = 0; i < Hidden.Length; i++)
		{
			if (PlayerPrefs.GetString("HiddenItem_" + i, "none") == "get")
			{
				Hidden[i].SetActive(true);
			}
		}
	}

	private void PopUpDisp0()
	{
		PopUpDisp("Green");
	}

	private void PopUpDisp1()
	{
		PopUpDisp("Prison");
	}

	private void PopUpDisp2()
	{
		PopUpDisp("Brain");
	}

	private void PopUpDisp3()
	{
		PopUpDisp("Maze");
	}

	private void PopUpDisp(string app_name)
	{
		ui.BtnPopupPush(app_name);
	}

	private void ClearTap()
	{
		// The collider is turned off first so that repeated taps cannot start ClearAnime more than
		// once.
		Clear.collider2D.enabled = false;
		StartCoroutine(ClearAnime());
	}

	private IEnumerator ClearAnime()
	{
        Debug.Log("あとで乱数");
		// The result of GameObject.Find is used directly, so an object with this exact name must
		// be in the scene when the clear sequence runs.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		yield return new WaitForSeconds(0.3f);
		// The banner swap only happens when an ad manager exists, but ui.RectangleDisp runs either
		// way after the 0.3 second wait.
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}
		ui.RectangleDisp();
	}

	private void DoorTap()
	{
		// The collider is disabled on both paths. DoorCloseEnd is the only place that turns it
		// back on, so further taps are ignored until that runs.
		Door.gameObject.collider2D.enabled = false;
		if (ClearFlg)
		{
			Door.Play("DoorSlide");
			AudioController.Play("ドアクリア");
			return;
		}
		Door.Play("DoorNo");
		ui.TextDisp(0);
		AudioController.Play("ドア揺らす");
	}

	/// <summary>
	/// Stops the door animation and reveals the Clear object, whose tap starts ClearTap.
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

	private void TenkeyPush0()
	{
		// A dial press first dismisses any open message and swaps the close buttons back, so
		// entering a digit also closes the text.
		if (Text.activeSelf)
		{
			Text.SetActive(false);
			TextCloseBtn.SetActive(false);
			UpCloseBtn.SetActive(true);
		}
		AudioController.Play("テンキーボタン");
		// This guard keeps the write inside ClearNum. Example: with five digits entered, TenkeyCnt
		// is 5. This press writes slot 5, the count becomes 6, and the check below runs ClearCheck
		// on the same press.
		if (TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "0";
			TenkeyCnt++;
		}
		if (TenkeyCnt == ClearNum.Length)
		{
			ClearCheck();
		}
	}

	/// <summary>
	/// Same as TenkeyPush0 but records "1". The two methods must stay in step.
	/// </summary>
	private void TenkeyPush1()
	{
		if (Text.activeSelf)
		{
			Text.SetActive(false);
			TextCloseBtn.SetActive(false);
			UpCloseBtn.SetActive(true);
		}
		AudioController.Play("テンキーボタン");
		if (TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "1";
			TenkeyCnt++;
		}
		if (TenkeyCnt == ClearNum.Length)
		{
			ClearCheck();
		}
	}

	/// <summary>
	/// Counts the slots where the entry equals the answer and succeeds only when every slot
	/// matches. For example, 1,0,1,0,1,0 gives a count of 6 and clears, while 1,0,1,0,1,1 gives 5
	/// and resets.
	/// </summary>
	private void ClearCheck()
	{
		int count = 0;
		for (int i = 0; i < ClearNum.Length; i++)
		{
			if (ClearNum[i] == AnswerNum[i])
			{
				count++;
			}
		}
		if (count == ClearNum.Length)
		{
			AudioController.Play("テンキークリア");
			Tenkey.collider2D.enabled = false;
			for (int j = 0; j < Dial.Length; j++)
			{
				// The implicit bool of a Unity object skips dials that have no 2D collider.
				if (Dial[j].collider2D)
				{
					Dial[j].collider2D.enabled = false;
				}
			}
			// Success disables the keypad and the dials so no further digits can be entered, then
			// sets the lamp sprites and ClearFlg.
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			ClearFlg = true;
		}
		else
		{
			// On failure both the count and the buffer are reset, so the next press starts a fresh
			// six-digit entry.
			TenkeyCnt = 0;
			for (int k = 0; k < ClearNum.Length; k++)
			{
				ClearNum[k] = string.Empty;
			}
			AudioController.Play("テンキーエラー");
			ui.TextDisp(157);
		}
	}

	private void TenkeyUp()
	{
	}

	private void HoleCoverTap()
	{
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}

	private void PillowAction()
	{
		// Unity's Vector3 equality uses a small tolerance, so this is a near-equality test. At
		// rest, a tap lifts the pillow to y = 3.7; the next tap puts it back at the saved
		// position.
		if (bed_pillowpos == bed_pillow.transform.localPosition)
		{
			Vector3 localPosition = bed_pillow.transform.localPosition;
			localPosition.y = 3.7f;
			bed_pillow.transform.localPosition = localPosition;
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
		// At rest, the tap lifts the cover to y = 1.58 and tilts it to 355 degrees. It also shows
		// Item[1] and makes it tappable. Tapping again restores the pose and hides the item.
		if (tank_coverpos == tank_cover.transform.localPosition)
		{
			Vector3 localPosition = tank_cover.transform.localPosition;
			localPosition.y = 1.58f;
			tank_cover.transform.localPosition = localPosition;
			tank_cover.transform.localRotation = Quaternion.Euler(0f, 0f, 355f);
			Item[1].renderer.enabled = true;
			Item[1].collider2D.enabled = true;
		}
		else
		{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			Item[1].renderer.enabled = false;
			Item[1].collider2D.enabled = false;
		}
	}

	/// <summary>
	/// Flips the water and waterEarn[0] together, then lets WaterEarnCheck decide whether the basin
	/// changes.
	/// </summary>
	private void TapAction()
	{
		AudioController.Play("蛇口");
		if (sink_water.activeSelf)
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

	/// <summary>
	/// Puts the cap in. With the tap already running, this starts the fill.
	/// </summary>
	private void ShinkCapOn()
	{
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		waterEarn[1] = true;
		StartCoroutine(WaterEarnCheck());
	}

	/// <summary>
	/// Takes the cap out. With the basin full, this starts the drain even while the tap is still
	/// running.
	/// </summary>
	private void ShinkCapOff()
	{
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine(WaterEarnCheck());
	}

	/// <summary>
	/// Fills only when the tap runs, the cap is in and the basin alpha is exactly 0. Drains only
	/// when the cap is out and the alpha is exactly 1. Any other state returns at once. Example:
	/// cap in, tap on fills the basin. Tap off with the cap in keeps it full. Pulling the cap then
	/// drains it.
	/// </summary>
	private IEnumerator WaterEarnCheck()
	{
		if (waterEarn[0] && waterEarn[1])
		{
			if (sink_cap_sprite.color.a != 0f)
			{
				yield break;
			}
			// The tap and both cap colliders are off for the whole one-second fade, so the inputs
			// cannot change while the alpha is between 0 and 1.
			sink_tap.collider2D.enabled = false;
			sink_cap[0].collider2D.enabled = false;
			sink_cap[1].collider2D.enabled = false;
			AudioController.Play("水たまる");
			float starttime = Time.timeSinceLevelLoad;
			float diff = Time.timeSinceLevelLoad - starttime;
			float interval = 1f;
			// The last pass runs with diff past the interval. Because Mathf.Lerp clamps t to the
			// range 0 to 1, the alpha ends at exactly 1, which the exact alpha tests above depend
			// on.
			while (diff <= interval)
			{
				diff = Time.timeSinceLevelLoad - starttime;
				float alpha = Mathf.Lerp(0f, 1f, diff / interval);
				sink_cap_sprite.color = new Color(1f, 1f, 1f, alpha);
				yield return null;
			}
			sink_tap.collider2D.enabled = true;
			sink_cap[0].collider2D.enabled = true;
			sink_cap[1].collider2D.enabled = true;
		}
		else
		{
			if (waterEarn[1])
			{
				yield break;
			}
			if (sink_cap_sprite.color.a != 1f)
			{
				yield break;
			}
			sink_tap.collider2D.enabled = false;
			sink_cap[0].collider2D.enabled = false;
			sink_cap[1].collider2D.enabled = false;
			AudioController.Play("水流す");
			float starttime = Time.timeSinceLevelLoad;
			float diff = Time.timeSinceLevelLoad - starttime;
			float interval = 1f;
			while (diff <= interval)
			{
				diff = Time.timeSinceLevelLoad - starttime;
				// This fade clamps the same way and ends at exactly 0, so a later fill passes its
				// alpha test.
				float alpha = Mathf.Lerp(1f, 0f, diff / interval);
				sink_cap_sprite.color = new Color(1f, 1f, 1f, alpha);
				yield return null;
			}
			sink_tap.collider2D.enabled = true;
			sink_cap[0].collider2D.enabled = true;
			sink_cap[1].collider2D.enabled = true;
		}
	}

	private void CodeAction()
	{
		// Both coroutines run side by side: a short pulse of the handle and the longer flush
		// sequence.
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}

	/// <summary>
	/// Grows the handle to 1.02 over 0.05 seconds, then shrinks it back. The clamped Lerp leaves
	/// the scale at exactly 1.
	/// </summary>
	private IEnumerator ToiletCodeScale()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1f, 1.02f, diff / interval);
			toilet_code.transform.localScale = new Vector3(value, value, 1f);
			yield return null;
		}
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.02f, 1f, diff / interval);
			toilet_code.transform.localScale = new Vector3(value, value, 1f);
			yield return null;
		}
	}

	/// <summary>
	/// Runs in phases: fade in water[1] over 0.5 s, hold 0.5 s, fade both out over 1.5 s, collapse
	/// water[0], wait 0.8 s, then regrow water[0] over 0.6 s. That totals about 3.9 s, during which
	/// the handle's collider is off. It ends with water[1] invisible and water[0] fully opaque.
	/// </summary>
	private IEnumerator ToiletWaterAnime()
	{
		AudioController.Play("トイレの水流す");
		toilet_code.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f, 1f, diff / interval);
			toilet_water[1].color = new Color(1f, 1f, 1f, alpha);
			yield return null;
		}
		yield return new WaitForSeconds(interval);
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1f, 0f, diff / interval);
			toilet_water[0].color = new Color(1f, 1f, 1f, alpha);
			toilet_water[1].color = new Color(1f, 1f, 1f, alpha);
			yield return null;
		}
		toilet_water[0].transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(0.8f);
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f, 1f, diff / interval);
			float scale = Mathf.Lerp(0f, target, diff / interval);
			toilet_water[0].color = new Color(1f, 1f, 1f, alpha);
			toilet_water[0].transform.localScale = new Vector3(scale, scale, 1f);
			yield return null;
		}
		// Sets the exact target scale after the loop, so the end state never depends on frame
		// timing.
		toilet_water[0].transform.localScale = new Vector3(target, target, 1f);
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

	private void ChairUp()
	{
	}

	private void Chair2Up()
	{
		AudioController.Play("いすアップ");
	}

	private void TableUp()
	{
	}

	private void TableCenterUp()
	{
	}

	private void TableLeftUp()
	{
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}

	private void TableRightUp()
	{
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}

	private void TableTopUp()
	{
	}

	private void TrushUp()
	{
		AudioController.Play("ゴミ箱アップ");
		ui.TextDisp(2);
	}

	private void SinkUp()
	{
	}

	private void ToiletUp()
	{
	}

	private void TankUp()
	{
	}

	private void PipeUp()
	{
	}

	private void WindowUp()
	{
		ui.TextDisp(7);
	}

	private void Bed_B_Up()
	{
		ui.TextDisp(10);
	}

	private void Bed_T_Up()
	{
	}

	private void HoleUp()
	{
	}

	private void Hole2Tap()
	{
		ui.TextDisp(9);
	}

	private void PosterUp()
	{
		ui.TextDisp(11);
	}

	private void PipeUpObjDisp()
	{
	}

	private void BookChange()
	{
		AudioController.Play("本開く");
		Book[0].SetActive(false);
		Book[1].SetActive(true);
	}

	/// <summary>
	/// Acts only when a selected toolbar slot holds the sharpened pencil. It then removes the
	/// pencil and disables the book's collider, so the memo can only be written once.
	/// </summary>
	private void BookItemUse()
	{
		bool pushed = false;
		// Iterates over ItemPushFlg but also indexes SpriteName, so the two arrays are parallel
		// and SpriteName must be at least as long.
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if (toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_pencil_02")
			{
				pushed = true;
			}
		}
		if (pushed)
		{
			toolT.ItemDelete("item_box_pencil_02");
			Book[1].collider2D.enabled = false;
			StartCoroutine(MemoDisp());
		}
	}

	/// <summary>
	/// Fades the memo in over 0.5 seconds. Its collider and the message come only after the fade,
	/// so the memo cannot be tapped while it is half drawn.
	/// </summary>
	private IEnumerator MemoDisp()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		AudioController.Play("鉛筆書く");
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0f, 1f, diff / interval);
			Memo.color = new Color(1f, 1f, 1f, alpha);
			yield return null;
		}
		Memo.collider2D.enabled = true;
		ui.TextDisp(65);
	}

	private void MemoAction()
	{
	}

	private void PenCheck0()
	{
		bool pushed = false;
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if (toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_cutter")
			{
				pushed = true;
			}
		}
		if (pushed)
		{
			PenChange();
		}
	}

	private void PenCheck1()
	{
		bool pushed = false;
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if (toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_pencil_01")
			{
				pushed = true;
			}
		}
		if (pushed)
		{
			PenChange();
		}
	}

	/// <summary>
	/// Swaps both source items for the sharpened pencil. It then marks every slot now showing that
	/// pencil as selected and raised, with the highlighted box sprite, so it is ready to use on the
	/// book.
	/// </summary>
	private void PenChange()
	{
		toolT.ItemDelete("item_box_cutter");
		toolT.ItemDelete("item_box_pencil_01");
		toolT.ItemGet("item_box_pencil_02");
		AudioController.Play("鉛筆削る");
		for (int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if (toolT.SpriteName[i] == "item_box_pencil_02")
			{
				toolT.ItemPushFlg[i] = true;
				toolT.ItemUpFlg[i] = true;
				toolT.UseItemBox[i].spriteName = "item_box_02";
			}
		}
		ui.GimmicItemDisp("item_box_pencil_02");
		ui.TextDisp(64);
	}

	/// <summary>
	/// Deactivating the pickup before adding the item to the inventory means it cannot be collected
	/// twice.
	/// </summary>
	private void ItemGet0()
	{
		Item[0].SetActive(false);
		ui.ItemGet("item_box_pencil_01");
		ui.TextDisp(63);
	}

	/// <summary>
	/// Item[1] is only visible and tappable while the tank cover is open. Deactivating it removes
	/// it for good, even if the cover toggles again.
	/// </summary>
	private void ItemGet1()
	{
		Item[1].SetActive(false);
		ui.ItemGet("item_box_cutter");
		ui.TextDisp(66);
	}

	private void GimmicItemUnUse(string ItemBoxName)
	{
	}
}
