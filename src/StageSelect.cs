/*
 * Runs the stage select screen: on start it shows both banners, marks the star for each hidden
 * item saved as got, and fades the cover sprite out. The arrow buttons move ScrollCnt through the
 * Stage array, center the scroller on that entry and hide the arrow at either end. SelectSecene
 * accepts only the first tap, then hides the banners, fades the cover in over 0.35 s and loads the
 * named scene. Returning from pause shows an interstitial.
 */
using UnityEngine;
using System.Collections;

public class StageSelect : MonoBehaviour {

	private int ScrollCnt;

	[SerializeField] private UICenterOnChild Child;
	[SerializeField] private Transform[] Stage;

	[SerializeField] private GameObject RightBtn;
	[SerializeField] private GameObject LeftBtn;

	[SerializeField] private UISprite[] Star;

	void Start () {
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		for (int i = 0; i < Star.Length; i++)
		{
			if(PlayerPrefs.GetString("HiddenItem_" + i,"none") == "get"){
				Star[i].spriteName = "hyde_item_check_02";
			}
		}
		StartCoroutine(FeadOut());
	}

	private bool ScreenFlg;
	public void ArrowBtnPush(string name)
	{
		AudioController.Play("ボタン");
		if(name == "RightBtn"){
			ScrollCnt++;
			// RightBtn hides on the last index, e.g. five stages hide it at 4, and LeftBtn hides
			// at 0; the index stays in range only because the arrow at each end is hidden.
			if(ScrollCnt == Stage.Length-1){
				RightBtn.SetActive(false);
			}
			if(LeftBtn.activeSelf == false){
				LeftBtn.SetActive(true);
			}
		}
		if(name == "LeftBtn"){
			ScrollCnt--;
			if(ScrollCnt == 0){
				LeftBtn.SetActive(false);
			}
			if(RightBtn.activeSelf == false){
				RightBtn.SetActive(true);
			}
		}
		Child.CenterOn(Stage[ScrollCnt]);
	}

	[SerializeField] private UISprite FeadOutBG;
	public void SelectSecene(string SeceneName)
	{
		if(ScreenFlg == false){
			AudioController.Play("ボタン");
			ScreenFlg = true;
			StartCoroutine(FeadIn(SeceneName));
		}
	}

	IEnumerator FeadIn(string SeceneName)
	{
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
		}

		
		FeadOutBG.SetActive(true);
		
		float starttime = Time.timeSinceLevelLoad;
		float dif = Time.timeSinceLevelLoad - starttime;
		float interbal = 0.35f;
		
		while(dif <= interbal){
			
			dif = Time.timeSinceLevelLoad - starttime;
			// On the last frame dif/interbal passes 1 and Lerp clamps it, so alpha ends at exactly
			// 1.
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
		float interbal = 0.35f;
		
		while(dif <= interbal){
			
			dif = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp(1,0,dif/interbal);
			
			FeadOutBG.SetColor(alpha);
			
			yield return null;
		}
		FeadOutBG.SetActive(false);
		yield return null;
	}

	void OnApplicationPause(bool Pause)
	{
		if(Pause == false)
		{
			if(Singleton<AdManager>.Instance != null)
			{
				Singleton<AdManager>.Instance.InterstitialShow();	
			}
			
		}
	}
}
