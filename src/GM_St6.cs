/*
 * Runs one escape-room stage. Start wires tap handlers into the two groups and sets the starting
 * visibility of the sink, toilet, bed, hole, hint and pillow objects, then starts a light-flicker
 * loop that LightOffTap can stop for good. Nine two-state switches fill ClearNum. ClearCheck
 * compares it with AnswerNum and sets ClearFlg, which DoorTap reads to choose between the sliding
 * and the rattling door animation. Several coroutines drive fades and scaling from
 * Time.timeSinceLevelLoad. They turn colliders off while they run so that a tap cannot start a
 * second run over the same sprite.
 */
using UnityEngine; 
using System.Collections;

public class GM_St6 : MonoBehaviour 
{
	#region SerializeField
	/// <summary>
	/// Shared UI target for message text, app popups, item pickup and the rectangle panel shown at
	/// clear time.
	/// </summary>
	[SerializeField] private NGUIManager ui;
	[SerializeField] private GimmicGroup gimmic_group;
	[SerializeField] private StageGroup stage_group;
	[SerializeField] private GameObject sink_tap;
	[SerializeField] private GameObject[] sink_cap;
	[SerializeField] private GameObject sink_water;
	[SerializeField] private SpriteRenderer sink_cap_sprite;
	[SerializeField] private GameObject toilet_code;
	[SerializeField] private GameObject[] toilet_cover;
	[SerializeField] private SpriteRenderer[] toilet_water;
	[SerializeField] private GameObject tank_cover;
	/// <summary>
	/// Closed-lid position, captured in Start. TankCoverAction treats any other position as open,
	/// so the cover must not be moved elsewhere before Start runs.
	/// </summary>
	private Vector3 tank_coverpos;
	[SerializeField] private SpriteRenderer[] bed_sheets;
	[SerializeField] private GameObject bed_pillow;
	
	[SerializeField] private GameObject hole;
	[SerializeField] private GameObject hole_cover;
	[SerializeField] private NGUI_Toolbar_T toolT;
	
	[SerializeField] private GameObject[] PillowObj;
	
	[SerializeField] private SpriteRenderer[] Light;
	[SerializeField] private GameObject[] LightOff;
	[SerializeField] private GameObject[] LightNone;
	[SerializeField] private SpriteRenderer[] Dark;
	[SerializeField] private SpriteRenderer[] Hint;
	[SerializeField] private GameObject Clear;
	
	[SerializeField] private Animation Door;
	[SerializeField] private GameObject Tenkey;
	/// <summary>
	/// Paired sprites: switch k tints both Dial[k] and Dial[k+9], so the array needs at least 18
	/// entries. ClearCheck also walks every entry and skips those without a collider.
	/// </summary>
	[SerializeField] private tk2dSprite[] Dial;
	[SerializeField] private tk2dSprite[] TenkeyLamp;
	[SerializeField] private GameObject ClearBtn;
	/// <summary>
	/// Set only by a fully correct ClearCheck and never cleared here, so once the code is solved
	/// the door slides open on every later tap.
	/// </summary>
	private bool ClearFlg = false;
	[SerializeField] private GameObject[] Hidden;
	#endregion
	/// <summary>
	/// Index 0 is true while the tap water runs; index 1 is true after ShinkCapOn. WaterEarnCheck
	/// fills the sink only when both are true.
	/// </summary>
	private bool[] waterEarn = new bool[2];
	/// <summary>
	/// Checked by LighAnimation between its waits. Clearing it, together with the StopCoroutine by
	/// name, ends the flicker for the rest of the stage.
	/// </summary>
	private bool LightAnimeFlg = true;
	
	/// <summary>
	/// One 0/1 state per switch, all starting at 0, changed only by the TenkeyPush handlers.
	/// </summary>
	private int[] ClearNum = new int[9];
	/// <summary>
	/// Target pattern: switches 1, 2, 4 and 6 on, the others off. The order matches the ClearNum
	/// indices.
	/// </summary>
	private int[] AnswerNum = new int[]{0,1,1,0,1,0,1,0,0};
	
