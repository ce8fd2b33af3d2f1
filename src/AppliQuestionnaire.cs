/*
 * Connects the questionnaire buttons to the QuestionnaireBase actions. The send button turns the
 * answers from DataCreate into sex and age codes and posts them with the stored hash and the
 * Android OS code, then calls TransmissionEnd.
 */
using UnityEngine;
using System.Collections;

public class AppliQuestionnaire : UIQuestionnaire.QuestionnaireBase {


	/// <summary>
	/// イエスボタンOnClick関数
	/// </summary>
	public void OnAnswer(){
		AnswerButton ();
	}
	/// <summary>
	/// ノーボタンOnClick関数
	/// </summary>
	public void OnNoAnswer(){
		NoAnswerButton ();
	}
	/// <summary>
	/// あとでボタンOnClick関数
	/// </summary>
	public void OnLaterAnswer(){
		LaterAnswerButton ();
	}
	/// <summary>
	/// 送信ボタンOnClick関数
	/// </summary>
	public void OnTransmission(){
		string data = DataCreate ();
		Debug.Log("Data--->"+data);
		StartCoroutine ("ITransmission", data);
	}
	/// <summary>
	/// 閉じるボタンOnClick関数
	/// </summary>
	public void OnClose(){
		LaterAnswerButton ();
	}
	/// <summary>
	/// 送信
	/// </summary>
	/// <returns>The transmission.</returns>
	/// <param name="data">Data.</param>
	IEnumerator ITransmission(string data){
		yield return null;
		Debug.Log("Data--->"+data);
		//getデータ生成
		string[] _data = data.Split (new char[]{ '&' });
		string[] _sex = _data [0].Split (new char[]{ ',' });
		string[] _age = _data [1].Split (new char[]{ ',' });
		int sex = 0;
		int age = 0;
		for(int i = 0;i<_sex.Length;i++){
			if(_sex[i] == "1")
				sex = i+1;
		}
		for(int i = 0;i<_age.Length;i++){
			if(_age[i] == "1")
				age = i+1;
		}
		Debug.Log("sex == "+sex);
		Debug.Log("age == "+age);

		// Wwwformの生成
		WWWForm form = new WWWForm ();
		form.AddField("hash", PlayerPrefs.GetString ("hash"), System.Text.Encoding.UTF8);
		form.AddField("os", (int)AdSetting.OS.Android);
		form.AddField("sex", sex);
		form.AddField("age", age);

		// 送信処理
		string url = PublicMethod.StringBuild("http://adserver.example/escapeprison/", "clear_update.php");
		
		// Formのポスト
		using (WWW www = new WWW(url, form))
		{
			yield return www;
		}
		// Runs once the request finishes, whether or not it succeeded.
		TransmissionEnd ();
	}
}
