/*
 * Shows one item box at a time among the direct children of this object. It also collects ObjGroup
 * event holders from children and grandchildren in name order for GetGimmicEvent. Start hides
 * every box and reads the stage name. GimmicItemDisp hides the current box, reporting its name to
 * the NGUIManager, then activates the box with the requested name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GimmicItemGroup : MonoBehaviour {
    // ゲームマネージャー取得用
    private GameObject GameManager;
	
    // ゲーム中の画面遷移にかかわるスクリプト格納用
    [SerializeField]
    private NGUIManager UI;
	
    //ギミック宝箱(アイテム取得用)
    public GameObject[] GimmicObj;
    private string GimmicUpName = string.Empty;
    private string StageName = string.Empty;
    private List<ObjGroup> obj_group = new List<ObjGroup>();

    /// ギミック表示
    public void GimmicItemDisp(string ItemBoxName)
    {
        // Because every active box is hidden first, a request for the box already showing hides it
        // and then shows it again.
        GimmicItemUnDisp();
        for (int i = 0; i < GimmicObj.Length; i++)
        {
            if (GimmicObj[i].activeSelf == false && ItemBoxName == GimmicObj[i].name)
            {
                if (GimmicObj[i].name == "item_box_book_02" && StageName == "19") 
                {
                    this.GameManager.SendMessage("GimmicItemDisp");
                }
				GimmicObj[i].SetActive(true);
                // Stops at the first child with that name; if none matches, every box stays
                // hidden.
                break;
            }
        }
    }

    // ギミック文字のアンチ表示
    public void GimmicItemUnDisp()
    {
        for (int i = 0; i < GimmicObj.Length; i++)
        {
            // ギミックが有効の場合
            if (GimmicObj[i].activeSelf)
            {
                // ギミック表示中なしに
                GimmicObj[i].SetActive(false);
                
                // The name is reported after the box is hidden, once for each box that was active.
                UI.GimmicItemName(GimmicObj[i].name);
            }
        }
    }

    /// <summary>
    /// 管理すべきイベントリストを返す.
    /// </summary>
    public List<ObjGroup> eventlist
    {
        get
        {
            return this.obj_group;
        }
    }

    /// <summary>
    /// Runs before Start, so GetGimmicEvent lookups made from other scripts' Start already see the
    /// collected groups.
    /// </summary>
    private void Awake()
    {
        // 自身の持つイベント.
        foreach (Transform obj in this.transform.Cast<Transform>().OrderBy(t => t.name))
        {
            // 登録.
            ObjGroup objgroup = obj.GetComponent<ObjGroup>();
            if (objgroup != null)
            {
                if (!this.obj_group.Contains(objgroup))
                {
                    this.obj_group.Add(objgroup);
                }
            }

            // 子階層もチェック.
            foreach (Transform childobj in obj.Cast<Transform>().OrderBy(t => t.name))
            {
                // 登録.
                objgroup = childobj.GetComponent<ObjGroup>();
                if (objgroup != null)
                {
                    if (!this.obj_group.Contains(objgroup))
                    {
                        this.obj_group.Add(objgroup);
                    }
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        GimmicObj = new GameObject[transform.childCount];
        for (int i = 0; i < GimmicObj.Length; i++)
        {
            GimmicObj[i] = transform.GetChild(i).gameObject;
            GimmicObj[i].SetActive(false);
        }
        // ステージ名
        StageName = Application.loadedLevelName.Substring(2);
        // GameManager is looked up only on this stage, the only one on which GimmicItemDisp sends
        // it a message.
        if (StageName == "19") 
        {
            // ゲームマネージャー取得
            this.GameManager = GameObject.Find("GameManager");
        }
    }

    /// <summary>
    /// イベント登録系.
    /// </summary>
    public GimmicEventBase GetGimmicEvent(string name)
    {
        // Returns the first matching event in name order, or null.
        for (int i = 0; i < this.obj_group.Count; i++)
        {
            for (int j = 0; j < this.obj_group[i].eventlist.Count; j++)
            {
                if (this.obj_group[i].eventlist[j].name == name)
                {
                    return this.obj_group[i].eventlist[j];
                }
            }
        }
        return null;
    }
}
