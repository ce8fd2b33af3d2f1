/*
 * Runs one stage of a room-escape scene. Start wires each tappable object's DownEvent, by name, to
 * a handler here, sets the initial visibility and remembered positions, reads which hidden items
 * were collected in earlier plays, and starts the looping sparkle. Handlers toggle props, play
 * sounds, show texts and start timed coroutines that fade, scale or slide sprites. Progress is
 * held in a few shared flags, and the exits depend on them. The door opens only after the keypad
 * answer sets ClearFlg. The hole ending needs every hidden item collected, which sets TrueClear,
 * plus the fire sequence, which sets Fire_flg. The fire itself needs the flashlight item selected
 * with the slide moved out.
 */
using UnityEngine;
using System.Collections;
using System;

public class GM_St25 : MonoBehaviour
{
	[SerializeField]	private NGUIManager ui;
	[SerializeField]	private StageGroup  stage_group;
	[SerializeField]	private GimmicGroup gimmic_group;
	[SerializeField]	private GimmicItemGroup gimmic_item_group;
	
	//シンク
	[SerializeField]	private GameObject sink_tap;
	[SerializeField]	private GameObject[] sink_cap;
	[SerializeField]	private GameObject sink_water;
	[SerializeField]	private SpriteRenderer sink_cap_sprite;
	//トイレ
	[SerializeField]	private GameObject toilet_code;
	[SerializeField]	private GameObject[] toilet_cover;
	[SerializeField]	private SpriteRenderer[] toilet_water;
	//タンク
	[SerializeField]	private GameObject tank_cover;
	/// <summary>
	/// Start position of the tank cover. TankCoverAction compares against it to tell whether the
	/// cover is closed.
	/// </summary>
	private Vector3 tank_coverpos;
	//ベッド
	[SerializeField]	private SpriteRenderer[] bed_sheets;
	[SerializeField]	private GameObject bed_pillow;
	/// <summary>
	/// Start position of the pillow, used the same way by PillowAction to decide which way to
	/// toggle.
	/// </summary>
	private Vector3 bed_pillowpos;
	//穴
	[SerializeField]	private GameObject hole;
	[SerializeField]	private GameObject hole2;
	[SerializeField]	private GameObject hole_cover;

	
	[SerializeField]	private NGUI_Toolbar_T toolT;
	[SerializeField]	private NGUI_Toolbar_B toolB;
	
	//出口
	[SerializeField]	private GameObject Clear;
	[SerializeField]	private Animation Door;
	/// <summary>
	/// Set only by a correct keypad answer in ClearCheck. DoorTap reads it to choose between
	/// opening the door and refusing.
	/// </summary>
	private bool ClearFlg;
	
	//アイテム
	[SerializeField]	private GameObject[] Item;
	
	//本
	[SerializeField]	private GameObject[] Book;
	
	//ライト,スライド
	[SerializeField]	private GameObject Light;
	[SerializeField]	private GameObject LightBtn;
	[SerializeField]	private GameObject Slide;
	[SerializeField]	private SpriteRenderer Hint;
	/// <summary>
	/// SlideOn becomes true once SlideMove finishes sliding out. uselight becomes true when the
	/// hint is lit with the flashlight, and is reset when the slide returns or the flashlight is
	/// deselected.
	/// </summary>
	private bool SlideOn;
	private bool uselight;
	
	//キラー、ウィンドウ
	[SerializeField]	private GameObject Shine;
	[SerializeField]	private SpriteRenderer Shinesprite;
	[SerializeField]	private SpriteRenderer BigShine;
	[SerializeField]	private GameObject WindowFire;
	[SerializeField]	private GameObject[] BGRed;
	private Color White = new Color( 1, 1, 1, 1 );
	private Color Translucent = new Color( 1, 1, 1, 0.11f );
	/// <summary>
	/// Set at the end of BigShineAnime. HoleUp1 reads it together with TrueClear.
	/// </summary>
	private bool Fire_flg;

