/*
 * Runs one escape-room stage by binding tap handlers on two gimmick groups to methods that toggle
 * scene objects, play sounds and show text through the UI manager. Start wires every handler, sets
 * the starting scene state and restores hidden objects saved in PlayerPrefs. Puzzle state lives in
 * fields: the sink coroutine reads the waterEarn flags, the dial handlers write ClearNum, and
 * ClearCheck compares it with AnswerNum to set ClearFlg. DoorTap reads ClearFlg to pick the door
 * animation, and a tap on the revealed Clear object saves the stage and shows the end ads.
 */
using System.Collections;
using UnityEngine;

public class GM_St3 : MonoBehaviour
{

[SerializeField]
NGUIManager ui;
[SerializeField]
GimmicGroup gimmic_group;
[SerializeField]
StageGroup stage_group;

[SerializeField]
GameObject sink_tap;        //蛇口
[SerializeField]
GameObject[] sink_cap;      //フタ
[SerializeField]
GameObject sink_water;      //流れる水
[SerializeField]
SpriteRenderer sink_cap_sprite;
[SerializeField]
GameObject toilet_code;     //トイレのタンクのコード
[SerializeField]
GameObject[] toilet_cover;  //トイレのフタ
[SerializeField]
SpriteRenderer[] toilet_water;  //トイレの水
[SerializeField]
GameObject tank_cover;      //トイレのタンクの蓋
/// <summary>
/// Starting local position of the tank lid, cached in Start; TankCoverAction treats any other
/// position as "open".
/// </summary>
Vector3 tank_coverpos;
[SerializeField]
SpriteRenderer[] bed_sheets;   //ベッドのシーツ
[SerializeField]
GameObject bed_pillow;      //枕
/// <summary>
/// Starting local position of the pillow, cached in Start and used by PillowAction the same way as
/// tank_coverpos.
/// </summary>
Vector3 bed_pillowpos;
[SerializeField]
GameObject hole;            //ベッド下の穴
[SerializeField]
GameObject hole_cover;      //上に乗ってるシーツ

[SerializeField]
NGUI_Toolbar_T toolT;       //NGUIツールバー

[SerializeField]
GameObject Clear;           //クリア用扉
[SerializeField]
Animation Door;             //出口
[SerializeField]
GameObject Tenkey;           //テンキー
[SerializeField]
tk2dSprite[] Dial;           //テンキーのダイヤル
[SerializeField]
tk2dSprite[] TenkeyLamp;     //テンキーのゴースト
[SerializeField]
GameObject ClearBtn;            //クリアボタン
/// <summary>
/// Set only by a correct ClearCheck; DoorTap plays the sliding animation instead of the refusal
/// only when this is true.
/// </summary>
bool ClearFlg;                  //解除フラグ
[SerializeField]
GameObject Item0;            //隠しオブジェクト
[SerializeField]
GameObject Item1;            //隠しアイテム
[SerializeField]
GameObject RainCoat;         //レインコート
[SerializeField]
GameObject Nail;             //釘
[SerializeField]
GameObject Pipe_B;           //大きいパイプ
[SerializeField]
GameObject PipeUpObj;        //調べるオブジェクト１００
[SerializeField]
GameObject[] BigPipeUp;      //付け替え後パイプ
[SerializeField]
GameObject HiddenItem;       //取得した隠しコスチューム
[SerializeField]
GameObject[] Hidden;         //隠していたオブジェクト

/// <summary>
/// Index 0 is true while the tap runs, index 1 is true while the sink cap is closed; WaterEarnCheck
/// fills the sink only when both are true.
/// </summary>
bool[] waterEarn = new bool[2];
[SerializeField]
GameObject Window;          //窓のガラス割れ

/// <summary>
/// Current digit of each of the three dials, each cycling 0 to 5.
/// </summary>
int[] ClearNum = new int[3] { 0, 0, 0 };        //テンキーの数字
/// <summary>
/// Code the dials must show for ClearCheck to succeed.
/// </summary>
int[] AnswerNum = new int[] { 0, 5, 4 };        //正解

private void Start()
{
    AudioController.Play("ステージ開始");

    if (Singleton<AdManager>.Instance != null)
    {
        Singleton<AdManager>.Instance.BannerShow("上段バナー");
        Singleton<AdManager>.Instance.BannerShow("下段バナー");
    }

    // Handler names are looked up by string, so each name must match a gimmick registered in its
    // group.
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
    stage_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;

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
    gimmic_group.GetGimmicEvent("Nail").DownEvent = NailDelete;
    gimmic_group.GetGimmicEvent("PipeUp").DownEvent = PipeUpObjDisp;
    gimmic_group.GetGimmicEvent("BigPipeUp0").DownEvent = BigPipeUp0Action;
    gimmic_group.GetGimmicEvent("BigPipeUp1").DownEvent = BigPipeUp1Action;
    gimmic_group.GetGimmicEvent("Dial0").DownEvent = TenkeyPush0;
    gimmic_group.GetGimmicEvent("Dial1").DownEvent = TenkeyPush1;
    gimmic_group.GetGimmicEvent("Dial2").DownEvent = TenkeyPush2;
    gimmic_group.GetGimmicEvent("ClearBtn").DownEvent = ClearCheck;
    gimmic_group.GetGimmicEvent("Green").DownEvent = PopUpDisp0;
    gimmic_group.GetGimmicEvent("Prison").DownEvent = PopUpDisp1;
    gimmic_group.GetGimmicEvent("Brain").DownEvent = PopUpDisp2;
    gimmic_group.GetGimmicEvent("Maze").DownEvent = PopUpDisp3;

    // Starting state: sink water off, the pillow and lid positions cached before any toggle can
    // move them, and the hole and repaired pipe hidden until revealed.
    sink_cap[0].SetActive(false);
    sink_water.SetActive(false);
    toilet_cover[0].SetActive(false);
    tank_coverpos = tank_cover.transform.localPosition;
    bed_sheets[1].SetActive(false);
    bed_pillowpos = bed_pillow.transform.localPosition;
    hole.SetActive(false);
    PipeUpObj.SetActive(false);
    BigPipeUp[1].SetActive(false);

    // A slot saved as "get" in an earlier session is shown again; any other value, including the
    // "none" default, leaves its active state as set in the scene.
    for (int i = 0; i < Hidden.Length; i++)
    {
        string itemGetStr = PlayerPrefs.GetString("HiddenItem_" + i, "none");
        if (itemGetStr == "get") { Hidden[i].SetActive(true); }
    }
}

//クリアコスチューム
private void PopUpDisp0() { PopUpDisp("Green"); }
private void PopUpDisp1() { PopUpDisp("Prison"); }
private void PopUpDisp2() { PopUpDisp("Brain"); }
private void PopUpDisp3() { PopUpDisp("Maze"); }

private void PopUpDisp(string app_name) { ui.BtnPopupPush(app_name); }

/// <summary>
/// The collider is turned off first so a second tap cannot start the save and ad sequence again.
/// </summary>
private void ClearTap()
{
    Clear.collider2D.enabled = false;
    StartCoroutine(ClearAnime());
}

/// <summary>
/// Sends StageSave to the object named SavetoSaver, waits 0.3 s, swaps the top banner for a
/// rectangle ad when an ad manager exists, then asks the UI for its rectangle display.
/// </summary>
private IEnumerator ClearAnime()
{
    Debug.Log("あとで乱数");
    GameObject.Find("SavetoSaver").SendMessage("StageSave");
    yield return new WaitForSeconds(0.3f);
    if (Singleton<AdManager>.Instance != null)
    {
        Singleton<AdManager>.Instance.BannerHide("上段バナー");
        Singleton<AdManager>.Instance.RectangleShow(string.Empty);
    }
    ui.RectangleDisp();
}

/// <summary>
/// The collider stays off after either animation; for the refusal path DoorCloseEnd turns it back
/// on.
/// </summary>
private void DoorTap()
{
    Door.gameObject.collider2D.enabled = false;
    if (ClearFlg) { Door.Play("DoorSlide"); AudioController.Play("ドアクリア"); }
    else { Door.Play("DoorNo"); ui.TextDisp(0); AudioController.Play("ドア揺らす"); }
}

/// <summary>
/// Stops the door animation and shows the Clear object, whose tap finishes the stage.
/// </summary>
private void DoorOpenEnd()
{
    Door.Stop();
    Clear.SetActive(true);
}

/// <summary>
/// Re-enables the tap that DoorTap disabled so the locked door can be tried again.
/// </summary>
private void DoorCloseEnd()
{
    Door.Stop();
    Door.gameObject.collider2D.enabled = true;
}

//テンキー
private void TenkeyPush0()
{
    AudioController.Play("テンキーボタン");
    ClearNum[0] = ClearNum[0] + 1;
    if (ClearNum[0] == 6) { ClearNum[0] = 0; }
    Dial[0].SetSprite("up_front_lock_btn_" + ClearNum[0]);
    Dial[3].SetSprite("up_front_lock_btn_" + ClearNum[0]);
}
/// <summary>
/// Same as TenkeyPush0 for dial 1, shown on Dial entries 1 and 4; from 0, five pushes reach the 5
/// that AnswerNum needs.
/// </summary>
private void TenkeyPush1()
{
    AudioController.Play("テンキーボタン");
    ClearNum[1] = ClearNum[1] + 1;
    if (ClearNum[1] == 6) { ClearNum[1] = 0; }
    Dial[1].SetSprite("up_front_lock_btn_" + ClearNum[1]);
    Dial[4].SetSprite("up_front_lock_btn_" + ClearNum[1]);
}
/// <summary>
/// Same as TenkeyPush0 for dial 2, shown on Dial entries 2 and 5; four pushes from 0 reach the
/// needed 4.
/// </summary>
private void TenkeyPush2()
{
    AudioController.Play("テンキーボタン");
    ClearNum[2] = ClearNum[2] + 1;
    if (ClearNum[2] == 6) { ClearNum[2] = 0; }
    Dial[2].SetSprite("up_front_lock_btn_" + ClearNum[2]);
    Dial[5].SetSprite("up_front_lock_btn_" + ClearNum[2]);
}

/// <summary>
/// Counts matching positions and succeeds only when all three match, e.g. ClearNum {0,5,4} gives
/// count 3; {0,5,3} gives 2 and plays the error sound.
/// </summary>
private void ClearCheck()
{
    int count = 0;
    for (int i = 0; i < ClearNum.Length; i++)
    {
        if (ClearNum[i] == AnswerNum[i]) { count = count + 1; }
    }

    if (count == ClearNum.Length)//正解なら
    {
        AudioController.Play("テンキークリア");
        Tenkey.collider2D.enabled = false;
        // Locks the keypad on success by disabling the colliders of every Dial entry that has one,
        // plus the keypad and its button, so the code cannot be changed after it is solved.
        for (int i = 0; i < Dial.Length; i++)
        {
            if (Dial[i].collider2D) { Dial[i].collider2D.enabled = false; }
        }
        TenkeyLamp[0].SetSprite("up_front_lock_lamp_green");
        TenkeyLamp[1].SetSprite("up_front_lock_lamp_off");
        TenkeyLamp[2].SetSprite("up_front_lock_lamp_green");
        TenkeyLamp[3].SetSprite("up_front_lock_lamp_off");
        ClearBtn.collider2D.enabled = false;
        ClearFlg = true;
    }
    else { AudioController.Play("テンキーエラー"); }
}

private void TenkeyUp()
{

}

//穴の表示
private void HoleCoverTap()
{
    ui.TextDisp(8);
    hole_cover.SetActive(false);
    hole.SetActive(true);
}

//枕
private void PillowAction()
{
    if (bed_pillowpos == bed_pillow.transform.localPosition)
    {
        Vector3 pos = bed_pillow.transform.localPosition;
        pos.y = 3.7f;
        bed_pillow.transform.localPosition = pos;
    }
    else { bed_pillow.transform.localPosition = bed_pillowpos; }
}

//ベッドのシーツ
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

//トイレのタンクのフタ
private void TankCoverAction()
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

//蛇口
private void TapAction()
{
    AudioController.Play("蛇口");
    if (sink_water.activeSelf) { sink_water.SetActive(false); waterEarn[0] = false; StartCoroutine(WaterEarnCheck()); }
    else { sink_water.SetActive(true); waterEarn[0] = true; StartCoroutine(WaterEarnCheck()); }
}
//フタを閉める
private void ShinkCapOn()
{
    AudioController.Play("シンクのフタ開閉");
    sink_cap[0].SetActive(true);
    sink_cap[1].SetActive(false);
    waterEarn[1] = true;
    StartCoroutine(WaterEarnCheck());
}
//フタを開ける
private void ShinkCapOff()
{
    AudioController.Play("シンクのフタ開閉");
    sink_cap[0].SetActive(false);
    sink_cap[1].SetActive(true);
    waterEarn[1] = false;
    StartCoroutine(WaterEarnCheck());
}

//水がたまっている状態でフタが閉まったら
private IEnumerator WaterEarnCheck()
{
    if (waterEarn[0] && waterEarn[1])
    {
        // Fills only from a fully empty state; the exact compare works because Mathf.Lerp clamps
        // its factor, so a finished fade ends on exactly 0 or 1.
        if (sink_cap_sprite.color.a == 0)
        {
            // Tap and cap taps are blocked during the fade so the flags cannot change halfway.
            sink_tap.collider2D.enabled = false;
            sink_cap[0].collider2D.enabled = false;
            sink_cap[1].collider2D.enabled = false;

            AudioController.Play("水たまる");
            float starttime = Time.timeSinceLevelLoad;
            float diff = Time.timeSinceLevelLoad - starttime;
            float interval = 1f;
            // The loop exits on the first frame where diff passes 1 s, and that frame already
            // wrote the clamped end alpha.
            while (diff <= interval)
            {
                diff = Time.timeSinceLevelLoad - starttime;
                float alpha = Mathf.Lerp(0f, 1f, diff / interval);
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
            float interval = 1f;
            while (diff <= interval)
            {
                diff = Time.timeSinceLevelLoad - starttime;
                float alpha = Mathf.Lerp(1f, 0f, diff / interval);
                sink_cap_sprite.color = new Color(1, 1, 1, alpha);
                yield return null;
            }

            sink_tap.collider2D.enabled = true;
            sink_cap[0].collider2D.enabled = true;
            sink_cap[1].collider2D.enabled = true;
        }
    }
}

//トイレのタンクのコードを引っ張った時
private void CodeAction()
{
    StartCoroutine(ToiletCodeScale());
    StartCoroutine(ToiletWaterAnime());
}

/// <summary>
/// Pulses the pull cord to 1.02 scale over 0.05 s and back to 1 over another 0.05 s.
/// </summary>
private IEnumerator ToiletCodeScale()
{
    float starttime = Time.timeSinceLevelLoad;
    float diff = Time.timeSinceLevelLoad - starttime;
    float interval = 0.05f;
    while (diff <= interval)
    {
        diff = Time.timeSinceLevelLoad - starttime;
        float value = Mathf.Lerp(1f, 1.02f, diff / interval);
        toilet_code.transform.localScale = new Vector3(value, value, 1);
        yield return null;
    }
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
/// Fades in toilet_water[1] over 0.5 s, holds 0.5 s, fades both sprites out over 1.5 s, waits 0.8
/// s, then grows toilet_water[0] from scale 0 to 1.4257 while fading it in over 0.6 s; the cord
/// stays disabled for the whole sequence, about 3.9 s.
/// </summary>
private IEnumerator ToiletWaterAnime()
{
    AudioController.Play("トイレの水流す");
    toilet_code.collider2D.enabled = false;
    float starttime = Time.timeSinceLevelLoad;
    float diff = Time.timeSinceLevelLoad - starttime;
    float interval = 0.5f;
    while (diff <= interval)
    {
        diff = Time.timeSinceLevelLoad - starttime;
        float alpha = Mathf.Lerp(0f, 1f, diff / interval);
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
        float alpha = Mathf.Lerp(1f, 0f, diff / interval);
        toilet_water[0].color = new Color(1, 1, 1, alpha);
        toilet_water[1].color = new Color(1, 1, 1, alpha);
        yield return null;
    }
    // Scale is zeroed so the last phase can grow the water from nothing.
    toilet_water[0].transform.localScale = Vector3.zero;
    yield return new WaitForSeconds(0.8f);
    interval = 0.6f;
    starttime = Time.timeSinceLevelLoad;
    diff = Time.timeSinceLevelLoad - starttime;
    float target = 1.4257f;
    while (diff <= interval)
    {
        diff = Time.timeSinceLevelLoad - starttime;
        float alpha = Mathf.Lerp(0f, 1f, diff / interval);
        float scale = Mathf.Lerp(0f, target, diff / interval);
        toilet_water[0].color = new Color(1, 1, 1, alpha);
        toilet_water[0].transform.localScale = new Vector3(scale, scale, 1);
        yield return null;
    }
    // Snaps to the exact target in case the last frame's Lerp left it short.
    toilet_water[0].transform.localScale = new Vector3(target, target, 1);
    yield return null;
    toilet_code.collider2D.enabled = true;
}

//トイレのフタ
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

//いす
private void ChairUp()
{

}

//いす裏
private void Chair2Up()
{
    AudioController.Play("いすアップ");
}

//机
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

//ゴミ箱
private void TrushUp()
{
    AudioController.Play("ゴミ箱アップ");
    ui.TextDisp(2);
}

//流し台
private void SinkUp()
{
}

//トイレ
private void ToiletUp()
{
}

//トイレタンク
private void TankUp()
{
}

//パイプ
private void PipeUp()
{
    // The message appears only before the nail is pulled, since NailDelete is what activates
    // PipeUpObj.
    if (!PipeUpObj.activeSelf) { ui.TextDisp(17); }
}

private void PipeUpObjDisp()
{

}

//窓
private void WindowUp()
{
    AudioController.Play("雨");
}

/// <summary>
/// Stops the rain sound whenever it plays while the Window object is inactive, checked every frame.
/// </summary>
private void Update()
{
    if (AudioController.IsPlaying("雨") && !Window.activeSelf) { AudioController.Stop("雨"); } 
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

//レインコートの下にあるアイテム
private void ItemGet0()
{
    Item0.SetActive(false);
    ui.ItemGet("item_box_flashlight");
    ui.TextDisp(19);
}

/// <summary>
/// Removes the coat and its item; the hidden costume animation and save run only the first time,
/// while HiddenItem_0 still reads its "none" default.
/// </summary>
private void ItemGet1()
{
    Item1.SetActive(false);
    RainCoat.SetActive(false);
    AudioController.Play("アイテムゲット");
    string itemGetStr = PlayerPrefs.GetString("HiddenItem_0", "none");
    if (itemGetStr == "none")
    {
        StartCoroutine(HiddenItemAnime());
        PlayerPrefs.SetString("HiddenItem_0", "get");
        Hidden[0].SetActive(true);
    }
}

//隠しアイテム出現アニメーション
private IEnumerator HiddenItemAnime()
{
    float starttime = Time.timeSinceLevelLoad;
    float diff = Time.timeSinceLevelLoad - starttime;
    float interval = 1f;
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
//釘
private void NailDelete()
{
    Nail.SetActive(false);
    Pipe_B.SetActive(false);
    PipeUpObj.SetActive(true);
    ui.TextDisp(18);
    AudioController.Play("蛇口");
}

//ボロボロのパイプをアイテムで直す時
private void BigPipeUp0Action()
{
    for (int i = 0; i < toolT.ItemPushFlg.Length; i++)
    {
        if (toolT.ItemPushFlg[i])
        {
            
            if (toolT.SpriteName[i] == "item_box_flashlight")//懐中電灯なら
            {

                BigPipeUp[0].SetActive(false);
                BigPipeUp[1].SetActive(true);
            }
        }
    }
}
//まともなパイプ
private void BigPipeUp1Action()
{
    
}
/// <summary>
/// Reverses BigPipeUp0Action for the flashlight item, showing the broken pipe again and hiding the
/// repaired one; other item names are ignored.
/// </summary>
private void GimmicItemUnUse(string ItemBoxName)
{
    if (ItemBoxName == "item_box_flashlight")//懐中電灯なら
    { 
            BigPipeUp[0].SetActive(true);
            BigPipeUp[1].SetActive(false);
    }
}

}
