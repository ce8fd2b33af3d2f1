/*
 * Runs the puzzle gimmicks of one escape-room stage and holds their shared state. Start assigns a
 * handler to each named object's DownEvent on the three groups, sets starting visibility and
 * positions, and re-shows hidden items saved in PlayerPrefs. The four keypad buttons fill ClearNum
 * in order, and after six presses ClearCheck compares it with AnswerNum; a full match sets
 * ClearFlg, which DoorTap reads to choose between opening the door and refusing. The tap and cap
 * handlers share the two-flag waterEarn array with the WaterEarnCheck coroutine, and the compass
 * handlers read and change toolbar selection state on toolT.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ギミック管理クラス
/// </summary>
public class GM_St16 : MonoBehaviour 
{
	/// <summary>NGUI管理クラス</summary>
	[SerializeField] private NGUIManager ui;
	[SerializeField] private StageGroup stage_group;
	[SerializeField] private GimmicGroup gimmic_group;
	[SerializeField] private GimmicItemGroup gimmic_item_group;
	
	[SerializeField] private GameObject sink_tap;
	[SerializeField] private GameObject[] sink_cap;
	[SerializeField] private GameObject sink_water;
	[SerializeField] private SpriteRenderer sink_cap_sprite;
	
	[SerializeField] private GameObject toilet_code;
	[SerializeField] private GameObject[] toilet_cover;
	[SerializeField] private SpriteRenderer[] toilet_water;

	[SerializeField] private GameObject tank_cover;
	/// <summary>
	/// Resting position of the tank cover, captured in Start before anything moves it;
	/// TankCoverAction treats "equal to this" as closed.
	/// </summary>
	private Vector3 tank_coverpos;

	[SerializeField] private SpriteRenderer[] bed_sheets;
	
	[SerializeField] private GameObject bed_pillow;
	/// <summary>
	/// Resting position of the pillow, captured in Start; PillowAction toggles against it.
	/// </summary>
	private Vector3 bed_pillowpos;
	
	[SerializeField] private GameObject hole;
	[SerializeField] private GameObject hole_cover;
	
	[SerializeField] private NGUI_Toolbar_T toolT;
	[SerializeField] private NGUI_Toolbar_B toolB;

//クリアドアアクション
	[SerializeField] private GameObject Clear;
	[SerializeField] private Animation     Door;
	/// <summary>
	/// Set only by ClearCheck when the whole code matches; until then DoorTap plays the refusal
	/// animation.
	/// </summary>
	private bool ClearFlg;

//鍵を拡大して持つためのアイテム取得
	[SerializeField] private GameObject[] Item;
	[SerializeField] private tk2dSprite     Block;
	[SerializeField] private GameObject Needlle1;
	/// <summary>
	/// Z angles in degrees, indexed by toolB.StageState in StageArrow: state 0 gives 90 and state 3
	/// gives 0. A state outside 0..3 throws IndexOutOfRangeException.
	/// </summary>
	private int[] NeedlleRote = {90,180,270,0};
//テンキーアクション
	[SerializeField] private GameObject[] Dial;
	[SerializeField] private tk2dSprite[]  TenkeyLamp;
	[SerializeField] private GameObject    Tenkey;
	/// <summary>
	/// Number of digits entered so far, from 0 to ClearNum.Length; it goes back to 0 only after a
	/// wrong code.
	/// </summary>
	private int TenkeyCnt;
	/// <summary>
	/// Entry buffer filled left to right by the TenkeyPush handlers; entries stay null until
	/// written and become empty strings after a wrong attempt.
	/// </summary>
	private string[] ClearNum = new string[6];
	/// <summary>
	/// Compared position by position with ClearNum, so the buttons must be pressed in this order:
	/// 2,1,1,0,3,2.
	/// </summary>
	private string[]   AnswerNum = {"2","1","1","0","3","2"};

	[SerializeField] private GameObject[] Hidden;

//発展ボタンが押されてポップアップ表示
	[SerializeField] private GameObject    Text;
	[SerializeField] private GameObject    TextCloseBtn;
	[SerializeField] private GameObject    UpCloseBtn;
	
    void Start() 
    {

        AudioController.Play("ステージ開始");
		
		//広告表示
		if( Singleton<AdManager>.Instance != null ) {
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		
		// Each name is looked up on its group and that object's DownEvent is replaced with the
		// handler; the same handler may be assigned to several names, as HintTap is below.
		stage_group.GetGimmicEvent("Chair").DownEvent = ChairUp;
		gimmic_group.GetGimmicEvent("Chair2").DownEvent = Chair2Up;

		stage_group.GetGimmicEvent("Table").DownEvent = TableUp;
		gimmic_group.GetGimmicEvent("TableCenter").DownEvent = TableCenterUp;
		gimmic_group.GetGimmicEvent("TableLeft").DownEvent = TableLeftUp;
		gimmic_group.GetGimmicEvent("TableRight").DownEvent = TableRightUp;
		gimmic_group.GetGimmicEvent("TableTop").DownEvent = TableTopUp;

		stage_group.GetGimmicEvent("Trush").DownEvent = TrushUp;

		stage_group.GetGimmicEvent("Sink").DownEvent = SinkUp;
		gimmic_group.GetGimmicEvent("Tap").DownEvent = TapAction;
		gimmic_group.GetGimmicEvent("Cap0").DownEvent = ShinkCapOff;
		gimmic_group.GetGimmicEvent("Cap1").DownEvent = ShinkCapOn;

		stage_group.GetGimmicEvent("Toilet").DownEvent = ToiletUp;
		gimmic_group.GetGimmicEvent("Code").DownEvent = CodeAction;
		gimmic_group.GetGimmicEvent("Cover0").DownEvent = CoverOff;
		gimmic_group.GetGimmicEvent("Cover1").DownEvent = CoverOn;

		stage_group.GetGimmicEvent("Tank").DownEvent = TankUp;
		gimmic_group.GetGimmicEvent("TankCover").DownEvent = TankCoverAction;

		stage_group.GetGimmicEvent("Pipe").DownEvent = PipeUp;

		stage_group.GetGimmicEvent("Window").DownEvent = WindowUp;

		stage_group.GetGimmicEvent("Bed_B").DownEvent = Bed_B_Up;
		stage_group.GetGimmicEvent("Bed_T").DownEvent = Bed_T_Up;
		gimmic_group.GetGimmicEvent("Sheet0").DownEvent = BedSheetsOn;
		gimmic_group.GetGimmicEvent("Sheet1").DownEvent = BedSheetsOff;

		stage_group.GetGimmicEvent("Pillow").DownEvent = PillowAction;

		stage_group.GetGimmicEvent("Hole").DownEvent = HoleUp;
		gimmic_group.GetGimmicEvent("HoleCover").DownEvent = HoleCoverTap;
		gimmic_group.GetGimmicEvent("Hole2").DownEvent = Hole2Tap;

		//鍵取得
		gimmic_group.GetGimmicEvent("Block").DownEvent = BlockTap;
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
		gimmic_item_group.GetGimmicEvent("Compass").DownEvent = CompassDokking0;
		gimmic_item_group.GetGimmicEvent("Needlle").DownEvent = CompassDokking1;
		gimmic_item_group.GetGimmicEvent("Needlle1").DownEvent = CompassNeedlleTap;

		//テンキー
		stage_group.GetGimmicEvent("Poster").DownEvent = PosterUp;
		stage_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;
		gimmic_group.GetGimmicEvent("Dial0").DownEvent = TenkeyPush0;
		gimmic_group.GetGimmicEvent("Dial1").DownEvent = TenkeyPush1;
		gimmic_group.GetGimmicEvent("Dial2").DownEvent = TenkeyPush2;
		gimmic_group.GetGimmicEvent("Dial3").DownEvent = TenkeyPush3;

		//クリア
		stage_group.GetGimmicEvent("Door").DownEvent = DoorTap;
		stage_group.GetGimmicEvent("Clear").DownEvent = ClearTap;
		
		//細かいヒントの発動
		stage_group.GetGimmicEvent("Hint0").DownEvent = HintTap;
		stage_group.GetGimmicEvent("Hint1").DownEvent = HintTap;
		gimmic_group.GetGimmicEvent("Hint3").DownEvent = HintTap;
		gimmic_group.GetGimmicEvent("Hint4").DownEvent = HintTap;
		
		//発展ボタンのポップアップ
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;

		// Starting state: the first cap variant, the water and the first toilet cover are hidden.
		// waterEarn starts all false, which matches the water being off here.
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);	
		// Positions are read after the handlers are set but before any tap can move the objects,
		// so they hold the scene's original layout.
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);
		Item[2].SetActive(false);

		//前回とっていた隠しアイテム発見
        for (int i = 0; i < Hidden.Length; ++i)
         {
             // Keys are "HiddenItem_0", "HiddenItem_1" and so on. A missing key returns "none",
             // which leaves that object in its scene state; only "get" activates it.
             if (PlayerPrefs.GetString("HiddenItem_" + i, "none") == "get")
             {
                 Hidden[i].SetActive(true);
             }
         }
	}
	
	//発展ボタンのポップアップ起動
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
	/// All four popup buttons funnel here and pass their name to the UI manager.
	/// </summary>
	void PopUpDisp(string app_name)
	{
		ui.BtnPopupPush(app_name);
	}

	//クリアしたら
	void ClearTap()
	{
		// The collider is switched off first so a second tap cannot start another ClearAnime.
		Clear.collider2D.enabled=false;
		StartCoroutine(ClearAnime());
	}
	IEnumerator ClearAnime()
	{
		Debug.Log("あとで乱数");
		//save
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		// Waits 0.3 seconds after saving, then swaps the top banner for the rectangle ad and shows
		// the UI's rectangle display.
		yield return new WaitForSeconds(0.3f);
		if( Singleton<AdManager>.Instance != null ) {
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow( string.Empty );
		}
		ui.RectangleDisp();
	}

	//ドア最後のギミック
	void DoorTap()
	{
		// The door stops taking taps in both branches; DoorCloseEnd turns it back on after a
		// refusal, while DoorOpenEnd leaves it off and shows Clear.
		Door.gameObject.collider2D.enabled=false;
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
	void DoorOpenEnd()
	{
		Door.Stop();
		Clear.SetActive(true);
	}
	void DoorCloseEnd()
	{
		Door.Stop();
		Door.gameObject.collider2D.enabled=true;
	}

	//テンキーをおす
	void TenkeyPush0()
	{
		// A keypad press closes any open popup text and restores the close button of the zoomed
		// view.
		if(Text.activeSelf)
		{	
			Text.SetActive(false);
			TextCloseBtn.SetActive(false);
			UpCloseBtn.SetActive(true);
		}
		AudioController.Play("テンキーボタン");
		// Writes the digit only while the buffer has room. The press that fills slot 5 raises
		// TenkeyCnt to 6, so the next check calls ClearCheck straight away.
		if(TenkeyCnt!=ClearNum.Length)
		{
			ClearNum[TenkeyCnt]="0";
			TenkeyCnt++;
		}
		if(TenkeyCnt==ClearNum.Length)
		{
			ClearCheck();
		}
	}
	/// <summary>
	/// Same flow as TenkeyPush0, storing "1".
	/// </summary>
	void TenkeyPush1()
	{
		if(Text.activeSelf)
		{	
			Text.SetActive(false);
			TextCloseBtn.SetActive(false);
			UpCloseBtn.SetActive(true);
		}
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt!=ClearNum.Length)
		{
			ClearNum[TenkeyCnt]="1";
			TenkeyCnt++;
		}
		if(TenkeyCnt==ClearNum.Length)
		{
			ClearCheck();
		}
	}
	/// <summary>
	/// Same flow as TenkeyPush0, storing "2".
	/// </summary>
	void TenkeyPush2()
	{
		if(Text.activeSelf)
		{	
			Text.SetActive(false);
			TextCloseBtn.SetActive(false);
			UpCloseBtn.SetActive(true);
		}
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt!=ClearNum.Length)
		{
			ClearNum[TenkeyCnt]="2";
			TenkeyCnt++;
		}
		if(TenkeyCnt==ClearNum.Length)
		{
			ClearCheck();
		}
	}
	/// <summary>
	/// Same flow as TenkeyPush0, storing "3".
	/// </summary>
	void TenkeyPush3()
	{
		if(Text.activeSelf)
		{	
			Text.SetActive(false);
			TextCloseBtn.SetActive(false);
			UpCloseBtn.SetActive(true);
		}
		AudioController.Play("テンキーボタン");
		if(TenkeyCnt!=ClearNum.Length)
		{
			ClearNum[TenkeyCnt]="3";
			TenkeyCnt++;
		}
		if(TenkeyCnt==ClearNum.Length)
		{
			ClearCheck();
		}
	}

	//クリアのチェック
	void ClearCheck()
	{
		// Counts the matching positions; only a count equal to the buffer length counts as solved.
		// For example, 2,1,1,0,3,3 gives 5 and takes the error branch.
		int ans=0;
		for(int i=0;i<ClearNum.Length;i++)
		{
			if(ClearNum[i]==AnswerNum[i])
			{
				ans++;
			}
		}
		if(ans==ClearNum.Length)
		{
			AudioController.Play("テンキークリア");
			Tenkey.collider2D.enabled=false;
			for(int i=0;i<Dial.Length;i++)
			{
				// Dial objects without a 2D collider are skipped.
				if(Dial[i].collider2D)
				{
					Dial[i].collider2D.enabled=false;
				}
			}	
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			// From now on every Door tap takes the opening branch.
			ClearFlg=true;
		}
		else
		{
			AudioController.Play("テンキーエラー");
			// Resets the count and blanks every slot so the next attempt starts again at slot 0.
			TenkeyCnt=0;
			for(int i=0;i<ClearNum.Length;i++)
			{
				ClearNum[i]=string.Empty;
			}
			ui.TextDisp(157);
		}
	}

	//テンキー
	void TenkeyUp()
	{
	}

	//穴の蓋
	void HoleCoverTap()
	{
		// The hole stays inactive from Start until this tap removes its cover.
		ui.TextDisp(8);	
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}
	//枕
	void PillowAction()
	{
		// Unity's Vector3 == compares within a small tolerance. If the pillow is at rest it is
		// raised to local y 3.7, otherwise it snaps back to rest.
		if (bed_pillowpos == bed_pillow.transform.localPosition)
		{
			Vector3 nowpos = bed_pillow.transform.localPosition;
			nowpos.y = 3.7f;
			bed_pillow.transform.localPosition = nowpos;
		}
		else
		{
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}
	
	//ベットシーツをオフする
	void BedSheetsOn()
	{
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
	}
	void BedSheetsOff()
	{
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
	}
	
	//トイレのタンク
	void TankCoverAction()
	{
		AudioController.Play("トイレのタンク開閉");
		// Closed means at the stored position. Opening lifts it to local y 1.58 and tilts it to
		// 355 degrees; any other position counts as open and is reset.
		if (tank_coverpos == tank_cover.transform.localPosition)
		{
			Vector3 nowpos = tank_cover.transform.localPosition;
			nowpos.y = 1.58f;
			tank_cover.transform.localPosition = nowpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,355);
		}
		else
		{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}
	
	void TapAction()
	{
		AudioController.Play("蛇口");
		// Turns the water on or off, stores the state in waterEarn[0] and then lets WaterEarnCheck
		// decide whether the basin fills or drains.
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
	/// <summary>
	/// Sets waterEarn[1] to true; with the water running, the next check fills the basin.
	/// </summary>
	void ShinkCapOn()
	{
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		waterEarn[1] = true;
		StartCoroutine(WaterEarnCheck());
	}
	/// <summary>
	/// Sets waterEarn[1] to false; if the basin is full, the next check drains it.
	/// </summary>
	void ShinkCapOff()
	{
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine(WaterEarnCheck());
	}
	/// <summary>
	/// Slot 0 follows the tap water and slot 1 follows the cap, which the two cap handlers set.
	/// Both start false.
	/// </summary>
	bool[] waterEarn = new bool[2];
	
	/// <summary>
	/// Fills when both flags are true and alpha is exactly 0, and drains when the cap flag is false
	/// and alpha is exactly 1. Any other mix, such as tap off with the cap flag true, changes
	/// nothing. While it fades, the tap and both caps lose their colliders, so the flags cannot
	/// change mid-fade.
	/// </summary>
	IEnumerator WaterEarnCheck()
	{
		//水が出ていて、ふたがあいているとき
		if(waterEarn[0] == true && waterEarn[1] == true)
		{
			if(sink_cap_sprite.color.a == 0)
			{
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play("水たまる");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				// The loop tests the diff from the previous frame, so the last pass runs with diff
				// past the interval. Mathf.Lerp clamps t to 1 there, which leaves alpha at exactly
				// 1 (or exactly 0 when draining), as the equality checks above need.
				while(diff <= interval)
				{
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(0,1,diff/interval);
					sink_cap_sprite.color = new Color(1,1,1,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
		//ふたがしまっていて、水がたまっているとき
		else if(waterEarn[1] == false)
		{
			if(sink_cap_sprite.color.a == 1)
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
					float alpha = Mathf.Lerp(1,0,diff/interval);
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
	/// Both coroutines start in the same frame and run side by side: a short pulse of the handle
	/// and the longer water sequence.
	/// </summary>
	void CodeAction()
	{
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}
	/// <summary>
	/// Grows the handle from scale 1 to 1.02 over 0.05 seconds, then shrinks it back over another
	/// 0.05 seconds.
	/// </summary>
	IEnumerator ToiletCodeScale()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1,1.02f,diff/interval);
			toilet_code.transform.localScale = new Vector3(value,value,1);
			yield return null;
		}
		
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.02f,1,diff/interval);
			toilet_code.transform.localScale = new Vector3(value,value,1);
			yield return null; 
		}
	}
	/// <summary>
	/// Timeline: fade water[1] in over 0.5 seconds, hold 0.5, fade both sprites out over 1.5,
	/// collapse water[0] to zero scale, wait 0.8, then grow water[0] back to full alpha and scale
	/// 1.4257 over 0.6. That is about 3.9 seconds, during which the handle's collider is off so a
	/// new flush cannot overlap.
	/// </summary>
	IEnumerator ToiletWaterAnime()
	{
		AudioController.Play("トイレの水流す");
		toilet_code.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0,1,diff/interval);
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		//止まるあいだ
		yield return new WaitForSeconds(interval);
		
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1,0,diff/interval);
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		toilet_water[0].transform.localScale = Vector3.zero;
		//止まるあいだ
		yield return new WaitForSeconds(0.8f);
		
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0,1,diff/interval);
			float scale = Mathf.Lerp(0,target,diff/interval);
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[0].transform.localScale = new Vector3(scale,scale,1);
			yield return null;
		}
		// Sets the final scale directly and waits one more frame before the handle can be tapped
		// again.
		toilet_water[0].transform.localScale = new Vector3(target,target,1);
		yield return null;
		toilet_code.collider2D.enabled = true;
	}
	
	/// <summary>
	/// With this cover state the item under it can't be seen or tapped; CoverOff shows it again.
	/// Item[1] is the one ItemGet1 gives as the screwdriver.
	/// </summary>
	void CoverOn()
	{
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(true);
		toilet_cover[1].SetActive(false);
		Item[1].renderer.enabled = false;
		Item[1].collider2D.enabled = false;
	}
	void CoverOff()
	{
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(false);
		toilet_cover[1].SetActive(true);
		Item[1].renderer.enabled = true;
		Item[1].collider2D.enabled = true;
	}
	
	//いす
	void ChairUp()
	{
		
	}
	void Chair2Up()	
	{
		AudioController.Play("いすアップ");
		
	}
	
			  
	//机
	void TableUp()
	{
	}
	void TableCenterUp()
	{}
	void TableLeftUp()
	{
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}
	void TableRightUp()
	{
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}
	void TableTopUp()
	{
	}

	//ゴミ箱
	void TrushUp()
	{
		AudioController.Play("ゴミ箱アップ");
		ui.TextDisp(2);
	}

	//洗面台
	void SinkUp()
	{
	}

	//トイレ
	void ToiletUp()
	{

	}

	//タンク
	void TankUp()
	{
	}

	//配管
	void PipeUp()
	{
	}

	//窓
	void WindowUp ()
	{	
		ui.TextDisp(7);
	}
	
	//ベット
	void Bed_B_Up()
	{
		ui.TextDisp(10);
	}
	void Bed_T_Up()
	{
	}
	//穴
	void HoleUp()
	{
		
	}
	void Hole2Tap()
	{
		ui.TextDisp(9);
	}
	
	//ポスター
	void PosterUp()
    {
		ui.TextDisp(11);
	}

	void PipeUpObjDisp()
	{
	}

	/// <summary>
	/// Four hint objects share this handler and all show the same text.
	/// </summary>
	void HintTap()
	{
		ui.TextDisp(83);
	}


	/// <summary>
	/// Each pickup hides its scene object and adds its sprite name to the toolbar through
	/// ui.ItemGet.
	/// </summary>
	void ItemGet0()
	{
		Item[0].SetActive(false);
		ui.ItemGet("item_box_compass");
		ui.TextDisp(84);
	}
	void ItemGet1()
	{
		Item[1].SetActive(false);
		ui.ItemGet("item_box_screwdriver_minus");
		ui.TextDisp(87);
	}
	void ItemGet2()
	{
		Item[2].SetActive(false);
		ui.ItemGet("item_box_compass_needlle");
		ui.TextDisp(84);
	}
	/// <summary>
	/// Acts only when a toolbar slot is selected and holds the screwdriver; otherwise the tap does
	/// nothing. On success the block's sprite and collider change, Item[2] is revealed for
	/// ItemGet2, and the screwdriver is used up.
	/// </summary>
	void BlockTap()
	{
		bool _Use = false; 
		for (int i = 0; i < toolT.ItemPushFlg.Length; ++i)
		{
            if (toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_screwdriver_minus")
            {
                _Use = true;
            }
		}
		if(_Use)
		{
			AudioController.Play("木削ぐ");
			Block.SetSprite("up_right_chair_hole");
			Block.collider2D.enabled=false;
			Item[2].SetActive(true);
			toolT.ItemDelete("item_box_screwdriver_minus");
			ui.TextDisp(85);
		}
	}
	/// <summary>
	/// Swaps the two compass parts for the combined item, then finds its slot and marks it selected
	/// and raised with the highlighted box sprite before the item view opens.
	/// </summary>
	void CompassDokking()
	{
		toolT.ItemDelete("item_box_compass_needlle");
		toolT.ItemDelete("item_box_compass");
		ui.ItemGet("item_box_compass_02");
		
        for (int i = 0; i < toolT.ItemPushFlg.Length; ++i)
        {
			if(toolT.SpriteName[i] == "item_box_compass_02")
			{
				toolT.ItemPushFlg[i] = true;
				toolT.ItemUpFlg[i] = true;
                toolT.UseItemBox[i].spriteName = "item_box_02";
			}
		}
		ui.GimmicItemDisp("item_box_compass_02");
		ui.TextDisp(86);
	}
	/// <summary>
	/// Tapping the compass with the needle selected combines them; CompassDokking1 handles the
	/// reverse, so the parts can be combined in either order.
	/// </summary>
	void CompassDokking0()
	{
		bool _Use = false;
		 
        for (int i = 0; i < toolT.ItemPushFlg.Length; ++i)
        {
            if (toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_compass_needlle")
            {
                _Use = true;
            }
        }
		if(_Use)
		{
			CompassDokking();
		}
	}
	void CompassDokking1()
	{
		bool _Use = false;
		 
        for (int i = 0; i < toolT.ItemPushFlg.Length; ++i)
        {
            if (toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_compass")
            {
                _Use = true;
            }
        }
		if(_Use)
		{
			CompassDokking();
		}
	}
	void CompassNeedlleTap()
	{
	}

	/// <summary>
	/// Points the needle according to the bottom toolbar's StageState, through the NeedlleRote
	/// table.
	/// </summary>
	public void StageArrow()
    {
		Needlle1.transform.localRotation = Quaternion.Euler(0f, 0f, NeedlleRote[toolB.StageState]);
    }
	//アイテムが使用されたら
	void GimmicItemUnUse(string ItemBoxName)
	{
	}
}
