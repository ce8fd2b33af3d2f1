/*
 * Runs one escape-room stage: Start binds every tappable gimmick in stage_group and gimmic_group
 * to a handler here, then sets the starting visibility and saved positions that later toggles
 * compare against. Most handlers flip props, play sounds or show hint text through ui. Two puzzle
 * chains feed the exit. Bulbs found under the pillow or elsewhere go into the red and blue stands,
 * whose rotations reveal desk digits. The four dials, matched against AnswerNum, set ClearFlg,
 * which decides whether DoorTap opens the door; opening it leads to the Clear tap that saves
 * progress and swaps the ads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GM_St11 : MonoBehaviour {

	[SerializeField]
	NGUIManager ui = null;
	[SerializeField]
	StageGroup stage_group = null;
	[SerializeField]
	GimmicGroup gimmic_group = null;
	[SerializeField]
	GimmicItemGroup gimmic_item_group = null;

	//流し台
	[SerializeField]
	GameObject sink_tap = null;
	[SerializeField]
	GameObject[] sink_cap = null;
	[SerializeField]
	GameObject sink_water = null;
	[SerializeField]
	SpriteRenderer sink_cap_sprite = null;
	/// <summary>
	/// Index 0 is true while the tap is running and index 1 is true while the sink cap is on
	/// (sink_cap[0] shown); WaterEarnCheck reads both to decide whether the basin fills or drains.
	/// </summary>
	bool[] waterEarn = new bool[2];

	//トイレ
	[SerializeField]
	GameObject toilet_code = null;
	[SerializeField]
	GameObject[] toilet_cover = null;
	[SerializeField]
	SpriteRenderer[] toilet_water = null;

	//タンクカバー
	[SerializeField]
	GameObject tank_cover = null;
	/// <summary>
	/// Closed position of the tank cover, captured in Start; TankCoverAction treats any other
	/// position as open.
	/// </summary>
	Vector3 tank_coverpos = Vector3.zero;

	//ベッドシーツ
	[SerializeField]
	SpriteRenderer[] bed_sheets = null;

	//まくら
	[SerializeField]
	GameObject bed_pillow = null;
	/// <summary>
	/// Resting position of the pillow, captured in Start; PillowAction compares against it to tell
	/// lifted from resting.
	/// </summary>
	Vector3 bed_pillowpos = Vector3.zero;
	
	//穴
	[SerializeField]
	GameObject hole = null;
	[SerializeField]
	GameObject hole_cover = null;

	[SerializeField]
	NGUI_Toolbar_T toolT = null;
	[SerializeField]
	NGUI_Toolbar_B toolB = null;

	//ドア&クリア
	[SerializeField]
	GameObject Clear = null;
	[SerializeField]
	Animation Door = null;
	/// <summary>
	/// Set only by ClearCheck once the dial code matches, and read by DoorTap to choose between the
	/// opening and the rattling animation.
	/// </summary>
	bool ClearFlg = false;

	[SerializeField]
	GameObject[] Item = null;
	[SerializeField]
	tk2dSprite[] BlueStand = null;
	[SerializeField]
	tk2dSprite[] RedStand = null;
	[SerializeField]
	GameObject[] DeskNum = null;

	/// <summary>
	/// Current digit of each of the four dials, each kept in 0..9 by the TenkeyPush handlers.
	/// </summary>
	int[] ClearNum = new int[4];
	/// <summary>
	/// The combination ClearCheck compares ClearNum against position by position.
	/// </summary>
	int[] AnswerNum = new int[]{ 8, 6, 9, 9 };

	[SerializeField]
	GameObject Tenkey = null;
	[SerializeField]
	GameObject[] Dial = null;
	[SerializeField]
	tk2dSprite[] TenkeyLamp = null;
	/// <summary>
	/// Holds two sprites per dial: entries i and i+4 always show the same digit for dial i.
	/// </summary>
	[SerializeField]
	tk2dSprite[] TenkeyNumber = null;

	/// <summary>
	/// Bonus objects that stay hidden unless PlayerPrefs marks the matching index as collected.
	/// </summary>
	[SerializeField]
	GameObject[] Hidden = null;

	/// <summary>
	/// Angle step of the blue stand, cycling 0, 1, 2 and back to 0; it picks both the sprites and
	/// the x offset from BlueLightPos.
	/// </summary>
	int BlueStandCnt = 0;
	float[] BlueLightPos = new float[] { -3.0f, -1.85f, -0.7f };
	/// <summary>
	/// False until the blue bulb is used on the stand; until then each stand tap first checks the
	/// selected toolbar item.
	/// </summary>
	bool Bluebulb = false;
	/// <summary>
	/// Red counterpart of BlueStandCnt, indexing RedLightPos, which mirrors the blue offsets on the
	/// opposite side.
	/// </summary>
	int RedStandCnt = 0;
	float[] RedLightPos = new float[] { 3.0f, 1.85f, 0.7f };
	bool Redbulb = false;

	/// <summary>
	/// Handlers are registered before any initialization, and the tank cover and pillow positions
	/// are read here, so both toggles assume the scene starts with those objects in their closed or
	/// resting place.
	/// </summary>
	void Start () {
		AudioController.Play( "ステージ開始" );
		
		//広告を表示
		if( Singleton<AdManager>.Instance != null ){
			Singleton<AdManager>.Instance.BannerShow( "上段バナー" );
			Singleton<AdManager>.Instance.BannerShow( "下段バナー" );
		}

		//////////////////////////////
		// 仕掛けの登録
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
		stage_group.GetGimmicEvent("Hint").DownEvent = HintTap;

		gimmic_group.GetGimmicEvent("Chair2").DownEvent = Chair2Up;
		gimmic_group.GetGimmicEvent("TableCenter").DownEvent = TableCenterUp;
		gimmic_group.GetGimmicEvent("TableLeft").DownEvent = TableLeftUp;
		gimmic_group.GetGimmicEvent("TableRight").DownEvent = TableRightUp;
		gimmic_group.GetGimmicEvent("TableTop").DownEvent = TableTopUp;

		//流し台
		gimmic_group.GetGimmicEvent("Tap").DownEvent  = TapAction;
		gimmic_group.GetGimmicEvent("Cap0").DownEvent = ShinkCapOff;
		gimmic_group.GetGimmicEvent("Cap1").DownEvent = ShinkCapOn;

		//トイレ
		gimmic_group.GetGimmicEvent("Code").DownEvent   = CodeAction;
		gimmic_group.GetGimmicEvent("Cover0").DownEvent = CoverOff;
		gimmic_group.GetGimmicEvent("Cover1").DownEvent = CoverOn;

		//タンクカバー
		gimmic_group.GetGimmicEvent("TankCover").DownEvent = TankCoverAction;

		//ベッドシーツ
		gimmic_group.GetGimmicEvent("Sheet0").DownEvent   = BedSheetsOn;
		gimmic_group.GetGimmicEvent("Sheet1").DownEvent = BedSheetsOff;

		//穴
		gimmic_group.GetGimmicEvent("HoleCover").DownEvent = HoleCoverTap;
		gimmic_group.GetGimmicEvent("Hole2").DownEvent     = Hole2Tap;

		//スタンド
		gimmic_group.GetGimmicEvent("BlueStand").DownEvent = BlueStandTap;
		gimmic_group.GetGimmicEvent("RedStand").DownEvent  = RedStandTap;

		stage_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		stage_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;

		//テンキー
		gimmic_group.GetGimmicEvent("Dial0").DownEvent = TenkeyPush0;
		gimmic_group.GetGimmicEvent("Dial1").DownEvent = TenkeyPush1;
		gimmic_group.GetGimmicEvent("Dial2").DownEvent = TenkeyPush2;
		gimmic_group.GetGimmicEvent("Dial3").DownEvent = TenkeyPush3;

		// ポップアップ
		gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
		gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
		gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
		gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;

		//////////////////////////////
		// 初期化
		sink_cap[0].SetActive( false );
		sink_water.SetActive( false );
		toilet_cover[0].SetActive( false );
		tank_coverpos = tank_cover.transform.localPosition;
		bed_sheets[1].SetActive(false);
		bed_pillowpos = bed_pillow.transform.localPosition;
		hole.SetActive( false );

		for( int i = 0; i < Hidden.Length; i++ ){
			// A bonus object is shown only when its stored value is exactly "get"; a missing key
			// falls back to "none" and keeps it hidden.
			if( PlayerPrefs.GetString( "HiddenItem_" + i, "none" ) == "get" ){
				Hidden[i].SetActive( true );
			}
		}
    }

	void PopUpDisp0() {
		PopUpDisp ("Green");
	}
	void PopUpDisp1() {
		PopUpDisp ("Prison");
	}
	void PopUpDisp2() {
		PopUpDisp ("Brain");
	}
	void PopUpDisp3() {
		PopUpDisp ("Maze");
	}

	/// <summary>
	/// All four popup handlers pass a fixed name through here to ui.BtnPopupPush.
	/// </summary>
	void PopUpDisp(string app_name) {

		ui.BtnPopupPush ( app_name );
	}

	/// <summary>
	/// Turning off the collider first means a second tap cannot start ClearAnime again and save
	/// twice.
	/// </summary>
	void ClearTap() {
		// ClearTapを無効にする
		Clear.collider2D.enabled = false;
		
		StartCoroutine( ClearAnime() );
	}

	/// <summary>
	/// Saves stage progress through a message to the object named SavetoSaver, then after 0.3
	/// seconds hides the top banner, shows the rectangle ad if the ad manager exists, and opens the
	/// UI rectangle either way.
	/// </summary>
	IEnumerator ClearAnime(){

		Debug.Log("あとで乱数");

		// 進捗セーブ
		GameObject.Find("SavetoSaver").SendMessage("StageSave");

		//広告を隠す
		yield return new WaitForSeconds( 0.3f );
		if( Singleton<AdManager>.Instance != null ){
			Singleton<AdManager>.Instance.BannerHide( "上段バナー" );
			Singleton<AdManager>.Instance.RectangleShow( string.Empty );
		}

		ui.RectangleDisp();
	}

	/// <summary>
	/// The collider is disabled in both branches. For the rattle, DoorCloseEnd turns it back on;
	/// after the slide, DoorOpenEnd activates the Clear object instead.
	/// </summary>
	void DoorTap() {
		Door.gameObject.collider2D.enabled = false;
		if( ClearFlg )
		{
			Door.Play( "DoorSlide" );
			AudioController.Play( "ドアクリア" );
		}else{
			Door.Play( "DoorNo" );
			ui.TextDisp( 0 );
			AudioController.Play( "ドア揺らす" );
		}
	}

	/// <summary>
	/// Stops the door animation and reveals the Clear target, which leads to ClearTap.
	/// </summary>
	void DoorOpenEnd() {
		Door.Stop();
		Clear.SetActive( true );
	}
	
	/// <summary>
	/// Restores door tapping after the failed-open rattle, so the player can try again once the
	/// code is solved.
	/// </summary>
	void DoorCloseEnd() {
		Door.Stop();
		Door.gameObject.collider2D.enabled = true;
	}

	/// <summary>
	/// Each press advances the dial by one and wraps after 9, e.g. 9 becomes 10 and is reset to 0,
	/// then both sprites for this dial are updated and the whole code rechecked.
	/// </summary>
	void TenkeyPush0() {
		AudioController.Play( "テンキーボタン" );
		ClearNum[0]++;
		if( ClearNum[0] == 10 ) ClearNum[0] = 0;
		TenkeyNumber[0].SetSprite( "up_front_lock_dial_" + ClearNum[0] );
		TenkeyNumber[4].SetSprite( "up_front_lock_dial_" + ClearNum[0] );
		ClearCheck();
	}
	void TenkeyPush1() {
		AudioController.Play( "テンキーボタン" );
		ClearNum[1]++;
		if( ClearNum[1] == 10 ) ClearNum[1] = 0;
		TenkeyNumber[1].SetSprite( "up_front_lock_dial_" + ClearNum[1] );
		TenkeyNumber[5].SetSprite( "up_front_lock_dial_" + ClearNum[1] );
		ClearCheck();
	}
	void TenkeyPush2() {
		AudioController.Play( "テンキーボタン" );
		ClearNum[2]++;
		if( ClearNum[2] == 10 ) ClearNum[2] = 0;
		TenkeyNumber[2].SetSprite( "up_front_lock_dial_" + ClearNum[2] );
		TenkeyNumber[6].SetSprite( "up_front_lock_dial_" + ClearNum[2] );
		ClearCheck();
	}
	void TenkeyPush3() {
		AudioController.Play( "テンキーボタン" );
		ClearNum[3]++;
		if( ClearNum[3] == 10 ) ClearNum[3] = 0;
		TenkeyNumber[3].SetSprite( "up_front_lock_dial_" + ClearNum[3] );
		TenkeyNumber[7].SetSprite( "up_front_lock_dial_" + ClearNum[3] );
		ClearCheck();
	}

	/// <summary>
	/// The lock opens only when all four dials equal AnswerNum at once; count is the number of matching
	/// positions, so any mismatch keeps it below ClearNum.Length.
	/// </summary>
	void ClearCheck(){
		int count = 0;
		for( int i = 0; i < ClearNum.Length; i++ ){
			if( ClearNum[i] == AnswerNum[i] ) {
				count++;
			}
		}
		// On success every dial collider is turned off, so the digits freeze at the answer, and
		// the lamps are set to the green/off pattern before ClearFlg opens the door.
		if( count == ClearNum.Length ) {
			AudioController.Play( "テンキークリア" );
			Tenkey.collider2D.enabled = false;
			// Dials without a Collider2D are skipped rather than touched.
			for( int i = 0; i < Dial.Length; i++ ){
				if( Dial[i].collider2D )
					Dial[i].collider2D.enabled = false;
			}
			TenkeyLamp[0].SetSprite( "up_front_lock_lamp_green" );
			TenkeyLamp[1].SetSprite( "up_front_lock_lamp_off" );
			TenkeyLamp[2].SetSprite( "up_front_lock_lamp_green" );
			TenkeyLamp[3].SetSprite( "up_front_lock_lamp_off" );
			ClearFlg = true;
		}
	}

	void TenkeyUp() {
	}

	/// <summary>
	/// One-way: the cover is removed for good and the hole shown, with no handler here that
	/// restores it.
	/// </summary>
	void HoleCoverTap() {
		ui.TextDisp( 8 );
		hole_cover.SetActive( false );
		hole.SetActive( true );
	}

	/// <summary>
	/// A toggle that raises the pillow to y = 3.7 and shows and enables Item[1] (the blue bulb
	/// pickup); tapping again puts the pillow back and hides the item, so the bulb can only be
	/// taken while the pillow is up.
	/// </summary>
	void PillowAction() {
		if( bed_pillowpos == bed_pillow.transform.localPosition ) {
			Vector3 boxpos = bed_pillow.transform.localPosition; boxpos.y = 3.7f;
			bed_pillow.transform.localPosition = boxpos;
			Item[1].renderer.enabled = true;
			Item[1].collider2D.enabled = true;
		}else{
			bed_pillow.transform.localPosition = bed_pillowpos;
			Item[1].renderer.enabled = false;
			Item[1].collider2D.enabled = false;
		}
	}

	void BedSheetsOn() {
		AudioController.Play( "シーツめくる" );
		bed_sheets[0].SetActive(false);
		bed_sheets[1].SetActive(true);
	}

	void BedSheetsOff() {
		AudioController.Play( "シーツめくる" );
		bed_sheets[0].SetActive(true);
		bed_sheets[1].SetActive(false);
	}

	/// <summary>
	/// Toggles between the saved closed pose and an open pose at y = 1.58 tilted to 355 degrees;
	/// the open check uses exact equality with tank_coverpos.
	/// </summary>
	void TankCoverAction() {
		AudioController.Play( "トイレのタンク開閉" );
		if( tank_coverpos == tank_cover.transform.localPosition ) {
			Vector3 boxpos = tank_cover.transform.localPosition; boxpos.y = 1.58f;
			tank_cover.transform.localPosition = boxpos;
			tank_cover.transform.localRotation = Quaternion.Euler( 0, 0, 355 );
		}else{
			tank_cover.transform.localPosition = tank_coverpos;
			tank_cover.transform.localRotation = Quaternion.Euler( 0, 0, 0 );
		}
	}

	/// <summary>
	/// Flips the water and its flag, then starts WaterEarnCheck to see whether the cap state and
	/// tap state now call for a fill or drain.
	/// </summary>
	void TapAction() {
		AudioController.Play( "蛇口" );
		if( sink_water.activeSelf ) {
			sink_water.SetActive( false );
			waterEarn[0] = false;
			StartCoroutine( WaterEarnCheck() );
		}else{
			sink_water.SetActive( true );
			waterEarn[0] = true;
			StartCoroutine( WaterEarnCheck() );
		}
	}

	/// <summary>
	/// Cap on sets waterEarn[1], so with the tap already running the basin starts filling.
	/// </summary>
	void ShinkCapOn() {
		AudioController.Play( "シンクのフタ開閉" );
		sink_cap[0].SetActive( true );
		sink_cap[1].SetActive( false );
		waterEarn[1] = true;
		StartCoroutine( WaterEarnCheck() );
	}

	void ShinkCapOff() {
		AudioController.Play( "シンクのフタ開閉" );
		sink_cap[0].SetActive( false );
		sink_cap[1].SetActive( true );
		waterEarn[1] = false;
		StartCoroutine( WaterEarnCheck() );
	}

	/// <summary>
	/// Fills only when the tap runs with the cap on and the basin is fully empty (alpha 0), and
	/// drains only when the cap is off and the basin is full (alpha 1). Turning the tap off with
	/// the cap on matches neither branch, so the water stays. Mathf.Lerp clamps its factor to 0..1,
	/// so the last loop pass lands exactly on 1 or 0, keeping these exact comparisons valid for the
	/// next call.
	/// </summary>
	IEnumerator WaterEarnCheck() {
		if( waterEarn[0] && waterEarn[1] ){
			if( sink_cap_sprite.color.a == 0 )
			{
				// Tap and cap colliders are off for the one-second fade so no new toggle can start
				// an overlapping fade coroutine.
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play( "水たまる" );
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				while( diff <= interval ) {
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp( 0, 1.0f, diff / interval );
					sink_cap_sprite.color = new Color( 1, 1, 1, alpha );
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}else if( !waterEarn[1] ){
			if( sink_cap_sprite.color.a == 1 )
			{
				sink_tap.collider2D.enabled = false;
				sink_cap[0].collider2D.enabled = false;
				sink_cap[1].collider2D.enabled = false;
				AudioController.Play( "水流す" );
				float starttime = Time.timeSinceLevelLoad;
				float diff = Time.timeSinceLevelLoad - starttime;
				float interval = 1.0f;
				while( diff <= interval ) {
					diff = Time.timeSinceLevelLoad - starttime;
					float alpha = Mathf.Lerp( 1, 0, diff / interval );
					sink_cap_sprite.color = new Color( 1, 1, 1, alpha );
					yield return null;
				}
				sink_tap.collider2D.enabled = true;
				sink_cap[0].collider2D.enabled = true;
				sink_cap[1].collider2D.enabled = true;
			}
		}
	}

	/// <summary>
	/// Both coroutines start on the same frame; the button pulse is short, and ToiletWaterAnime
	/// blocks further taps until the full flush ends.
	/// </summary>
	void CodeAction() {
		StartCoroutine( ToiletCodeScale() );
		StartCoroutine( ToiletWaterAnime() );
	}

	/// <summary>
	/// Pulses the button scale from 1 up to 1.02 and back, each half taking about 0.05 seconds.
	/// </summary>
	IEnumerator ToiletCodeScale() {
			float starttime = Time.timeSinceLevelLoad;
			float diff = Time.timeSinceLevelLoad - starttime;
			float interval = 0.05f;
			while( diff <= interval ) {
				diff = Time.timeSinceLevelLoad - starttime;
				float value = Mathf.Lerp( 1, 1.02f, diff / interval );
				toilet_code.transform.localScale = new Vector3( value, value, 1 );
				yield return null;
			}
		
			starttime = Time.timeSinceLevelLoad;
			diff = Time.timeSinceLevelLoad - starttime;
			while( diff <= interval ) {
				diff = Time.timeSinceLevelLoad - starttime;
				float value = Mathf.Lerp( 1.02f, 1, diff / interval );
				toilet_code.transform.localScale = new Vector3( value, value, 1 );
				yield return null;
			}
	}

	/// <summary>
	/// Fades the murky water layer in over 0.5 seconds and holds it 0.5 seconds. Both layers then
	/// fade out over 1.5 seconds. After a 0.8-second pause the clean layer grows from zero to scale
	/// 1.4257 while fading in over 0.6 seconds. The button collider stays off throughout, so a
	/// flush cannot restart mid-sequence.
	/// </summary>
	IEnumerator ToiletWaterAnime() {
		AudioController.Play( "トイレの水流す" );
		toilet_code.collider2D.enabled = false;
		// とりあえず濁った水を表示する
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while( diff <= interval ) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp( 0, 1.0f, diff / interval );
			toilet_water[1].color = new Color( 1, 1, 1, alpha );
			yield return null;
		}
		// 待ち時間
		yield return new WaitForSeconds( interval );
		
		// 消す
		interval = 1.5f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while( diff <= interval ) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp( 1, 0, diff / interval );
			toilet_water[0].color = new Color( 1, 1, 1, alpha );
			toilet_water[1].color = new Color( 1, 1, 1, alpha );
			yield return null;
		}
		// Collapsing the clean layer to zero scale lets the last phase grow it back from nothing.
		toilet_water[0].transform.localScale = Vector3.zero;

		// 待ち時間
		yield return new WaitForSeconds( 0.8f );

		interval = 0.6f;
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		float target = 1.4257f;
		while( diff <= interval ) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp( 0, 1.0f, diff / interval );
			float scale = Mathf.Lerp( 0, target, diff / interval );
			toilet_water[0].color = new Color( 1, 1, 1, alpha );
			toilet_water[0].transform.localScale = new Vector3( scale, scale, 1 );
			yield return null;
		}
		// Sets the exact target scale after the loop, then waits one frame before the button
		// becomes tappable again.
		toilet_water[0].transform.localScale = new Vector3( target, target, 1 );
		yield return null;
		toilet_code.collider2D.enabled = true;
	}

	void CoverOn() {
		AudioController.Play( "トイレのフタ開閉" );
		toilet_cover[0].SetActive( true );
		toilet_cover[1].SetActive( false );
	}

	void CoverOff() {
		AudioController.Play( "トイレのフタ開閉" );
		toilet_cover[0].SetActive( false );
		toilet_cover[1].SetActive( true );
	}

	/////////////////////////////////////////////////
	// ステージ上仕掛け
	
	void ChairUp() {
	}

	void Chair2Up() {
		AudioController.Play( "いすアップ" );
	}

	void TableUp() {
	}

	void TableCenterUp() {
	}

	void TableLeftUp() {
		AudioController.Play( "引き出し開閉" );
		ui.TextDisp( 1 );
	}
	
	void TableRightUp() {
		AudioController.Play( "引き出し開閉" );
		ui.TextDisp( 1 );
	}
	
	void TableTopUp() {
	}
	
	void TrushUp() {
		AudioController.Play( "ゴミ箱アップ" );
		ui.TextDisp( 2 );
	}
	
	void SinkUp() {
	}
	
	void ToiletUp() {
	}
	
	void TankUp() {
	}
	
	void PipeUp() {
	}
	
	void WindowUp() {
		ui.TextDisp( 7 );
	}

	void Bed_B_Up() {
		ui.TextDisp( 10 );
	}

	void Bed_T_Up() {
	}

	void HoleUp() {
	}

	void Hole2Tap() {
		ui.TextDisp ( 9 );
	}

	void PosterUp() {
		ui.TextDisp ( 11 );
	}

	void PipeUpObjDisp() {
	}

	void HintTap() {
		ui.TextDisp( 61 );
	}

	/// <summary>
	/// Before the bulb is fitted, a tap with the blue bulb selected in the top toolbar installs it,
	/// lights the beam and spot, and returns without rotating. A tap without it shows hint 57 and
	/// still rotates. After fitting, every tap rotates.
	/// </summary>
	void BlueStandTap() {
		if( !Bluebulb ) {
			bool itemcheck = false;
			for( int i = 0; i < toolT.ItemPushFlg.Length; i++ ) {
				if( toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_box_light_bulb_blue" ) {
					itemcheck = true;
				}
			}
			if( itemcheck ) {
				toolT.ItemDelete( "item_box_light_bulb_blue" );
				Bluebulb = true;
				BlueStand[1].renderer.enabled = true;
				BlueStand[2].renderer.enabled = true;
				AudioController.Play( "電球外す" );
				ui.TextDisp( 59 );
				NumDisp();
				return;
			}else{
				ui.TextDisp( 57 );
			}
		}
		// Count runs 0 → 1 → 2 → 0; with count 1, for example, sprites "stand_01" and "beam_01"
		// are used and the spot moves to x = -1.85.
		BlueStandCnt++;
		if( BlueStandCnt == 3 ) BlueStandCnt = 0;
		BlueStand[0].SetSprite( "stand_0" + BlueStandCnt );
		BlueStand[1].SetSprite( "beam_0" + BlueStandCnt );

		Vector3 boxpos = BlueStand[2].transform.localPosition;
		boxpos.x = BlueLightPos[BlueStandCnt];
		BlueStand[2].transform.localPosition = boxpos;
		NumDisp();
	}

	/// <summary>
	/// Same flow as BlueStandTap for the red bulb, with "_r" sprite names and mirrored spot
	/// offsets.
	/// </summary>
	void RedStandTap() {
		if( !Redbulb ) {
			bool itemcheck = false;
			for( int i = 0; i < toolT.ItemPushFlg.Length; i++ ) {
				if( toolT.ItemPushFlg[i] == true && toolT.SpriteName[i] == "item_box_light_bulb_red" ) {
					itemcheck = true;
				}
			}
			if( itemcheck ) {
				toolT.ItemDelete( "item_box_light_bulb_red" );
				Redbulb = true;
				RedStand[1].renderer.enabled = true;
				RedStand[2].renderer.enabled = true;
				ui.TextDisp( 59 );
				AudioController.Play( "電球外す" );
				NumDisp();
				return;
			}else{
				ui.TextDisp( 57 );
			}
		}
		RedStandCnt++;
		if( RedStandCnt == 3 ) RedStandCnt = 0;
		RedStand[0].SetSprite( "stand_0" + RedStandCnt + "_r" );
		RedStand[1].SetSprite( "beam_0" + RedStandCnt + "_r" );
		
		Vector3 boxpos = RedStand[2].transform.localPosition;
		boxpos.x = RedLightPos[RedStandCnt];
		RedStand[2].transform.localPosition = boxpos;
		NumDisp();
	}

	/// <summary>
	/// Does nothing until both bulbs are fitted. It hides every desk digit, then shows only those
	/// for the current pair: blue 0 with red 2 shows DeskNum[0], 1 with 1 shows DeskNum[1] and [2],
	/// and 2 with 0 shows DeskNum[3]. Any matching pair also triggers hint 60.
	/// </summary>
	void NumDisp() {
		if( !Bluebulb || !Redbulb ) return;
		for( int i = 0; i < DeskNum.Length; i++ ) {
			DeskNum[i].renderer.enabled = false;
		}
		if( BlueStandCnt == 0 && RedStandCnt == 2 ) {
			DeskNum[0].renderer.enabled = true;
			ui.TextDisp( 60 );
		}
		if( BlueStandCnt == 1 && RedStandCnt == 1 ) {
			DeskNum[1].renderer.enabled = true;
			DeskNum[2].renderer.enabled = true;
			ui.TextDisp( 60 );
		}
		if( BlueStandCnt == 2 && RedStandCnt == 0 ) {
			DeskNum[3].renderer.enabled = true;
			ui.TextDisp( 60 );
		}
	}

	/// <summary>
	/// Deactivates the pickup and adds the red bulb to the inventory, which is the item RedStandTap
	/// looks for.
	/// </summary>
	void ItemGet0() {
		Item[0].SetActive( false );
		ui.ItemGet( "item_box_light_bulb_red" );
		ui.TextDisp( 58 );
	}

	/// <summary>
	/// Deactivates the pickup that PillowAction reveals and adds the blue bulb that BlueStandTap
	/// needs.
	/// </summary>
	void ItemGet1() {
		Item[1].SetActive( false );
		ui.ItemGet( "item_box_light_bulb_blue" );
		ui.TextDisp( 62 );
	}

	void GimmicItemUnUse( string ItemBoxName ) {
	}



}
