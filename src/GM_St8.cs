using UnityEngine;
using System.Collections;

/// <summary>
/// Stage controller for one room: Start binds every tappable object's DownEvent to a handler here,
/// and the handlers toggle props, play sounds, show messages through ui and track the three-digit
/// lock whose solution sets ClearFlg and lets the door open.
/// </summary>
public class GM_St8 : MonoBehaviour {
	
	[SerializeField] NGUIManager ui;
	
	[SerializeField] GimmicGroup gimmic_group;
	[SerializeField] StageGroup stage_group;
	[SerializeField] GameObject sink_tap;
	[SerializeField] GameObject[] sink_cap;
	[SerializeField] GameObject sink_water;
	[SerializeField] SpriteRenderer sink_cap_sprite;
	[SerializeField] GameObject toilet_code;
	[SerializeField] GameObject[] toilet_cover;
	[SerializeField] SpriteRenderer[] toilet_water;
	[SerializeField] GameObject tank_cover;
	/// <summary>
	/// Captured in Start as the closed position of the tank cover; TankCoverAction treats any other
	/// position as open.
	/// </summary>
	Vector3 tank_coverpos;
	[SerializeField] SpriteRenderer[] bed_sheets;
	[SerializeField] GameObject bed_pillow;
	/// <summary>
	/// Captured in Start as the resting pillow position; PillowAction toggles between it and a
	/// raised height.
	/// </summary>
	Vector3 bed_pillowpos;
	[SerializeField] GameObject hole;
	[SerializeField] GameObject hole_cover;
	
	[SerializeField] NGUI_Toolbar_T toolT;
	[SerializeField] NGUI_Toolbar_B toolB;
	
	[SerializeField] GameObject[] Item;
	[SerializeField] GameObject Pipe_B;
	[SerializeField] GameObject PipeUpObj;
	[SerializeField] GameObject BigPipeUp;
	[SerializeField] GameObject Nail;
	[SerializeField] GameObject Can;
	[SerializeField] GameObject[] CanCover;
	
	[SerializeField] GameObject Clear;
	[SerializeField] Animation Door;
	
	[SerializeField] GameObject Tenkey;
	[SerializeField] GameObject[] Dial;
	[SerializeField] tk2dSprite[] TenkeyLamp;
	[SerializeField] tk2dSprite[] TenkeyNumber;
	
	bool ClearFlg;
	
	/// <summary>
	/// Sink state: index 0 is true while the tap runs (TapAction), index 1 is true while Cap1 has
	/// been tapped and sink_cap[0] is shown (ShinkCapOn). WaterEarnCheck reads both.
	/// </summary>
	bool[] waterEarn = new bool[2]{false,false};
	/// <summary>
	/// Current digit of each of the three dials, each kept in 0..9 by the push handlers; compared
	/// element by element with AnswerNum.
	/// </summary>
	int[] ClearNum = new int[3]{0,0,0};
	int[] AnswerNum = new int[3]{3,5,8};
	
	/// <summary>
	/// Objects revealed only when PlayerPrefs records their hidden item as collected.
	/// </summary>
	[SerializeField] GameObject[] Hidden;
	
