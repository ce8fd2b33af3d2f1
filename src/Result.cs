/*
 * Drives the result screen: Start shows two banner ads when an AdManager exists, reads the saved
 * result type and ReviewFin flag, shows True or Bad and starts a half-second fade from black. When
 * the fade ends, a "true" result opens ReviewPopUp only if ReviewFin is empty, while a "bad"
 * result opens PopUp, whose close handler then applies the same ReviewFin check. SceneChange fades
 * to black and loads a scene, the share buttons open Twitter or LINE, and returning from a pause
 * shows an interstitial ad.
 */
using UnityEngine;
using System.Collections;

public class Result : MonoBehaviour
{
    /// <summary>
    /// Set by the first SceneChange call, so later taps cannot start a second fade and load.
    /// </summary>
    private bool ScreenFlg;

    [SerializeField]
    GameObject True;

    [SerializeField]
    GameObject Bad;

    [SerializeField]
    UISprite FeadOutBG;

    [SerializeField]
    GameObject ReviewPopUp;

    [SerializeField]
    GameObject PopUp;

	string reviewfin = string.Empty;
	string resulttype = string.Empty;
	
    void Start()
    {
        if(Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow( "上段バナー" );
            Singleton<AdManager>.Instance.BannerShow( "下段バナー" );
        }

        reviewfin = PlayerPrefs.GetString( "ReviewFin" , string.Empty );
        // A missing ResultType counts as "bad"; any other value shows neither object and opens no
        // popup after the fade.
        resulttype = PlayerPrefs.GetString( "ResultType" , "bad" );

		if( resulttype == "true" )
		{
	        True.SetActive( true );
		}
		else if( resulttype == "bad" )
		{
	        Bad.SetActive( true );
		}

        StartCoroutine( FeadOut());
    }

    private IEnumerator FeadIn( string SeceneName )
    {
        // Starts fully transparent; alpha rises linearly over 0.5 s, e.g. 0.25 s in gives 0.5.
        FeadOutBG.color = new Color( 0f , 0f , 0f , 0f );
        FeadOutBG.SetActive( true );
        float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 0.5f;

        // The loop ends on the first frame past 0.5 s, where Lerp clamps alpha to 1, so the screen
        // is fully black before the load.
        while( dif <= interbal )
        {
            dif = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp( 0f , 1f , dif / interbal );
            FeadOutBG.SetColor( alpha );
            yield return null;
        }

        Application.LoadLevel( SeceneName );
        yield break;
    }

    private IEnumerator FeadOut()
    {

        yield return null;
        float starttime = Time.timeSinceLevelLoad;
        float dif = Time.timeSinceLevelLoad - starttime;
        float interbal = 0.5f;


        while( dif <= interbal )
        {
            dif = Time.timeSinceLevelLoad - starttime;
            // Mirror of FeadIn: alpha falls from 1 to 0 over 0.5 s, reaching 0 on the last pass.
            float alpha = Mathf.Lerp( 1f , 0f , dif / interbal );
            FeadOutBG.SetColor( alpha );

            yield return null;
        }

		if( resulttype == "true" )
		{
	       if( reviewfin == string.Empty )
        	{
	            ReviewPopUpDisp();
			}
		}
		else if( resulttype == "bad" )
		{
	        PopupDisp();
		}



        FeadOutBG.SetActive( false );

        yield return null;

    }

    public void PopupDisp()
    {
        PopUp.SetActive( true );
    }

    public void PopupUnDisp()
    {
        AudioController.Play( "ボタン" );
        PopUp.SetActive( false );

       // A review pushed earlier on this screen counts too.
       if( PlayerPrefs.GetString( "ReviewFin" , string.Empty ) == string.Empty )
        {
            ReviewPopUpDisp();
        }

    }

    public void ReviewPopUpDisp()
    {
        ReviewPopUp.SetActive( true );
    }

    public void ReviewPopUpUnDisp()
    {
        AudioController.Play( "ボタン" );
        ReviewPopUp.SetActive( false );
    }

    public void SceneChange( string scene_name )
    {
        if( ScreenFlg == false )
        {
            ScreenFlg = true;
            StartCoroutine( FeadIn( scene_name ));
        }
    }

    public void ReviewPush()
    {

        AudioController.Play( "ボタン" );

        // Saved before opening the URL, so later checks in FeadOut and PopupUnDisp skip the
        // prompt.
        PlayerPrefs.SetString( "ReviewFin" , "Fin" );

        string reviewurl;

        reviewurl = PlayerPrefs.GetString( "reviewurl" );

        Application.OpenURL( reviewurl );


    }


    public void BtnTweetPush()
    {
        AudioController.Play( "ボタン" );
        StartCoroutine( Tweet());
    }
    private IEnumerator Tweet()
    {

		string getMessageUrl = "http://message-server.example/escapeprison/twitter/str_a.php";

		WWWForm form = new WWWForm();
		form.AddField("com", 1);
		form.AddField("point", PlayerPrefs.GetInt ("MyScore"));
		WWW www = new WWW(getMessageUrl,form);

		// Waits for the server reply; its text becomes the tweet body, escaped for the query
		// string.
		yield return www;

		// ツイート用の URL フォーマット
        string format = "https://twitter.com/intent/tweet?&text={0}";

		// URL を作る
        string url = string.Format( format, WWW.EscapeURL( www.text ));
		www.Dispose();

		// URL をブラウザで開く (Twitter アプリが起動します)
        Application.OpenURL( url );
    }




    public void BtnLinePush()
    {
        AudioController.Play( "ボタン" );
        string msg;
        // A missing lineurl key defaults to empty, so the fixed title is shared alone.
        msg = "『 脱出ゲーム PRISON』→" + PlayerPrefs.GetString( "lineurl" , string.Empty );
        string url  = "http://line.me/R/msg/text/?" + WWW.EscapeURL( msg );
        Application.OpenURL( url );
    }
    /// <summary>
    /// アプリがPauseした時の処理
    /// アプリが一時停止した時は"true"が
    /// 戻ってきた時は"false"が来る
    /// </summary>
    /// <param name="Pause"></param>
    private void OnApplicationPause( bool Pause )
    {
        // Pause is false on resume, so the interstitial appears on returning to the app, not on
        // leaving it.
        if( !Pause && Singleton<AdManager>.Instance != null )
        {
            Singleton<AdManager>.Instance.InterstitialShow();
        }
    }

}
