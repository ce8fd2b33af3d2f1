using UnityEngine;
using System.Collections;

/// <summary>
/// ゲーム管理.
/// </summary>
public class GameManager : MonoBehaviour
{
	[SerializeField] private GimmicGroup gimmic_group;    // 黒系ギミック
	[SerializeField] private StageGroup stage_group;      // 旧系ギミック

    // 洗面台.
    [SerializeField] private GameObject sink_tap;
    [SerializeField] private GameObject[] sink_cap;
    [SerializeField] private GameObject sink_water;
    [SerializeField] private SpriteRenderer sink_cap_sprite;
    // トイレ部屋.
    [SerializeField] private GameObject toilet_code;
    [SerializeField] private GameObject[] toilet_cover;
    [SerializeField] private SpriteRenderer[] toilet_water;
    [SerializeField] private GameObject tank_cover;
    private Vector3 tank_coverpos;
    // ベットルーム.
    [SerializeField] private SpriteRenderer[] bed_sheets;
    [SerializeField] private GameObject bed_pillow;
    private Vector3 bed_pillowpos;
    // ハード倉庫かだ.
    [SerializeField] private GameObject hole;
    [SerializeField] private GameObject hole_cover;

    // 洗面受け取り判定.
    private bool[] waterEarn = new bool[2];

    // Use this for initialization
    private void Start ()
    {
		//旧ギミックのイベント登録.
		this.stage_group.GetGimmicEvent("Chair").DownEvent = this.ChairUp;
		this.stage_group.GetGimmicEvent("Table").DownEvent = this.TableUp;
		this.stage_group.GetGimmicEvent("Trush").DownEvent = this.TrushUp;
		this.stage_group.GetGimmicEvent("Sink").DownEvent = this.SinkUp;
		this.stage_group.GetGimmicEvent("Toilet").DownEvent = this.ToiletUp;
		this.stage_group.GetGimmicEvent("Tank").DownEvent = this.TankUp;
		this.stage_group.GetGimmicEvent("Pipe").DownEvent = this.PipeUp;
		this.stage_group.GetGimmicEvent("Window").DownEvent = this.WindowUp;
		this.stage_group.GetGimmicEvent("Bed_B").DownEvent = this.Bed_B_Up;
		this.stage_group.GetGimmicEvent("Bed_T").DownEvent = this.Bed_T_Up;
        this.stage_group.GetGimmicEvent("Pillow").DownEvent = this.PillowAction;
		this.stage_group.GetGimmicEvent("Hole").DownEvent = this.HoleUp;
		this.stage_group.GetGimmicEvent("Poster").DownEvent = this.PosterUp;
		
		// 黒ギミックのイベント登録.
		this.gimmic_group.GetGimmicEvent("Chair2").DownEvent = this.Chair2Up;
		this.gimmic_group.GetGimmicEvent("TableCenter").DownEvent = this.TableCenterUp;
		this.gimmic_group.GetGimmicEvent("TableLeft").DownEvent = this.TableLeftUp;
		this.gimmic_group.GetGimmicEvent("TableRight").DownEvent = this.TableRightUp;
		this.gimmic_group.GetGimmicEvent("TableTop").DownEvent = this.TableTopUp;		
		
		// 洗面台.
		this.gimmic_group.GetGimmicEvent("Tap").DownEvent = this.TapAction;
        this.gimmic_group.GetGimmicEvent("Cap0").DownEvent = this.ShinkCapOff;
        this.gimmic_group.GetGimmicEvent("Cap1").DownEvent = this.ShinkCapOn;

        // トイレ部屋.
        this.gimmic_group.GetGimmicEvent("Code").DownEvent = this.CodeAction;
        this.gimmic_group.GetGimmicEvent("Cover0").DownEvent = this.CoverOff;
        this.gimmic_group.GetGimmicEvent("Cover1").DownEvent = this.CoverOn;
        this.gimmic_group.GetGimmicEvent("TankCover").DownEvent = this.TankCoverAction;

        // ベットルーム.
        this.gimmic_group.GetGimmicEvent("Sheet0").DownEvent = this.BedSheetsOn;
        this.gimmic_group.GetGimmicEvent("Sheet1").DownEvent = this.BedSheetsOff;

        // ハード倉庫.
        this.gimmic_group.GetGimmicEvent("HoleCover").DownEvent = this.HoleCoverTap;

        // 初期状態.
        this.sink_cap[0].SetActive(false);
	    this.sink_water.SetActive(false);
        this.toilet_cover[0].SetActive(false);
        this.tank_coverpos = this.tank_cover.transform.localPosition;
        this.bed_sheets[1].SetActive(false);
        this.bed_pillowpos = this.bed_pillow.transform.localPosition;
        this.hole.SetActive(false);
    }

    /// <summary>
    /// ハード倉庫かだ.
    /// </summary>
    private void HoleCoverTap()
    {
        this.hole_cover.SetActive(false);
        this.hole.SetActive(true);
    }

