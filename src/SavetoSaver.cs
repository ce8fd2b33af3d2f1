/*
 * Records a stage clear for the loaded scene, whose name after its first two characters is the
 * stage number. StageSave raises ClearStageNo only when this stage is higher, marks the stage as
 * cleared, and posts the stage with the stored hash to the server.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class SavetoSaver : MonoBehaviour {

	private string StageNo;

	void Start () {
		StageNo = Application.loadedLevelName.Substring(2);
	}

	public void StageSave(){
		int ClearStageNo = PlayerPrefs.GetInt("ClearStageNo",0);
		int StNo = int.Parse(StageNo);
		if(StNo > ClearStageNo)
		{
			PlayerPrefs.SetInt("ClearStageNo",StNo);
		}

		PlayerPrefs.SetString("ClearStage_"+StageNo,"clear");

		StartCoroutine(logToServer());

	}

	private IEnumerator logToServer() {
		
		WWWForm form = new WWWForm();
		form.AddField("hash", PlayerPrefs.GetString("hash"), Encoding.UTF8);
		form.AddField("os", (int)AdSetting.OS.Android);
		form.AddField("clearstage",StageNo);
		string url = "http://game-server.example/escapeprison/" + "clear_update.php";
		using (WWW www = new WWW(url, form)) {
			
			yield return www;
			try {

			} catch (System.Exception e) {
				Debug.LogWarning("エラー : " + e.Message);
			}
		}
	}
}
