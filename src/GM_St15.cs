/*
 * Runs one escape-room stage. Start binds tap handlers from the stage and gimmick groups to
 * methods here and sets the opening visuals. The handlers then toggle props, move items through
 * the UI manager and the top toolbar, and run time-based coroutine animations. Progress forms a
 * chain: entering the right four digits on the keypad reveals the key item, using the selected key
 * on the keyhole sets ClearFlg, and only then does a door tap open the door. Tapping the clear
 * object saves the stage and switches the ads. Several handlers read the toolbar's selection flags
 * to decide whether an item is in use.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Text;

public class GM_St15 : MonoBehaviour 
{	
	#region シーン

	[SerializeField] private NGUIManager 		ui;					//UIマネージャー
	[SerializeField] private StageGroup 			stage_group;		//ステージ
	[SerializeField] private GimmicGroup 			gimmic_group;		//仕掛けグループ１
	[SerializeField] private GimmicItemGroup 		gimmic_item_group;	//仕掛けグループ２
	
	#endregion
	
	#region 水場
	
	[SerializeField] private GameObject sink_tap;			//蛇口
	[SerializeField] private GameObject[] sink_cap;			//フタ
	[SerializeField] private GameObject sink_water;			//水
	[SerializeField] private SpriteRenderer sink_cap_sprite;	//フタ
	
	#endregion
	
	#region トイレ
	
	[SerializeField] private GameObject toilet_code;		//色
	[SerializeField] private GameObject[] toilet_cover;		//フタ
	[SerializeField] private SpriteRenderer[] toilet_water;	//水
	[SerializeField] private GameObject tank_cover;			//タンクフタ
	/// <summary>
	/// Local position of the tank cover captured in Start. TankCoverAction treats "equal to this"
	/// as closed.
	/// </summary>
	private Vector3 tank_coverpos;
	
	#endregion
	
	#region ベッド
	
	[SerializeField] private SpriteRenderer[] bed_sheets;	//シーツ
	[SerializeField] private GameObject bed_pillow;			//枕
	/// <summary>
	/// Local position of the pillow captured in Start. PillowAction uses it as the resting position
	/// to toggle against.
	/// </summary>
	private Vector3 bed_pillowpos;
	
	#endregion
	
	#region 穴
	
	[SerializeField] private GameObject hole;				//穴
	[SerializeField] private GameObject hole_cover;			//フタ
	
	#endregion
	
	#region アイテム
	
	[SerializeField] private NGUI_Toolbar_T 		toolT;			//アイテムボックス
	[SerializeField] private NGUI_Toolbar_B 		toolB;			//道具ボックス
	
	#endregion
	
	#region クリア
	
	[SerializeField] private GameObject Clear;				//クリア文字
	[SerializeField] private Animation Door;				//ドア
	/// <summary>
	/// Set only by KeyHoleTap once the key has been used. DoorTap reads it to choose between the
	/// opening and the rattling animation.
	/// </summary>
	private bool ClearFlg = false;

	#endregion
	
	#region 配列仕掛け

	[SerializeField] private GameObject[] Item;				//アイテム
	[SerializeField] private tk2dSprite[] Dial;				//ダイヤル
	[SerializeField] private tk2dSprite[] Book;				//本
	[SerializeField] private tk2dSprite[] TenkeyLamp;		//テンキーランプ
	[SerializeField] private GameObject ClearBtn;			//クリアボタン
	[SerializeField] private tk2dSprite[] Alphabet;			//英語
	[SerializeField] private GameObject[] KeyBook;			//本
	[SerializeField] private GameObject Tenkey;				//テンキー
	[SerializeField] private GameObject KeyHole;			//鍵穴
	[SerializeField] private GameObject[] Hidden;			//隠し
	
	/// <summary>
	/// Number of keypad digits entered so far, from 0 to ClearNum.Length. It is also the index
	/// where the next digit is written.
	/// </summary>
	private int TenkeyCnt = 0;
	/// <summary>
	/// Index 0 is true while the tap water is shown and index 1 is true while the sink cap is in
	/// its closed state. WaterEarnCheck combines both.
	/// </summary>
	private bool[] waterEarn = new bool[2];
	/// <summary>
	/// Digits entered on the keypad, in order. Unfilled slots are null at first and string.Empty
	/// after a failed check, so they never match an answer digit.
	/// </summary>
	private string[] ClearNum = new string[4];				//クリア数字
	/// <summary>
	/// Expected keypad sequence. ClearCheck compares it slot by slot with ClearNum.
	/// </summary>
	private string[] AnswerNum = new string[]{"1","6","1","9"};	//答え数字
	
	#endregion
	
	[SerializeField] private GameObject[] BookItem;
	
	#region アプリ起動
	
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
	/// <summary>
	/// Each of the four wrappers above exists so that a parameterless handler can be assigned to
	/// DownEvent. They all forward to this method with a fixed app name.
	/// </summary>
	private void PopUpDisp(string app_name)
	{
		ui.BtnPopupPush(app_name);
	}

	#endregion
	
	#region スタート処理

	/// <summary>
	/// Handlers must be assigned here, before any tap, because each DownEvent starts unset until
	/// this method runs. Note that Item2, Book0, Book1 and BookMark are looked up in
	/// gimmic_item_group while the other gimmicks come from gimmic_group.
	/// </summary>
	private void Start ()
	{
		AudioController.Play("ステージ開始");

		
		//広告
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		
		//存在するステージ要素とイベントを登録
		
		#region 登録
		
		stage_group.GetGimmicEvent("Chair").DownEvent = this.ChairUp;
		stage_group.GetGimmicEvent("Table").DownEvent = this.TableUp;
		stage_group.GetGimmicEvent("Trush").DownEvent = this.TrushUp;
		stage_group.GetGimmicEvent("Sink").DownEvent = this.SinkUp;
		stage_group.GetGimmicEvent("Toilet").DownEvent = this.ToiletUp;
		stage_group.GetGimmicEvent("Tank").DownEvent = this.TankUp;
		stage_group.GetGimmicEvent("Pipe").DownEvent = this.PipeUp;
		stage_group.GetGimmicEvent("Window").DownEvent = this.WindowUp;
		stage_group.GetGimmicEvent("Bed_B").DownEvent = this.Bed_B_Up;
		stage_group.GetGimmicEvent("Bed_T").DownEvent = this.Bed_T_Up;
		stage_group.GetGimmicEvent("Pillow").DownEvent = this.PillowAction;
		stage_group.GetGimmicEvent("Hole").DownEvent = this.HoleUp;
		stage_group.GetGimmicEvent("Poster").DownEvent = this.PosterUp;
		stage_group.GetGimmicEvent("Tenkey").DownEvent = this.TenkeyUp;
		stage_group.GetGimmicEvent("Door").DownEvent = this.DoorTap;
		stage_group.GetGimmicEvent("Clear").DownEvent = this.ClearTap;
		
		gimmic_group.GetGimmicEvent("Chair2").DownEvent = this.Chair2Up;
		gimmic_group.GetGimmicEvent("TableCenter").DownEvent = this.TableCenterUp;
		gimmic_group.GetGimmicEvent("TableLeft").DownEvent = this.TableLeftUp;
		gimmic_group.GetGimmicEvent("TableRight").DownEvent = this.TableRightUp;
		gimmic_group.GetGimmicEvent("TableTop").DownEvent = this.TableTopUp;
		gimmic_group.GetGimmicEvent("Tap").DownEvent = this.TapAction;
		gimmic_group.GetGimmicEvent("Cap0").DownEvent = this.ShinkCapOff;
		gimmic_group.GetGimmicEvent("Cap1").DownEvent = this.ShinkCapOn;
		gimmic_group.GetGimmicEvent("Code").DownEvent = this.CodeAction;
		gimmic_group.GetGimmicEvent("Cover0").DownEvent = this.CoverOff;
		gimmic_group.GetGimmicEvent("Cover1").DownEvent = this.CoverOn;
		gimmic_group.GetGimmicEvent("TankCover").DownEvent = this.TankCoverAction;
		gimmic_group.GetGimmicEvent("Sheet0").DownEvent = this.BedSheetsOn;
		gimmic_group.GetGimmicEvent("Sheet1").DownEvent = this.BedSheetsOff;
		gimmic_group.GetGimmicEvent("HoleCover").DownEvent = this.HoleCoverTap;
		gimmic_group.GetGimmicEvent("Hole2").DownEvent = this.Hole2Tap;
		gimmic_group.GetGimmicEvent("Item0").DownEvent = this.ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = this.ItemGet1;
		gimmic_item_group.GetGimmicEvent("Item2").DownEvent = this.ItemGet2;
		gimmic_group.GetGimmicEvent("Item3").DownEvent = this.ItemGet3;
		gimmic_item_group.GetGimmicEvent("Book0").DownEvent = this.Book0Change;
		 gimmic_item_group.GetGimmicEvent("Book1").DownEvent = this.Book1Change;
		gimmic_item_group.GetGimmicEvent("BookMark").DownEvent = this.BookMarkTap;
		gimmic_group.GetGimmicEvent("KeyBook0").DownEvent = this.KeyBookUp;
		gimmic_group.GetGimmicEvent("KeyHole").DownEvent = this.KeyHoleTap;
		gimmic_group.GetGimmicEvent("Dial0").DownEvent = this.TenkeyPush0;
		gimmic_group.GetGimmicEvent("Dial1").DownEvent = this.TenkeyPush1;
		gimmic_group.GetGimmicEvent("Dial2").DownEvent = this.TenkeyPush2;
		gimmic_group.GetGimmicEvent("Dial3").DownEvent = this.TenkeyPush3;
		gimmic_group.GetGimmicEvent("Dial4").DownEvent = this.TenkeyPush4;
		gimmic_group.GetGimmicEvent("Dial5").DownEvent = this.TenkeyPush5;
		gimmic_group.GetGimmicEvent("Dial6").DownEvent = this.TenkeyPush6;
		gimmic_group.GetGimmicEvent("Dial7").DownEvent = this.TenkeyPush7;
		gimmic_group.GetGimmicEvent("Dial8").DownEvent = this.TenkeyPush8;
		gimmic_group.GetGimmicEvent("Dial9").DownEvent = this.TenkeyPush9;
		gimmic_group.GetGimmicEvent("ClearBtn").DownEvent = this.ClearCheck;
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;
		#endregion
		
		//初期画像
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);
		// Hidden items stay in their scene state unless a saved flag for their index equals "get".
		// For example, HiddenItem_0 set to "get" activates Hidden[0].
		for(int i = 0; i < Hidden.Length; i++)
		{
			if(PlayerPrefs.GetString("HiddenItem_"+i,"none") == "get")
			{
				Hidden[i].SetActive(true);
			}
		}
	}
	#endregion

	#region クリア処理
	
	/// <summary>
	/// Disabling the collider first makes the clear sequence run only once, even if the player taps
	/// repeatedly.
	/// </summary>
	private void ClearTap()
	{
		Clear.collider2D.enabled = false;

		StartCoroutine(ClearAnime());
	}
	
	/// <summary>
	/// Saves through a scene object found by name, waits 0.3 seconds, then hides the top banner and
	/// shows the rectangle ad before the UI's rectangle view. The ad calls are skipped when no
	/// AdManager instance exists.
	/// </summary>
	IEnumerator ClearAnime()
	{
		Debug.Log("あとで乱数");
		
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		
		yield return new WaitForSeconds(0.3f);
		
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}
		ui.RectangleDisp();
	}
	
	/// <summary>
	/// Turns off the door collider before either animation. In both branches it stays off until
	/// DoorCloseEnd re-enables it.
	/// </summary>
	private void DoorTap()
	{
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
	/// Stops the door animation and reveals the Clear object, whose tap is handled by ClearTap.
	/// </summary>
	private void DoorOpenEnd()
	{
		Door.Stop();
		Clear.SetActive(true);
	}
	
	/// <summary>
	/// Stops the door animation and restores the door's collider so the door can be tapped again.
	/// </summary>
	private void DoorCloseEnd()
	{
		Door.Stop();
		Door.gameObject.collider2D.enabled = true;
	}
	
	#endregion
	
	#region テンキー
	
	/// <summary>
	/// Shows the entered digits newest first. Alphabet[i] gets ClearNum[TenkeyCnt-1-i]. For
	/// example, after pressing 1 then 6, TenkeyCnt is 2, so Alphabet[0] shows st15_a_6 and
	/// Alphabet[1] shows st15_a_1.
	/// </summary>
	private void TenkeyDisp()
	{
		for(int i = 0; i < TenkeyCnt; i++)
		{
			Alphabet[i].renderer.enabled = true;
			Alphabet[i].SetSprite("st15_a_"+ClearNum[TenkeyCnt-1-i]);
		}
	}
	/// <summary>
	/// Each TenkeyPushN follows the same steps: play the key sound, and once four digits are
	/// stored, ignore further digits until ClearCheck resets or accepts them.
	/// </summary>
	private void TenkeyPush0()
	{
		AudioController.Play("テンキーボタン");
		
		if(TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "0";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	private void TenkeyPush1()
	{
		AudioController.Play("テンキーボタン");

		if(TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "1";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	private void TenkeyPush2()
	{
		AudioController.Play("テンキーボタン");

		if(TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "2";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	private void TenkeyPush3()
	{
		AudioController.Play("テンキーボタン");
		
		if(TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "3";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	private void TenkeyPush4()
	{
		AudioController.Play("テンキーボタン");
		
		if(TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "4";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	private void TenkeyPush5()
	{
		AudioController.Play("テンキーボタン");
		
		if(TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "5";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	private void TenkeyPush6()
	{
		AudioController.Play("テンキーボタン");
		
		if(TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "6";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	private void TenkeyPush7()
	{
		AudioController.Play("テンキーボタン");
		
		if(TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "7";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	private void TenkeyPush8()
	{
		AudioController.Play("テンキーボタン");
		
		if(TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "8";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	private void TenkeyPush9()
	{
		AudioController.Play("テンキーボタン");
		
		if(TenkeyCnt != ClearNum.Length)
		{
			ClearNum[TenkeyCnt] = "9";
			TenkeyCnt++;
			TenkeyDisp();
		}
	}
	/// <summary>
	/// Only a full match succeeds. The count must equal ClearNum.Length, so a partial entry such as
	/// 1, 6 fails because the empty slots cannot equal "1" or "9".
	/// </summary>
	private void ClearCheck()
	{
		int count = 0;
		for(int n = 0; n < ClearNum.Length; n++)
		{
			if(ClearNum[n] == AnswerNum[n])
			{
				count++;
			}
		}
		
		if(count == ClearNum.Length)
		{
			AudioController.Play("テンキークリア");

			// On success the keypad locks: the key book switches to its open state, the key item
			// becomes visible and tappable, and the dials and the check button stop taking taps.
			KeyBook[0].SetActive(false);
			KeyBook[1].renderer.enabled = true;
			Item[3].renderer.enabled = true;
			Item[3].collider2D.enabled = true;
			for(int n = 0; n < Dial.Length; n++)
			{
				// The check skips any dial that has no collider, so a dial without one does not
				// throw here.
				if(Dial[n].collider2D)
				{
					Dial[n].collider2D.enabled = false;
				}
			}
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			ClearBtn.collider2D.enabled = false;
		}
		else
		{
			// On failure all entered digits and their letter sprites are cleared, so the next
			// entry starts again at slot 0.
			TenkeyCnt = 0;
			for(int n = 0; n < ClearNum.Length; n++)
			{
				ClearNum[n] = string.Empty;
				Alphabet[n].renderer.enabled = false;
			}
			AudioController.Play("テンキーエラー");
		}
	}
	
	#endregion
	
	#region 配列アクション
	
	private void TenkeyUp()
	{
	}
	
	/// <summary>
	/// Opens the hole one way only. The cover is deactivated and never restored here.
	/// </summary>
	private void HoleCoverTap()
	{
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}
	
	/// <summary>
	/// Toggles the pillow between its Start position and a raised position with y = 3.7. Any
	/// position other than the start one is treated as raised and is snapped back.
	/// </summary>
	private void PillowAction()
	{
		if(bed_pillowpos == bed_pillow.transform.localPosition)
		{
			Vector3 bed_pillowpos_f = bed_pillow.transform.localPosition;
			bed_pillowpos_f.y = 3.7f;
			bed_pillow.transform.localPosition = bed_pillowpos_f;
		}
		else
		{
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}
	
	/// <summary>
	/// Lifting the sheet exposes Item[0] by enabling both its renderer and its collider.
	/// BedSheetsOff hides both again.
	/// </summary>
	private void BedSheetsOn()
	{
		AudioController.Play("シーツめくる");
		
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
		Item[0].renderer.enabled = true;
		Item[0].collider2D.enabled = true;
	}
	
	private void BedSheetsOff()
	{
		AudioController.Play("シーツめくる");
		
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
		Item[0].renderer.enabled = false;
		Item[0].collider2D.enabled = false;
	}
	
	/// <summary>
	/// Opens the cover by moving it to y = 1.58 and tilting it 355 degrees about z. Closing
	/// restores the captured position and zero rotation.
	/// </summary>
	private void TankCoverAction()
	{
		AudioController.Play("トイレのタンク開閉");
		
		if(tank_coverpos == tank_cover.transform.localPosition)
		{
			Vector3 tank_coverpos_f = tank_cover.transform.localPosition;
			tank_coverpos_f.y = 1.58f;
			tank_cover.transform.localPosition = tank_coverpos_f;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,355);
		}
		else
		{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}
	
	/// <summary>
	/// Toggles the water, records the new state in waterEarn[0], then lets WaterEarnCheck decide
	/// whether the sink fill should change.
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
	
	/// <summary>
	/// Switches to the closed-cap visuals and marks the cap as closed in waterEarn[1], then
	/// rechecks the fill.
	/// </summary>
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
	/// The sink fills only when the water is on and the cap is closed. It drains whenever the cap
	/// is open, whatever the tap's state. With the tap off and the cap closed, nothing changes and
	/// the current fill level stays.
	/// </summary>
	IEnumerator WaterEarnCheck()
	{
		
		if(waterEarn[0] && waterEarn[1])
		{
			// The exact alpha test is reliable because each fade loop ends on a pass where diff
			// exceeds interval, and Lerp clamps t to 1. The last alpha written is therefore
			// exactly 1 or exactly 0.
			if(sink_cap_sprite.color.a == 0f)
			{
				// The tap and both cap colliders are off during the one-second fade, which stops
				// another handler from starting a second fade partway through.
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				
				AudioController.Play("水たまる");
	
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
	
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(0.0f, 1, diff / interval);
					sink_cap_sprite.color = new Color(1,1,1,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
				
			}
		}
		else if(!waterEarn[1])
		{
			if(sink_cap_sprite.color.a == 1f)
			{
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				
				AudioController.Play("水流す");

				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
	
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(1, 0.0f, diff / interval);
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
	/// The pulse and the flush coroutines run in parallel. The flush alone controls the collider,
	/// so the pulse can play while the collider is disabled.
	/// </summary>
	private void CodeAction()
	{
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}
	
	/// <summary>
	/// Scales the lever up from 1 to 1.02 over 0.05 seconds, then back down over another 0.05
	/// seconds. The second loop ends at t clamped to 1, so the scale returns to exactly 1.
	/// </summary>
	IEnumerator ToiletCodeScale()
	{
			float starttime = Time.timeSinceLevelLoad;
			float diff = Time.timeSinceLevelLoad - starttime;
			float interval = 0.05f;
	
			while(diff <= interval){
				diff = Time.timeSinceLevelLoad - starttime;
				float value = Mathf.Lerp(1f, 1.02f, diff / interval);
				toilet_code.transform.localScale = new Vector3(value,value,1);
				yield return null;
			}
			starttime = Time.timeSinceLevelLoad;
			diff = Time.timeSinceLevelLoad - starttime;
			
			while(diff <= interval){
				diff = Time.timeSinceLevelLoad - starttime;
				float value = Mathf.Lerp(1.02f, 1f, diff / interval);
				toilet_code.transform.localScale = new Vector3(value,value,1);
				yield return null;
			}
	}
	
	/// <summary>
	/// Flush sequence: fade toilet_water[1] in over 0.5 s, hold for 0.5 s, fade both sprites out
	/// over 1.5 s, collapse [0] to zero scale, wait 0.8 s, then regrow [0] from 0 to 1.4257 while
	/// fading it in over 0.6 s. The full run takes about 3.9 seconds.
	/// </summary>
	IEnumerator ToiletWaterAnime()
	{
		
		AudioController.Play("トイレの水流す");
		float target = 1.4257f;
		
		// The lever is untappable for the whole flush, so a second tap cannot start overlapping
		// water animations.
		toilet_code.collider2D.enabled = false;
		
			float starttime = Time.timeSinceLevelLoad;
			float diff = Time.timeSinceLevelLoad - starttime;
			float interval = 0.5f;
	
			while(diff <= interval){
				diff = Time.timeSinceLevelLoad - starttime;
				float alpha = Mathf.Lerp(0.0f, 1, diff / interval);
				toilet_water[1].color = new Color(1,1,1,alpha);
				yield return null;
			}
			
			yield return new WaitForSeconds(interval);
			
			interval = 1.5f;
			starttime = Time.timeSinceLevelLoad;
			diff = Time.timeSinceLevelLoad - starttime;
			
			while(diff <= interval){
				diff = Time.timeSinceLevelLoad - starttime;
				float alpha = Mathf.Lerp(1, 0.0f, diff / interval);
				toilet_water[0].color = new Color(1,1,1,alpha);
				toilet_water[1].color = new Color(1,1,1,alpha);
				yield return null;
			}
			
			toilet_water[0].transform.localScale = Vector3.zero;
			
			yield return new WaitForSeconds(0.8f);
			
			interval = 0.6f;
			starttime = Time.timeSinceLevelLoad;
			diff = Time.timeSinceLevelLoad - starttime;
			
			while(diff <= interval){
				diff = Time.timeSinceLevelLoad - starttime;
				float alpha = Mathf.Lerp(0.0f, 1, diff / interval);
				float scale = Mathf.Lerp(0, target, diff / interval);
				toilet_water[0].color = new Color(1,1,1,alpha);
				toilet_water[0].transform.localScale = new Vector3(scale,scale,1);
				yield return null;
			}
			
			// Sets the final scale explicitly after the loop. The lever's collider is only
			// restored after one more frame.
			toilet_water[0].transform.localScale = new Vector3(target,target,1);
			yield return null;
			toilet_code.collider2D.enabled = true;
	}
	
	/// <summary>
	/// Shows the closed-lid object and hides the open one. CoverOff does the reverse.
	/// </summary>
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
	
	private void KeyBookUp()
	{
		ui.TextDisp(77);
	}
	
	/// <summary>
	/// A tap on the book in its _1 state switches it to _2. In the other state, the method checks
	/// whether the second book's toolbar item is currently selected. If it is, the two books are
	/// combined; otherwise the book flips back to _1.
	/// </summary>
	private void Book0Change()
	{
		if(Book[0].GetCurrentSpriteDef().name == "item_book_01_1")
		{
			Book[0].SetSprite("item_book_01_2");
		}
		else
		{
			bool Flg = false;
			
			// Scans every toolbar slot for one that is both pushed (selected) and holds the
			// matching sprite. Any such slot sets the flag.
			for(int n = 0; n < toolT.ItemPushFlg.Length; n++)
			{
				if(toolT.ItemPushFlg[n] && toolT.SpriteName[n] == "item_box_book_02_1")
				{
					Flg = true;
				}
			}
			
			if(Flg)
			{
				BookDokking();
			}
			else
			{
				Book[0].SetSprite("item_book_01_1");
			}
		}
	}
	
	/// <summary>
	/// Mirrors Book0Change with the roles swapped. This book combines when the first book's toolbar
	/// item is selected.
	/// </summary>
	private void Book1Change()
	{
		if(Book[1].GetCurrentSpriteDef().name == "item_book_02_1")
		{
			Book[1].SetSprite("item_book_02_2");
		}
		else
		{
			bool Flg = false;
			
			for(int n = 0; n < toolT.ItemPushFlg.Length; n++)
			{
				if(toolT.ItemPushFlg[n] && toolT.SpriteName[n] == "item_box_book_01_1")
				{
					Flg = true;
				}
			}
			
			if(Flg)
			{
				BookDokking();
			}
			else
			{
				Book[1].SetSprite("item_book_02_1");
			}
		}
	}
	
	/// <summary>
	/// Removes both single books from the toolbar and adds the combined book. It then marks each
	/// slot holding the combined book as pushed and raised with the item_box_02 frame, so the new
	/// item starts out selected and shown in the gimmick view.
	/// </summary>
	private void BookDokking()
	{
		toolT.ItemDelete("item_box_book_01_1");
		toolT.ItemDelete("item_box_book_02_1");
		ui.ItemGet("item_box_book_03");
		for(int n = 0; n < toolT.ItemPushFlg.Length; n++)
		{
			if(toolT.SpriteName[n] == "item_box_book_03")
			{
				toolT.ItemPushFlg[n] = true;
				toolT.ItemUpFlg[n] = true;
				toolT.UseItemBox[n].spriteName = "item_box_02";
			}
	
		}
		ui.GimmicItemDisp("item_box_book_03");
	}
	
	private void BookMarkTap()
	{
		ui.TextDisp(82);
	}
	
	/// <summary>
	/// Deactivating Item[0] removes it for good, so this pickup cannot repeat.
	/// </summary>
	private void ItemGet0()
	{
		Item[0].SetActive(false);
		ui.ItemGet("item_box_book_02_1_bookmark");
		ui.TextDisp(80);
	}
	
	/// <summary>
	/// Only the collider of Item[1] is disabled. The visible book objects in BookItem are
	/// deactivated instead.
	/// </summary>
	private void ItemGet1()
	{
		Item[1].collider2D.enabled = false;
		BookItem[0].SetActive(false);
		BookItem[1].SetActive(false);
		ui.ItemGet("item_box_book_01_1");
		ui.TextDisp(80);
	}

	/// <summary>
	/// Splits the bookmarked book into the plain book and a separate bookmark. It then selects the
	/// bookmark slot in the toolbar in the same way BookDokking selects the combined book.
	/// </summary>
	private void ItemGet2()
	{
		Item[2].collider2D.enabled = false;
		Item[2].renderer.enabled = false;
		toolT.ItemDelete("item_box_book_02_1_bookmark");
		ui.ItemGet("item_box_book_02_1");
		ui.ItemGet("item_box_book_mark");
		for(int n = 0; n < toolT.ItemPushFlg.Length; n++)
		{
			if(toolT.SpriteName[n] == "item_box_book_mark")
			{
				toolT.ItemPushFlg[n] = true;
				toolT.ItemUpFlg[n] = true;
				toolT.UseItemBox[n].spriteName = "item_box_02";
			}
	
		}
		ui.GimmicItemDisp("item_box_book_mark");
		ui.TextDisp(81);
	}
	
	/// <summary>
	/// Item[3] only becomes tappable after ClearCheck succeeds, so the key can be picked up only
	/// after the keypad is solved.
	/// </summary>
	private void ItemGet3()
	{
		Item[3].SetActive(false);
		ui.ItemGet("item_box_key");
		ui.TextDisp(79);
	}
	
	/// <summary>
	/// Acts only when the key is the selected toolbar item. If it is, the key is consumed, the
	/// keypad and keyhole stop taking taps, the remaining lamps turn green, and ClearFlg allows the
	/// door to open.
	/// </summary>
	private void KeyHoleTap()
	{
		bool Flg = false;
		for(int n = 0; n < toolT.ItemPushFlg.Length; n++)
		{
			if(toolT.ItemPushFlg[n] && toolT.SpriteName[n] == "item_box_key")
			{
				Flg = true;
			}
		}
		if(Flg)
		{
			AudioController.Play("テンキークリア");

			toolT.ItemDelete("item_box_key");
			Tenkey.collider2D.enabled = false;
			KeyHole.collider2D.enabled = false;
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[4].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[5].SetSprite("up_front_lock_lamp_off");
			ClearFlg = true;
		}
		
	}
	
	private void GimmicItemUnUse(string ItemBoxName)
	{
	}
	
	#endregion
}
