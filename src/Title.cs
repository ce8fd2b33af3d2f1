/*
 * Drives the title screen. Start plays rain, shows the bottom banner, waits for the
 * DataTransmission log coroutine and the cover fade-out, then starts the looping thunder animation
 * and shows either the ActPackage display or activates the questionnaire. ThunderAnime flashes
 * each of the two Thunder sprites and fades it, then restarts itself. GoStage and GoStageSelect
 * fade the cover in over 0.25 s and load a scene, with ScreenFlg letting only the first run
 * through.
 */
using UnityEngine;
using System.Collections;

public class Title : MonoBehaviour {

	[SerializeField] private UI2DSprite[] Thunder;

	[SerializeField] private ActPackage actpackage;

	InstallCheckPlugin ic;
	string url;

	public AppliQuestionnaire answer;

	IEnumerator Start()
	{		
		AudioController.Play("雨");
		
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
	
		// Because the log coroutine is awaited, the fade-out and everything after it wait for the
		// server call to finish.
		yield return StartCoroutine(Singleton<DataTransmission>.Instance.logToServer());
		
		yield return StartCoroutine(FeadOut());


		StartCoroutine(ThunderAnime());
		if(actpackage.EnableDisplay() && !actpackage.ViewStat)
		{
			actpackage.Display();
		}
		else
		{
			AnswerCheck();	
		}
	}

	public void AnswerCheck()
	{
		answer.IsActive = true;
	}

	bool ScreenFlg;
	IEnumerator ThunderAnime()
	{
		yield return new WaitForSeconds(1);
		float interbal = 0.3f;
		AudioController.Play("雷");
		Thunder[0].color = new Color(1,1,1,1);
		yield return new WaitForSeconds(interbal);
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interbal){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1,0,diff/interbal);
			Thunder[0].color = new Color(1,1,1,alpha);
			yield return null;
		}
		yield return new WaitForSeconds(5);
		Thunder[1].color = new Color(1,1,1,1);
		yield return new WaitForSeconds(interbal);
		
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while(diff <= interbal){
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1,0,diff/interbal);
			Thunder[1].color = new Color(1,1,1,alpha);
			yield return null;
		}
		yield return new WaitForSeconds(8);
		// One cycle is 1 s, a 0.3 s flash and 0.3 s fade, 5 s, another 0.6 s of flash and fade,
		// then 8 s, about 15.2 s before the next cycle starts as a new coroutine.
		StartCoroutine(ThunderAnime());
	}

	

	public void GoStage()
	{
		AudioController.Play("ボタン");
		StartCoroutine(FeadIn("st1"));
	}
	
	public void GoStageSelect()
	{
		AudioController.Play("ボタン");
		StartCoroutine(FeadIn("StageSelect"));
	}

	[SerializeField] private UISprite FeadOutBG;
	
	IEnumerator FeadIn(string SeceneName)
	{

		// Only the first tap of GoStage or GoStageSelect fades and loads.
		if(ScreenFlg){ yield break; }
		// ScreenFlg is set before the first yield, so a tap during the fade stops at the check
		// above.
		ScreenFlg = true;
		FeadOutBG.SetActive(true);

		float starttime = Time.timeSinceLevelLoad;
		float dif = Time.timeSinceLevelLoad - starttime;
		float interbal = 0.25f;
		
		while(dif <= interbal){
			
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(0,1,dif/interbal);
			
			FeadOutBG.SetColor(alpha);
			
			yield return null;
		}
		Application.LoadLevel(SeceneName);
	}

	
	IEnumerator FeadOut()
	{
		float starttime = Time.timeSinceLevelLoad;
		float dif = Time.timeSinceLevelLoad - starttime;
		float interbal = 0.25f;
		
		while(dif <= interbal){
			
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1,0,dif/interbal);
			
			FeadOutBG.SetColor(alpha);
			
			yield return null;
		}
		FeadOutBG.SetActive(false);
		yield return null;
	}
}
