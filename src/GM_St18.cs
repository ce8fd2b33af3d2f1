/*
 * Drives one puzzle stage: Start hooks tap handlers from three gimmick groups up to private
 * methods, sets the starting scene state and restores hidden items saved in PlayerPrefs. Many
 * handlers only toggle props or show messages, while the puzzle chain runs through the toolbar's
 * selected items: the spoon used on the shine gives four coins, two mirror halves combine into a
 * third mirror that reveals the light screen, and the right coins in the three slots set ClearFlg.
 * Only with ClearFlg set does a door tap slide the door open, leading to the clear object whose
 * tap saves the stage. Animations are coroutines that lerp over Time.timeSinceLevelLoad, often
 * with colliders disabled while they run.
 */
using UnityEngine;
using System.Collections;

public class GM_St18 : MonoBehaviour {
	
	[SerializeField] private NGUIManager        ui;
	[SerializeField] private StageGroup		 	stage_group;
	[SerializeField] private GimmicGroup 		gimmic_group;
	[SerializeField] private GimmicItemGroup	gimmic_item_group;
	[SerializeField] private GameObject			sink_tap;
	[SerializeField] private GameObject[]		sink_cap;
	[SerializeField] private GameObject			sink_water;
	[SerializeField] private SpriteRenderer		sink_cap_sprite;
	[SerializeField] private GameObject			toilet_code;
	[SerializeField] private GameObject[]		toilet_cover;
	[SerializeField] private SpriteRenderer[]	toilet_water;
	[SerializeField] private GameObject			tank_cover;
	/// <summary>
	/// Closed position of the tank cover, captured in Start; TankCoverAction treats an exact match
	/// as closed and anything else as open.
	/// </summary>
	private Vector3								tank_coverpos;
	[SerializeField] private SpriteRenderer[]	bed_sheets;
	[SerializeField] private GameObject			bed_pillow;
	/// <summary>
	/// Resting pillow position from Start; PillowAction toggles between this and a raised y.
	/// </summary>
	private Vector3								bed_pillowpos;
	[SerializeField] private GameObject 		hole;
	[SerializeField] private GameObject 		hole_cover;
	[SerializeField] private NGUI_Toolbar_T		toolT;
	[SerializeField] private NGUI_Toolbar_B		toolB;

	[SerializeField] private GameObject 		Clear;
	[SerializeField] private Animation			Door;
	/// <summary>
	/// Set only by ClearCheck after a correct coin answer; DoorTap reads it to choose the opening
	/// or refusing animation.
	/// </summary>
	private bool 								ClearFlg = false;


	[SerializeField] private GameObject[]		Item;
	[SerializeField] private GameObject			MirrorSet;

	[SerializeField] private GameObject			LightScreen;

	[SerializeField] private GameObject[]		Dispobjs;

	[SerializeField] private GameObject			Shine;
	[SerializeField] private SpriteRenderer		Shinesprite;
	/// <summary>
	/// Indices 0 to 2 are the three coin slots the player fills; 3 to 5 mirror them, and CoinPushN
	/// always shows or hides slot N and slot N+3 together.
	/// </summary>
	[SerializeField] private tk2dSprite[]		Coin;

	[SerializeField] private GameObject			ClearBtn;
	[SerializeField] private GameObject			Tenkey;
	[SerializeField] private tk2dSprite[]		TenkeyLamp;
	

	[SerializeField] private GameObject 		HiddenItem;
	[SerializeField] private GameObject[]		Hidden;
	

	/// <summary>
	/// Index 0 is whether the tap is running, index 1 whether the sink cap is in place;
	/// WaterEarnCheck fills the sink only when both are true. Both start false, matching the sink
	/// state Start sets up.
	/// </summary>
	private bool[]								waterEarn = new bool[2];
	/// <summary>
	/// Expected coin sprite per slot, by index: slot 0 silver, slot 1 gold, slot 2 bronze. Its
	/// length also sets how many slots ClearCheck inspects.
	/// </summary>
	private string[]							AnswerNum = new string[]
												{
													"item_box_coin_silver",
													"item_box_coin_gold",
													"item_box_coin_bronz",
												};
	

