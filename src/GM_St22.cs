using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Runs one escape-room stage. Start wires every tappable object to a handler, and each handler
/// toggles props, plays sounds or shows messages. The stage is won through a chain: pick up the
/// pen, use it on the reset button, type an accepted answer into the input, then tap the door and
/// finally the clear object.
/// </summary>
public class GM_St22 : MonoBehaviour
{
    [SerializeField]
    private NGUIManager ui;
    [SerializeField]
    private StageGroup stage_group;
    [SerializeField]
    private GimmicGroup gimmic_group;
    [SerializeField]
    private GimmicItemGroup gimmic_item_group;
    [SerializeField]
    private GameObject sink_tap;
    [SerializeField]
    private GameObject[] sink_cap;
    [SerializeField]
    private GameObject sink_water;
    [SerializeField]
    private SpriteRenderer sink_cap_sprite;
    [SerializeField]
    private GameObject toilet_code;
    [SerializeField]
    private GameObject[] toilet_cover;
    [SerializeField]
    private SpriteRenderer[] toilet_water;
    [SerializeField]
    private GameObject tank_cover;
    /// <summary>
    /// Closed position of the tank cover, captured in Start; TankCoverAction compares against it to
    /// decide whether to open or close.
    /// </summary>
    private Vector3 tank_coverpos;
    [SerializeField]
    private SpriteRenderer[] bed_sheets;
    [SerializeField]
    private GameObject bed_pillow;
    /// <summary>
    /// Resting position of the pillow, captured in Start; PillowAction uses it both as the toggle
    /// test and as the position to return to.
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
    /// Set only by a correct answer in ClearCheck; DoorTap reads it to choose between opening the
    /// door and rattling it.
    /// </summary>
    bool ClearFlg;
    [SerializeField]
    private GameObject[] Item;
    [SerializeField]
    private GameObject Hint;
    [SerializeField]
    private GameObject Tenkey;
    [SerializeField]
    private tk2dSprite[] TenkeyLamp;
    [SerializeField]
    private GameObject ClearBtn;
    [SerializeField]
    private GameObject ResetBtn;
    [SerializeField]
    private Camera ui_camera;
    [SerializeField]
    private Camera view_camera;
    [SerializeField]
    private Transform DisplayObj;
    [SerializeField]
    private GameObject InputText;
    [SerializeField]
    private UILabel Answer;
    [SerializeField]
    private GameObject Error;
    [SerializeField]
    private GameObject Password;
    [SerializeField]
    private GameObject[] Hidden;

    /// <summary>
    /// Set once the pen has been used on the reset button; until then TenkeyUp shows the error
    /// state instead of a usable input.
    /// </summary>
    private bool reset;

    /// <summary>
    /// Latest typed answer, already trimmed by OnAnswerInput; ClearCheck clears it on a wrong
    /// guess.
    /// </summary>
    private string ClearString = string.Empty;
    /// <summary>
    /// Matching is exact and case-sensitive, so only these three spellings pass; for example "cElS"
    /// is rejected.
    /// </summary>
    private string[] AnswerString = new string[] { "cels", "CELS", "Cels" };

    // Use this for initialization
    void Start()
    {
        AudioController.Play("ステージ開始");

        // The banners are skipped when there is no AdManager, as in ClearAnime.
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }

        // stage_group handles the room-level objects, gimmic_group handles parts inside zoomed
        // views, and gimmic_item_group handles inventory items. PaperHint is bound both to the
        // Hint gimmick and to the Paper item, so both give the same message.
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
        gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
        gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
        gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
        gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;
        gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
        gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
        gimmic_group.GetGimmicEvent("ClearBtn").DownEvent = ClearCheck;
        gimmic_group.GetGimmicEvent("ResetBtn").DownEvent = ResetCheck;
        gimmic_group.GetGimmicEvent("Hint").DownEvent = PaperHint;
        gimmic_item_group.GetGimmicEvent("Paper").DownEvent = PaperHint;

        // Places the input box over DisplayObj by projecting its world position to screen space
        // with the view camera, then back into the UI camera's world. z is zeroed so the box sits
        // on the UI plane.
        Vector3 pos = view_camera.WorldToScreenPoint(DisplayObj.position);
        Vector3 worldPos = ui_camera.ScreenToWorldPoint(pos);
        worldPos.z = 0.0f;
        InputText.transform.position = worldPos;

        // Starts with the cap off, showing sink_cap[1], and the water off. This matches the
        // default false values in waterEarn, which WaterEarnCheck relies on.
        sink_cap[0].SetActive(false);
        sink_water.SetActive(false);

        toilet_cover[0].SetActive(false);

        tank_coverpos = tank_cover.transform.localPosition;

        bed_sheets[1].SetActive(false);
        bed_pillowpos = bed_pillow.transform.localPosition;

        hole.SetActive(false);
        InputText.SetActive(false);

