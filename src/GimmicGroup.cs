/*
 * Tracks the gimmick label objects that are direct children of this object and the ObjGroup event
 * holders below it. Awake collects the ObjGroups in name order from children and grandchildren, so
 * GetGimmicEvent can find an event by object name. Start hides every child and reads the stage
 * name. GimmicUnDisp hides all labels, RedisplayCheck records which label was showing, and
 * Redisplay turns that label back on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GimmicGroup : MonoBehaviour {
	// ゲームマネージャー取得用
	private GameObject GameManager;
	
	private string GimmicUpName = string.Empty;
	
	// NGUIフォルダ以下NGUIManager
	[SerializeField]
	private NGUIManager UI;

	public GameObject[] GimmicObj;
	private string StageName = string.Empty;
	private List<ObjGroup> obj_group = new List<ObjGroup>();

	/// ギミック表示ステータスチェック
	public bool RedisplayCheck()
	{
		// ギミック表示の戻し用
		for (int i = 0; i < GimmicObj.Length; i++)
		{
			// When several children are active, the last one in child order wins. If none is
			// active, the name from an earlier call stays.
			if (GimmicObj[i].activeSelf)
			{
				GimmicUpName = GimmicObj[i].name;
			}
		}

		// Some label names are swapped for another name before being stored; for example, "Chair2"
		// becomes "Chair", so Redisplay activates the child with that other name and this returns
		// true. Any name not listed returns false but is still stored.
		if (GimmicUpName == "TableLeft" ||GimmicUpName == "TableRight" || GimmicUpName == "TableTop" || GimmicUpName == "TableCenter")
		{
			GimmicUpName = "Table";
			return true;
		}
		if (GimmicUpName == "Chair2")
		{
			GimmicUpName = "Chair";
			return true;
		}
		if (GimmicUpName == "PipeUp")
		{
			GimmicUpName = "Pipe";
			return true;
		}
		if (GimmicUpName == "st4Zoo")
		{
			GimmicUpName = "Poster";
			return true;
		}
		if (GimmicUpName == "Modify_grass")
		{
			GimmicUpName = "Poster";
			return true;
		}
		if (GimmicUpName == "KeyBook")
		{
			GimmicUpName = "TableTop";
			return true;
		}
		return false;
	}

	// ギミック表示の戻し
	public void Redisplay()
	{
		for (int i = 0; i < GimmicObj.Length; i++)
		{
			if (GimmicObj[i].name == GimmicUpName)
			{
				GimmicObj[i].SetActive(true);
				// Clearing the name after the match means a second Redisplay call shows nothing
				// until RedisplayCheck runs again.
				GimmicUpName = string.Empty;
			}
		}
		UI.GimmicDisp();
	}

	// ギミック文字のアンチ表示
	public void GimmicUnDisp()
	{

		for (int i = 0; i < GimmicObj.Length; i++)
		{
			// ギミックが有効の場合
			if (GimmicObj[i].activeSelf)
			{
				if (GimmicObj[i].name == "Tenkey")
				{
					// StageName is the scene name without its first two characters, so these
					// checks compare against that remainder.
					if (StageName == "19" || StageName == "17" || StageName == "23" || StageName == "22" || StageName == "25")  
					{
						this.GameManager.SendMessage("GimmicUnDisp");
					}
				}
				if (GimmicObj[i].name == "Trush" && StageName == "20") 
				{
					this.GameManager.SendMessage("GimmicUnDisp");
				}
				GimmicObj[i].SetActive(false);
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
    
    private void Awake()
    {
        // 自身の持つイベント.
        foreach (Transform obj in this.transform.Cast<Transform>().OrderBy(t => t.name))
        {
            // 登録.
            ObjGroup objgroup = obj.GetComponent<ObjGroup>();
            if(objgroup != null)
            {
                // Contains stops an ObjGroup from being added twice, and the name ordering decides
                // which event GetGimmicEvent finds first.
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
    void Start ()
	{
		GimmicObj = new GameObject[transform.childCount];
		for (int i = 0; i < GimmicObj.Length; i++)
		{
			GimmicObj[i] = transform.GetChild(i).gameObject;
			GimmicObj[i].SetActive(false);
		}
		// ステージ名
		StageName = Application.loadedLevelName.Substring(2);
		// ゲームマネージャー取得
		this.GameManager = GameObject.Find("GameManager");
	}

    /// <summary>
    /// イベント登録系.
    /// </summary>
    public GimmicEventBase GetGimmicEvent(string name)
    {
        for (int i = 0; i < this.obj_group.Count; i++)
        {
            for(int j = 0; j < this.obj_group[i].eventlist.Count; j++)
            {
                if(this.obj_group[i].eventlist[j].name == name)
                {
                    return this.obj_group[i].eventlist[j];
                }
            }
        }
        return null;
    }
}
