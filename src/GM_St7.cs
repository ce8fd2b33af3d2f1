/*
 * Runs one escape-room stage. Start binds tap handlers by name onto two gimmick groups:
 * stage_group for room-level objects and gimmic_group for close-up objects. Each handler then
 * toggles sprites, plays sounds, shows text or runs a timed coroutine. Progress moves through
 * shared fields. The dial puzzle (ColorNum against AnswerColor) opens the desk drawers, which hold
 * the pliers and the rusty nail. Used in that order on the keypad base, those two items set
 * ClearFlg, which lets DoorTap slide the door open and expose the Clear object that saves the
 * stage. The sink tap and plug share waterEarn to decide whether the basin fills or drains.
 */
using UnityEngine;
using System.Collections;

public class GM_St7 : MonoBehaviour
{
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
    Vector3 tank_coverpos;
    [SerializeField] SpriteRenderer[] bed_sheets;
    [SerializeField] GameObject bed_pillow;
    Vector3 bed_pillowpos;
    [SerializeField] GameObject hole;
    [SerializeField] GameObject hole_cover;

    [SerializeField] NGUI_Toolbar_T toolT;
    [SerializeField] NGUI_Toolbar_B toolB;
    // テンキー
    [SerializeField] GameObject[] TenkeyBase;
    [SerializeField] GameObject[] TenkeyCover;
    // テーブル
    [SerializeField] GameObject TableCenter;
    [SerializeField] GameObject[] TableLeft;
    [SerializeField] GameObject TableRight;
    // アイテム
    [SerializeField] GameObject[] Item;

    [SerializeField] GameObject[] TenkeyNail;
    [SerializeField] GameObject[] TenkeyCoil;

    [SerializeField] GameObject Clear;
    [SerializeField] Animation Door;

    [SerializeField] GameObject Tenkey;
    [SerializeField] tk2dSprite[] Dial;
    [SerializeField] tk2dSprite[] TenkeyLamp;

    /// <summary>
    /// Set only in TenkeyBaseTap after both the coil and the nail step succeed; DoorTap reads it to
    /// pick the open or refuse animation.
    /// </summary>
    bool ClearFlg;      //StageClearフラグ

    /// <summary>
    /// Index 0 is true while the tap runs water, index 1 while the plug sprite sink_cap[0] is
    /// shown; WaterEarnCheck needs both true to fill the basin.
    /// </summary>
    bool[] waterEarn = new bool[2];

    /// <summary>
    /// Colours each dial column cycles through; its length of 6 is the wrap point in the TenkeyPush
    /// methods.
    /// </summary>
    Color[] DialColor = new Color[]
    {
        Color.white,Color.yellow,Color.blue,Color.black,Color.red,Color.green
    };
    /// <summary>
    /// Current DialColor index for each of the three dial columns, starting at 0 (white).
    /// </summary>
    int[] ColorNum = new int[3];
    /// <summary>
    /// Target index per column, read as DialColor[4], DialColor[0], DialColor[2]: red, white, blue.
    /// From the all-zero start, column 0 needs four presses, column 1 none (or six), and column 2
    /// two.
    /// </summary>
    int[] AnswerColor = new int[3] { 4, 0, 2 };
    [SerializeField] GameObject HiddenItem;
    [SerializeField] GameObject[] Hidden;

