/*
 * Runs one Unity stage. Start binds each named tap gimmick from stage_group and gimmic_group to a
 * handler here, sets the starting visibility of props and restores saved hidden items. Most
 * handlers toggle objects, play a sound or show a numbered text through ui. A few coroutines fade
 * or scale sprites over time and disable colliders until they finish. The puzzle state is shared
 * across handlers: a selected toolbar slot with the coin sprite removes screws, a screw-free plate
 * reveals the dials, and matching dials set ClearFlg, which decides whether tapping the door
 * slides it open or shakes it.
 */
using UnityEngine;
using System.Collections;

public class GM_St5 : MonoBehaviour {

	[SerializeField] private NGUIManager	ui = null;
	[SerializeField] private GimmicGroup	gimmic_group = null;
	[SerializeField] private StageGroup		stage_group = null;

	[SerializeField]	private GameObject		sink_tap = null;
	[SerializeField]	private GameObject[]	sink_cap = null;
	[SerializeField]	private GameObject		sink_water = null;
	[SerializeField]	private SpriteRenderer	sink_cap_sprite = null;
	/// <summary>
	/// Index 0 is true while the tap's water is shown, and index 1 is true while sink_cap[0] is the
	/// active cap. WaterEarnCheck fills the sink only when both are true.
	/// </summary>
	private					bool[]				waterEarn = new bool[2];
	[SerializeField]	private GameObject		toilet_code = null;
	[SerializeField]	private GameObject[]	toilet_cover = null;
	[SerializeField]	private SpriteRenderer[]	toilet_water = null;
	[SerializeField]	private GameObject		tank_cover = null;
	/// <summary>
	/// Rest position captured in Start. TankCoverAction compares the cover's current position with
	/// it to tell closed from lifted.
	/// </summary>
	private				Vector3					tank_coverpos;
	[SerializeField]	private SpriteRenderer[]	bed_sheets = null;
	[SerializeField]	private GameObject		bed_pillow = null;
	/// <summary>
	/// Rest position captured in Start. PillowAction compares against it to choose between lifting
	/// the pillow and putting it back.
	/// </summary>
	private				Vector3					bed_pillowpos;
	[SerializeField]	private GameObject		hole = null;
	[SerializeField]	private GameObject		hole_cover = null;
	[SerializeField]	private NGUI_Toolbar_T	toolT;
	[SerializeField]	private GameObject		Item0 = null;
	[SerializeField]	private GameObject		Clear = null;
	[SerializeField]	private Animation		Door = null;
	/// <summary>
	/// Indexed 0 to 7 by the screw handlers: NailPush n hides Nail[n] and Nail[n+4] together, and
	/// PlatePush needs every entry inactive.
	/// </summary>
	[SerializeField]	private GameObject[]	Nail;
	[SerializeField]	private GameObject[]	Plate;
	[SerializeField]	private GameObject		Tenkey;
	[SerializeField]	private GameObject[]	DialObj;
	/// <summary>
	/// Paired per dial: TenkeyPush n moves Dial[n] along Dialpos_G and Dial[n+4] along Dialpos_B.
	/// </summary>
	[SerializeField]	private GameObject[]	Dial;
	/// <summary>
	/// Current step of each of the four dials, from 0 to 3. Each starts at 0 and wraps back to 0
	/// after 3.
	/// </summary>
	private				int[]					ClearNum = new int[4];
	/// <summary>
	/// Target steps for ClearCheck. From the start, dial 0 needs two taps, dial 1 needs one, dial 2
	/// needs three and dial 3 needs none, or any multiple of four more.
	/// </summary>
	private				int[]					AnswerNum = new int[4]{2,1,3,0};
	/// <summary>
	/// Local y for each step of Dial[0..3]. Its length of 4 is also the wrap point for ClearNum.
	/// </summary>
	private				float[]					Dialpos_G = new float[4]{-0.8f,-0.3f,0.3f,0.8f};
	/// <summary>
	/// Local y for each step of the paired Dial[4..7], indexed by the same ClearNum value.
	/// </summary>
	private				float[]					Dialpos_B = new float[4]{-0.2f, 0.25f,0.75f,1.25f};
	[SerializeField]	private tk2dSprite[]	TenkeyLamp;
						/// <summary>
						/// Set only by ClearCheck when all dials match, and never reset in this
						/// class. DoorTap reads it to choose the door animation.
						/// </summary>
						bool					ClearFlg;
	[SerializeField]	private GameObject[]	Hidden;

