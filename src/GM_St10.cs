/*
 * Drives one escape-room stage: Start binds tap handlers by name onto gimmick events from three
 * groups, and each handler then toggles scene objects, plays sounds, shows numbered messages
 * through the UI manager or starts a timed coroutine. Puzzle progress lives in fields that several
 * handlers share: waterEarn gates the sink fade, the entered digits and TenkeyCnt feed ClearCheck,
 * and the ClearFlg set there decides whether DoorTap opens the door. After the door opens,
 * DoorOpenEnd reveals Clear, and tapping it saves the stage and shows the result rectangle.
 * Handlers that use an item read the top toolbar's selected-item flags, and one hidden item is
 * remembered in PlayerPrefs across sessions.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Scene-placed component whose references are all assigned in the inspector; its handlers only
/// respond once Start has attached them to their gimmick events.
/// </summary>
public class GM_St10 : MonoBehaviour
{
    #region インスペクタから
    /// <summary>
    /// Every handler goes through this UI manager for message text, adding and removing items,
    /// popups and the rectangle panel.
    /// </summary>
    [SerializeField] NGUIManager ui;
    [SerializeField] StageGroup stage_group;
    [SerializeField] GimmicGroup gimmic_group;
    [SerializeField] GimmicItemGroup gimmic_item_group;
    [SerializeField] GameObject sink_tap;
    [SerializeField] GameObject[] sink_cap;
    [SerializeField] GameObject sink_water;
    [SerializeField] SpriteRenderer sink_cap_sprite;
    [SerializeField] GameObject toilet_code;
    [SerializeField] GameObject[] toilet_cover;
    [SerializeField] SpriteRenderer[] toilet_water;
    [SerializeField] GameObject tank_cover;
    /// <summary>
    /// Local position the tank cover has at Start; TankCoverAction treats the cover as closed while
    /// it sits here.
    /// </summary>
    Vector3 tank_coverpos;
    [SerializeField] SpriteRenderer[] bed_sheets;
    [SerializeField] GameObject bed_pillow;
    /// <summary>
    /// Local position the pillow has at Start; PillowAction treats the pillow as resting while it
    /// sits here.
    /// </summary>
    Vector3 bed_pillowpos;
    [SerializeField] GameObject hole;
    [SerializeField] GameObject hole_cover;
    [SerializeField] NGUI_Toolbar_T toolT;
    [SerializeField] NGUI_Toolbar_B toolB;
    [SerializeField] GameObject[] Item;
    [SerializeField] GameObject[] Trolley;
    [SerializeField] GameObject TireNail;
    [SerializeField] GameObject[] Book;
    [SerializeField] GameObject[] Scocs;
    [SerializeField] GameObject Clear;
    [SerializeField] Animation Door;
    [SerializeField] GameObject Tenkey;
    [SerializeField] tk2dSprite[] Dial;
    [SerializeField] tk2dSprite[] TenkeyLamp;
    [SerializeField] GameObject ClearBtn;
    [SerializeField] tk2dSprite[] Alphabet;
    /// <summary>
    /// Only a correct code in ClearCheck sets this; DoorTap reads it to choose between opening the
    /// door and refusing.
    /// </summary>
    bool ClearFlg = false;
    //非表示モード隠しアイテム
    [SerializeField] GameObject HiddenItem;
    /// <summary>
    /// Indexed by the number in the PlayerPrefs key HiddenItem_&lt;n&gt;; Start shows each entry
    /// whose key holds "get".
    /// </summary>
    [SerializeField] GameObject[] Hidden;
    #endregion
    #region その他
    /// <summary>
    /// Index 0 is true while the tap runs and index 1 while the cap is in; WaterEarnCheck fills
    /// only when both are true and drains only when index 1 is false.
    /// </summary>
    bool[] waterEarn = new bool[2]; //シンクの水流せるかのフラグ.
    /// <summary>
    /// Number of digits entered so far, from 0 up to ClearNum.Length; it is also the next slot that
    /// a press writes in ClearNum.
    /// </summary>
    int TenkeyCnt = 0;
    /// <summary>
    /// Digits in press order; unwritten slots are null at first and "" after a failed check, so
    /// they never equal an AnswerNum entry.
    /// </summary>
    string[] ClearNum = new string[3];
    /// <summary>
    /// ClearCheck compares slot by slot, so order matters: pressing 6, 2, 4 passes while 4, 2, 6
    /// does not.
    /// </summary>
    string[] AnswerNum = new string[3] { "6", "2", "4" };
    #endregion
    /// <summary>
    /// Every handler has to be bound here before taps arrive. GetGimmicEvent looks objects up by
    /// name string, so a renamed scene object needs the matching string here.
    /// </summary>
    void Start()
    {
        //ステージ開始SE
        AudioController.Play("ステージ開始");
        // The ad manager may be missing here, so this is checked, as in ClearAnime.
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }

        //GimmicEventにActionセット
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
        stage_group.GetGimmicEvent("Trolley0").DownEvent = Trolley0Up;
        stage_group.GetGimmicEvent("Trolley1").DownEvent = Trolley1Up;
        // From here on the bindings come from the gimmick group, apart from the two Scocs entries,
        // which come from the item group; each lookup uses the group that holds the named object.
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
        gimmic_group.GetGimmicEvent("Tire").DownEvent = TireAction;
        gimmic_group.GetGimmicEvent("Book0").DownEvent = Book0Disp;
        gimmic_group.GetGimmicEvent("Book1").DownEvent = Book1Disp;
        gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
        gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
        gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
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
        gimmic_item_group.GetGimmicEvent("Scocs02").DownEvent = ScocsChange02;
        gimmic_item_group.GetGimmicEvent("Scocs03").DownEvent = ScocsChange03;
        gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
        gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
        gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
        gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;
        //シンクの水が流せるかを判定するbool型変数初期化
        waterEarn[0] = false;
        waterEarn[1] = false;
        //シンクのフタを非表示で始める
        sink_cap[0].SetActive(false);
        sink_water.SetActive(false);
        //トイレのフタを表示して始める
        toilet_cover[0].SetActive(false);
        //トイレのタンクのフタの初期ポジション取得
        tank_coverpos = tank_cover.transform.localPosition;
        //ベットのシーツを表示して始める
        bed_sheets[1].SetActive(false);
        //枕の初期ポジション取得
        bed_pillowpos = bed_pillow.transform.localPosition;
        //ベットの隙間非表示
        hole.SetActive(false);
        Book[1].SetActive(false);

        // Restores hidden items collected in earlier sessions; a missing key reads as "none" and
        // leaves the object as the scene placed it.
        for (int cnt = 0; cnt < Hidden.Length; cnt++)
        {
            if (PlayerPrefs.GetString("HiddenItem_" + cnt, "none") == "get")
            {
                Hidden[cnt].SetActive(true);
            }
        }
        ui.TextDisp(50);
    }

    #region AppPopコールバック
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
    /// All four popup handlers funnel here, passing the name of the object that was tapped.
    /// </summary>
    void PopUpDisp(string app_name)
    {
        ui.BtnPopupPush(app_name);
    }
    #endregion
    #region

    /// <summary>
    /// Disabling the collider first stops a second tap from starting another save and ad sequence.
    /// </summary>
    void ClearTap()
    {
        Clear.collider2D.enabled = false;
        StartCoroutine(ClearAnime());
    }
    /// <summary>
    /// Saves through SendMessage to a scene object found by name and waits 0.3 seconds. If an ad
    /// manager exists it then swaps the upper banner for the rectangle ad, and in every case it
    /// asks the UI to show its rectangle panel.
    /// </summary>
    IEnumerator ClearAnime()
    {
        Debug.Log("あとで乱数");
        //AdManager注意
        GameObject.Find("SavetoSaver").SendMessage("StageSave");
        yield return new WaitForSeconds(0.3f);
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerHide("上段バナー");
            Singleton<AdManager>.Instance.RectangleShow("");
        }
        ui.RectangleDisp();
    }
    #endregion
    #region
    /// <summary>
    /// The door collider is turned off on every tap, and only DoorCloseEnd turns it back on, so
    /// after the locked shake the door ignores taps until that method runs.
    /// </summary>
    void DoorTap()
    {
        Door.gameObject.collider2D.enabled = false;
        if (ClearFlg == true)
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
    /// Stops the door animation and reveals Clear, which is the next thing to tap.
    /// </summary>
    void DoorOpenEnd()
    {
        Door.Stop();
        Clear.SetActive(true);
    }
    /// <summary>
    /// Re-enables the collider that DoorTap disabled, so the locked door can be tried again.
    /// </summary>
    void DoorCloseEnd()
    {
        Door.Stop();
        Door.gameObject.collider2D.enabled = true;
    }
    #endregion
    #region TenKey関係
    /// <summary>
    /// Shows the entered digits newest first. After presses of 6, 2 and 4 the slots hold
    /// {"6","2","4"}, so Alphabet[0] shows st3_a_4, Alphabet[1] st3_a_2 and Alphabet[2] st3_a_6.
    /// Alphabet needs at least ClearNum.Length entries.
    /// </summary>
    void TenkeyDisp()
    {
        for (int cnt = 0; cnt < TenkeyCnt; ++cnt)
        {
            Alphabet[cnt].renderer.enabled = true;
            Alphabet[cnt].SetSprite("st3_a_" + ClearNum[(TenkeyCnt - 1) - cnt]);
        }
    }
    /// <summary>
    /// Each digit handler beeps on every press but stores a digit and redraws only while fewer than
    /// ClearNum.Length digits exist; extra presses are ignored until ClearCheck resets the entry.
    /// </summary>
    void TenkeyPush0()
    {
        AudioController.Play("テンキーボタン");
        if (TenkeyCnt != ClearNum.Length)
        {
            ClearNum[TenkeyCnt] = "0";
            TenkeyCnt++;
            TenkeyDisp();
        }
    }
    void TenkeyPush1()
    {
        AudioController.Play("テンキーボタン");
        if (TenkeyCnt != ClearNum.Length)
        {
            ClearNum[TenkeyCnt] = "1";
            TenkeyCnt++;
            TenkeyDisp();
        }
    }
    void TenkeyPush2()
    {
        AudioController.Play("テンキーボタン");
        if (TenkeyCnt != ClearNum.Length)
        {
            ClearNum[TenkeyCnt] = "2";
            TenkeyCnt++;
            TenkeyDisp();
        }
    }
    void TenkeyPush3()
    {
        AudioController.Play("テンキーボタン");
        if (TenkeyCnt != ClearNum.Length)
        {
            ClearNum[TenkeyCnt] = "3";
            TenkeyCnt++;
            TenkeyDisp();
        }
    }
    void TenkeyPush4()
    {
        AudioController.Play("テンキーボタン");
        if (TenkeyCnt != ClearNum.Length)
        {
            ClearNum[TenkeyCnt] = "4";
            TenkeyCnt++;
            TenkeyDisp();
        }
    }
    void TenkeyPush5()
    {
        AudioController.Play("テンキーボタン");
        if (TenkeyCnt != ClearNum.Length)
        {
            ClearNum[TenkeyCnt] = "5";
            TenkeyCnt++;
            TenkeyDisp();
        }
    }
    void TenkeyPush6()
    {
        AudioController.Play("テンキーボタン");
        if (TenkeyCnt != ClearNum.Length)
        {
            ClearNum[TenkeyCnt] = "6";
            TenkeyCnt++;
            TenkeyDisp();
        }
    }
    void TenkeyPush7()
    {
        AudioController.Play("テンキーボタン");
        if (TenkeyCnt != ClearNum.Length)
        {
            ClearNum[TenkeyCnt] = "7";
            TenkeyCnt++;
            TenkeyDisp();
        }
    }
    void TenkeyPush8()
    {
        AudioController.Play("テンキーボタン");
        if (TenkeyCnt != ClearNum.Length)
        {
            ClearNum[TenkeyCnt] = "8";
            TenkeyCnt++;
            TenkeyDisp();
        }
    }
    void TenkeyPush9()
    {
        AudioController.Play("テンキーボタン");
        if (TenkeyCnt != ClearNum.Length)
        {
            ClearNum[TenkeyCnt] = "9";
            TenkeyCnt++;
            TenkeyDisp();
        }
    }

    /// <summary>
    /// Counts slot-by-slot matches against AnswerNum and passes only when all slots match. An entry
    /// shorter than three digits therefore fails, because its unwritten slots are null or empty.
    /// </summary>
    void ClearCheck()
    {
        int check = 0;
        for (int cnt = 0; cnt < ClearNum.Length; ++cnt)
        {
            if (ClearNum[cnt] == AnswerNum[cnt])
            {
                check++;
            }
        }
        if (check == ClearNum.Length)
        {
            AudioController.Play("テンキークリア");
            // On success the keypad, each dial that has a collider and the check button all stop
            // responding, so the code cannot be entered again; the lamps switch to their unlocked
            // look.
            Tenkey.collider2D.enabled = false;
            for (int cnt = 0; cnt < Dial.Length; ++cnt)
            {
                if (Dial[cnt].collider2D)
                {
                    Dial[cnt].collider2D.enabled = false;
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
            // On failure the entry is wiped and its letters hidden, so the next press writes slot
            // 0 again.
            TenkeyCnt = 0;
            for (int cnt = 0; cnt < ClearNum.Length; ++cnt)
            {
                ClearNum[cnt] = "";
                Alphabet[cnt].renderer.enabled = false;
            }
            AudioController.Play("テンキーエラー");
        }
    }
    void TenkeyUp()
    {
    }
    #endregion
    #region
    /// <summary>
    /// One-way: the cover is hidden and the hole shown, and nothing in this class shows the cover
    /// again.
    /// </summary>
    void HoleCoverTap()
    {
        ui.TextDisp(8);
        hole_cover.SetActive(false);
        hole.SetActive(true);
    }
    /// <summary>
    /// Toggles by comparing against the Start position with Unity's approximate Vector3 equality: a
    /// resting pillow lifts to y 3.7, and from anywhere else it snaps back.
    /// </summary>
    void PillowAction()
    {
        if (bed_pillowpos == bed_pillow.transform.localPosition)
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

    /// <summary>
    /// Turning the sheet over enables Item[1]'s collider, so that item can only be picked up while
    /// the sheet is turned; BedSheetsOff disables it again.
    /// </summary>
    void BedSheetsOn()
    {
        AudioController.Play("シーツめくる");
        bed_sheets[0].SetActive(false);
        bed_sheets[1].SetActive(true);
        Item[1].collider2D.enabled = true;
    }
    void BedSheetsOff()
    {
        AudioController.Play("シーツめくる");
        bed_sheets[0].SetActive(true);
        bed_sheets[1].SetActive(false);
        Item[1].collider2D.enabled = false;
    }
    /// <summary>
    /// Uses the same scheme as the pillow. At the Start position the cover opens to y 1.58, tilted
    /// 355 degrees about z; from anywhere else it returns to the stored position with zero
    /// rotation.
    /// </summary>
    void TankCoverAction()
    {
        AudioController.Play("トイレのタンク開閉");
        if (tank_coverpos == tank_cover.transform.localPosition)
        {
            Vector3 pos = tank_cover.transform.localPosition;
            pos.y = 1.58f;
            tank_cover.transform.localPosition = pos;
            tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 355);
        }
        else
        {
            tank_cover.transform.localPosition = tank_coverpos;
            tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    /// <summary>
    /// Flips the running-water flag and leaves the fade decision to WaterEarnCheck. Turning the tap
    /// off with the cap still in leaves waterEarn[1] true, so neither branch runs and the collected
    /// water stays.
    /// </summary>
    void TapAction()
    {
        AudioController.Play("蛇口");
        if (sink_water.activeSelf)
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
    void ShinkCapOn()
    {
        AudioController.Play("シンクのフタ開閉");
        sink_cap[0].SetActive(true);
        sink_cap[1].SetActive(false);
        waterEarn[1] = true;
        StartCoroutine(WaterEarnCheck());
    }
    /// <summary>
    /// When the tap runs and the cap is in, a selected socs_01 is swapped for socs_02 and the cap
    /// stays in. If that item is not selected, or either flag is off, the cap is pulled and
    /// WaterEarnCheck drains the water.
    /// </summary>
    void ShinkCapOff()
    {
        AudioController.Play("シンクのフタ開閉");
        if (waterEarn[0] && waterEarn[1])
        {
            bool flg = false;
            // ItemPushFlg and SpriteName are read as parallel arrays: a slot counts only when its
            // flag is set and its sprite name matches.
            for(int cnt=0;cnt<toolT.ItemPushFlg.Length;++cnt)
            {
                if(toolT.ItemPushFlg[cnt])
                {
                    if(toolT.SpriteName[cnt]=="item_box_socs_01")
                    {
                        flg=true;
                    }
                }
            }
            if(flg==true)
            {
                ui.ItemDelete("item_box_socs_01");
                ui.ItemGet("item_box_socs_02");
                ui.TextDisp(156);
            }
            else
            {
                sink_cap[0].SetActive(false);
                sink_cap[1].SetActive(true);
                waterEarn[1] = false;
                StartCoroutine(WaterEarnCheck());
            }
        }
        else
        {
            sink_cap[0].SetActive(false);
            sink_cap[1].SetActive(true);
            waterEarn[1] = false;
            StartCoroutine(WaterEarnCheck());
        }
    }
    /// <summary>
    /// Fades the sink water sprite in when both flags are true, or out when the cap flag is false.
    /// Each fade takes one second, with the tap and cap colliders off so the flags cannot change
    /// midway. The exact alpha checks stop a repeat call from replaying a finished fade. They hold
    /// because the last loop pass runs with diff past the interval, and Mathf.Lerp clamps t, which
    /// leaves alpha at exactly 1 or 0.
    /// </summary>
    IEnumerator WaterEarnCheck()
    {
        if (waterEarn[0] && waterEarn[1])
        {
            if (sink_cap_sprite.color.a == 0.0f)
            {
                sink_tap.collider2D.enabled = false;
                sink_cap[0].collider2D.enabled = false;
                sink_cap[1].collider2D.enabled = false;
                AudioController.Play("水たまる");
                float starttime = Time.timeSinceLevelLoad;
                float diff = Time.timeSinceLevelLoad - starttime;
                float interval = 1.0f;
                while (diff <= interval)
                {
                    diff = Time.timeSinceLevelLoad - starttime;
                    float alpha = Mathf.Lerp(0, 1, diff / interval);
                    sink_cap_sprite.color = new Color(1, 1, 1, alpha);
                    yield return null;
                }
                sink_tap.collider2D.enabled = true;
                sink_cap[0].collider2D.enabled = true;
                sink_cap[1].collider2D.enabled = true;
            }
        }
        else if (waterEarn[1] == false)
        {
            if (sink_cap_sprite.color.a == 1.0f)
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
                    float alpha = Mathf.Lerp(1, 0, diff / interval);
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
    /// Starts the button pulse and the flush sequence together; both then run side by side over the
    /// following frames.
    /// </summary>
    void CodeAction()
    {
        StartCoroutine(ToiletCodeScale());
        StartCoroutine(ToiletWaterAnime());
    }
    /// <summary>
    /// Scales the button from 1 to 1.02 over 0.05 seconds and back over another 0.05, keeping z at
    /// 1.
    /// </summary>
    IEnumerator ToiletCodeScale()
    {
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.05f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float value = Mathf.Lerp(1.0f, 1.02f, diff / interval);
            toilet_code.transform.localScale = new Vector3(value, value, 1.0f);
            yield return null;
        }

        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float value = Mathf.Lerp(1.02f, 1.0f, diff / interval);
            toilet_code.transform.localScale = new Vector3(value, value, 1.0f);
            yield return null;
        }
    }
    /// <summary>
    /// The button stays disabled for the whole flush. toilet_water[1] fades in over 0.5 s and holds
    /// for 0.5 s, then both sprites fade out over 1.5 s. Next [0] collapses to zero scale, waits
    /// 0.8 s, and grows back to 1.4257 while fading in over 0.6 s. That is about 3.9 seconds before
    /// the button works again.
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
            float alpha = Mathf.Lerp(0, 1, diff / interval);
            toilet_water[1].color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        yield return new WaitForSeconds(interval);

        interval = 1.5f;
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1, 0, diff / interval);
            toilet_water[0].color = new Color(1, 1, 1, alpha);
            toilet_water[1].color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        toilet_water[0].transform.localScale = Vector3.zero;

        yield return new WaitForSeconds(0.8f);

        interval = 0.6f;
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        float target = 1.4257f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0, 1, diff / interval);
            float scale = Mathf.Lerp(0, target, diff / interval);
            toilet_water[0].color = new Color(1, 1, 1, alpha);
            toilet_water[0].transform.localScale = new Vector3(scale, scale, 1.0f);
            yield return null;
        }
        // Sets the final scale directly and waits one more frame before the button responds again.
        toilet_water[0].transform.localScale = new Vector3(target, target, 1.0f);
        yield return null;

        toilet_code.collider2D.enabled = true;
    }
    /// <summary>
    /// cover[0] and cover[1] are the two lid states; each handler shows one and hides the other.
    /// </summary>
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
    #endregion
    #region
    void ChairUp() { }
    void Chair2Up()
    {
        AudioController.Play("いすアップ");
    }

    void TableUp() { }
    void TableCenterUp() { }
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
    /// <summary>
    /// Shows the message only while the open book, Book[1], is displayed; otherwise the tap does
    /// nothing.
    /// </summary>
    void TableTopUp()
    {
        if (Book[1].activeSelf == true)
            ui.TextDisp(55);
    }

    void TrushUp()
    {
        AudioController.Play("ゴミ箱アップ");
        ui.TextDisp(2);
    }

    void SinkUp() { }
    void ToiletUp() { }
    void TankUp() { }
	void PipeUp() { }
    void WindowUp()
    {
        ui.TextDisp(7);
    }
	void Bed_B_Up() {
        ui.TextDisp(10);
    }
    void Bed_T_Up() { }
    void HoleUp() { }
    void Hole2Tap()
    {
        ui.TextDisp(9);
    }
    void PosterUp()
    {
        ui.TextDisp(11);
    }
    void PipeUpObjDisp()
    {
    }
    void Trolley0Up() { }
    void Trolley1Up() {
        ui.TextDisp(52);
    }
    /// <summary>
    /// Swaps in the open book, which TableTopUp checks before it shows its message.
    /// </summary>
    void Book0Disp()
    {
        AudioController.Play("本開く");
        Book[0].SetActive(false);
        Book[1].SetActive(true);
        ui.TextDisp(55);
    }
    void Book1Disp()
    {
        AudioController.Play("本開く");
        Book[0].SetActive(true);
        Book[1].SetActive(false);
    }
    /// <summary>
    /// Acts only when the screwdriver is the selected toolbar item, and otherwise ignores the tap
    /// silently. The nail is removed and the screwdriver used up before the trolley change begins.
    /// </summary>
    void TireAction()
    {
        bool flg = false;
        for (int cnt = 0; cnt < toolT.ItemPushFlg.Length; ++cnt)
        {
            if (toolT.ItemPushFlg[cnt])
            {
                if (toolT.SpriteName[cnt] == "item_box_screwdriver")
                {
                    flg = true;
                }
            }
        }
        if (flg == true)
        {
            TireNail.SetActive(false);
            ui.ItemDelete("item_box_screwdriver");
            ui.TextDisp(51);
            StartCoroutine(TrolleyAnimation());
        }
    }
    /// <summary>
    /// Locks the bottom toolbar's up/close and arrow buttons for the two-second sequence so the
    /// view cannot change mid-swap. The trolley colliders are off during the second wait, after
    /// which Trolley[1] replaces Trolley[0] and everything is re-enabled.
    /// </summary>
    IEnumerator TrolleyAnimation()
    {
        toolB.UpCloseBtnColliderOff();
        toolB.ArrowBtnColliderOff();
        yield return new WaitForSeconds(1.0f);
        ui.TextUnDisp();
        Trolley[0].collider2D.enabled = false;
        Trolley[1].collider2D.enabled = false;
        yield return new WaitForSeconds(1.0f);
        Trolley[0].SetActive(false);
        Trolley[1].SetActive(true);
        Trolley[0].collider2D.enabled = true;
        Trolley[1].collider2D.enabled = true;
        toolB.UpCloseBtnColliderOn();
        toolB.ArrowBtnColliderOn();
    }
    /// <summary>
    /// Swaps the shown sock object; this is bound to the item group's Scocs02 event.
    /// </summary>
    void ScocsChange02()
    {
        Scocs[0].SetActive(false);
        Scocs[1].SetActive(true);
    }
    void ScocsChange03()
    {
        ui.TextDisp(55);
    }
	
	/// <summary>
	/// Picks up the screwdriver that TireAction needs later.
	/// </summary>
	void ItemGet0()
    {
        Item[0].SetActive(false);
        ui.ItemGet("item_box_screwdriver");
        ui.TextDisp(56);
    }
    /// <summary>
    /// Picks up socs_01, the item that ShinkCapOff turns into socs_02.
    /// </summary>
    void ItemGet1()
    {
        Item[1].SetActive(false);
        ui.ItemGet("item_box_socs_01");
        ui.TextDisp(53);
    }
    /// <summary>
    /// The key HiddenItem_2 pairs with index 2 of Start's restore loop. Only the first collection
    /// ever, while the key still reads "none", plays the slide animation and records "get".
    /// </summary>
    void ItemGet2()
    {
        Item[2].SetActive(false);
        AudioController.Play("アイテムゲット");
        ui.TextDisp(54);

		string itemGetStr = PlayerPrefs.GetString("HiddenItem_2", "none");
        if (itemGetStr == "none")
        {
            StartCoroutine(HiddenItemAnime());
            //ゲットフラグ保存
            PlayerPrefs.SetString("HiddenItem_2", "get");
            Hidden[2].SetActive(true);
        }
    }
    /// <summary>
    /// Slides HiddenItem to local x 138, holds for 1.5 s, then slides it back. Each frame lerps
    /// from the current position instead of the start, so the motion eases out. Once diff passes
    /// one second, t is clamped at 1 and the item lands exactly on its target.
    /// </summary>
    IEnumerator HiddenItemAnime()
    {
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 1.0f;
        Vector3 HiddenItemPos = HiddenItem.transform.localPosition;
        Vector3 Targetpos = HiddenItemPos;
        Targetpos.x = 138;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            HiddenItem.transform.localPosition = Vector3.Lerp(HiddenItem.transform.localPosition, Targetpos, diff / interval);
            yield return null;
        }
        yield return new WaitForSeconds(1.5f);

        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            HiddenItem.transform.localPosition = Vector3.Lerp(HiddenItem.transform.localPosition, HiddenItemPos, diff / interval);
            yield return null;
        }
    }
    void GimmicItemUnUse(string ItemBoxName)
    {
    }
	#endregion
}