    void Start()
    {

        AudioController.Play("ステージ開始");
        if (AdManager.Instance != null)
        {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
        }

        // Gimmik登録
        // 机
        stage_group.GetGimmicEvent("Chair").DownEvent = this.ChairUp;
        // Stage-level handlers; several below are empty, so a tap on them only does whatever the
        // group itself does.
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

        // Close-up handlers; TableRight and TableRight2 share one method, so both colliders give
        // the same drawer response.
        gimmic_group.GetGimmicEvent("Chair2").DownEvent = this.Chair2Up;
        gimmic_group.GetGimmicEvent("TableCenter").DownEvent = this.TableCenterUp;
        gimmic_group.GetGimmicEvent("TableLeft").DownEvent = this.TableLeftUp;
        gimmic_group.GetGimmicEvent("TableRight").DownEvent = this.TableRightUp;
        gimmic_group.GetGimmicEvent("TableRight2").DownEvent = this.TableRightUp;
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
        gimmic_group.GetGimmicEvent("Item2").DownEvent = this.ItemGet2;
        gimmic_group.GetGimmicEvent("TenkeyBase0").DownEvent = this.TenkeyBaseTap;
        gimmic_group.GetGimmicEvent("TenkeyCover0").DownEvent = this.TenkeyCoverOpen;
        gimmic_group.GetGimmicEvent("Dial0").DownEvent = this.TenkeyPush0;
        gimmic_group.GetGimmicEvent("Dial1").DownEvent = this.TenkeyPush1;
        gimmic_group.GetGimmicEvent("Dial2").DownEvent = this.TenkeyPush2;
        //hiddenItem
        gimmic_group.GetGimmicEvent("Green").DownEvent = this.PopUpDisp0;
        gimmic_group.GetGimmicEvent("Prison").DownEvent = this.PopUpDisp1;
        gimmic_group.GetGimmicEvent("Brain").DownEvent = this.PopUpDisp2;
        gimmic_group.GetGimmicEvent("Maze").DownEvent = this.PopUpDisp3;


        // Initial scene state: unplugged sink, no water, lid in its second state, hole hidden. The
        // tank cover and pillow home positions are recorded here because their toggles compare
        // against them.
        sink_cap[0].SetActive(false);
        sink_water.SetActive(false);
        toilet_cover[0].SetActive(false);
        tank_coverpos = tank_cover.transform.localPosition;
        (bed_sheets[1]).SetActive(false);
        bed_pillowpos = bed_pillow.transform.localPosition;
        hole.SetActive(false);

        // The keypad base stays hidden until TenkeyCoverOpen swaps it in for the cover.
        TenkeyBase[0].SetActive(false);
        TenkeyBase[1].SetActive(false);
        // Restores hidden collectibles already found on this device; the key for entry i is
        // "HiddenItem_" + i and only the value "get" counts, so a missing key ("none") leaves it
        // in its scene state.
        for (int i = 0; i < Hidden.Length; i++)
        {
            string itemGetStr = PlayerPrefs.GetString("HiddenItem_" + i, "none");
            if (itemGetStr == "get")
            {
                Hidden[i].SetActive(true);
            }
        }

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
    /// Each PopUpDisp0..3 wrapper passes a fixed name here, so every hidden-item gimmick opens its
    /// own popup through the UI manager.
    /// </summary>
    void PopUpDisp(string app_name)
    {
        ui.BtnPopupPush(app_name);
    }

    void TenkeyCoverOpen()
    {
        AudioController.Play("トイレのタンク開閉");
        // Indexes TenkeyCover with the same bound, so TenkeyCover must have at least as many
        // entries as TenkeyBase.
        for (int i = 0; i < TenkeyBase.Length; i++)
        {
            TenkeyBase[i].SetActive(true);
            TenkeyCover[i].SetActive(false);
        }
    }

    void ClearTap()
    {
        // Turning the collider off first means a second tap cannot start another save-and-ad
        // sequence.
        Clear.collider2D.enabled = false;
        StartCoroutine(ClearAnime());
    }

    IEnumerator ClearAnime()
    {
        Debug.Log("あとで乱数");
        // Saves progress by sending "StageSave" to the object named "SavetoSaver" before the 0.3 s
        // pause and the ad and result display.
        GameObject.Find("SavetoSaver").SendMessage("StageSave");
        yield return new WaitForSeconds(0.3f);
        if (AdManager.Instance != null)
        {
            AdManager.Instance.BannerHide("上段バナー");
            AdManager.Instance.RectangleShow(string.Empty);
        }
        ui.RectangleDisp();
    }

    void DoorTap()
    {
        // The collider stays off after either animation; only DoorCloseEnd turns it back on, and
        // nothing in this class calls it.
        Door.gameObject.collider2D.enabled = false;
        if (ClearFlg)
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
    /// Stops the slide animation and shows the Clear object whose tap ends the stage.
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
    /// Two-stage keypad repair. With no coil yet, a selected pliers item installs both coil parts
    /// and is consumed. Once the coil is shown, a selected rusty nail installs the nails, consumes
    /// the item, sets ClearFlg, disables the keypad collider and lights both lamps. With the coil
    /// in place but no nail selected, nothing happens.
    /// </summary>
    void TenkeyBaseTap()
    {
        if (!TenkeyCoil[0].activeSelf)
        {
            bool flg = false;
            // ItemPushFlg and SpriteName are read as parallel arrays: a slot matches only when it
            // is selected and holds the named item. Every slot is scanned, so any selected
            // matching slot sets flg.
            for (int j = 0; j < toolT.ItemPushFlg.Length; j++)
            {
                if (toolT.ItemPushFlg[j])
                {
                    if (toolT.SpriteName[j] == "item_box_radio_pench")
                    {
                        flg = true;
                    }
                }
            }

            if (flg)
            {
                TenkeyCoil[0].SetActive(true);
                TenkeyCoil[1].SetActive(true);
                ui.ItemDelete("item_box_radio_pench");
                ui.TextDisp(31);
            }
            else
            {
                // The hint text is skipped once the nail parts are already active.
                if (!TenkeyNail[0].activeSelf)
                {
                    ui.TextDisp(30);
                }
            }
        }
        else
        {
            bool flg = false;
            for (int j = 0; j < toolT.ItemPushFlg.Length; j++)
            {
                if (toolT.ItemPushFlg[j])
                {
                    if (toolT.SpriteName[j] == "item_box_rusty_nail")
                    {
                        flg = true;
                    }
                }
            }

            if (flg)
            {
                TenkeyNail[0].SetActive(true);
                TenkeyNail[1].SetActive(true);
                ui.ItemDelete("item_box_rusty_nail");
                ClearFlg = true;
                // Disabling the keypad collider stops further taps from repeating the clear step.
                Tenkey.collider2D.enabled = false;
                TenkeyLamp[0].SetSprite("up_front_breaker_lamp_02");
                TenkeyLamp[1].SetSprite("up_front_breaker_lamp_02");
                ui.TextDisp(32);
                AudioController.Play("通電");
            }
        }
    }

    void TenkeyPush0()
    {
        AudioController.Play("テンキーボタン");
        // Advances column 0 one colour and wraps from 6 back to 0 (for example 5 → 6 → 0, white).
        // Dial entries 0, 3 and 6 all show this column, so Dial needs at least nine sprites.
        // TenkeyPush1 and TenkeyPush2 do the same for offsets 1 and 2.
        this.ColorNum[0]++;
        if (this.ColorNum[0] == this.DialColor.Length)
        {
            this.ColorNum[0] = 0;
        }
        Dial[0].color = DialColor[this.ColorNum[0]];
        Dial[3].color = DialColor[this.ColorNum[0]];
        Dial[6].color = DialColor[this.ColorNum[0]];
        this.ColorCheck();
    }

    void TenkeyPush1()
    {
        AudioController.Play("テンキーボタン");
        this.ColorNum[1]++;
        if (this.ColorNum[1] == this.DialColor.Length)
        {
            this.ColorNum[1] = 0;
        }
        Dial[1].color = DialColor[this.ColorNum[1]];
        Dial[4].color = DialColor[this.ColorNum[1]];
        Dial[7].color = DialColor[this.ColorNum[1]];
        this.ColorCheck();
    }

    void TenkeyPush2()
    {
        AudioController.Play("テンキーボタン");
        this.ColorNum[2]++;
        if (this.ColorNum[2] == this.DialColor.Length)
        {
            this.ColorNum[2] = 0;
        }
        Dial[2].color = DialColor[this.ColorNum[2]];
        Dial[5].color = DialColor[this.ColorNum[2]];
        Dial[8].color = DialColor[this.ColorNum[2]];
        this.ColorCheck();
    }

    /// <summary>
    /// Counts the columns whose index equals AnswerColor; it reacts only when all three match and
    /// does nothing on a partial match.
    /// </summary>
    void ColorCheck()
    {
        int count = 0;
        for (int i = 0; i < this.ColorNum.Length; i++)
        {
            if (ColorNum[i] == this.AnswerColor[i])
            {
                count++;
            }
        }

        if (count == ColorNum.Length)
        {
            AudioController.Play("テンキークリア");
            // Some Dial entries may have no collider, hence the null check before disabling the
            // ones that exist.
            for (int i = 0; i < this.Dial.Length; i++)
            {
                if (Dial[i].collider2D)
                {
                    Dial[i].collider2D.enabled = false;
                }
            }

            // Hiding the centre table and enabling the left and right drawer colliders is the
            // reward. The close button is locked until TableLeftDisp finishes, so the view cannot
            // be left mid-transition.
            TableCenter.SetActive(false);

            TableLeft[0].collider2D.enabled = true;
            TableRight.collider2D.enabled = true;

            toolB.UpCloseBtnColliderOff();

            StartCoroutine(TableLeftDisp());

        }

    }

    /// <summary>
    /// After a 1 s pause, hides the close-up group, shows the opened left drawer and unlocks the
    /// close button turned off in ColorCheck.
    /// </summary>
    IEnumerator TableLeftDisp()
    {
        yield return new WaitForSeconds(1.0f);
        this.gimmic_group.GimmicUnDisp();
        TableLeft[1].SetActive(true);
        toolB.UpCloseBtnColliderOn();

    }

    void TenkeyUp()
    {
    }

    /// <summary>
    /// One-way: the cover is hidden and the hole shown, and no handler here brings the cover back.
    /// </summary>
    void HoleCoverTap()
    {
        ui.TextDisp(8);
        hole_cover.SetActive(false);
        hole.SetActive(true);
    }

    void PillowAction()
    {
        // Toggles between the recorded home position and y = 3.7. Unity's Vector3 == compares
        // approximately, so any position other than home counts as moved and the next tap snaps
        // back.
        if (bed_pillowpos == bed_pillow.transform.localPosition)
        {
            Vector3 newpos = bed_pillow.transform.localPosition;
            newpos.y = 3.7f;
            bed_pillow.transform.localPosition = newpos;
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
        // Same home-position toggle as the pillow: raises the cover to y = 1.58 tilted 355° about
        // z, or restores the home position and a zero rotation.
        if (tank_coverpos == tank_cover.transform.localPosition)
        {
            Vector3 newpos = tank_cover.transform.localPosition;
            newpos.y = 1.58f;
            tank_cover.transform.localPosition = newpos;
            tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 355);
        }
        else
        {
            tank_cover.transform.localPosition = tank_coverpos;
            tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

    }

    void TapAction()
    {
        AudioController.Play("蛇口");
        // Flips the running-water state and mirrors it in waterEarn[0]; WaterEarnCheck then
        // decides whether a fill or drain fade should run.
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

    /// <summary>
    /// Plugging sets waterEarn[1]; if the tap is already running, WaterEarnCheck starts the fill
    /// fade.
    /// </summary>
    void ShinkCapOn()
    {
        AudioController.Play("シンクのフタ開閉");
        sink_cap[0].SetActive(true);
        sink_cap[1].SetActive(false);

        waterEarn[1] = true;
        StartCoroutine(WaterEarnCheck());
    }

    /// <summary>
    /// Removing the plug clears waterEarn[1], which lets WaterEarnCheck drain a full basin whatever
    /// the tap state.
    /// </summary>
    void ShinkCapOff()
    {
        AudioController.Play("シンクのフタ開閉");
        sink_cap[0].SetActive(false);
        sink_cap[1].SetActive(true);
        waterEarn[1] = false;
        StartCoroutine(WaterEarnCheck());

    }

    /// <summary>
    /// Fades the basin sprite in when tap and plug are both on and alpha is exactly 0, or out when
    /// the plug is off and alpha is exactly 1. Turning the tap off with the plug in matches neither
    /// branch, so the water stays.
    /// </summary>
    IEnumerator WaterEarnCheck()
    {
        if (waterEarn[0] && waterEarn[1])
        {
            if (sink_cap_sprite.color.a == 0)
            {

                // Tap and plug colliders are off during the 1 s fade so no toggle can start an
                // overlapping fade.
                sink_tap.collider2D.enabled = false;
                sink_cap[0].collider2D.enabled = false;
                sink_cap[1].collider2D.enabled = false;

                AudioController.Play("水たまる");
                float starttime = Time.timeSinceLevelLoad;
                float diff = Time.timeSinceLevelLoad - starttime;
                float interval = 1.0f;

                // diff starts at 0. The last pass has diff just over the interval, and Mathf.Lerp
                // clamps t to 1, so alpha ends at exactly 1 (or 0 when draining). That keeps the
                // exact equality checks above valid on later taps.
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
        else if (!waterEarn[1])
        {
            if (sink_cap_sprite.color.a == 1)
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
    /// Both coroutines start in the same frame, so the handle pulse and the flush play together.
    /// </summary>
    void CodeAction()
    {

        StartCoroutine(ToiletCodeScale());
        StartCoroutine(ToiletWaterAnime());
    }

    /// <summary>
    /// A short pulse: the scale rises from 1 to 1.02 over 0.05 s, then falls back to 1 over another
    /// 0.05 s.
    /// </summary>
    IEnumerator ToiletCodeScale()
    {
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.05f;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float value = Mathf.Lerp(1, 1.02f, diff / interval);

            toilet_code.transform.localScale = new Vector3(value, value, 1);
            yield return null;
        }

        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;


        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float value = Mathf.Lerp(1.02f, 1, diff / interval);
            toilet_code.transform.localScale = new Vector3(value, value, 1);
            yield return null;
        }

    }

    /// <summary>
    /// Flush sequence of about 3.9 s: fade layer 1 in (0.5 s), hold (0.5 s), fade both layers out
    /// (1.5 s), collapse layer 0, wait 0.8 s, then regrow layer 0 to scale 1.4257 while fading it
    /// in (0.6 s). The handle collider is off throughout to block re-triggering.
    /// </summary>
    IEnumerator ToiletWaterAnime()
    {
        AudioController.Play("トイレの水流す");
        toilet_code.collider2D.enabled = false;
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.5f;

        // 汚物溜まりが消える
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0, 1, diff / interval);
            toilet_water[1].color = new Color(1, 1, 1, alpha);
            yield return null;
        }

        // 溜まり消えた状態で待機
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

        // Layer 0 is zeroed in scale so the regrow step below starts from nothing.
        toilet_water[0].transform.localScale = Vector3.zero;
        // 表の水が消えて待機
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
            toilet_water[0].transform.localScale = new Vector3(scale, scale, 1);
            yield return null;
        }

        // Sets the exact target scale after the loop in case the final lerp frame stopped short of
        // it.
        toilet_water[0].transform.localScale = new Vector3(target, target, 1);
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

    /// <summary>
    /// Both drawer handlers give the same sound and text, whatever the drawer state.
    /// </summary>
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

    /// <summary>
    /// The collectible here also grants hidden item 1 once per device. The "none" default means a
    /// first pickup slides the banner, stores "get" under the same key Start reads, and shows
    /// Hidden[1].
    /// </summary>
    void ItemGet0()
    {
        Item[0].SetActive(false);
        AudioController.Play("アイテムゲット");
        ui.TextDisp(36);

        string check = PlayerPrefs.GetString("HiddenItem_1", "none");
        if (check == "none")
        {
            StartCoroutine(HiddenItemAnime());

            PlayerPrefs.SetString("HiddenItem_1", "get");
            Hidden[1].SetActive(true);
        }
    }

    /// <summary>
    /// Adds the pliers that TenkeyBaseTap later consumes to install the coil.
    /// </summary>
    void ItemGet1()
    {
        Item[1].SetActive(false);
        ui.ItemGet("item_box_radio_pench");
        ui.TextDisp(35);
    }

    /// <summary>
    /// Adds the rusty nail that TenkeyBaseTap consumes in its final step to set ClearFlg.
    /// </summary>
    void ItemGet2()
    {
        Item[2].SetActive(false);
        ui.ItemGet("item_box_rusty_nail");
        ui.TextDisp(37);
    }

    /// <summary>
    /// Slides HiddenItem to x = 138, holds 1.5 s, then slides back to the position captured at the
    /// start.
    /// </summary>
    IEnumerator HiddenItemAnime()
    {
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 1.0f;

        Vector3 HiddenItemPos = this.HiddenItem.transform.localPosition;
        Vector3 Targetpos = HiddenItemPos;
        Targetpos.x = 138;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            // Lerps from the current position rather than the start, with a growing factor. The
            // move is fast at first and eases in, and it reaches the target when the factor hits
            // 1.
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
}
