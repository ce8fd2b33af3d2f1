/*
 * AnimationStart plays the Trush animation; AnimationEnd stops it, deactivates every object in obj
 * and then sends TrushAnimeEnd to GM.
 */
using UnityEngine;

public class st20_TrushAnime : MonoBehaviour {

	[SerializeField]private GameObject GM;
	[SerializeField]private Animation Trush;
	[SerializeField]private GameObject[] obj;

	// Use this for initialization
	void Start () {
	}
	
	public void AnimationStart(){
		Trush.Play();
	}

	public void AnimationEnd(){
		Trush.Stop();
		for (int i = 0; i < obj.Length; i++) {
			obj[i].SetActive(false);
		}
		GM.SendMessage("TrushAnimeEnd");
	}
}
