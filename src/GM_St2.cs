/*
 * Runs one escape-room stage. Start looks up gimmicks in three groups by string name and binds a
 * method to each one's DownEvent. It also sets the starting visibility of scene objects and
 * restores hidden items recorded in PlayerPrefs. Many handlers only toggle objects, play sounds or
 * show UI messages, while a few keep puzzle state in fields: the sponge from ItemGet0 lets Dirt0
 * wipe the stain, the sink fills only when the tap and cap flags are both set, and the four dials
 * must match AnswerNum before ClearCheck sets ClearFlg. With ClearFlg set, DoorTap slides the door
 * open, DoorOpenEnd shows the Clear object, and tapping that saves the stage and shows the ad
 * rectangle.
 */
using UnityEngine;

public class GM_St2 : MonoBehaviour
{
    [SerializeField] private NGUIManager ui;
    [SerializeField] private GimmicGroup gimmic_group;
    [SerializeField] private StageGroup stage_group;
    [SerializeField] private GimmicItemGroup gimmic_item_group;
    [SerializeField] private GameObject sink_tap;
    [SerializeField] private GameObject[] sink_cap;
    [SerializeField] private GameObject sink_water;
    [SerializeField] private SpriteRenderer sink_cap_sprite;
    [SerializeField] private GameObject toilet_code;
    [SerializeField] private GameObject[] toilet_cover;
    [SerializeField] private SpriteRenderer[] toilet_water;
    [SerializeField] private GameObject tank_cover;
    /// <summary>
    /// Local position captured in Start. TankCoverAction treats the cover as closed only while it
    /// sits at this position.
    /// </summary>
    private Vector3 tank_coverpos;
    [SerializeField] private SpriteRenderer[] bed_sheets;
    [SerializeField] private GameObject bed_pillow;
    /// <summary>
    /// Rest position captured in Start. PillowAction compares against it to decide which way to
    /// toggle.
    /// </summary>
    private Vector3 bed_pillowpos;
    [SerializeField] private GameObject hole;
    [SerializeField] private GameObject hole_cover;
    [SerializeField] private NGUI_Toolbar_T toolT;
    /// <summary>
    /// Index 0 is true while the tap water is shown. Index 1 is true while sink_cap[0] is shown
    /// (set by ShinkCapOn). WaterEarnCheck fills the sink only when both are true.
    /// </summary>
    private bool[] waterEarn = new bool[2];
    [SerializeField] private GameObject Clear;
    [SerializeField] private Animation Door;
    [SerializeField] private SpriteRenderer[] Dirt;
    [SerializeField] private GameObject Tenkey;
    /// <summary>
    /// Eight sprites. TenkeyPush n updates entries n and n + 4 with the same digit, so each dial
    /// value appears in two places.
    /// </summary>
    [SerializeField] private tk2dSprite[] Dial;
    [SerializeField] private tk2dSprite[] TenkeyLamp;
    [SerializeField] private GameObject ClearBtn;
    /// <summary>
    /// Current value of each of the four dials, all starting at 2. Each tap moves a dial through
    /// the cycle 2, 3, 1, 2 and so on.
    /// </summary>
    private int[] ClearNum = new int[] { 2,2,2,2 };
    /// <summary>
    /// Values ClearCheck requires, position by position. From the start, dials 0 and 1 need two
    /// taps each (2 to 3 to 1), and dials 2 and 3 need zero taps or a multiple of three.
    /// </summary>
    private int[] AnswerNum = new int[] { 1, 1, 2, 2 };
    /// <summary>
    /// Set only by ClearCheck when all dials match. DoorTap reads it to choose between the
    /// slide-open animation and the rattle.
    /// </summary>
    private bool ClearFlg = false;
    [SerializeField] private GameObject Item0;
    /// <summary>
    /// Set when Dirt0 wipes the stain. The bed sheet handlers then show Dirt[1] instead of Dirt[0].
    /// </summary>
    private bool SpongeFlg = false;
    /// <summary>
    /// Each entry is activated in Start when PlayerPrefs holds "get" under "HiddenItem_" followed
    /// by its index.
    /// </summary>
    [SerializeField] private GameObject[] Hidden;