	/// <summary>
	/// Registration must happen before any tap arrives, so all handlers are assigned here; each
	/// name passed to GetGimmicEvent has to exist in the matching group.
	/// </summary>
	private void Start () {
		AudioController.Play("ステージ開始");
		// Banners are skipped when no AdManager exists, as in ClearAnime.
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		
		stage_group.GetGimmicEvent("Chair").DownEvent				= ChairUp;
		stage_group.GetGimmicEvent("Table").DownEvent				= TableUp;
		stage_group.GetGimmicEvent("Trush").DownEvent				= TrushUp;
		stage_group.GetGimmicEvent("Sink").DownEvent				= SinkUp;
		stage_group.GetGimmicEvent("Toilet").DownEvent				= ToiletUp;
		stage_group.GetGimmicEvent("Tank").DownEvent				= TankUp;
		stage_group.GetGimmicEvent("Pipe").DownEvent				= PipeUp;
		stage_group.GetGimmicEvent("Window").DownEvent				= WindowUp;
		stage_group.GetGimmicEvent("Bed_B").DownEvent				= Bed_B_Up;
		stage_group.GetGimmicEvent("Bed_T").DownEvent				= Bed_T_Up;
		stage_group.GetGimmicEvent("Pillow").DownEvent				= PillowAction;
		stage_group.GetGimmicEvent("Hole").DownEvent				= HoleUp;
		stage_group.GetGimmicEvent("Poster").DownEvent				= PosterUp;
		stage_group.GetGimmicEvent("Tenkey").DownEvent				= TenkeyUp;
		
		stage_group.GetGimmicEvent("Door").DownEvent				= DoorTap;
		stage_group.GetGimmicEvent("Clear").DownEvent				= ClearTap;

		gimmic_group.GetGimmicEvent("Chair2").DownEvent				= Chair2Up;
		gimmic_group.GetGimmicEvent("TableCenter").DownEvent		= TableCenterUp;
		gimmic_group.GetGimmicEvent("TableLeft").DownEvent			= TableLeftUp;
		gimmic_group.GetGimmicEvent("TableRight").DownEvent			= TableRightUp;
		gimmic_group.GetGimmicEvent("TableTop").DownEvent			= TableTopUp;

		gimmic_group.GetGimmicEvent("Tap").DownEvent				= TapAction;
		gimmic_group.GetGimmicEvent("Cap0").DownEvent				= ShinkCapOff;
		gimmic_group.GetGimmicEvent("Cap1").DownEvent				= ShinkCapOn;
		
		gimmic_group.GetGimmicEvent("Code").DownEvent				= CodeAction;
		gimmic_group.GetGimmicEvent("Cover0").DownEvent				= CoverOff;
		gimmic_group.GetGimmicEvent("Cover1").DownEvent				= CoverOn;
		gimmic_group.GetGimmicEvent("TankCover").DownEvent			= TankCoverAction;
		
		gimmic_group.GetGimmicEvent("Sheet0").DownEvent				= BedSheetsOn;
		gimmic_group.GetGimmicEvent("Sheet1").DownEvent				= BedSheetsOff;
		gimmic_group.GetGimmicEvent("HoleCover").DownEvent			= HoleCoverTap;
		gimmic_group.GetGimmicEvent("Hole2").DownEvent				= Hole2Tap;


		stage_group.GetGimmicEvent("LightScreen").DownEvent	        = LightScreenUp;

		stage_group.GetGimmicEvent("MirrorSet").DownEvent 			= MirrorSetCheck;

		gimmic_group.GetGimmicEvent("Item0").DownEvent				= ItemGet0;
		stage_group.GetGimmicEvent("Item1").DownEvent				= ItemGet1;
		gimmic_group.GetGimmicEvent("Item2").DownEvent				= ItemGet2;

		gimmic_group.GetGimmicEvent("Coin0").DownEvent				= CoinPush0;
		gimmic_group.GetGimmicEvent("Coin1").DownEvent				= CoinPush1;
		gimmic_group.GetGimmicEvent("Coin2").DownEvent				= CoinPush2;
		gimmic_group.GetGimmicEvent("ClearBtn").DownEvent			= ClearCheck;

		gimmic_group.GetGimmicEvent("Shine").DownEvent				= ShineUp;

		gimmic_item_group.GetGimmicEvent("Mirror1").DownEvent		= MirrorDokking1;
		gimmic_item_group.GetGimmicEvent("Mirror2").DownEvent		= MirrorDokking2;
		gimmic_item_group.GetGimmicEvent("Blk").DownEvent			= CoinTapBlk;
		gimmic_item_group.GetGimmicEvent("Bronz").DownEvent			= CoinTapBronz;
		gimmic_item_group.GetGimmicEvent("Gold").DownEvent			= CoinTapGold;
		gimmic_item_group.GetGimmicEvent("Silver").DownEvent		= CoinTapSilver;

		gimmic_group.GetGimmicEvent("Green").DownEvent				= PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent				= PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent				= PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent				= PopUpDisp3;
		// Starting state: cap piece 0 and the water hidden, so the sink begins open and empty, in
		// line with both waterEarn flags being false.
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		
		toilet_cover[0].SetActive(false);

		// Stored after the scene loads so the toggle in TankCoverAction compares against the real
		// closed position.
		tank_coverpos = tank_cover.transform.localPosition;

		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;

		hole.SetActive(false);

		LightScreen.SetActive(false);


		// Restores hidden items collected in earlier plays, reading keys HiddenItem_0,
		// HiddenItem_1 and so on; anything other than "get", including the "none" default, leaves
		// the item as the scene has it.
		for(int i = 0; i < Hidden.Length;i++ )
		{
			if(PlayerPrefs.GetString("HiddenItem_"+i.ToString(), "none") == "get")
			{
				Hidden[i].SetActive(true);
			}
		}


		// Starts the looping shine effect, which keeps restarting itself while Shine stays active.
		StartCoroutine(ShineAnime());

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

	/// <summary>
	/// Shared by the four PopUpDispN handlers, which differ only in the name passed to the UI.
	/// </summary>
	private void PopUpDisp(string app_name)
	{
		ui.BtnPopupPush(app_name);
	}

	/// <summary>
	/// Disabling the collider first means ClearAnime can only be started once, even if the player
	/// taps again during its delay.
	/// </summary>
	private void ClearTap()
	{
		Clear.collider2D.enabled = false;
		StartCoroutine(ClearAnime());
	}
	private IEnumerator ClearAnime()
	{
		Debug.Log("あとで乱数");
		// Sends the StageSave message to the scene object named SavetoSaver; GameObject.Find
		// returns null when no such object exists, so that object must be present.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");

		// After a short delay the top banner is swapped for the rectangle, skipped when there is
		// no AdManager, and the UI's rectangle display is shown either way.
		yield return new WaitForSeconds(0.3f);
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}
		ui.RectangleDisp();
	}