	//テンキー
	[SerializeField]	private GameObject Tenkey;
	[SerializeField]	private tk2dSprite[] TenkeyLamp;
	[SerializeField] private GameObject ClearBtn;
	/// <summary>
	/// Holds the last keypad input after OnAnswerInput trims it. Cleared after a wrong answer.
	/// </summary>
	private string ClearString = string.Empty;
	/// <summary>
	/// ClearCheck compares exactly and case-sensitively, so only these three spellings are
	/// accepted.
	/// </summary>
	private string[] AnswerString = new string[]{"fire","FIRE","Fire"};
	[SerializeField]	private Camera ui_camera;
	[SerializeField]	private Camera view_camera;
	[SerializeField] private Transform DisplayObj;
	[SerializeField] private GameObject InputText;
	[SerializeField] private UILabel Answer;
	
	//ステージ演出
	[SerializeField] private GameObject CearFead;
	[SerializeField] private UISprite ClearFeadBG;
	#region Hidden
	[SerializeField]	private GameObject[] Hidden;
	
	/// <summary>
	/// True only when every entry of Hidden was marked collected in PlayerPrefs. It gates the
	/// second ending in HoleUp1.
	/// </summary>
	private bool TrueClear;
	
	#endregion
	
	void Start() {
		AudioController.Play("ステージ開始");
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		// Handlers attached to objects in the stage view. An empty handler still gives the object
		// a DownEvent.
		stage_group.GetGimmicEvent("Chair"      ).DownEvent = ChairUp;
		stage_group.GetGimmicEvent("Table"      ).DownEvent = TableUp;
		stage_group.GetGimmicEvent("Trush"      ).DownEvent = TrushUp;
		
		stage_group.GetGimmicEvent("Sink"       ).DownEvent = SinkUp;
		stage_group.GetGimmicEvent("Toilet"     ).DownEvent = ToiletUp;
		stage_group.GetGimmicEvent("Tank"       ).DownEvent = TankUp;

		stage_group.GetGimmicEvent("Pipe"       ).DownEvent = PipeUp;
		
		stage_group.GetGimmicEvent("Window"     ).DownEvent = WindowUp;
		
		stage_group.GetGimmicEvent("Bed_B"      ).DownEvent = Bed_B_Up;
		stage_group.GetGimmicEvent("Bed_T"      ).DownEvent = Bed_T_Up;
		stage_group.GetGimmicEvent("Pillow"     ).DownEvent = PillowAction;
		
		stage_group.GetGimmicEvent("Hole"       ).DownEvent = HoleUp;
		stage_group.GetGimmicEvent("Poster"       ).DownEvent = PosterUp;
		
		stage_group.GetGimmicEvent("Tenkey"       ).DownEvent = TenkeyUp;
		stage_group.GetGimmicEvent("Door"       ).DownEvent = DoorTap;
		stage_group.GetGimmicEvent("Clear"       ).DownEvent = ClearTap;
		

		// Handlers attached to objects in the close-up gimmick group. Item-group handlers follow
		// further down.
		gimmic_group.GetGimmicEvent("Chair2"    ).DownEvent = Chair2Up;
		
		gimmic_group.GetGimmicEvent("TableCenter").DownEvent = TableCenterUp;
		gimmic_group.GetGimmicEvent("TableLeft" ).DownEvent = TableLeftUp;
		gimmic_group.GetGimmicEvent("TableRight").DownEvent = TableRightUp;
		gimmic_group.GetGimmicEvent("TableTop"  ).DownEvent = TableTopUp;
		
		gimmic_group.GetGimmicEvent("Tap"       ).DownEvent = TapAction;
		gimmic_group.GetGimmicEvent("Cap0"      ).DownEvent = ShinkCapOff;
		gimmic_group.GetGimmicEvent("Cap1"      ).DownEvent = ShinkCapOn;
		gimmic_group.GetGimmicEvent("Code"      ).DownEvent = CodeAction;
		gimmic_group.GetGimmicEvent("Cover0"    ).DownEvent = CoverOff;
		gimmic_group.GetGimmicEvent("Cover1"    ).DownEvent = CoverOn;

		gimmic_group.GetGimmicEvent("TankCover" ).DownEvent = TankCoverAction;

		gimmic_group.GetGimmicEvent("Sheet0"    ).DownEvent = BedSheetsOn;
		gimmic_group.GetGimmicEvent("Sheet1"    ).DownEvent = BedSheetsOff;
		
		gimmic_group.GetGimmicEvent("HoleCover").DownEvent = HoleCoverTap;
		gimmic_group.GetGimmicEvent("Hole1"     ).DownEvent = HoleUp1;
		gimmic_group.GetGimmicEvent("Hole2"     ).DownEvent = HoleUp2;
		
		gimmic_group.GetGimmicEvent("Book0"     ).DownEvent = Book0Tap;
		gimmic_group.GetGimmicEvent("Book1"     ).DownEvent = Book1Tap;
		
		gimmic_group.GetGimmicEvent("Hint"     ).DownEvent = HintTap;
		
		gimmic_group.GetGimmicEvent("Item0"     ).DownEvent = ItemGet0;
		
		gimmic_group.GetGimmicEvent("Shine"     ).DownEvent = ShineTap;
		gimmic_group.GetGimmicEvent("WindowFire").DownEvent = WindowFireTap;
		
		gimmic_item_group.GetGimmicEvent ("Ziplock").DownEvent = ZiplockTap;

		gimmic_item_group.GetGimmicEvent ("Light"  ).DownEvent = LightUp;
		gimmic_item_group.GetGimmicEvent ("LightBtn").DownEvent = LightBtnTap;
		gimmic_group.GetGimmicEvent("ClearBtn").DownEvent = ClearCheck;
		
		//PopUp
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;
		// Projects DisplayObj from the scene camera to screen space, then back into the UI
		// camera's world, so the text input sits over the keypad. z is zeroed to keep it on the UI
		// plane.
		Vector3 screen = view_camera.WorldToScreenPoint(DisplayObj.position);
		Vector3 world = ui_camera.ScreenToWorldPoint(screen);
		world.z = 0;
		InputText.transform.position = world;
		
		//HalfCap
		sink_cap[0].SetActive(false);
		
		//HalfWater
		sink_water.SetActive(false);
		
		//CodeDown
		toilet_cover[0].SetActive(false);
		
		//TankCoverDown
		tank_coverpos = tank_cover.transform.localPosition;

		//BedSheetOff
		bed_sheets[1].SetActive(false);
		
		//PillowPush
		bed_pillowpos = bed_pillow.transform.localPosition;
		
		//HoleInvisible
		hole.SetActive(false);
		hole2.SetActive(false);
		
		LightBtn.SetActive(false);

		WindowFire.SetActive(false);
		
		InputText.SetActive(false);
		#region HiddenItem
		
		// A hidden item counts as collected when its key "HiddenItem_" plus index holds "get". A
		// missing key defaults to "none".
		int count = 0;
		for(int i = 0; i < Hidden.Length; i++)
		{
				if( PlayerPrefs.GetString( "HiddenItem_" + i, "none" ) == "get" )
				{
					Hidden[i].SetActive(true);
					count++;
				}
		}
		
		// With an empty Hidden array, count and Length are both 0, so TrueClear is set.
		if(count == Hidden.Length)
			TrueClear = true;
		
		#endregion
		
		StartCoroutine( ShineAnime() );
	}


