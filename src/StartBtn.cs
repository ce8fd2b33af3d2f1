using UnityEngine;
using System.Collections;

public class StartBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Waits one second, then loads scene "1st"; nothing in this class starts it.
	/// </summary>
	IEnumerator StartGame()
	{
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("1st");
	}
}
