/*
 * Runs one escape-room stage by binding tap handlers to named gimmicks and reacting to each press
 * with sounds, text, object toggles and short animations. Start wires every handler from
 * stage_group and gimmic_group, sets the starting visibility, records rest positions and restores
 * collected hidden items from PlayerPrefs. A five-digit keypad fills ClearNum through TenkeyPush,
 * and ClearCheck sets ClearFlg on a full match, which DoorTap reads to choose between the opening
 * and refusing animations. Tilting the device after TrushUp starts the trash animation once, and
 * its end makes Item[0] collectable. The sink fills or drains through WaterEarnCheck, which reads
 * the two waterEarn flags.
 */
using UnityEngine;
using System.Collections;

public class GM_St20 : MonoBehaviour
{
	[SerializeField]
	NGUIManager ui;
	[SerializeField]
	StageGroup stage_group;
	[SerializeField]
	GimmicGroup gimmic_group;
	[SerializeField]
	GimmicItemGroup gimmic_item_group;

	//シンク関連
	[SerializeField]
	GameObject sink_tap;
	[SerializeField]
	GameObject[] sink_cap;
	[SerializeField]
	GameObject sink_water;
	[SerializeField]
	SpriteRenderer sink_cap_sprite;

	//トイレ関連
	[SerializeField]
	GameObject toilet_code;
	[SerializeField]
	GameObject[] toilet_cover;
	[SerializeField]
	SpriteRenderer[] toilet_water;
	[SerializeField]
	GameObject tank_cover;
	/// <summary>
	/// Rest position of the tank cover, captured in Start; TankCoverAction compares the current
	/// position to it to decide whether to open or close.
	/// </summary>
	Vector3 tank_coverpos;
	
	//ベッド関連
	[SerializeField]
	SpriteRenderer[] bed_sheets;
	[SerializeField]
	GameObject bed_pillow;
	/// <summary>
	/// Rest position of the pillow, captured in Start and used by PillowAction in the same way.
	/// </summary>
	Vector3 bed_pillowpos;
	
	//穴関連
	[SerializeField]
	GameObject hole;
	[SerializeField]
	GameObject hole_cover;

	[SerializeField]
	NGUI_Toolbar_T toolT;
	[SerializeField]
	NGUI_Toolbar_B toolB;
	
	[SerializeField]
	GameObject Clear;
	[SerializeField]
	Animation Door;
	/// <summary>
	/// Set only by a correct code in ClearCheck and never cleared here.
	/// </summary>
	bool ClearFlg;

	[SerializeField]
	GameObject[] Item;

	[SerializeField]
	st20_TrushAnime TrushAnime;

	[SerializeField]
	GameObject Tenkey;
	[SerializeField]
	tk2dSprite[] Dial;
	[SerializeField]
	tk2dSprite[] TenkeyLamp;
	[SerializeField]
	GameObject ClearBtn;
	[SerializeField]
	tk2dSprite[] Alphabet;
	[SerializeField]
	GameObject[] Hidden;
	/// <summary>
	/// Number of digits entered so far, from 0 to ClearNum.Length, and the index of the next free
	/// slot.
	/// </summary>
	int TenkeyCnt = 0;
	
	/// <summary>
	/// True after TrushUp and false again after GimmicUnDisp; Update reads tilt only while it is
	/// set.
	/// </summary>
	bool Acceleration = false;
	/// <summary>
	/// Cleared on the first tilt, so the trash animation can start only once per scene load.
	/// </summary>
	bool AccelerationFlg = true;
	/// <summary>
	/// Index 0 means the tap is running, and index 1 means the sink cap is in place. The starting
	/// values match Start, with the water off and the cap in.
	/// </summary>
	bool[] waterEarn = new bool[]{false, true}; //水フラグ
	
	/// <summary>
	/// Holds digits in entry order. Slots stay null until typed and become empty strings after a
	/// wrong code.
	/// </summary>
	string[] ClearNum = new string[5];
	/// <summary>
	/// Compared slot by slot with ClearNum; the order of the digits matters.
	/// </summary>
	string[] AnswerNum = new string[]{"4", "6", "9", "9", "2"};