    /// <summary>
    /// 枕タップ.
    /// </summary>
    private void PillowAction()
    {
        if (this.bed_pillowpos == this.bed_pillow.transform.localPosition)
        {
            Vector3 temp = this.bed_pillow.transform.localPosition;
            temp.y = 3.7f;
            this.bed_pillow.transform.localPosition = temp;
        }
        else
        {
            this.bed_pillow.transform.localPosition = this.bed_pillowpos;
        }
    }

    /// <summary>
    /// ベットシーツのオン.
    /// </summary>
    private void BedSheetsOn()
    {
        this.bed_sheets[0].SetActive(false);
        this.bed_sheets[1].SetActive(true);
    }

    /// <summary>
    /// ベットシーツのオフ.
    /// </summary>
    private void BedSheetsOff()
    {
        this.bed_sheets[0].SetActive(true);
        this.bed_sheets[1].SetActive(false);
    }

    /// <summary>
    /// 水輪獲得ギミック  フタあけ.
    /// </summary>
    private void TankCoverAction()
    {
        // 初期位置と等しい場合
        if (this.tank_coverpos == this.tank_cover.transform.localPosition)
        {
            Vector3 temp = this.tank_cover.transform.localPosition;
            temp.y = 1.58f;
            this.tank_cover.transform.localPosition = temp;
            this.tank_cover.transform.localRotation = Quaternion.Euler(0.0f,0.0f,355.0f);
        }
        // 開いている場合
        else
        {
            this.tank_cover.transform.localPosition = this.tank_coverpos;
            this.tank_cover.transform.localRotation = Quaternion.Euler(0.0f, 0.0f,0.0f);
        }
    }

    /// <summary>
    /// 蛇口をタップした時の処理
    /// </summary>
    private void TapAction()
    {	
        // 水が出ている場合.
	    if (this.sink_water.activeSelf)
	    {
	        this.sink_water.SetActive(false);
	        this.waterEarn[0] = false;
	        StartCoroutine(this.WaterEarnCheck());
	    }
	    // 水が止まっている場合.
	    else
	    {
	        this.sink_water.SetActive(true);
	        this.waterEarn[0] = true;
	        StartCoroutine(this.WaterEarnCheck());
	    }
    }

    /// <summary>
    /// 洗面台キャップのオン.
    /// </summary>
    private void ShinkCapOn()
    {
        this.sink_cap[0].SetActive(true);
        this.sink_cap[1].SetActive(false);
        this.waterEarn[1] = true;
        StartCoroutine(this.WaterEarnCheck());
    }

    /// <summary>
    /// 洗面台キャップのオフ.
    /// </summary>
    private void ShinkCapOff()
    {
        this.sink_cap[0].SetActive(false);
        this.sink_cap[1].SetActive(true);
        this.waterEarn[1] = false;
        StartCoroutine(this.WaterEarnCheck());
    }

    private IEnumerator WaterEarnCheck()
    {
        if (this.waterEarn[0] && this.waterEarn[1])
        {
            if (this.sink_cap_sprite.color.a == 0.0f)
            {
                // 無効化.
                this.sink_tap.collider2D.enabled = false;
                this.sink_cap[0].collider2D.enabled = false;
                this.sink_cap[1].collider2D.enabled = false;

                float starttime = Time.timeSinceLevelLoad;
                float diff = Time.timeSinceLevelLoad - starttime;
                float interval = 1.0f;
                while (diff <= interval)
                {
                    diff = Time.timeSinceLevelLoad - starttime;
                    float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
                     this.sink_cap_sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);
                    yield return null;
                }

                // 有効化.
                this.sink_tap.collider2D.enabled = true;
                this.sink_cap[0].collider2D.enabled = true;
                this.sink_cap[1].collider2D.enabled = true;
            }
        }
        else
        {
            if (!this.waterEarn[1])
            {
                if (this.sink_cap_sprite.color.a == 1.0f)
                {

                    // 無効化.
                    this.sink_tap.collider2D.enabled = false;
                    this.sink_cap[0].collider2D.enabled = false;
                    this.sink_cap[1].collider2D.enabled = false;

                    float starttime = Time.timeSinceLevelLoad;
                    float diff = Time.timeSinceLevelLoad - starttime;
                    float interval = 1.0f;
                    while (diff <= interval)
                    {
                        diff = Time.timeSinceLevelLoad - starttime;
                        float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
                        this.sink_cap_sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);
                        yield return null;
                    }

                    // 有効化.
                    this.sink_tap.collider2D.enabled = true;
                    this.sink_cap[0].collider2D.enabled = true;
                    this.sink_cap[1].collider2D.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// トイレ部屋 配線
    /// </summary>
    private void CodeAction()
    {
        StartCoroutine(this.ToiletCodeScale());
        StartCoroutine(this.ToiletWaterAnime());
    }

    /// <summary>
    /// トイレの配線の拡大・縮小.
    /// </summary>
    /// <returns></returns>
    private IEnumerator ToiletCodeScale()
    {
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.05f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float value = Mathf.Lerp(1.0f, 1.02f, diff / interval);
            this.toilet_code.transform.localScale = new Vector3(value, value, 1.0f);
            yield return null;
        }

        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float value = Mathf.Lerp(1.02f, 1.0f, diff / interval);
            this.toilet_code.transform.localScale = new Vector3(value, value, 1.0f);
            yield return null;
        }
    }

