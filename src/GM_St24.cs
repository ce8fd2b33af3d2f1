/*
 * Runs one escape-room stage. Start binds each named tap target in three gimmick groups to a
 * handler here and sets the scene's starting visibility; from then on every interaction comes
 * through those callbacks. Most handlers toggle objects, play a sound or show a hint through the
 * UI manager. Several check which toolbar item is selected by scanning the toolbar's ItemPushFlg
 * and SpriteName arrays in step. The main path runs from collecting and combining cutter pieces,
 * through cutting and unscrewing four nails, to a twelve-button panel whose yellow/white pattern
 * must match a fixed answer. A match sets ClearFlg, which lets the door open, and tapping the
 * revealed clear object saves the stage and shows an ad panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージ24のギミックマネージャー
/// </summary>
public class GM_St24 : MonoBehaviour
{
    [SerializeField]
    private NGUIManager ui;
    [SerializeField]
    private StageGroup stage_group;
    [SerializeField]
    private GimmicGroup gimmic_group;
    [SerializeField]
    private GimmicItemGroup gimmic_item_group;
	//タップで蛇口の水を出して溜める
	[SerializeField]
	private GameObject sink_tap;
	/// <summary>
	/// Two lid states of the sink; ShinkCapOn and ShinkCapOff swap them so one is active and the
	/// other hidden.
	/// </summary>
	[SerializeField]
	private GameObject[] sink_cap;
	[SerializeField]
	private GameObject sink_water;
	/// <summary>
	/// Its alpha is the stored water level. WaterEarnCheck fades it only from exactly 0 up to 1 or
	/// from exactly 1 down to 0, so it must sit at one of those values.
	/// </summary>
	[SerializeField]
	private SpriteRenderer sink_cap_sprite;
	[SerializeField]
	private GameObject toilet_code;
	/// <summary>
	/// Pair of toilet lid states toggled by CoverOn and CoverOff; Item[0] is visible and tappable
	/// only in the state CoverOff sets.
	/// </summary>
	[SerializeField]
	private GameObject[] toilet_cover;
	/// <summary>
	/// Index 1 is the full-screen flush overlay and index 0 the water splash that ToiletWaterAnime
	/// shrinks and regrows.
	/// </summary>
	[SerializeField]
	private SpriteRenderer[] toilet_water;
	[SerializeField]
	private GameObject tank_cover;
	/// <summary>
	/// Resting position captured in Start; TankCoverAction treats any other position as open.
	/// </summary>
	private Vector3 tank_coverpos;
	[SerializeField]
	private SpriteRenderer[] bed_sheets;
	[SerializeField]
	private GameObject bed_pillow;
	/// <summary>
	/// Resting position captured in Start, used the same way by PillowAction.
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
	/// Set only by ClearCheck once the panel pattern matches; DoorTap reads it to choose between
	/// opening and shaking the door.
	/// </summary>
	private bool ClearFlg = false;
	[SerializeField]
	private GameObject[] Item;
	[SerializeField]
	private GameObject[] Book;
	[SerializeField]
	private tk2dSprite Rip;
	/// <summary>
	/// Entries 0-3 are the tappable screws and 4-7 their mirrored copies, updated together by
	/// NailPush0-3; PlatePush needs every entry inactive.
	/// </summary>
	[SerializeField]
	private tk2dSprite[] Nail;
	[SerializeField]
	private GameObject[] Plate;
	[SerializeField]
	private GameObject Tenkey;
	[SerializeField]
	private GameObject[] DialObj;
	/// <summary>
	/// Holds twelve panel buttons followed by their twelve mirrored copies, so button n and Dial[n
	/// + 12] are recolored together.
	/// </summary>
	[SerializeField]
	private tk2dSprite[] Dial;
	[SerializeField]
	private tk2dSprite[] TenkeyLamp;
	/// <summary>
	/// Index 0 is true while the tap runs and index 1 while the sink cap is on; both must be true
	/// for the sink to fill.
	/// </summary>
	private bool[] waterEarn = new bool[2];
	[SerializeField]
	private GameObject[] Hidden;
	/// <summary>
	/// Current on/off state of each of the twelve panel buttons, all off at load.
	/// </summary>
	private bool[] ClearClolor = new bool[12];
	/// <summary>
	/// Target pattern for ClearCheck: indices 3, 4, 6, 9 and 10 must be lit and all others unlit.
	/// </summary>
	private bool[] AnswerColor = 	{false,false,false,true,true,false,
									 true,false,false,true,true,false};
	private Color white = new Color(1,1,1,1);
	private Color Yellow = new Color(1,1,0,1);
	
	/// <summary>
	/// Handler names must match the keys each group holds. After binding, objects are put into
	/// their starting state, and hidden items saved as "get" under HiddenItem_0, HiddenItem_1 and
	/// so on are shown again.
	/// </summary>
	void Start ()
    {
		#region 共通
		AudioController.Play("ステージ開始");
		//広告表示
		if (Singleton <AdManager>.Instance != null)
		{
			Singleton <AdManager>.Instance.BannerShow("上段バナー");
			Singleton <AdManager>.Instance.BannerShow("下段バナー");
		}
		
		//ダウンイベント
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
		
		gimmic_group.GetGimmicEvent("Book0").DownEvent = Book0Tap;
		gimmic_group.GetGimmicEvent("Book1").DownEvent = Book1Tap;
		gimmic_group.GetGimmicEvent("Rip").DownEvent = RipAction;
		
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
		
		gimmic_group.GetGimmicEvent("Plate").DownEvent = PlatePush;
		gimmic_group.GetGimmicEvent("Nail0").DownEvent = NailPush0;
		gimmic_group.GetGimmicEvent("Nail1").DownEvent = NailPush1;
		gimmic_group.GetGimmicEvent("Nail2").DownEvent = NailPush2;
		gimmic_group.GetGimmicEvent("Nail3").DownEvent = NailPush3;
		
		gimmic_group.GetGimmicEvent("Dial0").DownEvent = TenkeyPush0;
		gimmic_group.GetGimmicEvent("Dial1").DownEvent = TenkeyPush1;
		gimmic_group.GetGimmicEvent("Dial2").DownEvent = TenkeyPush2;
		gimmic_group.GetGimmicEvent("Dial3").DownEvent = TenkeyPush3;
		gimmic_group.GetGimmicEvent("Dial4").DownEvent = TenkeyPush4;
		gimmic_group.GetGimmicEvent("Dial5").DownEvent = TenkeyPush5;
		gimmic_group.GetGimmicEvent("Dial6").DownEvent = TenkeyPush6;
		gimmic_group.GetGimmicEvent("Dial7").DownEvent = TenkeyPush7;
		gimmic_group.GetGimmicEvent("Dial8").DownEvent = TenkeyPush8;
		gimmic_group.GetGimmicEvent("Dial9").DownEvent = TenkeyPush9;
		gimmic_group.GetGimmicEvent("Dial10").DownEvent = TenkeyPush10;
		gimmic_group.GetGimmicEvent("Dial11").DownEvent = TenkeyPush11;

		gimmic_item_group.GetGimmicEvent("Cutter").DownEvent = CutterCheck0;
		gimmic_item_group.GetGimmicEvent("Cutter1").DownEvent = CutterCheck1;
		
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;
		

		#endregion
		// The states set by ShinkCapOn and CoverOn, the water, the second sheet, the hole and both
		// dial panels start hidden.
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);
		// Positions are read here, before any tap can move these objects, so they hold the resting
		// pose.
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);
		DialObj[0].SetActive(false);
		DialObj[1].SetActive(false);
		// A missing key defaults to "none", which leaves the object as placed in the scene.
		for(int i = 0;i < Hidden.Length;i++){
			if(PlayerPrefs.GetString("HiddenItem_"+i,"none") == "get"){
				Hidden[i].SetActive(true);
			}
		}
	}
	#region ポップアップボタン
	
	private void PopUpDisp0 ()
	{
		PopUpDisp("Green");
	}
	
	private void PopUpDisp1 ()
	{
		PopUpDisp("Prison");
	}
	
	private void PopUpDisp2 ()
	{
		PopUpDisp("Brain");
	}
	
	private void PopUpDisp3 ()
	{
		PopUpDisp("Maze");
	}
	
	/// <summary>
	/// All four popup buttons funnel into this one call with their app name.
	/// </summary>
	private void PopUpDisp (string app_name)
	{
		ui.BtnPopupPush(app_name);
	}
	#endregion
	#region クリア
	/// <summary>
	/// The collider is turned off first so a second tap cannot start ClearAnime again.
	/// </summary>
	private void ClearTap(){
		
		Clear.collider2D.enabled = false;
		StartCoroutine(ClearAnime());
	}
	
	IEnumerator ClearAnime(){
		Debug.Log("あとで乱数");
		// Save is requested by message to an object found by name, before the 0.3 second pause and
		// the banner-to-rectangle ad swap.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		yield return new WaitForSeconds(0.3f);
		if (Singleton <AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton <AdManager>.Instance.RectangleShow(string.Empty);
		}
        ui.RectangleDisp();
	}
	#endregion
	#region ドア
	/// <summary>
	/// The collider stays off after either animation. DoorCloseEnd turns it back on in this class,
	/// while DoorOpenEnd instead reveals the clear object.
	/// </summary>
	private void DoorTap(){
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
	
	/// <summary>
	/// Stops the door animation and shows the clear object, whose ClearTap handler finishes the
	/// stage.
	/// </summary>
	private void DoorOpenEnd(){
		Door.Stop();
		Clear.SetActive(true);
	}
	
	/// <summary>
	/// Stops the animation and re-enables the door collider that DoorTap turned off.
	/// </summary>
	private void DoorCloseEnd(){
		Door.Stop();
		Door.gameObject.collider2D.enabled = true;
	}
	
	#endregion
	#region プレート
	/// <summary>
	/// The plate opens only when no nail, front or mirrored, is still active; with an empty Nail
	/// array it opens at once. Opening hides both plate copies and shows both dial panels hidden in
	/// Start.
	/// </summary>
	private void PlatePush(){
		bool nailflg = true;
		for(int i = 0;i < Nail.Length;i++){
			if(Nail[i].gameObject.activeSelf){
				nailflg = false;
				break;
			}
		}
		if(nailflg){
			Plate[0].SetActive(false);
			Plate[1].SetActive(false);
			DialObj[0].SetActive(true);
			DialObj[1].SetActive(true);
			AudioController.Play("トイレのフタ開閉");
		}
	}
	#endregion
	#region 電池カバー
	/// <summary>
	/// Two-step screw removal. While the sprite is up_front_nail_01, a selected cutter_03 cuts a
	/// slot into this screw and its mirror Nail[4], while the plain cutter or the screwdriver only
	/// shows a hint. Once the sprite is up_front_nail_02, the screwdriver removes both. The loop
	/// stops at the first selected slot holding a known item, so any other selected item does
	/// nothing.
	/// </summary>
	private void NailPush0(){
		string spritename = Nail[0].GetCurrentSpriteDef().name;
		if(spritename == "up_front_nail_01"){
			for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_cutter_03"){
					Nail[0].SetSprite("up_front_nail_02");
					Nail[4].SetSprite("up_front_nail_02");
					ui.TextDisp(140);
					AudioController.Play("ネジに切れ込み");
					break;
				}else if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_cutter"){
					ui.TextDisp(139);
					break;
				}else if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_screwdriver"){
					ui.TextDisp(147);
					break;
				}
				
			}
		}else if(spritename == "up_front_nail_02"){
			for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_screwdriver"){
					Nail[0].gameObject.SetActive(false);
					Nail[4].gameObject.SetActive(false);
					AudioController.Play("蛇口");
					break;
				}
			}
		}
	}
	/// <summary>
	/// Same two-step logic as NailPush0 for screw 1 and its mirror Nail[5].
	/// </summary>
	private void NailPush1(){
		string spritename = Nail[1].GetCurrentSpriteDef().name;
		if(spritename == "up_front_nail_01"){
			for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_cutter_03"){
					Nail[1].SetSprite("up_front_nail_02");
					Nail[5].SetSprite("up_front_nail_02");
					AudioController.Play("ネジに切れ込み");
					ui.TextDisp(140);
					break;
				}else if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_cutter"){
					ui.TextDisp(139);
					break;
				}else if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_screwdriver"){
					ui.TextDisp(147);
					break;
				}
				
			}
		}else if(spritename == "up_front_nail_02"){
			for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_screwdriver"){
					Nail[1].gameObject.SetActive(false);
					Nail[5].gameObject.SetActive(false);
					AudioController.Play("蛇口");
					break;
				}
			}
		}
	}
	/// <summary>
	/// Same two-step logic for screw 2 and its mirror Nail[6].
	/// </summary>
	private void NailPush2(){
			string spritename = Nail[2].GetCurrentSpriteDef().name;
		if(spritename == "up_front_nail_01"){
			for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_cutter_03"){
					Nail[2].SetSprite("up_front_nail_02");
					Nail[6].SetSprite("up_front_nail_02");
					AudioController.Play("ネジに切れ込み");
					ui.TextDisp(140);
					break;
				}else if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_cutter"){
					ui.TextDisp(139);
					break;
				}else if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_screwdriver"){
					ui.TextDisp(147);
					break;
				}
				
			}
		}else if(spritename == "up_front_nail_02"){
			for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_screwdriver"){
					Nail[2].gameObject.SetActive(false);
					Nail[6].gameObject.SetActive(false);
					AudioController.Play("蛇口");
					break;
				}
			}
		}
	}
	/// <summary>
	/// Same two-step logic for screw 3 and its mirror Nail[7].
	/// </summary>
	private void NailPush3(){
			string spritename = Nail[3].GetCurrentSpriteDef().name;
		if(spritename == "up_front_nail_01"){
			for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_cutter_03"){
					Nail[3].SetSprite("up_front_nail_02");
					Nail[7].SetSprite("up_front_nail_02");
					AudioController.Play("ネジに切れ込み");
					ui.TextDisp(140);
					break;
				}else if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_cutter"){
					ui.TextDisp(139);
					break;
				}else if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_screwdriver"){
					ui.TextDisp(147);
					break;
				}
				
			}
		}else if(spritename == "up_front_nail_02"){
			for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_screwdriver"){
					Nail[3].gameObject.SetActive(false);
					Nail[7].gameObject.SetActive(false);
					AudioController.Play("蛇口");
					break;
				}
			}
		}
	}
	#endregion
	#region 電池
	/// <summary>
	/// Toggles button no between white (off) and yellow (on), on both the button and its copy at no
	/// + 12, then rechecks the whole pattern. For example, no = 3 updates Dial[3] and Dial[15].
	/// </summary>
	private void TenkeyDisp(int no){
		if(ClearClolor[no]){
			ClearClolor[no] = false;
			Dial[no].color = white;
			Dial[no + ClearClolor.Length].color = white;
		}else{
			ClearClolor[no] = true;
			Dial[no].color = Yellow;
			Dial[no + ClearClolor.Length].color = Yellow;
		}
		ClearCheck();
	}
	/// <summary>
	/// Each of the twelve handlers forwards its fixed index to TenkeyDisp.
	/// </summary>
	private void TenkeyPush0(){
		TenkeyDisp(0);
	}
	private void TenkeyPush1(){
		TenkeyDisp(1);
	}
	private void TenkeyPush2(){
		TenkeyDisp(2);
	}
	private void TenkeyPush3(){
		TenkeyDisp(3);
	}
	private void TenkeyPush4(){
		TenkeyDisp(4);
	}
	private void TenkeyPush5(){
		TenkeyDisp(5);
	}
	private void TenkeyPush6(){
		TenkeyDisp(6);
	}
	private void TenkeyPush7(){
		TenkeyDisp(7);
	}
	private void TenkeyPush8(){
		TenkeyDisp(8);
	}
	private void TenkeyPush9(){
		TenkeyDisp(9);
	}
	private void TenkeyPush10(){
		TenkeyDisp(10);
	}
	private void TenkeyPush11(){
		TenkeyDisp(11);
	}
	#endregion
	#region クリアチェック
	/// <summary>
	/// Counts positions where the current state equals AnswerColor; only a count of 12, every
	/// position agreeing, unlocks. Unlocking disables the panel's and buttons' colliders so the
	/// pattern can no longer change, sets the four lamps and sets ClearFlg for DoorTap.
	/// </summary>
	private void ClearCheck(){
		int cnt = 0;
		for(int i = 0;i < ClearClolor.Length;i++){
			if(ClearClolor[i] == AnswerColor[i]){
				cnt++;
			}
		}
		if(cnt == ClearClolor.Length){
			Tenkey.collider2D.enabled = false;
			for(int i = 0;i < Dial.Length;i++){
				// Entries without a 2D collider are skipped.
				if(Dial[i].collider2D){
					Dial[i].collider2D.enabled = false;	
				}
				
			}
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			ClearFlg = true;
		}
	}
	#endregion 
	#region ギミック
	private void TenkeyUp(){
		
	}
	/// <summary>
	/// One-way: the cover is hidden and the hole shown, and no handler here restores the cover.
	/// </summary>
	private  void HoleCoverTap(){
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}
	
	/// <summary>
	/// Toggles between the stored rest position and a raised one at local y = 3.7. Any position
	/// other than the rest one counts as raised, so the next tap returns it.
	/// </summary>
	private void PillowAction(){
		if(bed_pillowpos == bed_pillow.transform.localPosition){
			Vector3 tmp = bed_pillow.transform.localPosition;
			tmp.y = 3.7f;
			bed_pillow.transform.localPosition = tmp;
		}else{
			bed_pillow.transform.localPosition = bed_pillowpos;
		}	
	}
	
	/// <summary>
	/// Folding the sheet hides the rip. Item[1] is hidden as well only once the rip reads
	/// up_left_rip_02, since only RipAction shows it before that.
	/// </summary>
	private void BedSheetsOn(){
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
		Rip.renderer.enabled = false;
		Rip.collider2D.enabled = false;
		if(Rip.GetCurrentSpriteDef().name == "up_left_rip_02"){
			Item[1].renderer.enabled = false;
			Item[1].collider2D.enabled = false;
		}
	}
	
	/// <summary>
	/// Mirror of BedSheetsOn: restores the rip, and Item[1] only once the rip is cut.
	/// </summary>
	private void BedSheetsOff(){
		AudioController.Play("シーツめくる");
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
		Rip.renderer.enabled = true;
		Rip.collider2D.enabled = true;
		if(Rip.GetCurrentSpriteDef().name == "up_left_rip_02"){
			Item[1].renderer.enabled = true;
			Item[1].collider2D.enabled = true;
		}
	}
	
	/// <summary>
	/// Opening lifts the lid to local y = 1.58 and tilts it to 355 degrees about z; closing
	/// restores the stored position and zero rotation.
	/// </summary>
	private void TankCoverAction(){
		AudioController.Play("トイレのタンク開閉");
		if(tank_coverpos == tank_cover.transform.localPosition){
			Vector3 tmp = tank_cover.transform.localPosition;
			tmp.y = 1.58f;
			tank_cover.transform.localPosition = tmp;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,355);
		}else{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}
	
	/// <summary>
	/// Flips the tap and records its state in waterEarn[0]; each toggle starts a WaterEarnCheck
	/// that decides whether the sink fills or drains.
	/// </summary>
	private void TapAction(){
		AudioController.Play("蛇口");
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
	
	/// <summary>
	/// Putting the cap on sets waterEarn[1]; if the tap is already running, the following check
	/// fills the sink.
	/// </summary>
	private void ShinkCapOn(){
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		waterEarn[1] = true;
		StartCoroutine(WaterEarnCheck());
	}
	
	/// <summary>
	/// Removing the cap clears waterEarn[1], which drains a full sink in WaterEarnCheck.
	/// </summary>
	private void ShinkCapOff(){
		AudioController.Play("シンクのフタ開閉");
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine(WaterEarnCheck());
	}
	
	/// <summary>
	/// Fills when tap and cap are both on and the level alpha is exactly 0; drains when the cap is
	/// off and alpha is exactly 1. Turning the tap off with the cap on matches neither case, so the
	/// water stays. Tap and cap colliders are off during each one-second fade so a second fade
	/// cannot overlap it.
	/// </summary>
	IEnumerator WaterEarnCheck(){
		if(waterEarn[0] && waterEarn[1]){
			if(sink_cap_sprite.color.a == 0){
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play("水たまる");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				// Mathf.Lerp clamps t at 1, and the loop exits only after a pass where diff
				// already exceeded the interval, so alpha ends at exactly 1, which the equality
				// tests above rely on. For example, diff = 1.02 gives t = 1.
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(0,1,(diff / interval));
					sink_cap_sprite.color = new Color(1,1,1,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}else if(!waterEarn[1]){
			if(sink_cap_sprite.color.a == 1){
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play("水流す");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				// The same clamping ends the drain at exactly alpha 0.
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(1,0,(diff / interval));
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
	/// Starts the handle pulse and the flush sequence together as independent coroutines.
	/// </summary>
	private void CodeAction(){
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}
	
	/// <summary>
	/// Scales the handle up to 1.02 over 0.05 seconds and back to 1 over another 0.05 seconds, a
	/// brief press pulse.
	/// </summary>
	IEnumerator ToiletCodeScale(){
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1,1.02f,(diff / interval));
			toilet_code.transform.localScale = new Vector3(value,value,1);
			yield return null;
		}
		
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.02f,1,(diff / interval));
			toilet_code.transform.localScale = new Vector3(value,value,1);
			yield return null;
		}
	}
	
	/// <summary>
	/// The flush sequence lasts about 3.9 seconds (0.5 + 0.5 + 1.5 + 0.8 + 0.6). The overlay fades
	/// in, holds, then fades out with the splash. The splash is then zeroed, waits, and grows to
	/// scale 1.4257 while fading in. The handle's collider is off for the whole run so a new flush
	/// cannot start midway.
	/// </summary>
	IEnumerator ToiletWaterAnime(){
		AudioController.Play("トイレの水流す");
		toilet_code.collider2D.enabled = false;
		//黒背景を表示していく
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0,1,(diff / interval));
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		//表示したままちょっと待つ
		yield return new WaitForSeconds(interval);
		//黒背景、白背景を非表示に
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1,0,(diff / interval));
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		//水吹き出しを非表示に
		toilet_water[0].transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(0.8f);
		//水吹き出しを大きくして表示
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0,1,(diff / interval));
			float scale = Mathf.Lerp(0,target,(diff / interval));
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[0].transform.localScale = new Vector3(scale,scale,1);
			yield return null;
		}
		toilet_water[0].transform.localScale = new Vector3(target,target,1);
		yield return null;
		toilet_code.collider2D.enabled = true;
	}
	
	/// <summary>
	/// This state hides Item[0] and turns off its collider so it cannot be tapped; CoverOff
	/// reverses both.
	/// </summary>
	private void CoverOn(){
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(true);
		toilet_cover[1].SetActive(false);
		Item[0].renderer.enabled = false;
		Item[0].collider2D.enabled = false;
	}
	
	private void CoverOff(){
		AudioController.Play("トイレのフタ開閉");
		toilet_cover[0].SetActive(false);
		toilet_cover[1].SetActive(true);
		Item[0].renderer.enabled = true;
		Item[0].collider2D.enabled = true;
	}
	
	/// <summary>
	/// Empty handlers like this one keep a binding for their target in Start but do nothing on tap.
	/// </summary>
	private void ChairUp ()
	{
		
	}
	
	private void Chair2Up ()
	{
		AudioController.Play("いすアップ");
	}
	
	private void TableUp ()
	{
		
	}
	
	private void TableCenterUp ()
	{

	}
	
	/// <summary>
	/// Both drawers give the same sound and hint 1.
	/// </summary>
	private void TableLeftUp ()
	{
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}
	
	private void TableRightUp ()
	{
		AudioController.Play("引き出し開閉");
		ui.TextDisp(1);
	}
	
	private void TableTopUp ()
	{

	}
	
	private void TrushUp ()
	{
		AudioController.Play("ゴミ箱アップ");
		ui.TextDisp(2);
	}
	
	private void SinkUp ()
	{

	}
	
	private void ToiletUp ()
	{

	}
	
	private void TankUp ()
	{

	}
	
	private void PipeUp ()
	{

	}
	
	private void WindowUp ()
	{
		ui.TextDisp(7);
	}
	
	private void Bed_B_Up ()
	{
		ui.TextDisp(10);
	}

	private void Bed_T_Up ()
	{

	}

	private void HoleUp ()
	{

	}
	
	private void Hole2Tap ()
	{
		ui.TextDisp(9);
	}
	
	private void PosterUp ()
	{
		ui.TextDisp(11);
	}
	
	
	private void PipeUpObjDisp ()
	{

	}
	
	#endregion
	#region アイテム
	
	/// <summary>
	/// Merges the two cutter pieces. Both are removed and cutter_03 is granted; its toolbar slot is
	/// then marked selected with the item_box_02 frame, ready for NailPush0-3. Finally it is shown
	/// as the gimmick item with hint 146.
	/// </summary>
	private void CutterDokking (){
		toolT.ItemDelete("item_box_cutter_02");
		toolT.ItemDelete("item_box_cutter");
		ui.ItemGet("item_box_cutter_03");
		for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
			if(toolT.SpriteName[i] == "item_box_cutter_03"){
				toolT.ItemPushFlg[i] = true;
						toolT.ItemUpFlg[i] = true;
						toolT.UseItemBox[i].spriteName = "item_box_02";	
			}
		}
		ui.GimmicItemDisp("item_box_cutter_03");
		
		ui.TextDisp(146);
	}
	
	/// <summary>
	/// Fired from the gimmick item "Cutter": combining works only while cutter_02 is selected in
	/// the toolbar.
	/// </summary>
	private void CutterCheck0(){
			bool cutterCheck = false;
			
			for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i]  == "item_box_cutter_02"){
					cutterCheck = true;
				}
			}
			
			if(cutterCheck){
				CutterDokking();
			}
		
	}
	
	/// <summary>
	/// Fired from "Cutter1": combining works when the plain cutter is selected instead, so either
	/// piece can be applied to the other.
	/// </summary>
	private void CutterCheck1(){
		bool cutterCheck = false;
			
			for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i]  == "item_box_cutter"){
					cutterCheck = true;
				}
			}
			
			if(cutterCheck){
				CutterDokking();
			}
	}
	
	/// <summary>
	/// Only the uncut rip (up_left_rip_01) reacts, and only while the plain cutter is selected.
	/// Cutting switches the sprite and reveals Item[1], which BedSheetsOn and BedSheetsOff then
	/// hide and show with the rip.
	/// </summary>
	private void RipAction(){
		if(Rip.GetCurrentSpriteDef().name == "up_left_rip_01"){
			bool cutterCheck = false;
			
			for(int i = 0;i < toolT.ItemPushFlg.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i]  == "item_box_cutter"){
					cutterCheck = true;
				}
			}
			
			if(cutterCheck){
				Rip.SetSprite("up_left_rip_02");
				Item[1].renderer.enabled = true;
				Item[1].collider2D.enabled = true;
				AudioController.Play("シーツ破く");
				ui.TextDisp(144);
			}
		}
	}
	
	/// <summary>
	/// Book0Tap and Book1Tap swap the two page states.
	/// </summary>
	private void Book0Tap(){
		AudioController.Play("本開く");
		Book[0].SetActive(false);
		Book[1].SetActive(true);
	}
	
	private void Book1Tap(){
		AudioController.Play("本開く");
		Book[0].SetActive(true);
		Book[1].SetActive(false);
	}
	
	/// <summary>
	/// Each pickup deactivates the scene object, adds the named item to the toolbar and shows its
	/// hint: Item[0] gives the cutter, Item[1] the second piece and Item[2] the screwdriver.
	/// </summary>
	private void ItemGet0(){
		Item[0].SetActive(false);
		ui.ItemGet("item_box_cutter");
		ui.TextDisp(143);
	}
	
	private void ItemGet1(){
		Item[1].SetActive(false);
		ui.ItemGet("item_box_cutter_02");
		ui.TextDisp(145);
	}
	
	private void ItemGet2(){
		Item[2].SetActive(false);
		ui.ItemGet("item_box_screwdriver");
		ui.TextDisp(142);
	}
	
	private void GimmicItemUnUse (string ItemBoxName)
	{

	}

	#endregion
}
