using UnityEngine;
using System;
using System.Collections;
using System.Text;

/// <summary>
/// Sends the start log to the game server.
/// </summary>
public class DataTransmission : Singleton<DataTransmission>
{
	public IEnumerator logToServer()
	{
		// 端末を識別するハッシュ（初回に作る）
		if (string.IsNullOrEmpty(PlayerPrefs.GetString("hash")))
		{
			PlayerPrefs.SetString("hash", Guid.NewGuid().ToString("N"));
		}
		WWWForm form = new WWWForm();
		form.AddField("hash", PlayerPrefs.GetString("hash"), Encoding.UTF8);
		form.AddField("os", (int)AdSetting.OS.Android);
		string url = "http://game-server.example/escapeprison/" + "start_update.php";
		using (WWW www = new WWW(url, form))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("エラー : " + www.error);
			}
		}
	}
}