	/// <summary>
	/// The collider stays off after either animation; DoorCloseEnd is the method here that turns it
	/// back on, so the door can be tried again.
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
	/// Stops the door animation and shows the Clear object, which makes ClearTap reachable.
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
	/// Empty slot: takes the first selected toolbar item whose sprite name begins with
	/// "item_box_coin", shows it in slots 0 and 3 and removes it from the inventory. Filled slot:
	/// gives that coin back to the toolbar and hides both copies. If no coin is selected, nothing
	/// happens.
	/// </summary>
	private void CoinPush0()
	{
		if(!Coin[0].renderer.enabled)
		{
			bool GetCoin = false;
			string CoinName = string.Empty;

			for(int i = 0; i < toolT.ItemPushFlg.Length; i++ )
			{
				if(toolT.ItemPushFlg[i])
				{
					// The length check keeps Substring(0, 13) from throwing on shorter names such
					// as "item_box_02".
					if( toolT.SpriteName[i].Length >= 13)
					{
						if( toolT.SpriteName[i].Substring(0, 13) == "item_box_coin")
						{
							GetCoin = true;
							CoinName = toolT.SpriteName[i];
							break;
						}
					}
				}
			}
			if(GetCoin)
			{
				AudioController.Play("テンキーボタン");
				Coin[0].SetSprite(CoinName);	
				Coin[0].renderer.enabled = true;
				Coin[3].SetSprite(CoinName);	
				Coin[3].renderer.enabled = true;

				ui.ItemDelete(CoinName);
			}
			

		}
		else
		{
			// The coin returned is whatever sprite the slot shows, so a coin goes back to the
			// inventory under the same name it arrived with.
			string CoinName = Coin[0].GetCurrentSpriteDef().name;

			toolT.ItemGet(CoinName);
			Coin[0].renderer.enabled = false;
			Coin[3].renderer.enabled = false;
		}
	}
	/// <summary>
	/// Same logic as CoinPush0, for slot 1 and its copy at index 4.
	/// </summary>
	private void CoinPush1()
	{
		if(!Coin[1].renderer.enabled)
		{
			bool GetCoin = false;
			string CoinName = string.Empty;

			for(int i = 0; i < toolT.ItemPushFlg.Length; i++ )
			{
				if(toolT.ItemPushFlg[i])
				{
					if( toolT.SpriteName[i].Length >= 13)
					{
						if( toolT.SpriteName[i].Substring(0, 13) == "item_box_coin")
						{
							GetCoin = true;
							CoinName = toolT.SpriteName[i];
							break;
						}
					}
				}
			}
			if(GetCoin)
			{
				AudioController.Play("テンキーボタン");
				Coin[1].SetSprite(CoinName);	
				Coin[1].renderer.enabled = true;	
				Coin[4].SetSprite(CoinName);	
				Coin[4].renderer.enabled = true;	

				ui.ItemDelete(CoinName);
			}
			

		}
		else
		{
			string CoinName = Coin[1].GetCurrentSpriteDef().name;

			toolT.ItemGet(CoinName);
			Coin[1].renderer.enabled = false;
			Coin[4].renderer.enabled = false;
		}
	}
	/// <summary>
	/// Same logic as CoinPush0, for slot 2 and its copy at index 5.
	/// </summary>
	private void CoinPush2()
	{
		if(!Coin[2].renderer.enabled)
		{
			bool GetCoin = false;
			string CoinName = string.Empty;

			for(int i = 0; i < toolT.ItemPushFlg.Length; i++ )
			{
				if(toolT.ItemPushFlg[i])
				{
					if( toolT.SpriteName[i].Length >= 13)
					{
						if( toolT.SpriteName[i].Substring(0, 13) == "item_box_coin")
						{
							GetCoin = true;
							CoinName = toolT.SpriteName[i];
							break;
						}
					}
				}
			}
			if(GetCoin)
			{
				AudioController.Play("テンキーボタン");
				Coin[2].SetSprite(CoinName);	
				Coin[2].renderer.enabled = true;
				Coin[5].SetSprite(CoinName);	
				Coin[5].renderer.enabled = true;
				ui.ItemDelete(CoinName);
			}
			

		}
		else
		{
			string CoinName = Coin[2].GetCurrentSpriteDef().name;

			toolT.ItemGet(CoinName);
			Coin[2].renderer.enabled = false;
			Coin[5].renderer.enabled = false;
		}
	}