    private void Start()
    {
        AudioController.Play("ステージ開始");
        //広告表示
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }
        //定型------------------------------------------------------------------------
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
        gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
        gimmic_group.GetGimmicEvent("Dirt0").DownEvent = Dirt0;
        gimmic_group.GetGimmicEvent("Dirt1").DownEvent = Dirt1;
        gimmic_group.GetGimmicEvent("Dial0").DownEvent = TenkeyPush0;
        gimmic_group.GetGimmicEvent("Dial1").DownEvent = TenkeyPush1;
        gimmic_group.GetGimmicEvent("Dial2").DownEvent = TenkeyPush2;
        gimmic_group.GetGimmicEvent("Dial3").DownEvent = TenkeyPush3;
        gimmic_group.GetGimmicEvent("ClearBtn").DownEvent = ClearCheck;
        gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
        gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
        gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
        gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;

        gimmic_item_group.GetGimmicEvent("Sponge").DownEvent = SpongeUp;
        //個別------------------------------------------------------------------------
        sink_cap[0].SetActive(false);
        sink_water.SetActive(false);

        // toilet_cover[1] is the visible cover at start. CoverOff and CoverOn swap the pair.
        toilet_cover[0].SetActive(false);

        // Must be captured before any tap moves the cover, because every later open/closed
        // decision compares against it.
        tank_coverpos = tank_cover.transform.localPosition;

        // The sheet starts unturned. BedSheetsOn and BedSheetsOff swap the two sheet sprites.
        bed_sheets[1].SetActive(false);

        bed_pillowpos = bed_pillow.transform.localPosition;

        // The hole appears only after HoleCoverTap removes the cover.
        hole.SetActive(false);