	void PopUpDisp0 () {
		PopUpDisp("Green");
	}
	void PopUpDisp1 () {
		PopUpDisp("Prison");
	}
	void PopUpDisp2 () {
		PopUpDisp("Brain");
	}
	void PopUpDisp3 () {
		PopUpDisp("Maze");
	}

	void PopUpDisp (string app_name) {
		ui.BtnPopupPush(app_name);
	}
	
	/// <summary>
	/// Disabling the collider first stops a second tap from starting another fade and scene load.
	/// </summary>
	void ClearTap ()
	{
		Clear.collider2D.enabled = false;
		ClearAnime();
	}
	
	/// <summary>
	/// Marks the result as "bad" before fading. HoleUp2 writes "true" instead, so the Result scene
	/// can tell the two exits apart.
	/// </summary>
	void ClearAnime()
	{
		PlayerPrefs.SetString( "ResultType", "bad" ) ;
		StartCoroutine( ClearFeadAnime( ) ) ;
	}
	
	
	//扉を開けようと
	void DoorTap()
	{
		// The collider stays off after either animation. DoorCloseEnd turns it back on after a
		// refusal, and DoorOpenEnd reveals the Clear object after the door slides.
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
	
	void DoorOpenEnd()
	{
		Door.Stop();
		Clear.SetActive(true);
	}
	
	void DoorCloseEnd()
	{
		Door.Stop();
		Door.gameObject.collider2D.enabled = true;
	}
	
	/// <summary>
	/// Compares the trimmed input against every accepted spelling. For example, "Fire" matches the
	/// third entry, while "fIRE" matches none.
	/// </summary>
	void ClearCheck()
	{
		bool TrueFlg = false;
		
		for(int i = 0; i < AnswerString.Length; i++)
		{
			if(AnswerString[i] == ClearString)
				TrueFlg = true;
		}
		
		if(TrueFlg)
		{
			AudioController.Play("テンキークリア");
			Tenkey.collider2D.enabled = false;
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			
			InputText.collider2D.enabled = false;
			ClearBtn.collider2D.enabled = false;
			
			// Keypad, text field and button colliders are all off by now, so the solved state
			// cannot be changed again.
			ClearFlg = true;
		}
		else
		{
			AudioController.Play("テンキーエラー");
			// On a wrong answer, both the stored input and the visible label are cleared, so the
			// next try starts empty.
			ClearString = string.Empty;
			Answer.text = string.Empty;
		}
	}
	void TenkeyUp()
	{
		InputText.SetActive(true);
	}
	
	public void GimmicUnDisp()
	{
		InputText.SetActive(false);
	}
	
	void PillowAction()
	{
	 	// Toggles the pillow by checking whether it still sits at its remembered start. Unity's
	 	// Vector3 == is approximate, so small float drift still counts as the start.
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
	
	void TankCoverAction()
	{
		AudioController.Play("トイレのタンク開閉");
		
		// Closed means the cover is at its remembered position. Opening lifts it to y 1.58 and
		// tilts it 355 degrees. Closing restores both.
		if(tank_coverpos == tank_cover.transform.localPosition)
		{
			Vector3 pos = tank_cover.transform.localPosition;
			pos.y = 1.58f;
			tank_cover.transform.localPosition = pos;
			tank_cover.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 355.0f);
			
			// Item[0] is visible and tappable only while the cover is open. ItemGet0 deactivates
			// it when it is picked up.
			Item[0].renderer.enabled = true;
			Item[0].collider2D.enabled = true;
		}
		else
		{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
				
			Item[0].renderer.enabled = false;
			Item[0].collider2D.enabled = false;
		}
	}
	
	void TapAction()
	{
		AudioController.Play("蛇口");
		
		// The tap toggles water flow and records it in waterEarn[0]. WaterEarnCheck then decides
		// whether the basin should fill.
		if(sink_water.activeSelf)
		{
			sink_water.SetActive(false);
			waterEarn[0] = false;
			StartCoroutine( WaterEarnCheck() );
		}
		else
		{
			sink_water.SetActive(true);
			waterEarn[0] = true;
			StartCoroutine( WaterEarnCheck() );
		}
	}
	
	void ShinkCapOn()
	{
		AudioController.Play("シンクのフタ開閉");
		
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		// waterEarn[1] is true while sink_cap[0] is shown. Start hides that object, so the flag
		// begins false.
		waterEarn[1] = true;
		StartCoroutine( WaterEarnCheck() );
	}
	
	void ShinkCapOff()
	{
		AudioController.Play("シンクのフタ開閉");
		
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine( WaterEarnCheck() );
	}
	
	/// <summary>
	/// waterEarn[0] means water is running; waterEarn[1] means sink_cap[0] is shown. Both start
	/// false.
	/// </summary>
	private bool[] waterEarn = new bool[2];
	
	IEnumerator WaterEarnCheck()
	{
		// The basin fills only when water runs and the cap is in. It drains whenever the cap is
		// out, whatever the tap does. Turning the tap off with the cap in leaves the water as it
		// is.
		if(waterEarn[0] && waterEarn[1])
		{
			// An exact float comparison works here because each fade loop ends with Lerp clamped
			// at t ≥ 1. That leaves alpha at exactly 0 or 1, so a fill runs only from empty.
			if(sink_cap_sprite.color.a == 0.0f)
			{
				// Tap and cap colliders stay off for the 1 s fade, so no second WaterEarnCheck can
				// start mid-fade.
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play("水たまる");
				
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				
				// The loop exits only after a frame in which diff exceeded interval was already
				// applied. Lerp clamps t, so the last write is the end value.
				while (diff <= interval)
				{
					diff = Time.timeSinceLevelLoad - starttime;
					
					float alpha = Mathf.Lerp (0.00f,1.00f,diff / interval);
					
					sink_cap_sprite.color = new Color( 1, 1, 1, alpha );
					
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
		else if(waterEarn[1] == false)
		{
			// Draining mirrors filling: it runs only when the basin is full, fades alpha from 1 to
			// 0 over 1 s, and locks the same colliders meanwhile.
			if(sink_cap_sprite.color.a == 1.0f)
			{
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play("水流す");
				
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				
				while (diff <= interval)
				{
					diff = Time.timeSinceLevelLoad - starttime;
					
					float alpha = Mathf.Lerp (1.00f,0.00f,diff / interval);
					
					sink_cap_sprite.color = new Color( 1, 1, 1, alpha );
					
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
	}
	
	
	void CodeAction()
	{
		// Both coroutines run at once: a quick pulse of the handle and the longer water sequence.
		StartCoroutine( ToiletCodeScale() );
		StartCoroutine( ToiletWaterAnime() );
	}
	
	/// <summary>
	/// Grows the handle to 1.02 over 0.05 s, then shrinks it back to 1.00 over another 0.05 s.
	/// </summary>
	IEnumerator ToiletCodeScale()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp (1.00f,1.02f,diff / interval);
			
			toilet_code.transform.localScale = new Vector3 (value,value, 1.0f);
			yield return null;
		}
		
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp (1.02f,1.00f,diff / interval);
			
			toilet_code.transform.localScale = new Vector3 (value,value, 1.0f);
			yield return null;
		}
		
	}
	
	/// <summary>
	/// The handle collider stays off for the whole sequence, which is about 0.5 + 0.5 + 1.5 + 0.8 +
	/// 0.6 s, roughly 3.9 s, plus a frame.
	/// </summary>
	IEnumerator ToiletWaterAnime()
	{
		AudioController.Play("トイレの水流す");
		toilet_code.collider2D.enabled = false;
		
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float alpha = Mathf.Lerp (0.00f,1.00f,diff / interval);
			
			toilet_water[1].color = new Color( 1, 1, 1, alpha );
			
			yield return null;
		}
		
		// Holds the swirl fully visible for one more interval (0.5 s) before both layers fade out
		// over 1.5 s.
		yield return new WaitForSeconds(interval);
		
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;

		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float alpha = Mathf.Lerp (1.00f,0.00f,diff / interval);
			
			toilet_water[0].color = new Color( 1, 1, 1, alpha );
			toilet_water[1].color = new Color( 1, 1, 1, alpha );
			
			yield return null;
		}

		// toilet_water[0] collapses to zero scale while invisible, so the refill below can grow it
		// from nothing.
		toilet_water[0].transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(0.8f);
		
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;

		// End scale for the refill. Over 0.6 s, scale lerps from 0 to this value while alpha goes
		// from 0 to 1.
		float target = 1.42570f;
		
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float alpha = Mathf.Lerp (0.00f,1.00f,diff / interval);
			float scale = Mathf.Lerp (0.00f,target,diff / interval);
			
			toilet_water[0].color = new Color( 1, 1, 1, alpha );
			toilet_water[0].transform.localScale = new Vector3(scale,scale,1.0f);
			
			yield return null;
		}
		
		// Snaps to the exact target in case the last frame's lerp left any difference.
		toilet_water[0].transform.localScale = new Vector3(target,target,1.0f);
		
		yield return null;
		// Re-enabled one frame after the final scale is set, which ends the lockout from the start
		// of the sequence.
		toilet_code.collider2D.enabled = true;
	}
	
	void CoverOn()
	{
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(true);
		toilet_cover[1].SetActive(false);
	}
	
	void CoverOff()
	{
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(false);
		toilet_cover[1].SetActive(true);
	}
	
	void ChairUp()
	{
	}
	void Chair2Up()
	{
		AudioController.Play("いすアップ");
	}
	void TableUp()
	{

	}
	void TableCenterUp()
	{

	}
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
	
	void TrushUp()
	{
		AudioController.Play("ゴミ箱アップ");
		
		// The alternate text 149 shows only after HintTap has lit the hint and the slide is still
		// out.
		if(SlideOn && uselight)
			ui.TextDisp(149);
		else
			ui.TextDisp(148);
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
		// Text 152 shows while the sparkle is still present. Text 153 shows after ShineTap has
		// removed it, which is the same text BigShineAnime shows.
		if(Shine.activeSelf)
			ui.TextDisp(152);
		else
			ui.TextDisp(153);
	}
	
	void Bed_B_Up()
	{
		ui.TextDisp(10);
	}
	
	void Bed_T_Up()
	{
		

	}	
	
	void HoleCoverTap()
	{
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}
	
	void HoleUp()
	{

	}
	
	
	
	
	void HoleUp1()
	{
		// Four exclusive cases. Only TrueClear with Fire_flg swaps the first hole for hole2, whose
		// tap leads to the second ending. Each other combination shows its own text.
		if(TrueClear && Fire_flg)
		{
			hole.SetActive(false);
			hole2.SetActive(true);
		}
		if(TrueClear && Fire_flg == false)
		{
			ui.TextDisp(154);
		}
		if(TrueClear == false && Fire_flg == false)
		{
			ui.TextDisp(9);
		}
		if(TrueClear == false && Fire_flg)
		{
			ui.TextDisp(155);
		}
	}
	
	/// <summary>
	/// The hole2 collider goes off so the save, fade and scene load run only once.
	/// </summary>
	void HoleUp2()
	{
		hole2.collider2D.enabled = false;
		PlayerPrefs.SetString( "ResultType", "true" ) ;
		StartCoroutine( ClearFeadAnime( ) ) ;
	}
	
	IEnumerator ClearFeadAnime( )
	{
		CearFead.SetActive( true);
		// Saving is done by sending "StageSave" to the scene object named "SavetoSaver", before
		// the fade starts.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		float starttime = Time.timeSinceLevelLoad ;
		float diff = Time.timeSinceLevelLoad - starttime ;
		float interval = 1.0f ;
		
		while( diff <= interval )
		{
			diff = Time.timeSinceLevelLoad - starttime ;
			float alpha = Mathf.Lerp( 0.0f, 1.0f,  diff / interval) ;
			ClearFeadBG.SetColor( alpha );
			yield return null ;
		}
		
		// Loads the Result scene after a 1 s fade of ClearFeadBG from alpha 0 to 1.
		Application.LoadLevel("Result") ;
	}
	
	void PosterUp()
	{
		ui.TextDisp(11);
	}
	
	void PipeUpObjDisp()
	{
		
	}
		
	void ZiplockTap()
	{
		ui.ItemDelete("item_box_ziplock");
		
		
		toolT.ItemGet("item_box_flash_light"); 

		// Every toolbar slot holding the flashlight sprite is marked pushed and up with the
		// "item_box_02" frame. HintTap and ShineTap read ItemPushFlg later to check that the light
		// is selected.
		for(int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if(toolT.SpriteName[i] == "item_box_flash_light")
			{
				toolT.ItemPushFlg[i] = true;
				toolT.ItemUpFlg[i] = true;
				toolT.UseItemBox[i].spriteName = "item_box_02";
			}
		}
		
		ui.GimmicItemDisp("item_box_flash_light");
	}
	
	void LightUp()
	{
		Light.SetActive(false);
		LightBtn.SetActive(true);
		ui.TextDisp(151);
	}
	
	void LightBtnTap()
	{
		// Each press slides the panel the other way. SlideOn changes only when the move finishes.
		if(SlideOn == false)
		{
			StartCoroutine( SlideMove(true) );
		}
		else
		{
			StartCoroutine( SlideMove(false) );
		}
	}
	
	IEnumerator SlideMove(bool on)
	{
		LightBtn.collider2D.enabled = false;
		
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.3f;
		
		// Only x changes: -0.75 when sliding out, 0.75 when sliding back. y and z stay as they
		// are.
		Vector3 TargetPos = Slide.transform.localPosition;
		
		if(on)
		{
			TargetPos.x = (-0.75f);
		}
		else
		{
			TargetPos.x = 0.75f;
		}
		
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			// Lerps from the current position rather than the start, with a growing t, so the move
			// eases out. t reaches 1 after 0.3 s and lands exactly on TargetPos.
			Slide.transform.localPosition = Vector3.Lerp(Slide.transform.localPosition,TargetPos,diff / interval);
			
			yield return null;
		}
		
		// Sliding back also clears uselight, so TrushUp reverts to its default text until the hint
		// is lit again.
		if(on)
		{
			SlideOn = true;	
		}
		else
		{
			SlideOn = false;
			uselight = false;
		}
		
		LightBtn.collider2D.enabled = true;
	}
	
