/*
 * Handles the taps in one room scene. Start registers a handler for each named stage object and
 * each named gimmick item, sets which objects are visible at the start, and records the rest
 * positions of the tank cover and the pillow. Simple handlers switch an object between two states.
 * Others start coroutines that fade alpha or change scale by lerping against
 * Time.timeSinceLevelLoad. Colliders are turned off while an animation runs and back on when it
 * ends, so a second tap cannot start an overlapping coroutine. The tap and plug handlers share the
 * two waterEarn flags, and the door reads ClearFlg to choose its clip.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// GM Base
/// ゲームマネージャーベース
/// </summary>
public class GM_Base : MonoBehaviour {

    //画面UI管理
    [SerializeField] NGUIManager ui;
    //UI部品などを扱うクラス
    [SerializeField] StageGroup stage_group;
    [SerializeField] GimmicGroup gimmic_group;
    [SerializeField] GimmicItemGroup gimmic_item_group;

    /// <summary>
    /// The tap's collider is turned off together with both plug colliders while a sink fade runs.
    /// </summary>
    [SerializeField] GameObject sink_tap;
    /// <summary>
    /// Two plug objects: ShinkCapOn shows [0] and hides [1], and ShinkCapOff does the reverse.
    /// Tapping Cap0 removes the plug and tapping Cap1 puts it in.
    /// </summary>
    [SerializeField] GameObject[] sink_cap;
    [SerializeField] GameObject sink_water;
    /// <summary>
    /// Its alpha holds the basin's shown state, 0 for hidden and 1 for full. WaterEarnCheck starts
    /// a fade only from one of these exact values.
    /// </summary>
    [SerializeField] SpriteRenderer sink_cap_sprite;

    /// <summary>
    /// Tapping it runs CodeAction. Its collider stays off for the whole toilet water sequence.
    /// </summary>
    [SerializeField] GameObject toilet_code;
    [SerializeField] GameObject[] toilet_cover;
    /// <summary>
    /// During the water sequence, [1] fades in first, then both fade out, and then [0] grows back
    /// from zero.
    /// </summary>
    [SerializeField] SpriteRenderer[] toilet_water;

    [SerializeField] GameObject tank_cover;
    /// <summary>
    /// Rest position captured in Start. TankCoverAction treats "equal to this" as closed and
    /// "anything else" as open.
    /// </summary>
    Vector3 tank_coverpos;

    [SerializeField] SpriteRenderer[] bed_sheets;
    [SerializeField] GameObject bed_pillow;
    /// <summary>
    /// Rest position captured in Start. PillowAction uses it as its toggle state, the same way the
    /// tank cover does.
    /// </summary>
    Vector3 bed_pillowpos;

    [SerializeField] GameObject hole;
    [SerializeField] GameObject hole_cover;

    [SerializeField] NGUI_Toolbar_T toolT;
    [SerializeField] NGUI_Toolbar_B toolB;

    [SerializeField] GameObject Clear;
    //扉アニメーション
    [SerializeField] Animation Door;

    /// <summary>
    /// Chooses the door clip: true plays "DoorSlide", false plays "DoorNo".
    /// </summary>
    bool ClearFlg = false;

    /// <summary>
    /// [0] is true while the tap water runs, and [1] is true while the plug is in. Both start
    /// false, which matches Start hiding the water and the plugged object.
    /// </summary>
    bool[] waterEarn = new bool[2];

    void Start () {

        //ステージのギミックと処理登録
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

        //ギミックアイテムのギミック登録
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

        // The starting state is plug out ([1] visible) and no water, consistent with waterEarn
        // being {false, false}.
        sink_cap[0].SetActive(false);
        sink_water.SetActive(false);

        // The lid starts in the state that CoverOff produces: [0] hidden.
        toilet_cover[0].SetActive(false);

        // Must be captured before any tap, because TankCoverAction compares the current position
        // against it.
        tank_coverpos = tank_cover.transform.localPosition;

        bed_sheets[1].SetActive(false);
        bed_pillowpos = bed_pillow.transform.localPosition;

        // The hole stays hidden until HoleCoverTap reveals it.
        hole.SetActive(false);
    }

    /// <summary>
    /// 宝箱タップ
    /// </summary>
    private void ClearTap()
    {
        // Nothing in this class turns the collider back on, so the chest responds to only one tap.
        Clear.collider2D.enabled = false;
        StartCoroutine(ClearAnime());
    }
    private IEnumerator ClearAnime()
    {
        Debug.Log("あとで乱数");
        // Waits 0.3 s before the UI call.
        yield return new WaitForSeconds(0.3f);
        ui.RectangleDisp();
    }
    /// <summary>
    /// ドアタップイベント
    /// </summary>
    private void DoorTap()
    {
        // The collider stays off until DoorCloseEnd runs. DoorOpenEnd does not turn it back on, so
        // an opened door ignores further taps.
        Door.gameObject.collider2D.enabled = false;
        if (ClearFlg)
        {
            Door.Play("DoorSlide");
        }
        else
        {
            Door.Play("DoorNo");
        }
    }
    /// <summary>
    /// ドアが開き終わったイベント
    /// </summary>
    private void DoorOpenEnd()
    {
        // Stops the clip and shows the Clear object, whose tap is handled by ClearTap.
        Door.Stop();
        Clear.SetActive(true);
    }
    /// <summary>
    /// ドアが締まり終わったイベント
    /// </summary>
    private void DoorCloseEnd()
    {
        // Turns the collider back on that DoorTap turned off, so the door can be tapped again.
        Door.Stop();
        Door.gameObject.collider2D.enabled = true;
    }
    /// <summary>
    /// テンキー入力
    /// </summary>
    private void TenkeyUp()
    {

    }
    /// <summary>
    /// 穴にかぶせているカバーをタップ
    /// </summary>
    private void HoleCoverTap()
    {
        // One-way: nothing in this class shows the cover again or hides the hole.
        hole_cover.SetActive(false);
        hole.SetActive(true);
    }
    /// <summary>
    /// 枕タップ
    /// </summary>
    private void PillowAction()
    {
        // The position itself is the toggle state. At rest, a tap moves the pillow to (x, 3.7, z)
        // with x and z unchanged. The next tap finds a position that differs from the saved one
        // and restores it.
        if (bed_pillowpos == bed_pillow.transform.localPosition)
        {
            Vector3 target = bed_pillow.transform.localPosition;
            target.y = 3.7f;

            bed_pillow.transform.localPosition = target;
        }
        else
        {
            bed_pillow.transform.localPosition = bed_pillowpos;
        }
    }
    /// <summary>
    /// Sheet0 runs this and Sheet1 runs BedSheetsOff. Each one hides one sheet and shows the other.
    /// </summary>
    private void BedSheetsOn()
    {
        bed_sheets[0].SetActive(false);
        bed_sheets[1].SetActive(true);
    }
    private void BedSheetsOff()
    {
        bed_sheets[0].SetActive(true);
        bed_sheets[1].SetActive(false);
    }
    /// <summary>
    /// 蓋をタップ
    /// </summary>
    private void TankCoverAction()
    {
        // If the cover is at rest, it is lifted to y = 1.58 and tilted to 355° about z, which is
        // 5° clockwise. Otherwise its saved position and zero rotation are restored.
        if (tank_coverpos == tank_cover.transform.localPosition)
        {
            Vector3 target = tank_cover.transform.localPosition;
            target.y = 1.58f;
            tank_cover.transform.localPosition = target;
            tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 355);
        }
        else
        {
            tank_cover.transform.localPosition = tank_coverpos;
            tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }
    /// <summary>
    /// 蛇口タップ
    /// </summary>
    private void TapAction()
    {
        // Toggles the water, and both branches restart the check. Turning the water on while the
        // plug is in starts the fill fade.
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
    /// 栓する
    /// </summary>
    private void ShinkCapOn()
    {
        // Puts the plug in. If the water is already running, the check starts the fill fade.
        sink_cap[0].SetActive(true);
        sink_cap[1].SetActive(false);
        waterEarn[1] = true;
        StartCoroutine(WaterEarnCheck());
    }
    /// <summary>
    /// 栓しない
    /// </summary>
    private void ShinkCapOff()
    {
        // Removing the plug lets the check start the drain fade when the basin is full.
        sink_cap[0].SetActive(false);
        sink_cap[1].SetActive(true);
        waterEarn[1] = false;
        StartCoroutine(WaterEarnCheck());
    }
    /// <summary>
    /// 蛇口の状態チェック
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaterEarnCheck()
    {
        // Fills only when the water is on and the plug is in.
        if (waterEarn[0] && waterEarn[1])
        {
            // This exact comparison works because every fade ends at exactly 0 or 1, since
            // Mathf.Lerp clamps t to [0, 1].
            if (sink_cap_sprite.color.a == 0)
            {
                // All three colliders stay off during the fade, so the flags cannot change
                // mid-fade and start a second one.
                sink_tap.collider2D.enabled = false;
                sink_cap[0].collider2D.enabled = false;
                sink_cap[1].collider2D.enabled = false;

                float starttime = Time.timeSinceLevelLoad;
                float diff = Time.timeSinceLevelLoad - starttime;
                float interval = 1f;

                // diff starts at 0 and is measured again each frame, so at 0.5 s alpha is 0.5. On
                // the final pass diff is just over 1, t clamps to 1, and alpha is set to exactly
                // 1.
                while (diff <= interval)
                {
                    diff = Time.timeSinceLevelLoad - starttime;
                    float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);

                    sink_cap_sprite.color = new Color(1,1,1,alpha);
                    yield return null;
                }
                sink_tap.collider2D.enabled = true;
                sink_cap[0].collider2D.enabled = true;
                sink_cap[1].collider2D.enabled = true;
            }
        }
        else
        {
            // Only removing the plug drains the basin. For example, with water on and plug in the
            // basin is full. Turning the water off gives {false, true}, neither branch fades, and
            // the basin stays full.
            if (!waterEarn[1])
            {
                if (sink_cap_sprite.color.a == 1)
                {
                    sink_tap.collider2D.enabled = false;
                    sink_cap[0].collider2D.enabled = false;
                    sink_cap[1].collider2D.enabled = false;

                    float starttime = Time.timeSinceLevelLoad;
                    float diff = Time.timeSinceLevelLoad - starttime;
                    float interval = 1f;
                    while (diff <= interval)
                    {
                        diff = Time.timeSinceLevelLoad - starttime;
                        float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);

                        sink_cap_sprite.color = new Color(1, 1, 1, alpha);
                        yield return null;
                    }
                    sink_tap.collider2D.enabled = true;
                    sink_cap[0].collider2D.enabled = true;
                    sink_cap[1].collider2D.enabled = true;
                }
            }
        }
    }
    /// <summary>
    /// 暗号をタップ
    /// </summary>
    private void CodeAction()
    {
        // Both coroutines start in the same frame. The scale pulse runs on its own while the water
        // sequence blocks further taps.
        StartCoroutine(ToiletCodeScale());
        StartCoroutine(ToiletWaterAnime());
    }
    /// <summary>
    /// 暗号をタップすると押したっぽくなる
    /// </summary>
    /// <returns></returns>
    private IEnumerator ToiletCodeScale()
    {
        //大きくなる
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.05f;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            // A quick 2% growth over 0.05 s, which is about three frames at 60 fps. It is then
            // reversed with the same interval.
            float value = Mathf.Lerp(1f, 1.02f, diff / interval);

            toilet_code.transform.localScale = new Vector3(value, value, 1);
            yield return null;
        }
        //小さくなる
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;

        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float value = Mathf.Lerp(1.02f, 1f, diff / interval);

            toilet_code.transform.localScale = new Vector3(value, value, 1);
            yield return null;
        }
    }
    /// <summary>
    /// 便座に水が溜まり溢れ、溢れた水がなくなる
    /// </summary>
    /// <returns></returns>
    private IEnumerator ToiletWaterAnime()
    {
        // The collider stays off for the whole sequence: 0.5 + 0.5 + 1.5 + 0.8 + 0.6 s, about 3.9
        // s plus frame overshoot.
        toilet_code.collider2D.enabled = false;
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.5f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);

            toilet_water[1].color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        // Holds the filled look for another 0.5 s.
        yield return new WaitForSeconds(interval);

        interval = 1.5f;
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        // Fades both water sprites from 1 to 0 over 1.5 s.
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
            toilet_water[0].color = new Color(1, 1, 1, alpha);
            toilet_water[1].color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        // Zero scale makes the regrow start from nothing instead of popping in at its old size.
        toilet_water[0].transform.localScale = Vector3.zero;
        yield return new WaitForSeconds(0.8f);
        interval = 0.6f;
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        // This is the final scale. The loop's last pass clamps to it, and the assignment after the
        // loop sets it exactly anyway.
        float target = 1.4257f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
            float scale = Mathf.Lerp(0.0f,target, diff / interval);
            toilet_water[0].color = new Color(1, 1, 1, alpha);
            toilet_water[0].transform.localScale = new Vector3(scale, scale, 1);
            yield return null;
        }
        toilet_water[0].transform.localScale = new Vector3(target, target, 1);
        yield return null;

        // Turned back on only after the regrow and one more frame, so CodeAction cannot restart
        // the sequence midway.
        toilet_code.collider2D.enabled = true;
    }
    /// <summary>
    /// 蓋が開いている演出
    /// </summary>
    private void CoverOn()
    {
        // Registered for Cover1. CoverOff, for Cover0, switches the two lid objects the other way.
        toilet_cover[0].SetActive(true);
        toilet_cover[1].SetActive(false);
    }
    /// <summary>
    /// 蓋が閉じている演出
    /// </summary>
    private void CoverOff()
    {
        toilet_cover[0].SetActive(false);
        toilet_cover[1].SetActive(true);
    }
    private void ChairUp()
    {

    }
    private void Chair2Up()
    {

    }
    private void TableUp()
    {

    }
    private void TableCenterUp()
    {

    }
    private void TableLeftUp()
    {

    }
    private void TableRightUp()
    {

    }
    private void TableTopUp()
    {

    }
    private void TrushUp()
    {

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

    }
    private void Bed_B_Up()
    {

    }
    private void Bed_T_Up()
    {

    }
    private void HoleUp()
    {

    }
    private void PosterUp()
    {
        
    }
    private void PipeUpObjDisp()
    {

    }
    /// <summary>
    /// ギミックアイテム取得
    /// </summary>
    private void ItemGet0()
    {
        
    }
    /// <summary>
    /// ギミックアイテム取得
    /// </summary>
    private void ItemGet1()
    {

    }
    private void ItemGet2()
    {

    }
    /// <summary>
    /// 使用されているかチェック
    /// </summary>
    /// <param name="ItemBoxName"></param>
    private void GimmicItemUnUse(string ItemBoxName)
    {
    }
}