        for (int i = 0; i < Hidden.Length; i++)
        {
            // A key that was never saved returns the default "none", so that object keeps whatever
            // active state it has in the scene.
            if (PlayerPrefs.GetString("HiddenItem_" + i.ToString(), "none") == "get")
            {
                Hidden[i].SetActive(true);
            }
        }
    }
    //ボタン-----------------------------------------------
    private void SpongeUp()
    {
    }
    private void PopUpDisp0() { PopUpDisp("Green"); }
    private void PopUpDisp1() { PopUpDisp("Prison"); }
    private void PopUpDisp2() { PopUpDisp("Brain"); }
    private void PopUpDisp3() { PopUpDisp("Maze"); }
    /// <summary>
    /// The four PopUpDisp wrappers differ only in the name passed here, which is the same name they
    /// are bound to in Start.
    /// </summary>
    private void PopUpDisp(string app_name)
    {
        ui.BtnPopupPush(app_name);
    }

    private void ClearTap() 
    {
        // Disabled first so that repeated taps during the 0.3 s wait cannot start a second save
        // and ad sequence.
        Clear.collider2D.enabled = false;
        StartCoroutine(ClearAnime());
    }
    private System.Collections.IEnumerator ClearAnime() 
    {
        Debug.Log("あとで乱数");
        // The save is triggered by name. The object called SavetoSaver is found at tap time, and
        // SendMessage runs StageSave on each of its components that defines it.
        GameObject saver = GameObject.Find("SavetoSaver");
        saver.SendMessage("StageSave");

        // The ad rectangle and the UI rectangle appear 0.3 s after the save is sent.
        yield return new WaitForSeconds(0.3f);

        // Same guard as in Start. ui.RectangleDisp still runs when no ad manager exists.
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerHide("上段バナー");
            Singleton<AdManager>.Instance.RectangleShow(string.Empty);
        }
        ui.RectangleDisp();
    }
    private void DoorTap() 
    {
        // The collider stays off while either animation plays. DoorCloseEnd turns it back on and
        // DoorOpenEnd does not, so an opened door cannot be tapped again.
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
    /// Stops the slide and reveals the Clear object, whose tap runs ClearTap.
    /// </summary>
    private void DoorOpenEnd() 
    {
        Door.Stop();
        Clear.SetActive(true);
    }
    /// <summary>
    /// Re-enables the tap that DoorTap disabled, so the locked door can be tried again after the
    /// rattle.
    /// </summary>
    private void DoorCloseEnd() 
    {
        Door.Stop();
        Door.gameObject.collider2D.enabled = true;
    }

    private void TenkeyPush0() 
    {
        AudioController.Play("テンキーボタン");
        // Values stay in 1 to 3: incrementing 3 gives 4, which wraps to 1. The sprite name appends
        // the digit, so a value of 3 selects "up_front_lock_btn_03".
        ClearNum[0]++;
        if (ClearNum[0] == 4) { ClearNum[0] = 1; }
        Dial[0].SetSprite("up_front_lock_btn_0"+ClearNum[0]);
        // The entry four places on mirrors the same digit, keeping the second display in step.
        Dial[4].SetSprite("up_front_lock_btn_0" + ClearNum[0]);
    }
    /// <summary>
    /// Dials 1 to 3 repeat TenkeyPush0 for their own index and mirror to Dial[index + 4].
    /// </summary>
    private void TenkeyPush1() 
    {
        AudioController.Play("テンキーボタン");
        ClearNum[1]++;
        if (ClearNum[1] == 4) { ClearNum[1] = 1; }
        Dial[1].SetSprite("up_front_lock_btn_0" + ClearNum[1]);
        Dial[5].SetSprite("up_front_lock_btn_0" + ClearNum[1]);
    }
    private void TenkeyPush2() 
    {
        AudioController.Play("テンキーボタン");
        ClearNum[2]++;
        if (ClearNum[2] == 4) { ClearNum[2] = 1; }
        Dial[2].SetSprite("up_front_lock_btn_0" + ClearNum[2]);
        Dial[6].SetSprite("up_front_lock_btn_0" + ClearNum[2]);
    }
    private void TenkeyPush3() 
    {
        AudioController.Play("テンキーボタン");
        ClearNum[3]++;
        if (ClearNum[3] == 4) { ClearNum[3] = 1; }
        Dial[3].SetSprite("up_front_lock_btn_0" + ClearNum[3]);
        Dial[7].SetSprite("up_front_lock_btn_0" + ClearNum[3]);
    }
    private void ClearCheck() 
    {
        // Counts positions equal to AnswerNum, and the lock opens only when all four match. For
        // example, {1,1,2,2} passes, while {1,1,2,3} counts 3 and plays the error sound.
        int count = 0;
        for (int i = 0; i < ClearNum.Length; i++) 
        {
            if (ClearNum[i] == AnswerNum[i]) 
            {
                count++;
            }
        }
        if (count == ClearNum.Length)
        {
            AudioController.Play("テンキークリア");
            // Once solved, the keypad, the dials and the confirm button stop responding, so the
            // combination cannot change after ClearFlg is set.
            Tenkey.collider2D.enabled = false;
            for (int i = 0; i < Dial.Length; i++)
            {
                // Only dials that carry a collider are disabled; entries without one are skipped.
                if (Dial[i].collider2D) 
                {
                    Dial[i].collider2D.enabled = false;
                }
                
            }
            TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
            TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
            TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
            TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
            ClearBtn.collider2D.enabled = false;
            // DoorTap reads this on the next door tap and then slides the door open.
            ClearFlg = true;
        }
        else 
        {
            AudioController.Play("テンキーエラー");
        }
    }

    private void Dirt0() 
    {
        // The sponge must be the selected item in the first toolbar slot. Otherwise message 15 is
        // shown and nothing else changes.
        if (toolT.ItemPushFlg[0] && toolT.SpriteName[0] == "item_box_sponge")
        {
            AudioController.Play("汚れふく");
            // The sponge is consumed here, so the wipe happens once. ItemGet0 is where the sponge
            // is obtained.
            toolT.ItemDelete("item_box_sponge");
            Dirt[0].collider2D.enabled = false;
            // The fade runs in the background while Dirt[1] is shown at once underneath it.
            StartCoroutine(DirtAnimaton());
            Dirt[1].SetActive(true);
            // From here on, the bed sheet handlers toggle Dirt[1] instead of Dirt[0].
            SpongeFlg = true;
        }
        else 
        {
            ui.TextDisp(15);
        }
    }
    private System.Collections.IEnumerator DirtAnimaton()
    {
        // Fades Dirt[0] from opaque to clear over one second of level time, then hides it and
        // shows message 16.
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 1.0f;
        // The loop runs one frame past the interval. Lerp clamps t above 1, so the last alpha is
        // exactly 0. At 0.25 s the alpha is 0.75.
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
            Dirt[0].color = new Color(1.0f, 1.0f, 1.0f, alpha);
            yield return null;
        }
        Dirt[0].SetActive(false);
        ui.TextDisp(16);
    }

    private void Dirt1() 
    {
        
    }
    private void TenkeyUp() 
    { 
        
    }

    private void HoleCoverTap()
    {
        ui.TextDisp(8);
        // The cover is swapped for the hole in one step. Nothing in this class shows the cover
        // again.
        hole_cover.SetActive(false);
        hole.SetActive(true);
    }
    private void PillowAction() 
    {
        // Toggles between the stored rest position and a raised y of 3.7, keeping x and z. Unity's
        // Vector3 equality is approximate, so tiny float drift still counts as resting.
        if (bed_pillowpos == bed_pillow.transform.localPosition)
        {
            Vector3 temppos = bed_pillow.transform.localPosition;
            temppos.y = 3.7f;
            bed_pillow.transform.localPosition = temppos;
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
        // Shows the stain sprite that matches progress: Dirt[0] before the wipe, Dirt[1] after it.
        if (!SpongeFlg)
        {
            Dirt[0].SetActive(true);
        }
        else
        {
            Dirt[1].SetActive(true);
        }
    }
    private void BedSheetsOff() 
    {
        AudioController.Play("シーツめくる");
        bed_sheets[0].SetActive(true);
        bed_sheets[1].SetActive(false);
        // Hides the same stain sprite that BedSheetsOn showed, chosen by the same flag.
        if (!SpongeFlg)
        {
            Dirt[0].SetActive(false);
        }
        else
        {
            Dirt[1].SetActive(false);
        }
    }
    private void TankCoverAction()
    {
        AudioController.Play("トイレのタンク開閉");
        // Opening lifts the cover to y 1.58 and tilts it to 355 degrees about z (−5 degrees).
        // Closing restores both the position and the zero rotation.
        if (tank_coverpos == tank_cover.transform.localPosition)
        {
            Vector3 temppos = tank_cover.transform.localPosition;
            temppos.y = 1.58f;
            tank_cover.transform.localPosition = temppos;
            tank_cover.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 355.0f);
        }
        else
        {
            tank_cover.transform.localPosition = tank_coverpos;
            tank_cover.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
    }
    private void TapAction() 
    {
        AudioController.Play("蛇口");
        // Toggles the water and records it in waterEarn[0]. Each tap starts a new WaterEarnCheck,
        // which acts only when the sink needs to change.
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
    private void ShinkCapOn() 
    {
        AudioController.Play("シンクのフタ開閉");
        sink_cap[0].SetActive(true);
        sink_cap[1].SetActive(false);
        // With the cap shown and the water already running, the check below fills the sink.
        waterEarn[1] = true;
        StartCoroutine(WaterEarnCheck());
    }
    private void ShinkCapOff()
    {
        AudioController.Play("シンクのフタ開閉");
        sink_cap[0].SetActive(false);
        sink_cap[1].SetActive(true);
        // Removing the cap clears waterEarn[1], which drains a filled sink whether or not the tap
        // is running.
        waterEarn[1] = false;
        StartCoroutine(WaterEarnCheck());
    }
    private System.Collections.IEnumerator WaterEarnCheck() 
    {
        // There are three cases. Tap and cap both set fills the sink. Cap off drains it. Tap off
        // with the cap on leaves the water as it is.
        if (waterEarn[0]
         && waterEarn[1])
        {
            //一度だけ処理したい
            if (sink_cap_sprite.color.a == 0)
            {
                // Tap and cap are untappable for the one-second fade, so overlapping taps cannot
                // flip the flags or start a second fade midway.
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
                    float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
                    sink_cap_sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);
                    yield return null;
                }
                sink_tap.collider2D.enabled = true;
                sink_cap[0].collider2D.enabled = true;
                sink_cap[1].collider2D.enabled = true;
            }
        }
        else if (!waterEarn[1])
        {
            //一度だけ処理したい
            if (sink_cap_sprite.color.a == 1)
            {
                // Draining mirrors filling, with alpha fading from 1 to 0 under the same tap lock.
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
                    float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
                    sink_cap_sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);
                    yield return null;
                }
                sink_tap.collider2D.enabled = true;
                sink_cap[0].collider2D.enabled = true;
                sink_cap[1].collider2D.enabled = true;
            }
        }
    }

    private void CodeAction() 
    {
        
        // Both coroutines run together: a short press pulse on the handle and the longer flush
        // sequence.
        StartCoroutine(ToiletCodeScale());
        StartCoroutine(ToiletWaterAnime());
    }
    private System.Collections.IEnumerator ToiletCodeScale() 
    {
        // Scales the handle up 2% over 0.05 s and back over another 0.05 s. The z scale stays 1.
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.05f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float value = Mathf.Lerp(1.0f, 1.02f, diff / interval);
            toilet_code.transform.localScale = new Vector3(value,value,1.0f);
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
    private System.Collections.IEnumerator ToiletWaterAnime() 
    {
        AudioController.Play("トイレの水流す");
        // The collider is off for the whole flush so a second flush cannot overlap it. It is
        // re-enabled at the end.
        toilet_code.collider2D.enabled = false;
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.5f;
        // The sequence runs as follows. water[1] fades in over 0.5 s and holds 0.5 s. Both sprites
        // fade out over 1.5 s. water[0] collapses to zero scale, waits 0.8 s, then grows to 1.4257
        // while fading in over 0.6 s. The total is roughly 3.9 s.
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
            toilet_water[1].color = new Color(1.0f, 1.0f, 1.0f, alpha);
            yield return null;
        }
        //暫定待機
        yield return new WaitForSeconds(interval);
        interval = 1.5f;
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
            toilet_water[0].color = new Color(1.0f, 1.0f, 1.0f, alpha);
            toilet_water[1].color = new Color(1.0f, 1.0f, 1.0f, alpha);
            yield return null;
        }
        // Zero scale is the starting point for the regrow below.
        toilet_water[0].transform.localScale = Vector3.zero;

        //暫定待機
        yield return new WaitForSeconds(0.8f);
        interval = 0.6f;
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        float target = 1.4257f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
            float scale = Mathf.Lerp(0.0f, target, diff / interval);
            toilet_water[0].color = new Color(1.0f, 1.0f, 1.0f, alpha);
            toilet_water[0].transform.localScale = new Vector3(scale,scale,1.0f);
            yield return null;
        }
        toilet_water[0].transform.localScale = new Vector3(target, target, 1.0f);

        yield return null;
        // The flush ends with water[1] transparent and water[0] opaque at full scale, which is the
        // state the next flush starts from.
        toilet_code.collider2D.enabled = true;

    }
    
    /// <summary>
    /// CoverOn and CoverOff swap the two cover sprites. toilet_cover[1] is the one shown at start.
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
        // Both side drawers show the same message 1.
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
    private void ItemGet0()
    {
        // The sprite name passed to ui.ItemGet is the one Dirt0 checks in the toolbar, so this
        // pickup enables the wipe.
        Item0.SetActive(false);
        ui.ItemGet("item_box_sponge");
        ui.TextDisp(14);
    }

    private void GimmicItemUnUse(string ItemBoxName)
    { 
    
    }
}