	/// <summary>
	/// Tap handlers are bound here, so any tap that lands before Start has run reaches whatever
	/// handler the groups held before.
	/// </summary>
	void Start () 
	{
		AudioController.Play("ステージ開始");
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		
		//StageGroupに開示するイベントの登録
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
		stage_group.GetGimmicEvent("Pillow").DownEvent = PillowUp;
		stage_group.GetGimmicEvent("Hole").DownEvent = HoleUp;
		stage_group.GetGimmicEvent("Poster").DownEvent = PosterUp;
		stage_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;
		stage_group.GetGimmicEvent("Door").DownEvent = DoorTap;
		stage_group.GetGimmicEvent("Clear").DownEvent = ClearTap;
		stage_group.GetGimmicEvent("LightOff0").DownEvent = LightOffTap;
		stage_group.GetGimmicEvent("LightOff1").DownEvent = LightOffTap;
		stage_group.GetGimmicEvent("LightOff2").DownEvent = LightOffTap;
		stage_group.GetGimmicEvent("LightOff3").DownEvent = LightOffTap;
		stage_group.GetGimmicEvent("Hint0").DownEvent = Hint0;
		stage_group.GetGimmicEvent("Hint1").DownEvent = Hint1;
		
		//GimmicGroupに開示するイベント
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
		gimmic_group.GetGimmicEvent("PillowObj1").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Dial0").DownEvent = TenkeyPush0;
		gimmic_group.GetGimmicEvent("Dial1").DownEvent = TenkeyPush1;
		gimmic_group.GetGimmicEvent("Dial2").DownEvent = TenkeyPush2;
		gimmic_group.GetGimmicEvent("Dial3").DownEvent = TenkeyPush3;
		gimmic_group.GetGimmicEvent("Dial4").DownEvent = TenkeyPush4;
		gimmic_group.GetGimmicEvent("Dial5").DownEvent = TenkeyPush5;
		gimmic_group.GetGimmicEvent("Dial6").DownEvent = TenkeyPush6;
		gimmic_group.GetGimmicEvent("Dial7").DownEvent = TenkeyPush7;
		gimmic_group.GetGimmicEvent("Dial8").DownEvent = TenkeyPush8;
		gimmic_group.GetGimmicEvent("ClearBtn").DownEvent = ClearCheck;
		
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;
		
		// Starting state: the closed variant of each two-object pair is shown and the alternate is
		// hidden. Handlers later swap them by index.
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		
		toilet_cover[0].SetActive(false);
		tank_coverpos = tank_cover.transform.localPosition;
		
		bed_sheets[1].SetActive(false);
		
		hole.SetActive(false);
		
		Hint[0].SetActive(false);
		Hint[1].SetActive(false);
		
		PillowObj[1].SetActive(false);
		
		// Brings back hidden objects found in earlier sessions: each i with PlayerPrefs key
		// "HiddenItem_i" equal to "get" (default "none") is switched on.
		for(int i=0;i<Hidden.Length;i++)
		{
			if(PlayerPrefs.GetString("HiddenItem_"+i.ToString(),"none") == "get")
			{
				Hidden[i].SetActive(true);
			}
		}
		
		// Started by name on purpose: Unity's StopCoroutine(string) only stops coroutines started
		// through the string overload, and LightOffTap relies on that.
		StartCoroutine("LighAnimation");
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
	/// All four popup handlers pass a fixed name through here to the UI manager.
	/// </summary>
	void PopUpDisp(string app_name)
	{
		ui.BtnPopupPush(app_name);
	}
	
	/// <summary>
	/// The collider is turned off first so that repeated taps cannot start a second save-and-ad
	/// sequence.
	/// </summary>
	void ClearTap()
	{
		Clear.collider2D.enabled = false;
		StartCoroutine(ClearAnime());
	}
	IEnumerator ClearAnime()
	{
		Debug.Log("あとで乱数");
		// Sends StageSave to an object found by name. GameObject.Find returns null if no object
		// has that name, and the call would then throw before the delay.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		yield return new WaitForSeconds(0.3f);
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			// The top banner is hidden before the rectangle ad is shown, and only when an
			// AdManager instance exists. The UI rectangle panel is shown either way.
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}
		ui.RectangleDisp();
	}
	