	void Start()
	{
		AudioController.Play("ステージ開始");
		
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow ("上段バナー");
			Singleton<AdManager>.Instance.BannerShow ("下段バナー");
		}
		
		// Each key must match a gimmick name registered in the group. Room-level objects are bound
		// here, and close-up parts are bound from gimmic_group below.
		stage_group.GetGimmicEvent( "Chair" ).DownEvent = ChairUp;
		stage_group.GetGimmicEvent( "Table" ).DownEvent = TableUp;
		stage_group.GetGimmicEvent( "Trush" ).DownEvent = TrushUp;
		stage_group.GetGimmicEvent( "Sink" ).DownEvent = SinkUp;
		stage_group.GetGimmicEvent( "Toilet" ).DownEvent = ToiletUp;
		stage_group.GetGimmicEvent( "Tank" ).DownEvent = TankUp;
		stage_group.GetGimmicEvent( "Pipe" ).DownEvent = PipeUp;
		stage_group.GetGimmicEvent( "Window" ).DownEvent = WindowUp;
		stage_group.GetGimmicEvent( "Bed_B" ).DownEvent = Bed_B_Up;
		stage_group.GetGimmicEvent( "Bed_T" ).DownEvent = Bed_T_Up;
		stage_group.GetGimmicEvent( "Pillow" ).DownEvent = PillowAction;
		stage_group.GetGimmicEvent( "Hole" ).DownEvent = HoleUp;
		stage_group.GetGimmicEvent( "Poster" ).DownEvent = PosterUp;
		stage_group.GetGimmicEvent( "Tenkey" ).DownEvent = TenkeyUp;
		stage_group.GetGimmicEvent( "Door" ).DownEvent = DoorTap;
		stage_group.GetGimmicEvent( "Clear" ).DownEvent = ClearTap;
		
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
		gimmic_group.GetGimmicEvent("Hint").DownEvent = HintTap;
		
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;

		// Each dial key forwards its own digit as a string to the shared TenkeyPush.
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
		gimmic_group.GetGimmicEvent("ClearBtn").DownEvent = ClearCheck;

		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;
		
		
		
		/*
		*初期位置
		*/
		sink_cap[1].SetActive(false);
		sink_water.SetActive(false);
		toilet_cover[0].SetActive(false);
		// The rest positions are read here, before any tap can move the objects, so the later
		// toggle comparisons start from the true rest state.
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive(false);