	/// <summary>
	/// Runs once on scene start. Handlers are bound before any tap can reach them, and positions
	/// are recorded after the scene is laid out but before any toggle moves the objects.
	/// </summary>
	void Start () {

		//音
		AudioController.Play("ステージ開始");

		//バナー広告
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		
		//アクション割り当て
		//左
		stage_group.GetGimmicEvent("Chair").DownEvent = ChairUp;
		stage_group.GetGimmicEvent("Table").DownEvent = TableUp;
		stage_group.GetGimmicEvent("Trush").DownEvent = TrushUp;
		//中
		stage_group.GetGimmicEvent("Sink").DownEvent = SinkUp;
		stage_group.GetGimmicEvent("Toilet").DownEvent = ToiletUp;
		stage_group.GetGimmicEvent("Tank").DownEvent = TankUp;
		stage_group.GetGimmicEvent("Pipe").DownEvent = PipeUp;
		//右
		stage_group.GetGimmicEvent("Window").DownEvent = WindowUp;
		stage_group.GetGimmicEvent("Bed_B").DownEvent = Bed_B_Up;
		stage_group.GetGimmicEvent("Bed_T").DownEvent = Bed_T_Up;
		stage_group.GetGimmicEvent("Pillow").DownEvent = PillowAction;
		stage_group.GetGimmicEvent("Hole").DownEvent = HoleUp;
		stage_group.GetGimmicEvent("Poster").DownEvent = PosterUp;
		//底
		stage_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;
		stage_group.GetGimmicEvent("Door").DownEvent = DoorTap;
		stage_group.GetGimmicEvent("Clear").DownEvent = ClearTap;
		
		//ギミックオブジェクト左
		gimmic_group.GetGimmicEvent("Chair2").DownEvent = Chair2Up;
		gimmic_group.GetGimmicEvent("TableCenter").DownEvent = TableCenterUp;
		gimmic_group.GetGimmicEvent("TableLeft").DownEvent = TableLeftUp;
		gimmic_group.GetGimmicEvent("TableRight").DownEvent = TableRightUp;
		gimmic_group.GetGimmicEvent("TableTop").DownEvent = TableTopUp;
		//中
		gimmic_group.GetGimmicEvent("Tap").DownEvent = TapAction;
		gimmic_group.GetGimmicEvent("Cap0").DownEvent = ShinkCapOff;
		gimmic_group.GetGimmicEvent("Cap1").DownEvent = ShinkCapOn;
		gimmic_group.GetGimmicEvent("Code").DownEvent = CodeAction;
		gimmic_group.GetGimmicEvent("Cover0").DownEvent = CoverOff;
		gimmic_group.GetGimmicEvent("Cover1").DownEvent = CoverOn;
		gimmic_group.GetGimmicEvent("TankCover").DownEvent = TankCoverAction;
		//右
		gimmic_group.GetGimmicEvent("Sheet0").DownEvent = BedSheetsOn;	
		gimmic_group.GetGimmicEvent("Sheet1").DownEvent = BedSheetsOff;	
		gimmic_group.GetGimmicEvent("HoleCover").DownEvent = HoleCoverTap;
		gimmic_group.GetGimmicEvent("Hole2").DownEvent = Hole2Tap;
		//底
		gimmic_group.GetGimmicEvent("Nail").DownEvent = NailDelete;
		gimmic_group.GetGimmicEvent("PipeUp").DownEvent = PipeUpObjDisp;
		gimmic_group.GetGimmicEvent("Can").DownEvent = CanAction;
		gimmic_group.GetGimmicEvent("CanCaver1").DownEvent = CanAction2;
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		//テンキー
		gimmic_group.GetGimmicEvent("Dial0").DownEvent = TenkeyPush0;
		gimmic_group.GetGimmicEvent("Dial1").DownEvent = TenkeyPush1;
		gimmic_group.GetGimmicEvent("Dial2").DownEvent = TenkeyPush2;
		//ポップアップ
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;
		
		//初期化
		sink_cap[0].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);
		PipeUpObj.SetActive(false);
		CanCover[1].SetActive(false);
		
