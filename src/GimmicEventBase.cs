/*
 * Runs the press and release callbacks that other scripts assign to a tappable gimmick. A press
 * plays the ButtonTweenScale effect if one is present and runs DownEvent. When a label object is
 * set, the press then swaps the shown label through the GimmicGroup found on the "Gimmic" object.
 */
using UnityEngine;
using System;

public class GimmicEventBase : MonoBehaviour
{

	// NGUIフォルダ以下NGUIManager
	private NGUIManager UI;
	
	//全ギミック表示非表示
	private GimmicGroup gimmic;
	
	// ギミック文字表示.
	[SerializeField]
	private GameObject UpObj;


    public System.Action DownEvent { get; set; }
    public System.Action UpEvent { get; set; }

    protected virtual void Awake()
    {
	}

    protected virtual void Start()
    {
	    gimmic = GameObject.Find("Gimmic").GetComponent<GimmicGroup>();

    }

    /// <summary>
    /// ギミックのクリック.
    /// </summary>
    public virtual void ButtonDown()
    {
	ButtonTweenScale bts = this.gameObject.GetComponent<ButtonTweenScale>();
	if(bts != null)
	{
		bts.StarUp();
	}
	    if (this.DownEvent != null)
	    {
		    this.DownEvent();
    		
		    // ギミック文字表示.
		    if (this.UpObj != null)
		    {
			    // Hiding every label first leaves only this one showing.
			    gimmic.GimmicUnDisp();
			    this.UpObj.SetActive(true);
			Singleton<NGUIManager>.Instance.GimmicDisp();
		    }
	    }
    }

    /// <summary>
    /// ギミックを上げた時.
    /// </summary>
    public virtual void ButtonUp()
    {
	    if (this.UpEvent != null)
	    {
		    this.UpEvent();
	    }
    }
}