	void HintTap()
	{
		bool LightSet = false;
		// The light counts as set only if some slot is both pushed and holds the flashlight
		// sprite.
		for(int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if(toolT.ItemPushFlg[i])
				if(toolT.SpriteName[i] == "item_box_flash_light")
					LightSet = true;
		}
		
		// The light needs both the selected flashlight and the slide out. If either is missing,
		// the tap does nothing.
		if(LightSet && SlideOn)
		{
			Hint.color = White;
			uselight = true;
			ui.TextDisp(149);
		}
	}
	IEnumerator ShineAnime()
	{
		yield return new WaitForSeconds(0.5f);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float alpha = Mathf.Lerp (1.00f,0.00f,diff / interval);
			
			Shinesprite.color = new Color( 1, 1, 1, alpha );
			Shinesprite.transform.localScale = new Vector3(alpha,alpha,1.0f);
			
			yield return null;
		}
		
		yield return new WaitForSeconds(2.0f);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float alpha = Mathf.Lerp (0.00f,1.00f,diff / interval);
			
			Shinesprite.color = new Color( 1, 1, 1, alpha );
			Shinesprite.transform.localScale = new Vector3(alpha,alpha,1.0f);
			
			yield return null;
		}
		
		// The blink repeats every cycle (0.5 s wait, 0.05 s shrink, 2 s wait, 0.05 s grow) as long
		// as Shine is active. After ShineTap hides it, the cycle in progress finishes and the loop
		// stops.
		if(Shine.activeSelf)
			StartCoroutine( ShineAnime() );
		
	}
	
	void ShineTap()
	{
		bool LightSet = false;
		for(int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if(toolT.ItemPushFlg[i])
				if(toolT.SpriteName[i] == "item_box_flash_light")
					LightSet = true;
		}
		
		// Uses the same light check as HintTap. Success hides the sparkle, which also stops the
		// ShineAnime loop.
		if(LightSet && SlideOn)
		{
			Shine.SetActive(false);
			StartCoroutine( BigShineAnime() );
		}
	}
	
	IEnumerator BigShineAnime()
	{
		// The toolB close button's collider is off from the flash until the fire appears. After a
		// 2 s hold and a 0.05 s fade, it waits 0.5 s more before the fire shows.
		toolB.UpCloseBtnColliderOff();
		BigShine.color = new Color(1,1,1,1);
		yield return new WaitForSeconds(2.0f);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while (diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float alpha = Mathf.Lerp (1.00f,0.00f,diff / interval);
			
			BigShine.color = new Color( 1, 1, 1, alpha );
			
			yield return null;
		}
		
		yield return new WaitForSeconds(0.5f);
		
		WindowFire.SetActive(true);
		
		// Every red background object is turned on along with the window fire.
		for(int i = 0; i < BGRed.Length; i++)
			BGRed[i].SetActive(true);

		toolB.UpCloseBtnColliderOn();
		
		AudioController.Play("火事");
		
		// Set last, after the fire is visible. From here HoleUp1 treats the fire as done.
		Fire_flg= true;
		ui.TextDisp(153);
	}
	
	void WindowFireTap()
	{
			
	}



	void Book0Tap()
	{
		AudioController.Play("本開く");
		Book[0].SetActive(false);
		Book[1].SetActive(true);
		
		ui.TextDisp(128);
	}	
	
	void Book1Tap()
	{
		AudioController.Play("本開く");
		Book[0].SetActive(true);
		Book[1].SetActive(false);
	}
	
	void ItemGet0()
	{
		Item[0].SetActive(false);
		ui.ItemGet("item_box_ziplock");
		
		ui.TextDisp(150);
	}
	
	public void OnAnswerInput(string text) {
		// Trailing newlines, spaces and ideographic spaces are removed, so "fire \n" becomes
		// "fire" and can match in ClearCheck.
		ClearString = text.TrimEnd('\n',' ','　');
	}
	
	void GimmicItemUnUse(string ItemBoxName)
	{
		if(ItemBoxName == "item_box_flash_light")
		{
			// Deselecting the flashlight dims the hint back to alpha 0.11 and clears uselight.
			// Slide state is left unchanged.
			Hint.color = Translucent;
			uselight = false;
		}
	}

}