    /// <summary>
    /// 便器に水をためる.
    /// </summary>
    /// <returns></returns>
    private IEnumerator ToiletWaterAnime()
    {
        // 無効化.
        this.toilet_code.collider2D.enabled = false;

	    float starttime = Time.timeSinceLevelLoad;
	    float diff = Time.timeSinceLevelLoad - starttime;
	    float interval = 0.5f;
	    while (diff <= interval)
	    {
	        diff = Time.timeSinceLevelLoad - starttime;
	        float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
	        this.toilet_water[1].color = new Color(1.0f, 1.0f, 1.0f, alpha);
	        yield return null;
	    }
	    yield return new WaitForSeconds(interval);

	    interval = 1.5f;
	    starttime = Time.timeSinceLevelLoad;
	    diff = Time.timeSinceLevelLoad - starttime;
	    while (diff <= interval)
	    {
	        diff = Time.timeSinceLevelLoad - starttime;
	        float alpha = Mathf.Lerp(1.0f, 0.0f, diff / interval);
	        this.toilet_water[0].color = new Color(1.0f, 1.0f, 1.0f, alpha);
	        this.toilet_water[1].color = new Color(1.0f, 1.0f, 1.0f, alpha);
	        yield return null;
	    }
	    yield return new WaitForSeconds(0.5f);

	    interval = 1.0f;
	    starttime = Time.timeSinceLevelLoad;
	    diff = Time.timeSinceLevelLoad - starttime;
	    while (diff <= interval)
	    {
	        diff = Time.timeSinceLevelLoad - starttime;
	        float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
	        this.toilet_water[0].color = new Color(1.0f, 1.0f, 1.0f, alpha);
	        yield return null;
	    }
	    yield return null;

        // 有効化.
        this.toilet_code.collider2D.enabled = true;
	}

    /// <summary>
    /// トイレのフタをオン状態へ.
    /// </summary>
    private void CoverOn()
    {
        this.toilet_cover[0].SetActive(true);
        this.toilet_cover[1].SetActive(false);
    }

    /// <summary>
    /// トイレのフタをオフ状態へ.
    /// </summary>
    private void CoverOff()
    {
        this.toilet_cover[0].SetActive(false);
        this.toilet_cover[1].SetActive(true);
    }

	/// <summary>
	/// アイテム獲得情報.
	/// </summary>
	public void ItemGet(GameObject obj)
	{
		Debug.Log("ItemGet");
	}
	
	//*******************************************************************************.
	// 旧ギミックイベント.
	//*******************************************************************************.

	//イス.
	private void ChairUp()
	{
		#if LOG
		Debug.Log("ChairUp");
        #endif
    }
	
	// 黒ギミックのイス.
	private void Chair2Up()
	{
		#if LOG
		Debug.Log("Chair2Up");
        #endif
    }
	
	//机.
	private void TableUp()
	{
		#if LOG
		Debug.Log("TableUp");
        #endif
    }
	
	// 黒ギミックのメインテーブル.
	private void TableCenterUp()
	{
		#if LOG
		Debug.Log("TableCenterUp");
        #endif
    }
	
	// 黒ギミックのテーブル左.
	private void TableLeftUp()
	{
		#if LOG
		Debug.Log("TableLeftUp");
        #endif
    }
	
	// 黒ギミックのテーブル右.
	private void TableRightUp()
	{
		#if LOG
		Debug.Log("TableRightUp");
        #endif
    }
	
	//黒ギミックのテーブル奥.
	private void TableTopUp()
	{
		#if LOG
		Debug.Log("TableTopUp");
        #endif
    }
	
	//ゴミ箱.
	private void TrushUp()
	{
		#if LOG
		Debug.Log("TrushUp");
        #endif
    }
	
	//シンク.
	private void SinkUp()
	{
		#if LOG
		Debug.Log("SinkUp");
        #endif
    }
	
	//トイレ.
	private void ToiletUp()
	{
		#if LOG
		Debug.Log("ToiletUp");
        #endif
    }

	//トイレ上部の水タンク.
	private void TankUp()
	{
		#if LOG
		Debug.Log("TankUp");
        #endif
    }
	
	//パイプ.
	private void PipeUp()
	{
		#if LOG
		Debug.Log("PipeUp");
        #endif
    }

	//鉄格子.
	private void WindowUp()
	{
		#if LOG
		Debug.Log("WindowUp");
        #endif
    }
	
	//ベット(シーツ前).
	private void Bed_B_Up()
	{
		#if LOG
		Debug.Log("Bed_B_Up");
        #endif
    }

	//ベット(シーツ後ろ).
	private void Bed_T_Up()
	{
		#if LOG
		Debug.Log("Bed_T_Up");
        #endif
    }
	
	//穴.
	private void HoleUp()
	{
		#if LOG
		Debug.Log("HoleUp");
        #endif
    }
	
	//ポスター.
	private void PosterUp()
	{
		#if LOG
		Debug.Log("PosterUp");
        #endif
    }
}