	/// <summary>
	/// Counts slots that are visible and whose sprite equals AnswerNum at the same index. Example:
	/// silver, gold, bronze in slots 0, 1, 2 gives 3 and unlocks; gold, silver, bronze gives 1 and
	/// plays the error sound. An empty slot is skipped and never counts.
	/// </summary>
	private void ClearCheck()
	{
		int count = 0;
		for(int i = 0; i < AnswerNum.Length; i++)
		{
			if(Coin[i].renderer.enabled)
			{
				if(AnswerNum[i] == Coin[i].GetCurrentSpriteDef().name)
				{
					count++;
				}	
			}
		}
		// On success the tenkey, every coin that has a collider and the clear button all stop
		// taking taps, so the solved state cannot be disturbed.
		if(count == AnswerNum.Length)
		{
			AudioController.Play("テンキークリア");
			Tenkey.collider2D.enabled = false;
			for(int i = 0; i < Coin.Length; i++)
			{
				// Unity's implicit bool check on the component skips coin sprites without a
				// collider.
				if(Coin[i].collider2D)
				{
					Coin[i].collider2D.enabled = false;
				}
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

	private void TenkeyUp()
	{
	}


	private void HoleCoverTap()
	{
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}

	/// <summary>
	/// An exact match with the stored position means the pillow is at rest, so it is raised to y
	/// 3.7; any other position sends it back.
	/// </summary>
	private void PillowAction()
	{
		if(bed_pillowpos == bed_pillow.transform.localPosition)
		{
			Vector3 targetpos = bed_pillow.transform.localPosition;
			targetpos.y = 3.7f;
			
			
			bed_pillow.transform.localPosition = targetpos;
			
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

	/// <summary>
	/// Opening lifts and tilts the cover and makes Item[0] visible and tappable; closing restores
	/// position and rotation and hides it again, so Item[0] can only be taken while the cover is
	/// open.
	/// </summary>
	private void TankCoverAction()
	{
		AudioController.Play("トイレのタンク開閉");
		if(tank_coverpos == tank_cover.transform.localPosition)
		{
			Vector3 targetpos = tank_cover.transform.localPosition;
			targetpos.y = 1.58f;
			
			
			tank_cover.transform.localPosition = targetpos;
			tank_cover.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 355));

			Item[0].renderer.enabled = true;
			Item[0].collider2D.enabled = true;
		}
		else
		{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

			Item[0].renderer.enabled = false;
			Item[0].collider2D.enabled = false;
		}
	}



	/// <summary>
	/// Each tap flips the water and waterEarn[0], then reruns WaterEarnCheck so the sink can fill
	/// if the cap is already in place.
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
	/// Cap pieces swap visibility, and the flag change is checked at once, so a running tap starts
	/// filling right away.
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
	/// Fills when tap and cap are both on and drains when the cap is removed; with the tap off and
	/// the cap on, neither branch runs and the water level stays as it is.
	/// </summary>
	private IEnumerator WaterEarnCheck()
	{

		if(waterEarn[0]&&waterEarn[1])
		{
			// The exact alpha checks work because Mathf.Lerp clamps its t: the final loop pass has
			// diff above interval, so alpha ends at exactly 1 or 0. A fill therefore only starts
			// from fully empty and a drain only from fully full.
			if(sink_cap_sprite.color.a == 0.0f)
			{
				// Tap and cap colliders are off during the one second fade, so no second
				// WaterEarnCheck can start a competing fade midway.
				sink_tap.collider2D.enabled = false;	
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play("水たまる");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad-starttime;
				float interval = 1.0f;
				while(diff <= interval)
				{
					diff = Time.timeSinceLevelLoad-starttime;
					float alpha = Mathf.Lerp(0.0f, 1.0f, diff/interval);

					sink_cap_sprite.color = new Color(1, 1, 1, alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
		else if(!waterEarn[1])
		{
			if(sink_cap_sprite.color.a == 1.0f)
			{
				sink_tap.collider2D.enabled = false;	
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
		
				AudioController.Play("水流す");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad-starttime;
				float interval = 1.0f;
				while(diff <= interval)
				{
					diff = Time.timeSinceLevelLoad-starttime;
					float alpha = Mathf.Lerp(1.0f, 0.0f, diff/interval);
					sink_cap_sprite.color = new Color(1, 1, 1, alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
	}	

	/// <summary>
	/// Runs the button pulse and the flush sequence side by side as two coroutines.
	/// </summary>
	private void CodeAction()
	{
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}




	/// <summary>
	/// Pulses the button scale from 1 to 1.02 and back, about 0.05 seconds each way.
	/// </summary>
	private IEnumerator ToiletCodeScale()
	{

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad-starttime;
		float interval = 0.05f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad-starttime;
			float scale = Mathf.Lerp(1.0f, 1.02f, diff/interval);

			toilet_code.transform.localScale = new Vector3(scale, scale, 1);
			yield return null;
		}

		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad-starttime;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad-starttime;
			float scale = Mathf.Lerp(1.02f, 1.0f, diff/interval);
			
			toilet_code.transform.localScale = new Vector3(scale, scale, 1);
			yield return null;
		}

	}

	/// <summary>
	/// Sequence: fade toilet_water[1] in over 0.5 s, hold 0.5 s, fade both sprites out over 1.5 s,
	/// collapse toilet_water[0] to zero, wait 0.8 s, then grow it back to scale 1.4257 and full
	/// alpha over 0.6 s.
	/// </summary>
	private IEnumerator ToiletWaterAnime()
	{
		AudioController.Play("トイレの水流す");
		// The button collider stays off for the whole sequence, roughly 3.9 seconds plus frame
		// time, so a flush cannot be restarted while one is running.
		toilet_code.collider2D.enabled = false;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad-starttime;
		float interval = 0.5f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad-starttime;
			float alpha = Mathf.Lerp(0.0f, 1.0f, diff/interval);

			toilet_water[1].color = new Color(1, 1, 1, alpha);
			yield return null;
		}

		yield return new WaitForSeconds(interval);
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad-starttime;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad-starttime;
			float alpha = Mathf.Lerp(1.0f, 0.0f, diff/interval);
			
			toilet_water[0].color = new Color(1, 1, 1, alpha);
			toilet_water[1].color = new Color(1, 1, 1, alpha);
			yield return null;
		}
		// Scale zero keeps toilet_water[0] hidden during the wait, so the grow step visibly starts
		// from nothing.
		toilet_water[0].transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(0.8f);
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad-starttime;
		float target = 1.4257f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad-starttime;
			float alpha = Mathf.Lerp(0.0f, 1.0f, diff/interval);
			float scale = Mathf.Lerp(0.0f, target, diff/interval);
			
			toilet_water[0].color = new Color(1, 1, 1, alpha);
			toilet_water[0].transform.localScale = new Vector3(scale, scale, 1);
			yield return null;
		}

		// Sets the exact target scale after the loop rather than relying on the last lerp step,
		// and waits one frame before the button takes taps again.
		toilet_water[0].transform.localScale = new Vector3(target, target, 1);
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
		ui.TextDisp(104);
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

	private void LightScreenUp()
	{
		ui.TextDisp(95);
	}


	/// <summary>
	/// Checks whether the spoon is among the selected toolbar items; if so the spoon is used up,
	/// Shine is hidden and the four coins, including the black one that no slot expects, go into
	/// the inventory. Without the spoon only a message is shown.
	/// </summary>
	private void ShineUp()
	{
		bool isSpoon = false;
		for(int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if(toolT.ItemPushFlg[i])
			{
				if(toolT.SpriteName[i] == "item_box_spoon")
				{
					isSpoon = true;
				}
			}
		}
		if(isSpoon)
		{
			AudioController.Play("スプーン使用");
			toolT.ItemDelete("item_box_spoon");
			// Hiding Shine also ends the ShineAnime loop, since that coroutine only restarts
			// itself while Shine is active.
			Shine.SetActive(false);
			ui.ItemGet("item_box_coin_blk");
			ui.ItemGet("item_box_coin_bronz");
			ui.ItemGet("item_box_coin_gold");
			ui.ItemGet("item_box_coin_silver");
			ui.TextDisp(97);
		}
		else
		{
			ui.TextDisp(96);
		}
	}
	
	/// <summary>
	/// After 0.5 s the sprite shrinks and fades from full to nothing over 0.05 s, stays hidden 2 s,
	/// then pops back to alpha 1 at scale 2 over 0.05 s.
	/// </summary>
	private IEnumerator ShineAnime()
	{
		yield return new WaitForSeconds(0.5f);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad-starttime;
		float interval = 0.05f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad-starttime;
			float alpha = Mathf.Lerp(1.0f, 0.0f, diff/interval);
			Shinesprite.color = new Color(1, 1, 1, alpha);
			Shinesprite.transform.localScale = new Vector3(alpha, alpha, 1);
			yield return null;
		}

		yield return new WaitForSeconds(2.0f);
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad-starttime;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad-starttime;
			float alpha = Mathf.Lerp(0.0f, 1.0f, diff/interval);
			float scale = Mathf.Lerp(0.0f, 2.0f, diff/interval);
			Shinesprite.color = new Color(1, 1, 1, alpha);
			Shinesprite.transform.localScale = new Vector3(scale, scale, 1);
			yield return null;
		}
		// The coroutine runs on this component, so deactivating Shine does not stop it; the check
		// here keeps it from starting another cycle.
		if(Shine.activeSelf)
		{
			StartCoroutine(ShineAnime());
		}



	}


	/// <summary>
	/// Needs the combined mirror selected; it is used up, and every Dispobjs entry and the light
	/// screen are shown. With any other selection the tap does nothing.
	/// </summary>
	private void MirrorSetCheck()
	{
		bool isMirror = false;
		for(int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if(toolT.ItemPushFlg[i])
			{
				if(toolT.SpriteName[i] == "item_box_mirror_03")
				{
					isMirror = true;
				}
			}
		}
		if(isMirror)
		{
			AudioController.Play("テンキーボタン");
			toolT.ItemDelete("item_box_mirror_03");
			for(int i = 0; i < Dispobjs.Length; i++ )
			{
				Dispobjs[i].SetActive(true);
			}

			LightScreen.SetActive(true);
		}
		
	}

	/// <summary>
	/// Only called after one mirror half was found selected; it removes both halves, adds the
	/// combined mirror and shows text 94.
	/// </summary>
	private void MirrorDokking()
	{
		toolT.ItemDelete("item_box_mirror_01");
		toolT.ItemDelete("item_box_mirror_02");
		ui.ItemGet("item_box_mirror_03");
		// Marks the new mirror's toolbar slot as selected and raised with the item_box_02 frame,
		// so it can go straight to MirrorSetCheck without the player picking it.
		for(int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if(toolT.SpriteName[i] == "item_box_mirror_03")
			{
				toolT.ItemPushFlg[i] = true;
				toolT.ItemUpFlg[i] = true;
				toolT.UseItemBox[i].spriteName = "item_box_02";
			}
		}

		AudioController.Play("テンキークリア");
		ui.GimmicItemDisp("item_box_mirror_03");
		ui.TextDisp(94);
		
	}

	/// <summary>
	/// Tapping Mirror1 combines only when the other half, mirror 02, is selected.
	/// </summary>
	private void MirrorDokking1()
	{
		bool isMirror = false;
		for(int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if(toolT.ItemPushFlg[i])
			{
				if(toolT.SpriteName[i] == "item_box_mirror_02")
				{
					isMirror = true;
				}
			}
		}
		if(isMirror)
		{
			MirrorDokking();
		}
	}

	/// <summary>
	/// Tapping Mirror2 combines only when mirror 01 is selected.
	/// </summary>
	private void MirrorDokking2()
	{
		bool isMirror = false;
		for(int i = 0; i < toolT.ItemPushFlg.Length; i++)
		{
			if(toolT.ItemPushFlg[i])
			{
				if(toolT.SpriteName[i] == "item_box_mirror_01")
				{
					isMirror = true;
				}
			}
		}
		if(isMirror)
		{
			MirrorDokking();
		}
	}

	private void CoinTapBlk()
	{
		ui.TextDisp(101);
	}

	private void CoinTapBronz()
	{
		ui.TextDisp(100);
	}

	private void CoinTapGold()
	{
		ui.TextDisp(98);
	}

	private void CoinTapSilver()
	{
		ui.TextDisp(99);
	}


	private void ItemGet0()
	{
		Item[0].SetActive(false);
		ui.ItemGet("item_box_mirror_01");
		ui.TextDisp(102);
	}
	private void ItemGet1()
	{

		Item[1].SetActive(false);
		ui.ItemGet("item_box_mirror_02");

		ui.TextDisp(93);
	}
	/// <summary>
	/// Gives the spoon, and on the first pickup across plays also runs the hidden item slide, saves
	/// HiddenItem_4 as "get" and shows Hidden[4], which Start restores on later loads.
	/// </summary>
	private void ItemGet2()
	{
		Item[2].SetActive(false);
		ui.ItemGet("item_box_spoon");
		string ItemCheck = PlayerPrefs.GetString("HiddenItem_4", "none");
		if(ItemCheck == "none")
		{
			StartCoroutine(HiddenItemAnime());
			PlayerPrefs.SetString("HiddenItem_4", "get");
			Hidden[4].SetActive(true);
		}
		
		ui.TextDisp(103);
	}

	/// <summary>
	/// Slides HiddenItem to x 138 over about a second, holds 1.5 s, then slides back to where it
	/// started.
	/// </summary>
	private IEnumerator HiddenItemAnime()
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad-starttime;
		float interval = 1.0f;
		Vector3 HiddenItemPos = HiddenItem.transform.localPosition;
		Vector3 Targetpos = HiddenItemPos;
		Targetpos.x = 138;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad-starttime;

			// Each frame lerps from the current position rather than the start, so the motion
			// eases out: at t 0.5 the item covers half the distance left. Once t reaches 1 it
			// lands exactly on the target.
			HiddenItem.transform.localPosition = Vector3.Lerp(HiddenItem.transform.localPosition, Targetpos, diff/interval);
			yield return null;
		}

		yield return new WaitForSeconds(1.5f);

		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad-starttime;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad-starttime;
			
			HiddenItem.transform.localPosition = Vector3.Lerp(HiddenItem.transform.localPosition, HiddenItemPos, diff/interval);
			yield return null;
		}
	}

	private void GimmicItemUnUse(string ItemBoxName)
	{
	}
}