        // Shows each hidden object whose PlayerPrefs key "HiddenItem_<index>" holds "get". A
        // missing key reads as "none", and objects are only ever switched on here, never off.
        for (int i = 0; i < Hidden.Length; i++)
        {
            if (PlayerPrefs.GetString("HiddenItem_" + i, "none") == "get")
            {
                Hidden[i].SetActive(true);
            }
        }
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
    /// The four PopUpDisp0..3 wrappers exist because DownEvent takes a parameterless handler; each
    /// passes its own popup name here.
    /// </summary>
    private void PopUpDisp(string app_name)
    {
        ui.BtnPopupPush(app_name);
    }

    // クリア確認
    private void ClearTap()
    {
        // The collider is turned off first so repeated taps cannot start several save and ad
        // sequences.
        Clear.collider2D.enabled = false;
        StartCoroutine(ClearAnime());
    }

    private IEnumerator ClearAnime()
    {
        Debug.Log("あとで乱数");
        // Saves the stage by sending StageSave to the scene object named "SavetoSaver", then waits
        // 0.3 s before swapping the top banner for the rectangle ad.
        GameObject.Find("SavetoSaver").SendMessage("StageSave");
        yield return new WaitForSeconds(0.3f);
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerHide("上段バナー");
            Singleton<AdManager>.Instance.RectangleShow(string.Empty);
        }
        ui.RectangleDisp();
    }

    // ドアタップ
    private void DoorTap()
    {
        // The door stays untappable until DoorCloseEnd turns the collider back on. DoorOpenEnd
        // instead reveals the Clear object, whose tap finishes the stage.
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
    /// Compares the trimmed input against every accepted spelling. On success it locks the keypad,
    /// input and submit button so the answer can't be changed. On failure it wipes both the stored
    /// string and the visible label.
    /// </summary>
    private void ClearCheck()
    {
        bool correct = false;
        for (int i = 0; i < AnswerString.Length; i++)
        {
            if (AnswerString[i] == ClearString)
            {
                correct = true;
            }
        }

        if (correct)
        {
            AudioController.Play("テンキークリア");

            // 入力受付サブミットボタン無効化
            Tenkey.collider2D.enabled = false;

            // テンキーランプの点灯
            TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
            TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
            TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
            TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");

            InputText.collider2D.enabled = false;
            ClearBtn.collider2D.enabled = false;

            ClearFlg = true;
        }
        else
        {
            AudioController.Play("テンキーエラー");
            ClearString = string.Empty;
            Answer.text = string.Empty;
        }
    }

    /// <summary>
    /// Passes only if an item is currently selected in the top toolbar and its sprite is the ball
    /// pen. ItemPushFlg and SpriteName are read as parallel arrays indexed together.
    /// </summary>
    private void ResetCheck()
    {
        bool ok = false;
        for (int i = 0; i < toolT.ItemPushFlg.Length; i++)
        {
            if (toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_box_ball_pen_01")
            {
                ok = true;
            }
        }

        if (ok)
        {
            // Consumes the pen, disables the reset button so this runs once, and enables the input
            // field. Until this point the input was shown but not tappable.
            reset = true;
            ui.ItemDelete("item_box_ball_pen_01");
            ResetBtn.collider2D.enabled = false;
            InputText.collider2D.enabled = true;
            Error.SetActive(false);
            Password.SetActive(true);
            toolB.TextUnDisp();
            toolB.GimmicDisp();
        }
        else
        {
            ui.TextDisp(126);
        }
    }

    private void TenkeyUp()
    {
        // The input is always shown. Before the reset it is overlaid with the Error object and
        // message 125 instead of the password prompt.
        InputText.SetActive(true);
        if (!reset)
        {
            Error.SetActive(true);
            ui.TextDisp(125);
        }
    }

    public void PasswordDelete()
    {
        if (Password.activeSelf)
        {
            Password.SetActive(false);
        }
    }

    public void GimmicUnDisp()
    {
        InputText.SetActive(false);
    }

    // 窓シーツタップ
    private void HoleCoverTap()
    {
        ui.TextDisp(8);
        hole_cover.SetActive(false);
        hole.SetActive(true);
    }

    // 枕タップ
    private void PillowAction()
    {
        // Vector3 equality in Unity is approximate, so a pillow still within rounding of its start
        // position counts as resting and is lifted to local y 3.7. Any other position snaps back
        // to the start.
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

    // シーツをめくる
    private void BedSheetsOn()
    {
        AudioController.Play("シーツめくる");
        bed_sheets[0].SetActive(false);
        bed_sheets[1].SetActive(true);
    }

    // シーツを戻す
    private void BedSheetsOff()
    {
        AudioController.Play("シーツめくる");
        bed_sheets[0].SetActive(true);
        bed_sheets[1].SetActive(false);
    }

    private void TankCoverAction()
    {
        AudioController.Play("トイレのタンク開閉");
        // Same toggle scheme as the pillow. Opening lifts the cover to y 1.58 and tilts it to
        // 355°, that is 5° clockwise. Closing restores both the position and a zero rotation.
        if (tank_coverpos == tank_cover.transform.localPosition)
        {
            Vector3 pos = tank_cover.transform.localPosition;
            pos.y = 1.58f;
            tank_cover.transform.localPosition = pos;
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
        // waterEarn[0] mirrors whether sink_water is active. Every change reruns WaterEarnCheck to
        // see whether the sink should fill or drain.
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
        // waterEarn[1] is true while sink_cap[0] is the visible cap state.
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
    /// Index 0 means the water is running and index 1 means the cap is on (sink_cap[0] shown). Only
    /// the tap and cap handlers write these.
    /// </summary>
    private bool[] waterEarn = new bool[2];
    private IEnumerator WaterEarnCheck()
    {
        // The sink fills only when water and cap are both on and the pool is fully clear. Draining
        // needs only the cap to come off, so turning the tap off while capped leaves the water
        // standing.
        if (waterEarn[0] && waterEarn[1])
        {
            // Exact 0 and 1 comparisons work because Mathf.Lerp clamps t. The last loop pass
            // always has diff > interval, which writes exactly 1 here or exactly 0 when draining.
            // For example, a frame at diff 1.02 gives t = 1.02, clamped to 1, so alpha is 1.
            if (sink_cap_sprite.color.a == 0)
            {
                // The tap and both cap states are untappable during the 1 s fade, so no second
                // fade can start in parallel.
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
        else if(!waterEarn[1])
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
        // Runs the lever pulse and the water sequence side by side. The lever pulse takes about
        // 0.1 s and the water sequence takes about 3.9 s.
        StartCoroutine(ToiletCodeScale());
        StartCoroutine(ToiletWaterAnime());
    }

    //　レバースケール
    private IEnumerator ToiletCodeScale()
    {
        // Scales the lever up to 1.02 over 0.05 s, then back down to 1.0 over another 0.05 s.
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.05f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float scale = Mathf.Lerp(1.0f, 1.02f, diff / interval);
            toilet_code.transform.localScale = new Vector3(scale, scale, 1.0f);
            yield return null;
        }
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float scale = Mathf.Lerp(1.02f, 1.0f, diff / interval);
            toilet_code.transform.localScale = new Vector3(scale, scale, 1.0f);
            yield return null;
        }
    }

    // トイレ水アニメ
    private IEnumerator ToiletWaterAnime()
    {
        AudioController.Play("トイレの水流す");

        // The lever stays untappable for the whole sequence, so a new flush cannot overlap a
        // running one.
        toilet_code.collider2D.enabled = false;

        // 水色⇒白へ透明色に
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.5f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
            toilet_water[1].color = new Color(1.0f, 1.0f, 1.0f, alpha);
            yield return null;
        }

        // 0.5秒後に白い水を消していく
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

        // The first water sprite is collapsed to zero size so it can grow back from nothing in the
        // final phase.
        toilet_water[0].transform.localScale = Vector3.zero;

        // 0.8秒後に白い水流し始める
        yield return new WaitForSeconds(0.8f);

        interval = 0.6f;
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        // Final scale of the refilled water. It is set again after the loop so the sprite lands
        // exactly on it even though the loop's last frame time varies.
        float target = 1.4257f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
            float scale = Mathf.Lerp(0.0f, target, diff / interval);
            toilet_water[0].color = new Color(1.0f, 1.0f, 1.0f, alpha);
            toilet_water[0].transform.localScale = new Vector3(scale, scale, 1.0f);
            yield return null;
        }

        toilet_water[0].transform.localScale = new Vector3(target, target, 1.0f);

        yield return null;

        toilet_code.collider2D.enabled = true;
    }

    private void CoverOn()
    {
        AudioController.Play("トイレのフタ開閉");
        // The Hint renderer is shown only in the sink_cap-like toilet_cover[1] state and hidden
        // here, so the hint can only be seen with the cover in that state.
        toilet_cover[0].SetActive(true);
        toilet_cover[1].SetActive(false);
        Hint.renderer.enabled = false;
    }

    private void CoverOff()
    {
        AudioController.Play("トイレのフタ開閉");
        toilet_cover[0].SetActive(false);
        toilet_cover[1].SetActive(true);
        Hint.renderer.enabled = true;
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

    private void PaperHint()
    {
        ui.TextDisp(128);
    }

    /// <summary>
    /// Hides the pickup object and adds the paper to the inventory by its sprite name.
    /// </summary>
    private void ItemGet0()
    {
        Item[0].SetActive(false);
        ui.ItemGet("item_box_paper");
        ui.TextDisp(127);
    }

    private void ItemGet1()
    {
        Item[1].SetActive(false);
        // This sprite name must match the one ResetCheck looks for and ui.ItemDelete removes;
        // otherwise the reset can never succeed.
        ui.ItemGet("item_box_ball_pen_01");
        ui.TextDisp(129);
    }

    /// <summary>
    /// Strips trailing newlines, ASCII spaces and full-width spaces, so "cels \n" becomes "cels"
    /// and matches. Leading whitespace is kept, so " cels" fails.
    /// </summary>
    public void OnAnswerInput(string text)
    {
        ClearString = text.TrimEnd(new char[] {'\n', ' ','　'});
    }

    private void GimmicItemUnUse(string ItemBoxName)
    {
    }

}