		//隠し要素
		for(int i=0;i<Hidden.Length;i++){
			if(PlayerPrefs.GetString("HiddenItem_"+i.ToString(),"none")=="get"){
				Hidden[i].SetActive(true);
			}
		}
	}
	
	void PopUpDisp0(){
		PopUpDisp("Green");
	}
	void PopUpDisp1(){
		PopUpDisp("Prison");
	}
	void PopUpDisp2(){
		PopUpDisp("Brain");
	}
	void PopUpDisp3(){
		PopUpDisp("Maze");
	}
	/// <summary>
	/// Single funnel for the four popup taps; the name passed picks which popup ui shows.
	/// </summary>
	void PopUpDisp(string app_name){
		ui.BtnPopupPush(app_name);
	}
	
	void ClearTap(){
		// Disabling the collider first stops repeated taps from starting several ClearAnime
		// coroutines and saving more than once.
		Clear.collider2D.enabled = false;
		StartCoroutine(ClearAnime());
	}
	/// <summary>
	/// Saves the stage via SendMessage to the object named "SavetoSaver", waits 0.3 seconds, then
	/// hides the upper banner and shows the rectangle ad and panel.
	/// </summary>
	IEnumerator ClearAnime(){
		Debug.Log("あとで乱数");
		
		GameObject.Find("SavetoSaver").SendMessage("StageSave");
		yield return new WaitForSeconds(0.3f);
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerHide("上段バナー");

			Singleton<AdManager>.Instance.RectangleShow("");
		}
		ui.RectangleDisp();
	}
	
	/// <summary>
	/// The collider is disabled on every tap, whether or not the lock is solved; DoorCloseEnd turns
	/// it back on.
	/// </summary>
	void DoorTap(){
		Door.gameObject.collider2D.enabled = false;
		if(ClearFlg){
			Door.Play("DoorSlide");
			//効果音：ドア開閉（クリア）
			AudioController.Play("ドアクリア");
		}else{
			Door.Play("DoorNo");
			ui.TextDisp(0);
			//効果音：ドア開閉（未クリア）
			AudioController.Play("ドア揺らす");
		}
	}
	
	/// <summary>
	/// Stops the door animation and reveals the Clear object, whose tap runs ClearTap.
	/// </summary>
	void DoorOpenEnd(){
		Door.Stop();
		Clear.SetActive(true);
	}
	/// <summary>
	/// Stops the door animation and makes the door tappable again.
	/// </summary>
	void DoorCloseEnd(){
		Door.Stop();
		Door.gameObject.collider2D.enabled = true;
	}
	
	/// <summary>
	/// The three push handlers differ only in index. Each advances its dial by one and wraps 9 to
	/// 0; for example, three taps from 0 give 3. The same digit is drawn on TenkeyNumber[i] and
	/// TenkeyNumber[i+3], then the lock is checked.
	/// </summary>
	void TenkeyPush0(){
		//効果音：テンキーボタン
		AudioController.Play("テンキーボタン");
		
		ClearNum[0]++;
		if(ClearNum[0]== 10){
			ClearNum[0] = 0;
		}
		TenkeyNumber[0].SetSprite("up_front_lock_dial_"+ClearNum[0].ToString());
		TenkeyNumber[3].SetSprite("up_front_lock_dial_"+ClearNum[0].ToString());
		ClearCheck();
	}
	void TenkeyPush1(){
		//効果音：テンキーボタン
		AudioController.Play("テンキーボタン");
		
		ClearNum[1]++;
		if(ClearNum[1]== 10){
			ClearNum[1] = 0;
		}
		TenkeyNumber[1].SetSprite("up_front_lock_dial_"+ClearNum[1].ToString());
		TenkeyNumber[4].SetSprite("up_front_lock_dial_"+ClearNum[1].ToString());
		ClearCheck();
	}
	void TenkeyPush2(){
		//効果音：テンキーボタン
		AudioController.Play("テンキーボタン");
		
		ClearNum[2]++;
		if(ClearNum[2]== 10){
			ClearNum[2] = 0;
		}
		TenkeyNumber[2].SetSprite("up_front_lock_dial_"+ClearNum[2].ToString());
		TenkeyNumber[5].SetSprite("up_front_lock_dial_"+ClearNum[2].ToString());
		ClearCheck();
	}
	
	/// <summary>
	/// Counts dials that match AnswerNum. With ClearNum {3,5,7} the count is 2 and nothing happens;
	/// only {3,5,8} reaches 3. From a fresh start that takes 3, 5 and 8 taps on dials 0, 1 and 2.
	/// </summary>
	void ClearCheck(){
		int count = 0;
		for(int i=0; i<ClearNum.Length; i++){
			if(ClearNum[i]==AnswerNum[i]){
				count ++;
			}
		}
		
		if(count==ClearNum.Length){
			//効果音：テキンキーロック解除
			AudioController.Play("テンキークリア");
			
			// Once solved, the keypad and dial colliders are disabled, so the digits can no longer
			// change and ClearFlg stays true.
			Tenkey.collider2D.enabled = false;
			for(int i=0;i<Dial.Length;i++){
				Dial[i].collider2D.enabled = false;
			}
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			ClearFlg=true;
		}
	}
	
	void TenkeyUp(){}
	
	/// <summary>
	/// One-way: the cover is hidden and the hole shown, and no handler here restores the cover.
	/// </summary>
	void HoleCoverTap(){
		ui.TextDisp(8);
		hole_cover.SetActive(false);
		hole.SetActive(true);
	}
	
	void PillowAction(){
		// Unity's Vector3 == is approximate, so a position restored from bed_pillowpos counts as
		// resting and the next tap raises the pillow to y = 3.7 again.
		if(bed_pillowpos == bed_pillow.transform.localPosition){
			Vector3 pos = bed_pillow.transform.localPosition;
			pos.y = 3.7f;
			bed_pillow.transform.localPosition = pos;
		}else{
			bed_pillow.transform.localPosition = bed_pillowpos;
		}
	}
	
	void BedSheetsOn(){
		//効果音：シーツをめくる音
		AudioController.Play("シーツめくる");
		
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
	}
	
	void BedSheetsOff(){
		//効果音：シーツをめくる音
		AudioController.Play("シーツめくる");
		
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
	}
	
	void TankCoverAction(){
		//効果音：トイレのタンク開閉
		AudioController.Play("トイレのタンク開閉");
		
		// Same toggle as the pillow. Opening lifts the cover to y = 1.58 and tilts it to 355
		// degrees on z (5 degrees clockwise); closing restores the stored position and zero
		// rotation.
		if(tank_coverpos == tank_cover.transform.localPosition){
			Vector3 pos = tank_cover.transform.localPosition;
			pos.y = 1.58f;
			tank_cover.transform.localPosition = pos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,355);
		}else{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}
	
	/// <summary>
	/// Flips the running-water flag to match the visible water, then rechecks whether the sink
	/// fills or drains.
	/// </summary>
	void TapAction(){
		//効果音：蛇口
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
	
	void ShinkCapOn(){
		//効果音：シンクの蓋
		AudioController.Play("シンクのフタ開閉");
		
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		waterEarn[1] = true;
		StartCoroutine(WaterEarnCheck());
	}
	
	void ShinkCapOff(){
		//効果音：シンクの蓋
		AudioController.Play("シンクのフタ開閉");
		
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine(WaterEarnCheck());
	}
	
	/// <summary>
	/// Fills the sink sprite only when the tap runs, the cap is closed and the sprite is fully
	/// transparent. It drains whenever the cap is open and the sprite is fully opaque, whatever the
	/// tap state. Turning the tap off with the cap closed matches neither branch, so the water
	/// stays.
	/// </summary>
	IEnumerator WaterEarnCheck(){
		if(waterEarn[0]==true && waterEarn[1]==true){
			if(sink_cap_sprite.color.a==0){
				// Tap and cap colliders stay off for the one-second fade, so neither flag can
				// change mid-fade and start a second fade.
				sink_tap.collider2D.enabled=false;
				sink_cap[0].collider2D.enabled=false;
				sink_cap[1].collider2D.enabled=false;
				//効果音：水溜める
				AudioController.Play("水たまる");
				
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1f;
				// The loop runs one frame past the interval, and Mathf.Lerp clamps t to 1. That
				// frame sets alpha to exactly 1 (or exactly 0 when draining), which the exact
				// color checks above need on the next call.
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(0, 1, diff/interval);
					sink_cap_sprite.color = new Color(1,1,1,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled=true;
				sink_cap[0].collider2D.enabled=true;
				sink_cap[1].collider2D.enabled=true;
			}
		}else if(waterEarn[1]==false){
			if(sink_cap_sprite.color.a==1){
				sink_tap.collider2D.enabled=false;
				sink_cap[0].collider2D.enabled=false;
				sink_cap[1].collider2D.enabled=false;
				//効果音：水流す
				AudioController.Play("水流す");
				
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1f;
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp(1, 0, diff/interval);
					sink_cap_sprite.color = new Color(1,1,1,alpha);
					yield return null;
				}
				sink_tap.collider2D.enabled=true;
				sink_cap[0].collider2D.enabled=true;
				sink_cap[1].collider2D.enabled=true;
			}
		}
	}
	
	/// <summary>
	/// Both coroutines start together: a short pulse of the flush handle and the longer water
	/// sequence.
	/// </summary>
	void CodeAction(){
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}
	
	/// <summary>
	/// Grows the handle to 1.02 over 0.05 seconds, then shrinks it back to 1 over another 0.05
	/// seconds.
	/// </summary>
	IEnumerator ToiletCodeScale(){
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1, 1.02f, diff/interval);
			toilet_code.transform.localScale = new Vector3(value,value,1);
			yield return null;
		}	
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float value = Mathf.Lerp(1.02f, 1, diff/interval);
			toilet_code.transform.localScale = new Vector3(value,value,1);
			yield return null;
		}	
	}
	
	/// <summary>
	/// Timed flush of about 3.9 seconds: fade water[1] in (0.5), hold (0.5), fade both out (1.5),
	/// pause (0.8), then regrow water[0] (0.6).
	/// </summary>
	IEnumerator ToiletWaterAnime(){
		//効果音：トイレ水流す
		AudioController.Play("トイレの水流す");
		
		// The handle is disabled for the whole sequence, so a second tap cannot run two flushes
		// over the same sprites.
		toilet_code.collider2D.enabled=false;
		
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0, 1, diff/interval);
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		yield return new WaitForSeconds(interval);
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1, 0, diff/interval);
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[1].color = new Color(1,1,1,alpha);
			yield return null;
		}	
		// Collapsing water[0] to zero scale lets the refill below grow it from nothing while it
		// fades in.
		toilet_water[0].transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(0.8f);
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0, 1, diff/interval);
			float scale = Mathf.Lerp(0, target, diff/interval);
			toilet_water[0].color = new Color(1,1,1,alpha);
			toilet_water[0].transform.localScale = new Vector3(scale,scale,1);
			yield return null;
		}
		// Snaps to the exact target scale, because the last loop frame may stop at a value just
		// short of it.
		toilet_water[0].transform.localScale = new Vector3(target,target,1);
		yield return null;
		toilet_code.collider2D.enabled=true;
	}
	
	void CoverOn(){
		//効果音：トイレのフタ開閉音
		AudioController.Play("トイレのフタ開閉");
		
		toilet_cover[0].SetActive(true);
		toilet_cover[1].SetActive(false);
	}
	
	void CoverOff(){
		//効果音：トイレのフタ開閉音
		AudioController.Play("トイレのフタ開閉");
		
		toilet_cover[0].SetActive(false);
		toilet_cover[1].SetActive(true);
	}
	
	/// <summary>
	/// ChairUp, TableUp, TableCenterUp, TableTopUp and the other empty handlers below are bound in
	/// Start but have no effect.
	/// </summary>
	void ChairUp(){
	}
	
	void Chair2Up(){
		//効果音：イスアップ
		AudioController.Play("いすアップ");
	}
	
	void TableUp(){
	}
	
	void TableCenterUp(){
	}
	
	void TableLeftUp(){
		//効果音：ひきだし開閉
		AudioController.Play("引き出し開閉");
		
		ui.TextDisp(1);
	}
	
	void TableRightUp(){
		//効果音：ひきだし開閉
		AudioController.Play("引き出し開閉");
		
		ui.TextDisp(1);
	}
	
	void TableTopUp(){
	}
	
	void TrushUp(){
		//効果音：ごみ箱アップ
		AudioController.Play("ゴミ箱アップ");
		
		ui.TextDisp(2);
	}
	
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
	
	/// <summary>
	/// Acts only if a toolbar slot is pushed and its sprite is the screwdriver. It scans
	/// ItemPushFlg and SpriteName as parallel arrays, so SpriteName must be at least as long.
	/// </summary>
	void NailDelete(){
		bool serch = false;
		
		for(int i=0; i<toolT.ItemPushFlg.Length; i++){
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i]=="item_box_screwdriver"){
				serch = true;
			}
		}
		
		if(serch==true){
			//効果音：パイプ開閉
			AudioController.Play("蛇口");
			
			// With the screwdriver, the nail and lower pipe are hidden, the upper pipe piece is
			// shown and the screwdriver is consumed from the inventory.
			Nail.SetActive(false);
			Pipe_B.SetActive(false);
			PipeUpObj.SetActive(true);
			ui.ItemDelete("item_box_screwdriver");
		}
	}
	
	/// <summary>
	/// Same pushed-item scan as NailDelete, for the opener. Success disables the can collider, so
	/// the lid swap and message 39 happen once; without the opener, message 38 is shown on every
	/// tap.
	/// </summary>
	void CanAction(){
		bool serch = false;
		
		for(int i=0; i<toolT.ItemPushFlg.Length; i++){
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i]=="item_box_opener"){
				serch = true;
			}
		}
		
		if(serch==true){
			Can.collider2D.enabled=false;
			CanCover[0].SetActive(false);
			CanCover[1].SetActive(true);
			ui.ItemDelete("item_box_opener");
			ui.TextDisp(39);
		}else{
			ui.TextDisp(38);
		}
	}

	/// <summary>
	/// Bound to the opened lid object and only shows a message.
	/// </summary>
	void CanAction2(){
		ui.TextDisp(40);
	}
	
	/// <summary>
	/// Hides the pickup and adds the screwdriver, which NailDelete looks for, to the inventory.
	/// </summary>
	void ItemGet0(){
		Item[0].SetActive(false);
		ui.ItemGet ("item_box_screwdriver");
		ui.TextDisp(41);
	}
	
	/// <summary>
	/// Hides the pickup, adds the opener used by CanAction and starts a coroutine that enables the
	/// BigPipeUp collider.
	/// </summary>
	void ItemGet1(){
		Item[1].SetActive(false);
		ui.ItemGet ("item_box_opener");
		ui.TextDisp(42);
		StartCoroutine(BigPipeUpOn());
	}
	
	/// <summary>
	/// Waits 0.1 seconds before BigPipeUp takes taps.
	/// </summary>
	IEnumerator BigPipeUpOn(){
		yield return new WaitForSeconds(0.1f);
		BigPipeUp.collider2D.enabled=true;
	}
	
	void GimmicItemUnUse(string ItemBoxName){
	}
}
