/*
 * Sets up one stage button from its GameObject name and saved progress: the name after its first
 * two characters is the stage number, shown as two digit sprites, and PlayerPrefs decide whether
 * it unlocks and shows the clear mark.
 */
using UnityEngine;

public class MyStageSelect : MonoBehaviour {

	private int StageNo;
	private UI2DSprite Stage;
	private UISprite Clear;
	private UISprite[] No = new UISprite[2];

	private Color White = new Color(1,1,1,1);

	void Awake () 
	{
		StageNo = int.Parse(gameObject.name.Substring(2));
		Stage = gameObject.GetComponent<UI2DSprite>();
		No[0] = gameObject.transform.FindChild("No0").GetComponent<UISprite>();
		No[1] = gameObject.transform.FindChild("No1").GetComponent<UISprite>();
			
		No[0].spriteName = ((StageNo/10)%10).ToString();
		No[1].spriteName = ((StageNo/1)%10).ToString();
		
		int ClearStageNo = PlayerPrefs.GetInt("ClearStageNo",0);
		if(ClearStageNo == 0){
			return;
		}
		
		// Stages up to one past the highest cleared one unlock, e.g. ClearStageNo 4 unlocks stages
		// 1 to 5.
		if(ClearStageNo + 1 >= StageNo)
		{		
			Stage.collider2D.enabled = true;
			Stage.color = White;
			No[0].color = White;
			No[1].color = White;
			gameObject.transform.FindChild("Rock").SetActive(false);
		}
		
		string clear = PlayerPrefs.GetString("ClearStage_"+StageNo,string.Empty);
		if(clear == "clear"){
			Clear = gameObject.transform.FindChild("Clear").GetComponent<UISprite>();
			Clear.enabled = true;
		}
	}
}