	void DoorTap()
	{
		// The collider stays off after either branch. In this class only DoorCloseEnd turns it
		// back on, so after a failed try the door can't be tapped again until that runs.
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
	/// Stops the slide animation and shows the clear object whose tap begins ClearAnime.
	/// </summary>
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
	/// Each TenkeyPush handler flips one switch. Incrementing and wrapping at 2 cycles 0→1→0, and
	/// both paired dial sprites are tinted to show the state. Example: two taps on switch 1 give 1
	/// then 0, greyed to 0.4 at 0 and white at 1.
	/// </summary>
	void TenkeyPush0()
	{
		AudioController.Play("テンキーボタン");
		ClearNum[0]++;
		if(ClearNum[0] == 2)
		{
			ClearNum[0] = 0;
		}
		if(ClearNum[0] == 0)
		{
			Dial[0].color = new Color(0.4f,0.4f,0.4f,1.0f);
			Dial[9].color = new Color(0.4f,0.4f,0.4f,1.0f);
		}
		else
		{
			Dial[0].color = new Color(1.0f,1.0f,1.0f,1.0f);
			Dial[9].color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	void TenkeyPush1()
	{
		AudioController.Play("テンキーボタン");
		ClearNum[1]++;
		if(ClearNum[1] == 2)
		{
			ClearNum[1] = 0;
		}
		if(ClearNum[1] == 0)
		{
			Dial[1].color = new Color(0.4f,0.4f,0.4f,1.0f);
			Dial[10].color = new Color(0.4f,0.4f,0.4f,1.0f);
		}
		else
		{
			Dial[1].color = new Color(1.0f,1.0f,1.0f,1.0f);
			Dial[10].color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	void TenkeyPush2()
	{
		AudioController.Play("テンキーボタン");
		ClearNum[2]++;
		if(ClearNum[2] == 2)
		{
			ClearNum[2] = 0;
		}
		if(ClearNum[2] == 0)
		{
			Dial[2].color = new Color(0.4f,0.4f,0.4f,1.0f);
			Dial[11].color = new Color(0.4f,0.4f,0.4f,1.0f);
		}
		else
		{
			Dial[2].color = new Color(1.0f,1.0f,1.0f,1.0f);
			Dial[11].color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	void TenkeyPush3()
	{
		AudioController.Play("テンキーボタン");
		ClearNum[3]++;
		if(ClearNum[3] == 2)
		{
			ClearNum[3] = 0;
		}
		if(ClearNum[3] == 0)
		{
			Dial[3].color = new Color(0.4f,0.4f,0.4f,1.0f);
			Dial[12].color = new Color(0.4f,0.4f,0.4f,1.0f);
		}
		else
		{
			Dial[3].color = new Color(1.0f,1.0f,1.0f,1.0f);
			Dial[12].color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	void TenkeyPush4()
	{
		AudioController.Play("テンキーボタン");
		ClearNum[4]++;
		if(ClearNum[4] == 2)
		{
			ClearNum[4] = 0;
		}
		if(ClearNum[4] == 0)
		{
			Dial[4].color = new Color(0.4f,0.4f,0.4f,1.0f);
			Dial[13].color = new Color(0.4f,0.4f,0.4f,1.0f);
		}
		else
		{
			Dial[4].color = new Color(1.0f,1.0f,1.0f,1.0f);
			Dial[13].color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	void TenkeyPush5()
	{
		AudioController.Play("テンキーボタン");
		ClearNum[5]++;
		if(ClearNum[5] == 2)
		{
			ClearNum[5] = 0;
		}
		if(ClearNum[5] == 0)
		{
			Dial[5].color = new Color(0.4f,0.4f,0.4f,1.0f);
			Dial[14].color = new Color(0.4f,0.4f,0.4f,1.0f);
		}
		else
		{
			Dial[5].color = new Color(1.0f,1.0f,1.0f,1.0f);
			Dial[14].color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	void TenkeyPush6()
	{
		AudioController.Play("テンキーボタン");
		ClearNum[6]++;
		if(ClearNum[6] == 2)
		{
			ClearNum[6] = 0;
		}
		if(ClearNum[6] == 0)
		{
			Dial[6].color = new Color(0.4f,0.4f,0.4f,1.0f);
			Dial[15].color = new Color(0.4f,0.4f,0.4f,1.0f);
		}
		else
		{
			Dial[6].color = new Color(1.0f,1.0f,1.0f,1.0f);
			Dial[15].color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	void TenkeyPush7()
	{
		AudioController.Play("テンキーボタン");
		ClearNum[7]++;
		if(ClearNum[7] == 2)
		{
			ClearNum[7] = 0;
		}
		if(ClearNum[7] == 0)
		{
			Dial[7].color = new Color(0.4f,0.4f,0.4f,1.0f);
			Dial[16].color = new Color(0.4f,0.4f,0.4f,1.0f);
		}
		else
		{
			Dial[7].color = new Color(1.0f,1.0f,1.0f,1.0f);
			Dial[16].color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	void TenkeyPush8()
	{
		AudioController.Play("テンキーボタン");
		ClearNum[8]++;
		if(ClearNum[8] == 2)
		{
			ClearNum[8] = 0;
		}
		if(ClearNum[8] == 0)
		{
			Dial[8].color = new Color(0.4f,0.4f,0.4f,1.0f);
			Dial[17].color = new Color(0.4f,0.4f,0.4f,1.0f);
		}
		else
		{
			Dial[8].color = new Color(1.0f,1.0f,1.0f,1.0f);
			Dial[17].color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
	}
	
	/// <summary>
	/// Counts positions where ClearNum matches AnswerNum and succeeds only when all nine match.
	/// Example: switches 1, 2, 4 and 6 on and the rest off gives n = 9. If switch 0 is also on, n =
	/// 8 and the error sound plays. A failed check keeps the switch states.
	/// </summary>
	void ClearCheck()
	{
		int n = 0;
		for(int i=0;i<ClearNum.Length;i++)
		{
			if(ClearNum[i] == AnswerNum[i])
			{
				n++;
			}
		}
		if(n == ClearNum.Length)
		{
			AudioController.Play("テンキークリア");
			// On success the keypad, every dial that has a collider and the check button are all
			// disabled, which locks the solved pattern in place.
			Tenkey.collider2D.enabled = false;
			for(int i=0;i<Dial.Length;i++)
			{
				if(Dial[i].collider2D)
					Dial[i].collider2D.enabled = false;
			}
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			ClearBtn.collider2D.enabled = false;
			ClearFlg = true;
		}
		else
		{
			AudioController.Play("テンキーエラー");
		}
	}
	
	void TenkeyUp()
	{
	
	}
	
		
	/// <summary>
	/// Swaps the cover for the hole. Neither handler here restores the cover, so this is one-way.
	/// </summary>
	void HoleCoverTap()
	{
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}
	
	void PillowUp()
	{
		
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
	
	/// <summary>
	/// Vector3 == in Unity matches within a small tolerance, so restoring the exact stored position
	/// makes the next tap read "closed" again. Opening raises y to 1.58 and tilts the cover to 355°
	/// about Z, that is 5° clockwise.
	/// </summary>
	void TankCoverAction()
	{
		AudioController.Play("トイレのタンク開閉");
		if(tank_coverpos == tank_cover.transform.localPosition)
		{
			Vector3 pos = tank_cover.transform.localPosition;
			pos.y = 1.58f;
			tank_cover.transform.localPosition = pos;
			tank_cover.transform.localRotation = Quaternion.Euler(0.0f,0.0f,355.0f);
		}
		else
		{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0.0f,0.0f,0.0f);
		}
	}
	
	/// <summary>
	/// Flips the water visibility and its flag, then lets WaterEarnCheck decide whether the sink
	/// fill changes.
	/// </summary>
	void TapAction()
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
	
	/// <summary>
	/// Shows cap 0, hides cap 1 and marks the cap flag true. ShinkCapOff is its exact inverse.
	/// </summary>
	void ShinkCapOn()
	{
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		waterEarn[1] = true;
		StartCoroutine(WaterEarnCheck());
	}
	
	void ShinkCapOff()
	{
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine(WaterEarnCheck());
	}
	
	/// <summary>
	/// Fades sink_cap_sprite in when the water runs with the cap flag set, or out when the cap flag
	/// is cleared. Turning only the tap off leaves the fill unchanged. The exact 0.0 and 1.0 alpha
	/// checks hold because the loop runs once more after diff passes interval and Lerp clamps t to
	/// 1. Example: at diff = 1.02 the alpha is exactly the end value.
	/// </summary>
	IEnumerator WaterEarnCheck()
	{
		if(waterEarn[0] == true && waterEarn[1] == true)
		{
			if(sink_cap_sprite.color.a == 0.0f)
			{
				// Colliders for the tap and both caps stay off for the 1-second fade, so the flags
				// cannot change mid-fade and start an opposite fade.
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				
				AudioController.Play("水たまる");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				while(diff <= interval)
				{
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(0.0f, 1.0f, diff/interval);
					sink_cap_sprite.color = new Color(1.0f,1.0f,1.0f,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
		else if(waterEarn[1] == false)
		{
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
					float alpha = Mathf.Lerp(1.0f, 0.0f, diff/interval);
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
	/// Both coroutines run at the same time: a quick pulse of the handle and the longer water
	/// sequence, which alone controls the handle's collider.
	/// </summary>
	void CodeAction()
	{
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}
	
	/// <summary>
	/// Scales the handle from 1.0 to 1.02 and back, 0.05 s each way. The clamped last step leaves
	/// it at exactly 1.0.
	/// </summary>
	IEnumerator ToiletCodeScale()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.0f,1.02f,diff/interval);
			toilet_code.transform.localScale = new Vector3(value,value,1.0f);
			yield return null;
		}
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.02f,1.0f,diff/interval);
			toilet_code.transform.localScale = new Vector3(value,value,1.0f);
			yield return null;
		}
	}
	
	/// <summary>
	/// Order: fade water[1] in over 0.5 s, hold 0.5 s, fade both out over 1.5 s, collapse water[0]
	/// to zero scale, wait 0.8 s, then grow water[0] to 1.4257 while fading in over 0.6 s. That is
	/// about 3.9 s with the handle untappable.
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
			float alpha = Mathf.Lerp(0.0f,1.0f,diff/interval);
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
			float alpha = Mathf.Lerp(1.0f,0.0f,diff/interval);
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
			float alpha = Mathf.Lerp(0.0f,1.0f,diff/interval);
			float scale = Mathf.Lerp(0.0f,target,diff/interval);
			toilet_water[0].color = new Color(1.0f,1.0f,1.0f,alpha);
			toilet_water[0].transform.localScale = new Vector3(scale,scale,1.0f);
			yield return null;
		}
		// Snaps to the exact target scale after the loop, then waits one frame before re-enabling
		// the handle.
		toilet_water[0].transform.localScale = new Vector3(target,target,1.0f);
		yield return null;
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
		ui.TextDisp(2);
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
		ui.TextDisp(7);
	}
	
	void Bed_B_Up()
	{
		ui.TextDisp(10);
	}
	
	void Bed_T_Up()
	{
	}
	
	void HoleUp()
	{
	}
	void Hole2Tap()
	{
		ui.TextDisp(9);
	}
	void PosterUp()
	{
		ui.TextDisp(11);
	}
	
	void Hint0()
	{
		ui.TextDisp(27);
	}
	void Hint1()
	{
		ui.TextDisp(28);
	}
	
	
	/// <summary>
	/// The pillow cover is used only when a toolbar slot is marked pushed and its sprite name
	/// matches exactly. If no slot matches, only message 24 is shown.
	/// </summary>
	void LightOffTap()
	{
		bool useitem = false;
		for(int i=0;i<toolT.ItemPushFlg.Length;i++)
		{
			if(toolT.ItemPushFlg[i])
			{
				if(toolT.SpriteName[i] == "item_box_pillow_cover")
				{
					useitem = true;
				}
			}
		}
		if(useitem)
		{
			toolT.ItemDelete("item_box_pillow_cover");
			
			// The flicker ends: the running cycle is stopped by name, and the cleared flag keeps it
			// from restarting.
			LightAnimeFlg = false;
			StopCoroutine("LighAnimation");
			Hint[0].SetActive(false);
			Hint[1].SetActive(true);
			
			AudioController.Play("電球外す");
			ui.TextDisp(25);
			// Dark, LightOff and LightNone are read with the same index as Light, so each must be
			// at least as long as Light.
			for(int i=0;i<Light.Length;i++)
			{
				Light[i].renderer.enabled = false;
				Dark[i].renderer.enabled = true;
				LightOff[i].SetActive(false);
				LightNone[i].renderer.enabled = true;
			}
		}
		else
		{
			ui.TextDisp(24);
		}
	}
	
	void LightDisp()
	{
		for(int i=0;i<Light.Length;i++)
		{
			Light[i].renderer.enabled = true;
			Dark[i].renderer.enabled = false;
		}
		Hint[0].SetActive(false);
	}
	
	/// <summary>
	/// Hint[0] appears only while the room is dark, so it is only tappable during the dark phases
	/// of the flicker.
	/// </summary>
	void LightUnDisp()
	{
		for(int i=0;i<Light.Length;i++)
		{
			Light[i].renderer.enabled = false;
			Dark[i].renderer.enabled = true;
		}
		Hint[0].SetActive(true);
	}
	
	/// <summary>
	/// One cycle is about 13.1 s: 4 s lit, then short dark/lit flickers with a 0.5 s dark gap, 4 s
	/// lit, another flicker, and 4 s lit before it restarts itself by name. The flag is checked
	/// only after a dark phase, so a stopped loop never turns the lights back on.
	/// </summary>
	IEnumerator LighAnimation()
	{
		if(!LightAnimeFlg)
			yield break;
		yield return new WaitForSeconds(4.0f);
		LightUnDisp();
		yield return new WaitForSeconds(0.1f);
		if(!LightAnimeFlg)
			yield break;
		LightDisp();
		yield return new WaitForSeconds(0.01f);
		LightUnDisp();
		yield return new WaitForSeconds(0.01f);
		if(!LightAnimeFlg)
			yield break;
		LightDisp();
		yield return new WaitForSeconds(0.1f);
		LightUnDisp();
		yield return new WaitForSeconds(0.5f);
		if(!LightAnimeFlg)
			yield break;
		LightDisp();
		yield return new WaitForSeconds(4.0f);
		LightUnDisp();
		yield return new WaitForSeconds(0.1f);
		if(!LightAnimeFlg)
			yield break;
		LightDisp();
		yield return new WaitForSeconds(0.2f);
		LightUnDisp();
		yield return new WaitForSeconds(0.1f);
		if(!LightAnimeFlg)
			yield break;
		LightDisp();
		yield return new WaitForSeconds(4.0f);
		StartCoroutine("LighAnimation");
	}
	
	
	/// <summary>
	/// Shows the opened pillow in place of the closed one, and with it the state ItemGet0 checks.
	/// </summary>
	void PillowChange()
	{
		AudioController.Play("枕ジッパー");
		PillowObj[0].SetActive(false);
		PillowObj[1].SetActive(true);
	}
	
	void ItemGet0()
	{
		// The sprite name acts as a one-time latch: after the cover is taken, the sprite changes
		// and later taps do nothing, so the item cannot be picked up twice.
		if(PillowObj[1].GetComponent<tk2dSprite>().GetCurrentSpriteDef().name == "item_pillow_cover")
		{
			ui.ItemGet("item_box_pillow_cover");
			PillowObj[1].GetComponent<tk2dSprite>().SetSprite("up_left_pillow_inside");
			PillowObj[2].SetActive(false);
			ui.TextDisp(29);
		}
	}
	
	#region GimmicItem
	void GimmicItemUnUse(string ItemBoxName){}
	#endregion	
}