	// Use this for initialization
	void Start () {

		AudioController.Play("ステージ開始");

		// The banners are skipped when there is no AdManager, as in ClearAnime.
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		// ギミックの結びつけ
		stage_group.GetGimmicEvent("Chair").DownEvent		= ChairUp;
		stage_group.GetGimmicEvent("Table").DownEvent		= TableUp;
		stage_group.GetGimmicEvent("Trush").DownEvent		= TrushUp;
		stage_group.GetGimmicEvent("Sink").DownEvent		= SinkUp;
		stage_group.GetGimmicEvent("Toilet").DownEvent		= ToiletUp;
		stage_group.GetGimmicEvent("Tank").DownEvent		= TankUp;
		stage_group.GetGimmicEvent("Pipe").DownEvent		= PipeUp;
		stage_group.GetGimmicEvent("Window").DownEvent		= WindowUp;
		stage_group.GetGimmicEvent("Bed_B").DownEvent		= Bed_B_Up;
		stage_group.GetGimmicEvent("Bed_T").DownEvent		= Bed_T_Up;
		stage_group.GetGimmicEvent("Pillow").DownEvent		= PillowAction;
		stage_group.GetGimmicEvent("Hole").DownEvent		= HoleUp;
		stage_group.GetGimmicEvent("Poster").DownEvent		= PosterUp;
		stage_group.GetGimmicEvent("Tenkey").DownEvent		= TenkeyUp;
		stage_group.GetGimmicEvent("Door").DownEvent		= DoorTap;
		stage_group.GetGimmicEvent("Clear").DownEvent		= ClearTap;

		gimmic_group.GetGimmicEvent("Chair2").DownEvent		= Chair2Up;
		gimmic_group.GetGimmicEvent("TableCenter").DownEvent= TableCenterUp;
		gimmic_group.GetGimmicEvent("TableLeft").DownEvent	= TableLeftUp;
		gimmic_group.GetGimmicEvent("TableRight").DownEvent	= TableRightUp;
		gimmic_group.GetGimmicEvent("TableTop").DownEvent	= TableTopUp;
		gimmic_group.GetGimmicEvent("Tap").DownEvent		= TapAction;
		gimmic_group.GetGimmicEvent("Cap0").DownEvent		= ShinkCapOff;
		gimmic_group.GetGimmicEvent("Cap1").DownEvent		= ShinkCapOn;
		gimmic_group.GetGimmicEvent("Code").DownEvent		= CodeAction;
		gimmic_group.GetGimmicEvent("Cover0").DownEvent		= CoverOff;
		gimmic_group.GetGimmicEvent("Cover1").DownEvent		= CoverOn;
		gimmic_group.GetGimmicEvent("TankCover").DownEvent	= TankCoverAction;
		gimmic_group.GetGimmicEvent("Sheet0").DownEvent		= BedSheetsOn;
		gimmic_group.GetGimmicEvent("Sheet1").DownEvent		= BedSheetsOff;
		gimmic_group.GetGimmicEvent("HoleCover").DownEvent	= HoleCoverTap;
		gimmic_group.GetGimmicEvent("Hole2").DownEvent		= Hole2Tap;
		gimmic_group.GetGimmicEvent("Memo").DownEvent		= MemoUp;
		gimmic_group.GetGimmicEvent("MemoObj").DownEvent	= MemoObjAction;
		gimmic_group.GetGimmicEvent("Item0").DownEvent		= ItemGet0;
		gimmic_group.GetGimmicEvent("Plate").DownEvent		= PlatePush;
		gimmic_group.GetGimmicEvent("Nail0").DownEvent		= NailPush0;
		gimmic_group.GetGimmicEvent("Nail1").DownEvent		= NailPush1;
		gimmic_group.GetGimmicEvent("Nail2").DownEvent		= NailPush2;
		gimmic_group.GetGimmicEvent("Nail3").DownEvent		= NailPush3;
		gimmic_group.GetGimmicEvent("Dial0").DownEvent		= TenkeyPush0;
		gimmic_group.GetGimmicEvent("Dial1").DownEvent		= TenkeyPush1;
		gimmic_group.GetGimmicEvent("Dial2").DownEvent		= TenkeyPush2;
		gimmic_group.GetGimmicEvent("Dial3").DownEvent		= TenkeyPush3;

		gimmic_group.GetGimmicEvent("Green").DownEvent		= PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent		= PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent		= PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent		= PopUpDisp3;

		// Starting state: only sink_cap[1] and toilet_cover[1] show, which matches waterEarn being
		// all false. There is no water, only the first sheet shows, the hole is closed and the
		// dials stay hidden until PlatePush.
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);
		// The rest positions must be read before any tap moves these objects, because the toggles
		// compare against them.
		tank_coverpos	= tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);
		DialObj[0].SetActive(false);
		DialObj[1].SetActive(false);

		// An entry is switched on only when its HiddenItem_<index> key holds "get"; a missing key
		// reads as "none". Other entries keep the active state the scene gives them.
		for(int i=0;i<Hidden.Length;i++)
		{
			string	preStr = PlayerPrefs.GetString("HiddenItem_" + i.ToString(),"none");
			if(preStr == "get")
			{
				Hidden[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// DownEvent takes parameterless methods, so each popup name is bound through its own wrapper.
	/// </summary>
	private void PopUpDisp0(){ PopUpDisp("Green"); }
	private void PopUpDisp1(){ PopUpDisp("Prison"); }
	private void PopUpDisp2(){ PopUpDisp("Brain"); }
	private void PopUpDisp3(){ PopUpDisp("Maze"); }

	// ポップアップ表示
	private void PopUpDisp(string app_name)
	{
		ui.BtnPopupPush(app_name);
	}

	// クリアタップ
	private void ClearTap()
	{
		// The collider is disabled first so that repeated taps cannot start ClearAnime more than
		// once.
		Clear.collider2D.enabled	= false;
		StartCoroutine(ClearAnime());
	}
	private IEnumerator ClearAnime()
	{
		// もしもセーブしてなかったらセーブ
		Debug.Log("あとで乱数");
		// The save message goes to an object found by name, before the 0.3 second pause and the
		// rectangle display.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");

		yield return new WaitForSeconds(0.3f);

		// フラッシュ表示
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}
		// Runs whether or not an AdManager exists.
		ui.RectangleDisp();
	}

	// ドアタップ
	private void DoorTap()
	{
		// The door stays untappable until DoorCloseEnd re-enables its collider. On the cleared
		// path, this class only reveals Clear through DoorOpenEnd.
		Door.gameObject.collider2D.enabled	= false;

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
	/// Not called elsewhere in this class. It stops the door animation and activates Clear, whose
	/// tap leads to ClearAnime.
	/// </summary>
	private void DoorOpenEnd()
	{
		Door.Stop();
		Clear.SetActive(true);
	}
	/// <summary>
	/// Stops the animation and makes the door tappable again; without this, the first refused tap
	/// would lock the door for good.
	/// </summary>
	private void DoorCloseEnd()
	{
		Door.Stop();
		Door.gameObject.collider2D.enabled	= true;
	}


	// プレート押す
	private void PlatePush()
	{
		// The plate opens only when every Nail entry, including partners 4 to 7, is inactive. One
		// active screw leaves it closed, with no sound or text.
		bool	NailCheck = true;
		for(int i=0;i<Nail.Length;i++)
		{
			if(Nail[i].activeSelf)
			{
				NailCheck = false;
				break;
			}
		}

		if(NailCheck)
		{
			Plate[0].SetActive(false);
			Plate[1].SetActive(false);
			DialObj[0].SetActive(true);
			DialObj[1].SetActive(true);
			AudioController.Play("トイレのタンク開閉");
		}
	}
	// ネジ押す
	private void NailPush0()
	{
		// Scans every toolbar slot. A slot that is both pushed and showing the coin sprite lets
		// this screw pair be removed; with no such slot, the tap does nothing.
		for(int i=0;i<toolT.ItemPushFlg.Length;i++)
		{
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_coin")
			{
				AudioController.Play("蛇口");
				Nail[0].SetActive(false);
				Nail[4].SetActive(false);
			}
		}
	}
	private void NailPush1()
	{
		// Same check as NailPush0, for Nail[1] and its partner Nail[5].
		for(int i=0;i<toolT.ItemPushFlg.Length;i++)
		{
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_coin")
			{
				AudioController.Play("蛇口");
				Nail[1].SetActive(false);
				Nail[5].SetActive(false);
			}
		}
	}
	private void NailPush2()
	{
		// Same check as NailPush0, for Nail[2] and its partner Nail[6].
		for(int i=0;i<toolT.ItemPushFlg.Length;i++)
		{
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_coin")
			{
				AudioController.Play("蛇口");
				Nail[2].SetActive(false);
				Nail[6].SetActive(false);
			}
		}
	}
	private void NailPush3()
	{
		// Same check as NailPush0, for Nail[3] and its partner Nail[7].
		for(int i=0;i<toolT.ItemPushFlg.Length;i++)
		{
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_coin")
			{
				AudioController.Play("蛇口");
				Nail[3].SetActive(false);
				Nail[7].SetActive(false);
			}
		}
	}

	// テンキーボタン押す
	private void TenkeyPush0()
	{
		AudioController.Play("テンキーボタン");
		// Advances dial 0 one step and wraps it: from step 3 the increment gives 4, which equals
		// Dialpos_G.Length, so the step resets to 0.
		ClearNum[0]++;

		if(ClearNum[0] == Dialpos_G.Length)
		{
			ClearNum[0] = 0;
		}

		// Only y changes; x and z are kept from the current positions. At step 2, for example,
		// Dial[0] goes to y 0.3 and Dial[4] goes to y 0.75.
		Vector3		pos_G	= Dial[0].transform.localPosition;
		Vector3		pos_B	= Dial[4].transform.localPosition;
		Dial[0].transform.localPosition = new Vector3(pos_G.x,Dialpos_G[ClearNum[0]], pos_G.z);
		Dial[4].transform.localPosition = new Vector3(pos_B.x,Dialpos_B[ClearNum[0]], pos_B.z);

		// The check runs after every press, so the lock opens on the press that makes the last
		// dial match.
		ClearCheck();

	}
	private void TenkeyPush1()
	{
		AudioController.Play("テンキーボタン");
		// Same cycle for dial 1, moving Dial[1] and Dial[5].
		ClearNum[1]++;

		if(ClearNum[1] == Dialpos_G.Length)
		{
			ClearNum[1] = 0;
		}

		Vector3		pos_G	= Dial[1].transform.localPosition;
		Vector3		pos_B	= Dial[5].transform.localPosition;
		Dial[1].transform.localPosition = new Vector3(pos_G.x,Dialpos_G[ClearNum[1]], pos_G.z);
		Dial[5].transform.localPosition = new Vector3(pos_B.x,Dialpos_B[ClearNum[1]], pos_B.z);

		ClearCheck();
	}
	private void TenkeyPush2()
	{
		AudioController.Play("テンキーボタン");
		// Same cycle for dial 2, moving Dial[2] and Dial[6].
		ClearNum[2]++;

		if(ClearNum[2] == Dialpos_G.Length)
		{
			ClearNum[2] = 0;
		}

		Vector3		pos_G	= Dial[2].transform.localPosition;
		Vector3		pos_B	= Dial[6].transform.localPosition;
		Dial[2].transform.localPosition = new Vector3(pos_G.x,Dialpos_G[ClearNum[2]], pos_G.z);
		Dial[6].transform.localPosition = new Vector3(pos_B.x,Dialpos_B[ClearNum[2]], pos_B.z);

		ClearCheck();
	}
	private void TenkeyPush3()
	{
		AudioController.Play("テンキーボタン");
		// Same cycle for dial 3, moving Dial[3] and Dial[7].
		ClearNum[3]++;

		if(ClearNum[3] == Dialpos_G.Length)
		{
			ClearNum[3] = 0;
		}

		Vector3		pos_G	= Dial[3].transform.localPosition;
		Vector3		pos_B	= Dial[7].transform.localPosition;
		Dial[3].transform.localPosition = new Vector3(pos_G.x,Dialpos_G[ClearNum[3]], pos_G.z);
		Dial[7].transform.localPosition = new Vector3(pos_B.x,Dialpos_B[ClearNum[3]], pos_B.z);


		ClearCheck();
	}

	private void ClearCheck()
	{
		// Counts the dials whose step equals AnswerNum, and all four must match. Steps {2,1,3,0}
		// give 4 and clear; steps {2,1,3,1} give 3 and change nothing.
		int	CorrectNum = 0;
		for(int i=0;i<ClearNum.Length;i++)
		{
			if(ClearNum[i] == AnswerNum[i])
			{
				CorrectNum++;
			}
		}

		if(CorrectNum == ClearNum.Length)
		{
			AudioController.Play("テンキークリア");
			Tenkey.collider2D.enabled	= false;
			// Dial entries without a Collider2D are skipped, so only the tappable ones get
			// disabled.
			for(int i=0;i<Dial.Length;i++)
			{
				if(Dial[i].collider2D)
				{
					Dial[i].collider2D.enabled	= false;
				}
			}
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			ClearFlg	= true;
		}
	}
	// テンキーアップ
	private void TenkeyUp()
	{
	}

	// 穴のカバー
	private void HoleCoverTap()
	{
		ui.TextDisp(8);
		// One-way: nothing in this class hides hole or shows hole_cover again.
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}

	// ベッドの枕
	private void PillowAction()
	{
		// Unity's Vector3 == is approximate, so a pillow at its rest position counts as down. The
		// first tap lifts it to y 3.7 and the next tap restores the saved position.
		if(bed_pillowpos == bed_pillow.transform.localPosition)
		{
			Vector3	pos	= bed_pillow.transform.localPosition;

			pos.y	= 3.7f;

			bed_pillow.transform.localPosition	= pos;
		}
		else
		{
			bed_pillow.transform.localPosition	= bed_pillowpos;
		}
	}

	// シーツ
	private void BedSheetsOn()
	{
		AudioController.Play("シーツめくる");
		// The two sheet sprites are shown one at a time. The tap gimmick on each shown sheet
		// switches to the other.
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
	}
	private void BedSheetsOff()
	{
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
	}

	// タンクのカバー
	private void TankCoverAction()
	{
		AudioController.Play("トイレのタンク開閉");
		// When the cover is at rest, it is raised to y 1.58 and tilted to 355 degrees about z.
		// Otherwise both position and rotation are restored.
		if(tank_coverpos == tank_cover.transform.localPosition)
		{
			Vector3	pos	= tank_cover.transform.localPosition;

			pos.y	= 1.58f;

			tank_cover.transform.localPosition = pos;
			tank_cover.transform.localRotation = Quaternion.Euler(0f,0f,355f);
		}
		else
		{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0f,0f,0f);
		}
	}

	private void TapAction()
	{
		AudioController.Play("蛇口");
		// Flips the water and records the new state in waterEarn[0]. WaterEarnCheck then decides
		// whether the sink fill fades.
		if(sink_water.activeSelf)
		{
			sink_water.SetActive(false);
			waterEarn[0]	= false;
			StartCoroutine(WaterEarnCheck());
		}
		else
		{
			sink_water.SetActive(true);
			waterEarn[0]	= true;
			StartCoroutine(WaterEarnCheck());
		}
	}
	private void ShinkCapOn()
	{
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		// Recorded before the check so that the coroutine sees the cap as on.
		waterEarn[1]	= true;
		StartCoroutine(WaterEarnCheck());
	}
	private void ShinkCapOff()
	{
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1]	= false;
		StartCoroutine(WaterEarnCheck());
	}
	/// <summary>
	/// Fades sink_cap_sprite over one second. It fades in when water runs with the cap on and alpha
	/// is 0, and out when the cap is off and alpha is 1. Turning the tap off with the cap on
	/// matches neither branch, so a filled sink stays filled.
	/// </summary>
	private IEnumerator WaterEarnCheck()
	{
		if(waterEarn[0] && waterEarn[1])
		{
			// Alpha exactly 0 means not yet filled. A fill in progress or an already filled sink
			// fails this test, so further calls skip it.
			if(sink_cap_sprite.color.a == 0f)	// こいつで制御
			{
				// The tap and both caps are untappable during the fade, so their state cannot
				// change partway through.
				sink_tap.collider2D.enabled 	= false;
				sink_cap[0].collider2D.enabled	= false;
				sink_cap[1].collider2D.enabled	= false;
				AudioController.Play("水たまる");

				float	starttime	= Time.timeSinceLevelLoad;
				float	diff		= Time.timeSinceLevelLoad - starttime;
				float	interval	= 1f;

				// Mathf.Lerp clamps t, so the last pass, where diff exceeds 1 second, writes alpha
				// exactly 1. That exact value is what the drain branch tests later.
				while(diff <= interval)
				{
					diff	= Time.timeSinceLevelLoad - starttime;
					float	alpha	= Mathf.Lerp(0f,1f,diff / interval);

					sink_cap_sprite.color = new Color(1f,1f,1f,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled 	= true;
				sink_cap[0].collider2D.enabled	= true;
				sink_cap[1].collider2D.enabled	= true;
			}
		}
		else if(!waterEarn[1])
		{
			if(sink_cap_sprite.color.a == 1f)	// こいつで制御
			{
				sink_tap.collider2D.enabled 	= false;
				sink_cap[0].collider2D.enabled	= false;
				sink_cap[1].collider2D.enabled	= false;
				AudioController.Play("水流す");

				float	starttime	= Time.timeSinceLevelLoad;
				float	diff		= Time.timeSinceLevelLoad - starttime;
				float	interval	= 1f;

				// Mirror of the fill. The clamp ends at exactly alpha 0, so the fill branch can
				// run again.
				while(diff <= interval)
				{
					diff	= Time.timeSinceLevelLoad - starttime;
					float	alpha	= Mathf.Lerp(1f,0f,diff / interval);

					sink_cap_sprite.color = new Color(1f,1f,1f,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled 	= true;
				sink_cap[0].collider2D.enabled	= true;
				sink_cap[1].collider2D.enabled	= true;
			}
		}
	}
	private void CodeAction()
	{
		// Both coroutines start together. ToiletWaterAnime disables toilet_code's collider, so
		// another tap cannot restart them until it ends.
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}
	// スケール揺らす
	private IEnumerator ToiletCodeScale()
	{
		// 0.05秒間、スケールを1.02倍、オリジナル0.05秒
		float	starttime	= Time.timeSinceLevelLoad;
		float	diff		= Time.timeSinceLevelLoad - starttime;
		float	interval	= 0.05f;

		while(diff <= interval)
		{
			diff	= Time.timeSinceLevelLoad - starttime;
			float	scale	= Mathf.Lerp(1f,1.02f,diff / interval);

			toilet_code.transform.localScale = new Vector3(scale,scale,1f);
			yield return null;
		}
		// The clock restarts so that the shrink also lasts 0.05 seconds. The clamp ends it at
		// exactly scale 1.
		starttime	= Time.timeSinceLevelLoad;
		diff		= Time.timeSinceLevelLoad - starttime;

		while(diff <= interval)
		{
			diff	= Time.timeSinceLevelLoad - starttime;
			float	scale	= Mathf.Lerp(1.02f,1f,diff / interval);

			toilet_code.transform.localScale = new Vector3(scale,scale,1f);
			yield return null;
		}
	}
	// 便座流す処理
	private IEnumerator ToiletWaterAnime()
	{
		AudioController.Play("トイレの水流す");
		// The collider stays off for the whole sequence: about 0.5 + 0.5 + 1.5 + 0.8 + 0.6 = 3.9
		// seconds, plus a few frames.
		toilet_code.collider2D.enabled = false;
		float	starttime	= Time.timeSinceLevelLoad;
		float	diff		= Time.timeSinceLevelLoad - starttime;
		float	interval	= 0.5f;
		// 0.5秒かけて水のα0⇒1
		while(diff <= interval)
		{
			diff	= Time.timeSinceLevelLoad - starttime;
			float	alpha	= Mathf.Lerp(0f,1f,diff / interval);
			toilet_water[1].color	= new Color(1f,1f,1f,alpha);
			yield return null;
		}
		// 0.5秒間待つ
		yield return new WaitForSeconds(interval);

		// 1.5秒かけて水のα1⇒0
		interval	= 1.5f;
		starttime	= Time.timeSinceLevelLoad;
		diff		= Time.timeSinceLevelLoad - starttime;
		while(diff <= interval)
		{
			diff	= Time.timeSinceLevelLoad - starttime;
			float	alpha	= Mathf.Lerp(1f,0f,diff / interval);
			// Both water sprites fade together from full opacity. toilet_water[0] was not touched
			// by the first fade.
			toilet_water[0].color = new Color(1f,1f,1f,alpha);
			toilet_water[1].color = new Color(1f,1f,1f,alpha);
			yield return null;
		}

		// スケールを0カンマ0にしておく
		toilet_water[0].transform.localScale = Vector3.zero;

		// 見えないところで0.8秒待つ
		yield return new WaitForSeconds(0.8f);

		// 0.6秒かけて水のα0⇒1、スケール0デフォルトスケール1.4257
		interval = 0.6f;
		starttime	= Time.timeSinceLevelLoad;
		diff		= Time.timeSinceLevelLoad - starttime;
		float	target = 1.4257f;
		while(diff <= interval)
		{
			diff	= Time.timeSinceLevelLoad - starttime;
			float	alpha	= Mathf.Lerp(0f,1f,diff / interval);
			float	scale	= Mathf.Lerp(0f,target,diff / interval);
			toilet_water[0].color 				= new Color(1f,1f,1f,alpha);
			toilet_water[0].transform.localScale	= new Vector3(scale,scale,1f);
			yield return null;
		}

		// Pins the final scale to target after the loop.
		toilet_water[0].transform.localScale	= new Vector3(target,target,1f);

		yield return null;
		// One extra frame has passed before the flush can be triggered again.
		toilet_code.collider2D.enabled = true;
	}

	private void CoverOn()
	{
		AudioController.Play("トイレのフタ開閉");
		// Exactly one of the two cover sprites is active after each tap.
		toilet_cover[0].SetActive(true);
		toilet_cover[1].SetActive(false);
	}
	private void CoverOff()
	{
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(false);
		toilet_cover[1].SetActive(true);
	}

	private void ChairUp(){}
	private void Chair2Up()
	{
		AudioController.Play("いすアップ");
	}

	private void TableUp(){}
	private void TableCenterUp(){}
	private void TableLeftUp()
	{
		AudioController.Play("引き出し開閉");
		// Both drawers show the same text, number 1.
		ui.TextDisp(1);
	}
	private void TableRightUp()
	{
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}
	private void TableTopUp(){}
	private void TrushUp()
	{
		AudioController.Play("ゴミ箱アップ");
		ui.TextDisp(2);
	}
	private void SinkUp(){}
	private void ToiletUp(){}
	private void TankUp(){}
	private void PipeUp(){}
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
	private void MemoUp()
	{
		// Shows the same text as MemoObjAction.
		ui.TextDisp(23);
	}
	private void MemoObjAction()
	{
		ui.TextDisp(23);
	}
	private void ItemGet0()
	{
		Item0.SetActive(false);
		// Passes the coin sprite name to ui. The NailPush handlers look for that same name in the
		// toolbar slots.
		ui.ItemGet("item_box_coin");
	}

	private void GimmicItemUnUse(string ItemBoxName){}
}