		// Keys run HiddenItem_0, HiddenItem_1 and so on. Only the stored value "get" shows an
		// item; a missing key reads as "none" and leaves it as placed in the scene.
		for(int i = 0; i < Hidden.Length; i++){
			if(PlayerPrefs.GetString("HiddenItem_" + i.ToString(), "none") == "get"){
				Hidden[i].SetActive(true);
			}
		}

	}
	
	void PopUpDisp0(){ PopUpDisp("Green"); }
	void PopUpDisp1(){ PopUpDisp("Prison"); }
	void PopUpDisp2(){ PopUpDisp("Brain"); }
	void PopUpDisp3(){ PopUpDisp("Maze"); }
	/// <summary>
	/// The app name is passed as-is to ui.BtnPopupPush.
	/// </summary>
	void PopUpDisp(string app_name){ ui.BtnPopupPush(app_name); }
	
	void ClearTap(){
		// The collider is turned off first, so repeated taps cannot start a second save and ad
		// sequence.
		Clear.collider2D.enabled = false;
		StartCoroutine(ClearAnime());
	}

	IEnumerator ClearAnime()
	{
		Debug.Log("あとで乱数");

		// Finds the saver object by name on every call and asks it to run StageSave.
		GameObject.Find("SavetoSaver").SendMessage("StageSave");

		// After 0.3 seconds the top banner is replaced by a rectangle ad and the UI rectangle
		// view.
		yield return new WaitForSeconds(0.3f);

		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide ("上段バナー");
			Singleton<AdManager>.Instance.RectangleShow (string.Empty);
		}

		ui.RectangleDisp();
	}

	void DoorTap(){
		// Every tap disables the door. DoorCloseEnd turns it back on after the refusal animation,
		// while DoorOpenEnd shows Clear instead.
		Door.gameObject.collider2D.enabled = false;
		if(ClearFlg){
			Door.Play ("DoorSlide");
			AudioController.Play("ドアクリア");
		}else{
			Door.Play ("DoorNo");
			ui.TextDisp(0);
			AudioController.Play("ドア揺らす");
		}
	}
	
	void DoorOpenEnd(){
		Door.Stop ();
		Clear.SetActive(true);
	}
	
	void DoorCloseEnd(){
		Door.Stop ();
		Door.gameObject.collider2D.enabled = true;
	}
	
	/// <summary>
	/// Shows the digits newest first. For example, after typing 4 and then 6, TenkeyCnt is 2, so
	/// Alphabet[0] shows ClearNum[1] ("6") and Alphabet[1] shows ClearNum[0] ("4"), using sprite
	/// names built as st20_a_ plus the digit.
	/// </summary>
	void TenkeyDisp(){
		for(int i = 0; i < TenkeyCnt; i++){
		Alphabet[i].renderer.enabled = true;
			Alphabet[i].SetSprite("st20_a_" + ClearNum[TenkeyCnt - 1 - i].ToString());
		}
	}
	
	void TenkeyPush0(){ TenkeyPush("0"); }
	void TenkeyPush1(){ TenkeyPush("1"); }
	void TenkeyPush2(){ TenkeyPush("2"); }
	void TenkeyPush3(){ TenkeyPush("3"); }
	void TenkeyPush4(){ TenkeyPush("4"); }
	void TenkeyPush5(){ TenkeyPush("5"); }
	void TenkeyPush6(){ TenkeyPush("6"); }
	void TenkeyPush7(){ TenkeyPush("7"); }
	void TenkeyPush8(){ TenkeyPush("8"); }
	void TenkeyPush9(){ TenkeyPush("9"); }
	
	
	void TenkeyPush(string no){
		AudioController.Play ("テンキーボタン");
		
		// Once all five slots are full, further presses only play the sound.
		if(TenkeyCnt != ClearNum.Length){
			ClearNum[TenkeyCnt] = no;
			TenkeyCnt++;
			TenkeyDisp();
		}
	}

	void ClearCheck(){
		// Counts the positions that match, and success needs every slot to match. Unfilled slots
		// hold null or empty strings, so checking after only 4, 6 and 9 gives Cnt 3, takes the
		// error branch and resets the entry.
		int Cnt = 0;
		for(int i = 0; i < ClearNum.Length; i++){
			if(ClearNum[i] == AnswerNum[i]){
				Cnt++;
			}
		}

		if(Cnt == ClearNum.Length){
			AudioController.Play("テンキークリア");
			// The keypad, every dial and the check button are disabled so the solved code cannot
			// be re-entered, and the lamps switch to their solved pattern.
			Tenkey.collider2D.enabled = false;
			for(int i = 0; i < Dial.Length; i++){
				// A dial is disabled only if it has a 2D collider.
				if(Dial[i].collider2D){ Dial[i].collider2D.enabled = false; }
			}
			TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
			TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
			TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
			ClearBtn.collider2D.enabled = false;

			ClearFlg = true;
		}else{
			AudioController.Play("テンキーエラー");
			// The reset clears every slot and hides the first ClearNum.Length Alphabet sprites, so
			// Alphabet needs at least that many entries.
			TenkeyCnt = 0;
			for(int i = 0; i < ClearNum.Length; i++){
				ClearNum[i] = string.Empty;
				Alphabet[i].renderer.enabled = false;
			}
		}
	}
	
	void TenkeyUp(){
	}
	
		/// <summary>
		/// A one-way reveal: the cover is hidden and the hole shown, and nothing here restores
		/// them.
		/// </summary>
		void HoleCoverTap(){
			ui.TextDisp(8);
			hole_cover.SetActive (false);
			hole.SetActive (true);
		}
	
		void PillowAction(){
			// Unity's approximate Vector3 equality with the rest position decides the direction.
			// At rest the pillow lifts to y 3.7, and from any other position it snaps back.
			if(bed_pillowpos == bed_pillow.transform.localPosition){
				Vector3 pos = bed_pillow.transform.localPosition;
				pos.y = 3.7f;
				bed_pillow.transform.localPosition = pos;
			}else{
				bed_pillow.transform.localPosition = bed_pillowpos;
			}
		}
	
		void BedSheetsOn(){
			AudioController.Play ("シーツめくる");
			bed_sheets[0].SetActive(false);
			bed_sheets[1].SetActive(true);
		}
	
		void BedSheetsOff(){
			AudioController.Play ("シーツめくる");
			bed_sheets[0].SetActive(true);
			bed_sheets[1].SetActive(false);
		}
	
		void TankCoverAction(){
			AudioController.Play ("トイレのタンク開閉");
			// The same toggle as the pillow, except the open state also lifts the cover to y 1.58
			// and tilts it to 355 degrees around z.
			if(tank_coverpos == tank_cover.transform.localPosition){
				Vector3 pos = tank_cover.transform.localPosition;
				pos.y = 1.58f;
				tank_cover.transform.localPosition = pos;
				tank_cover.transform.localRotation = Quaternion.Euler(0f, 0f, 355f);
			}else{
				tank_cover.transform.localPosition = tank_coverpos;
				tank_cover.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			}
		}
	
			//蛇口（水の有無）
	void TapAction(){
		AudioController.Play ("蛇口");
		// Flips the water and its flag either way, then lets WaterEarnCheck decide whether the
		// basin fills or drains.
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
		AudioController.Play ("シンクのフタ開閉");
		sink_cap[0].SetActive(true);
		sink_cap[1].SetActive(false);
		waterEarn[1] = true;
		StartCoroutine(WaterEarnCheck());
	}

	void ShinkCapOff(){
		AudioController.Play ("シンクのフタ開閉");
		sink_cap[0].SetActive(false);
		sink_cap[1].SetActive(true);
		waterEarn[1] = false;
		StartCoroutine(WaterEarnCheck());
	}

	/// <summary>
	/// Fills only when the water runs, the cap is in place and the sprite is fully transparent.
	/// Drains only when the cap is out and the sprite is fully opaque. Turning the tap off with the
	/// cap in matches neither branch, so the water stays. While either fade runs, the tap and both
	/// caps are disabled.
	/// </summary>
	IEnumerator WaterEarnCheck(){
		if(waterEarn[0] && waterEarn[1]){
			if(sink_cap_sprite.color.a == 0f){
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;

				AudioController.Play ("水たまる");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1f;
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					
					// On the last frame diff can pass 1, but Lerp clamps t to 1, so the alpha ends
					// at exactly 1 (or 0 when draining). The exact alpha checks above rely on
					// those end values.
					float alpha = Mathf.Lerp(0f, 1f, diff / interval);
					sink_cap_sprite.color = new Color(1f, 1f, 1f, alpha);
					
					yield return null;
				}

				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}else if(waterEarn[1] == false){
			if(sink_cap_sprite.color.a == 1f){
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;

				AudioController.Play ("水流す");
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1f;
				while(diff <= interval){
					diff = Time.timeSinceLevelLoad - starttime;
					
					float alpha = Mathf.Lerp(1f, 0f, diff / interval);
					sink_cap_sprite.color = new Color(1f, 1f, 1f, alpha);
					
					yield return null;
				}

				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
	}

	/// <summary>
	/// Both coroutines run side by side: a short pulse of the pull cord and the longer flush
	/// animation.
	/// </summary>
	void CodeAction(){
		StartCoroutine(ToiletCodeScale());
		StartCoroutine(ToiletWaterAnime());
	}
	
	/// <summary>
	/// Grows the cord to 1.02 over 0.05 seconds, then shrinks it back to 1 over the same time.
	/// </summary>
	IEnumerator ToiletCodeScale(){
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.05f;
		
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			
			float value = Mathf.Lerp(1f, 1.02f, diff / interval);
			
			toilet_code.transform.localScale = new Vector3(value, value, 1f);
			
			yield return null;
		}
		
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interval){
			diff = Time.timeSinceLevelLoad - starttime;
			
			float value = Mathf.Lerp(1.02f, 1f, diff / interval); 
			
			toilet_code.transform.localScale = new Vector3(value, value, 1f);
			
			yield return null;
		}
	}
	
		//水（水溜まるアニメ）
	IEnumerator ToiletWaterAnime(){
		AudioController.Play ("トイレの水流す");
		// The cord stays disabled for the whole flush, about 3.9 seconds (0.5 + 0.5 + 1.5 + 0.8 +
		// 0.6), so flushes cannot overlap.
		toilet_code.collider2D.enabled = false;
		
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while(diff <= interval)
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
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float alpha = Mathf.Lerp(1f, 0f, diff / interval);
			toilet_water[0].color = new Color(1f, 1f, 1f, alpha);
			toilet_water[1].color = new Color(1f, 1f, 1f, alpha);
			
			yield return null;
		}
		
		// The water is shrunk to zero so that the refill grows from nothing while it fades back
		// in.
		toilet_water[0].transform.localScale = Vector3.zero;
		
		yield return new WaitForSeconds(0.8f);
		
		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;
			
			float alpha = Mathf.Lerp(0f, 1f, diff / interval);
			float scale = Mathf.Lerp(0f, target, diff / interval);
			toilet_water[0].color = new Color(1f, 1f, 1f, alpha);
			toilet_water[0].transform.localScale = new Vector3(scale, scale, 1f);
			
			yield return null;
		}
		
		// Sets the exact target scale, because the last Lerp frame may stop just short of it.
		toilet_water[0].transform.localScale = new Vector3(target, target, 1f);
		
		yield return null;
		
		toilet_code.collider2D.enabled = true;
	}
	
		//トイレのフタ
	void CoverOn(){
		AudioController.Play ("トイレのフタ開閉");
		// The two cover objects swap, so only one state is visible at a time.
		toilet_cover[0].SetActive(true);
		toilet_cover[1].SetActive(false);
	}
	
	void CoverOff(){
		AudioController.Play ("トイレのフタ開閉");
		toilet_cover[0].SetActive(false);
		toilet_cover[1].SetActive(true);
	}

	void ChairUp(){
	}
	
	void Chair2Up(){
		AudioController.Play ("いすアップ");
	}
	
	void TableUp(){
	}

	void TableCenterUp(){
	}

	void TableLeftUp(){
		AudioController.Play ("引き出し開閉");
		ui.TextDisp(1);
	}

	void TableRightUp(){
		AudioController.Play ("引き出し開閉");
		ui.TextDisp(1);
	}

	void TableTopUp(){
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
	}

	void Bed_T_Up(){
	}

	void HoleUp(){
	}

	void Hole2Tap(){
		ui.TextDisp(9);
	}

	void PosterUp(){
		ui.TextDisp(115);
	}

	void PipeUpObjDisp(){
	}

	void HintTap(){
		ui.TextDisp(114);
	}

	/// <summary>
	/// Starts tilt watching in Update.
	/// </summary>
	void TrushUp(){
		AudioController.Play ("ゴミ箱アップ");
		Acceleration = true;
	}

	public void GimmicUnDisp()
	{
		Acceleration = false;
	}

	void Update()
	{
		if(Acceleration && AccelerationFlg){
			// A y acceleration above 0.8 triggers the animation. Clearing AccelerationFlg keeps
			// later tilts from restarting it.
			if(Input.acceleration.y > 0.8f){
				AudioController.Play ("トイレのフタ開閉");
				AccelerationFlg = false;
				TrushAnime.AnimationStart();
			}
		}
	}

	/// <summary>
	/// Enabling the bottle's collider makes it tappable; ItemGet0 then hides it and adds it to the
	/// item box.
	/// </summary>
	void TrushAnimeEnd(){
		AudioController.Play ("ビン落ちる");
		Item[0].collider2D.enabled = true;
		ui.TextDisp(112);
	}

	void ItemGet0(){
		Item[0].SetActive(false);
		ui.ItemGet("item_box_candy_bottle");
		ui.TextDisp(113);
	}

	void GimmicItemUnUse( string ItemBoxName )
	{
	
	}
}
