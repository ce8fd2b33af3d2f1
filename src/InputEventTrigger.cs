/*
 * Turns mouse input into gimmick presses once InitEnd has been called. In each frame, a new left
 * click spawns a pooled tap effect at the pointer and plays a touch sound. The pointer is then
 * tested against 2D colliders, and a hit on the tap layers with a GimmicEventBase gets ButtonDown.
 * DeviceTap applies the same test to each touch, and the release and drag handlers do nothing.
 */
using UnityEngine;

/// <summary>
/// タップ制御系.
/// </summary>
public class InputEventTrigger : MonoBehaviour
{
	// Assetコードは変更せずInspectorで値の設定を行う.
	public LayerMask taplayers;		// 触れるレイヤー.
	public Camera viewcamera;		// ワールドからスクリーンへの変換を行う.
	[SerializeField] 
	private GameObject tapprefab;	// タップポイントのエフェクト.
	
	private bool init = false;		// 初期化が終わったかどうか.
	
	/// <summary>
    /// 初期化終了の合図.
    /// </summary>
    public void InitEnd()
    {
        this.init = true;
    }
	
    // Update is called once per frame.
    void Update()
    {

        // Until InitEnd runs, input is ignored entirely.
        if (this.init)
        {
	        this.UpdateButton();
        }
    }

    /// <summary>
    /// ここのタップエフェクトを再生.
    /// </summary>
    public void TapEffect()
    {
        Vector3 pos = Vector3.zero;
        pos = this.viewcamera.ScreenToWorldPoint(Input.mousePosition);
        
       TouchBaseDestroy destroy = ObjectPool.GetGameObject(this.tapprefab).GetComponent<TouchBaseDestroy>();

        destroy.StartUp(pos, null);
        
        AudioController.Play("タッチ");
    }

    /// <summary>
    /// タップの判定.
    /// </summary>
    private void UpdateButton()
    {
        if (Input.GetMouseButtonDown(0))
        {
            this.TapEffect();
	    }
	    
	    this.MouseTap();
    }

    /// <summary>
    /// マウスのタップ判定.
    /// </summary>
    private void MouseTap()
    {
        Vector3 taporiginpos = this.viewcamera.ScreenToWorldPoint(Input.mousePosition);
        // OverlapPoint only gates the raycast: it accepts any collider, while the layer mask is
        // applied afterwards.
        Collider2D collider2d = Physics2D.OverlapPoint(taporiginpos);
        if (collider2d != null)
        {
            // A downward ray of infinite length from the pointer returns the first collider below
            // on taplayers, which may be a different object from the one overlapped.
            RaycastHit2D hit = Physics2D.Raycast(taporiginpos, -Vector2.up, Mathf.Infinity, this.taplayers);
            if (hit)
            {
		        // GetMouseButtonDown is checked first, so the press frame goes to ButtonDown.
		        // GetMouseButtonUp is reached only when the button is not held that frame.
		        if (Input.GetMouseButtonDown(0))
		        {
			        this.ButtonDown(hit.transform);
		        }
		        else if (Input.GetMouseButton(0))
		        {
			        this.ButtonMove(hit.transform);
		        }
		        else if (Input.GetMouseButtonUp(0))
		        {
			        this.ButtonUp(hit.transform);
		        }
            }
        }
    }

    /// <summary>
    /// 端末のタップ判定.
    /// </summary>
    private void DeviceTap()
    {
        int touchcount = Input.touches.Length;
        if (Input.touches.Length == 0)
        {
            return;
        }

        // Each touch is handled on its own, so several fingers can press different gimmicks in one
        // frame. Stationary and cancelled phases are ignored.
        for (int i = 0; i < touchcount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            Vector3 pos = this.viewcamera.ScreenToWorldPoint(touch.position);
            Collider2D collider2d = Physics2D.OverlapPoint(pos);
            if (collider2d != null)
            {
                RaycastHit2D hit = Physics2D.Raycast(pos, -Vector2.up, Mathf.Infinity, this.taplayers);
                if (hit)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        this.ButtonDown(hit.transform);
                    }
                    else if (touch.phase == TouchPhase.Moved)
                    {
                        this.ButtonMove(hit.transform);
                    }
                    else if (touch.phase == TouchPhase.Ended)
                    {
                        this.ButtonUp(hit.transform);
                    }
                }
            }
        }
    }

    private void ButtonDown(Transform other)
    {
	    // Objects hit without a GimmicEventBase are ignored.
	    if (other.gameObject.GetComponent<GimmicEventBase>())
	    {
		    // 部屋を移動するギミック
		    GimmicEventBase gimmic = other.gameObject.GetComponent<GimmicEventBase>();
		    gimmic.ButtonDown();
	    }
    }

    private void ButtonUp(Transform other)
    {
    }

    private void ButtonMove(Transform other)
    {

    }
}
