/*
 * Loads the title scene through the host and checks its startup effects, the settings stored from
 * the server, the act-ad popup, the questionnaire, the member-check page and the icon ad. Title
 * seeds Unity's random generator before loading, so the popup roll is fixed, and Count tallies
 * matching log lines. Some tests point the server at a refusing address with Host.UseProxy to
 * drive the failure paths. The questionnaire tests reseed with 2 before each reload so that the
 * popup stays off.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	/// <summary>
	/// A local address on port 1, which refuses connections, so every server request fails.
	/// </summary>
	private const string Refused = "http://127.0.0.1:1";

	// The title with the act-ad popup shown (seed 1 rolls 2 < rate 5) or not (seed 2 rolls 7).
	private static Play Title(bool popup)
	{
		UnityEngine.Random.InitState(popup ? 1 : 2);
		return new Play("Title");
	}

	/// <summary>
	/// Counts every matching line rather than testing for one: two thunder sounds give 2.
	/// </summary>
	private static int Count(Play play, string text) { return play.Host.Lines.Count(l => l.Contains(text)); }

	[Fact]
	public void T1_StartUpLogsFadesFlashesThenAsks()
	{
		using (var play = Title(false))
		{
			Assert.Contains("[sound] 雨", play.All);
			Assert.Contains("[webview] 下段バナー shown", play.All);
			Assert.Contains("[server] POST http://game-server.example/escapeprison/start_update.php hash=", play.All);
			Assert.True(play.Host.Find("FeadOutBG").activeSelf);
			// Half a second ends the fade and shows the question, with no popup frame.
			play.Run("wait 0.5");
			Assert.False(play.Host.Find("FeadOutBG").activeSelf);
			Assert.True(play.Host.Find("Question").activeSelf);
			Assert.False(play.Host.Find("frame").activeSelf);
			play.Run("wait 1");
			Assert.Equal(1f, play.Host.Get<UI2DSprite>("Thunder0").color.a);
			Assert.Null(play.Host.Find("DestroyMyself"));
			play.Run("wait 5.6");
			Assert.Equal(1f, play.Host.Get<UI2DSprite>("Thunder1").color.a);
			play.Run("wait 10");
			// After 17.1 seconds of waiting in total, exactly two thunder sounds have been logged.
			Assert.Equal(2, Count(play, "[sound] 雷"));
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void T2_ButtonsFadeThenLoad()
	{
		using (var play = new Play("Title"))
		{
			// 0.1 seconds after GoStage the scene has not loaded; 0.3 seconds more and it has, so
			// loading waits for the fade.
			Assert.DoesNotContain("[scene] st1", play.Run("wait 0.5", "press Title GoStage", "wait 0.1"));
			Assert.Contains("[scene] st1", play.Run("wait 0.3"));
			play.Run("load Title", "wait 0.5", "press Title GoStageSelect", "wait 0.4");
			Assert.Contains("[scene] StageSelect", play.All);
		}
	}

	[Fact]
	public void T3_SettingsAreStoredAndNotFetchedAgainWithinTheInterval()
	{
		using (var play = new Play("Title"))
		{
			Assert.Equal("adon", PlayerPrefs.GetString("adEnable"));
			Assert.Equal("webview", PlayerPrefs.GetString("bannermode"));
			Assert.Equal("com.example.otherapp", PlayerPrefs.GetString("actadPackage"));
			Assert.Equal(5, PlayerPrefs.GetInt("actadRate"));
			Assert.Equal("http://store.example/escapeprison", PlayerPrefs.GetString("lineurl"));
			Assert.Equal(10, PlayerPrefs.GetInt("interstitialmenurate"));
			play.Run("load Title");
			// The reload within the interval makes no second GET, and the log says the update was
			// skipped.
			Assert.Equal(1, Count(play, "[server] GET"));
			Assert.Contains("LoadXml:dont update", play.All);
		}
	}

	[Fact]
	public void T3_UnreachableServerStoresTheFallbackUnderTheReadersKeys()
	{
		using (var play = new Play())
		{
			Host.UseProxy(Refused);
			play.Host.Load("Title");
			Assert.Contains("[error] LoadXML Error", play.All);
			// The default of -1 shows that the rate was written as 0 by the fallback.
			Assert.Equal(0, PlayerPrefs.GetInt("actadRate", -1));
			Assert.Equal("nend", PlayerPrefs.GetString("bannermode"));
			Assert.Equal("adcrops", PlayerPrefs.GetString("wallmode"));
			Assert.Equal("nend", PlayerPrefs.GetString("bigbannermode"));
			Singleton<AdManager>.Instance.InterstitialShow();
			Assert.Contains("[interstitial] imobile", play.All);
			// The failed start began an interval too: no retry on the next start.
			Host.UseProxy(Host.Server.Proxy);
			// Reconnected to the real server, the reload still makes no GET.
			play.Run("load Title");
			Assert.DoesNotContain("[server] GET", play.All);
		}
	}

	[Fact]
	public void T4_ActAdOpensAndCloses()
	{
		using (var play = Title(true))
		{
			play.Run("wait 0.5");
			// Seed 1 passes the roll, so the frame and the web view show and the question is
			// hidden.
			Assert.True(play.Host.Find("frame").activeSelf);
			Assert.True(play.Host.Get<WebViewObject>("actwebview").Visible);
			Assert.False(play.Host.Find("Question").activeSelf);
			play.Run("press ActPackage Close");
			Assert.False(play.Host.Find("frame").activeSelf);
			Assert.False(play.Host.Get<WebViewObject>("actwebview").Visible);
		}
	}

	[Fact]
	public void T4_ShownOnlyWhenAdOnNotInstalledAndRateMet()
	{
		using (var play = new Play("Title"))
		{
			// Each call stores both prefs and reloads the title, so EnableDisplay sees the new
			// values.
			Func<string, int, bool> enable = (adEnable, rate) =>
			{
				PlayerPrefs.SetString("adEnable", adEnable);
				PlayerPrefs.SetInt("actadRate", rate);
				play.Run("load Title");
				return play.Host.Get<ActPackage>("ActPackage").EnableDisplay();
			};
			Assert.True(enable("adon", 10));
			Assert.False(enable("adoff", 10));
			// A rate of 0 never passes the roll, even with ads on.
			Assert.False(enable("adon", 0));
			InstallCheckPlugin.Installed.Add("com.example.otherapp");
			// The finally block empties the installed list so that it cannot affect the tests that
			// follow.
			try { Assert.False(enable("adon", 10)); }
			finally { InstallCheckPlugin.Installed.Clear(); }
		}
	}

	[Fact]
	public void T5_YesSendsSexAndAgeAndIsNotAskedAgain()
	{
		using (var play = Title(false))
		{
			play.Run("wait 0.5", "press Questionnaire OnAnswer");
			Assert.False(play.Host.Find("Question").activeSelf);
			// Of a group of toggles only the last one picked stays on.
			play.Run("press Sex0 Set true", "press Sex1 Set true", "press Age4 Set true", "press Age3 Set true", "press Questionnaire OnTransmission", "wait 0.2");
			// The last toggles on, Sex1 and Age3, are sent as sex=2 and age=4, each index plus
			// one.
			Assert.Contains("[server] POST http://adserver.example/escapeprison/clear_update.php hash=" + PlayerPrefs.GetString("hash") + "&os=1&sex=2&age=4", play.All);
			Assert.False(play.Host.Find("Form").activeSelf);
			// Reseeding keeps the popup off, so only the stored answer decides whether the
			// question shows.
			UnityEngine.Random.InitState(2);
			play.Run("load Title", "wait 0.5");
			Assert.False(play.Host.Find("Question").activeSelf);
		}
	}

	[Fact]
	public void T5_LaterAndCloseAskAgainNoNeverDoes()
	{
		using (var play = Title(false))
		{
			// Later and Close ask again on the next start and No never does; No comes last because
			// the question no longer shows after it.
			foreach (string answer in new[] { "OnLaterAnswer", "OnClose", "OnNoAnswer" })
			{
				play.Run("wait 0.5", "press Questionnaire " + answer);
				Assert.False(play.Host.Find("Question").activeSelf);
				UnityEngine.Random.InitState(2);
				play.Run("load Title", "wait 0.5");
				Assert.Equal(answer != "OnNoAnswer", play.Host.Find("Question").activeSelf);
			}
		}
	}

	[Fact]
	public void T6_MemberCheckThenInstallPage()
	{
		using (var play = Title(true))
		{
			play.Run("wait 0.5");
			// The request body is the encrypted form of the hash and OS query, computed the same
			// way here to compare.
			string d = Crypt.Encrypt("hash=" + PlayerPrefs.GetString("hash") + "&os=android");
			Assert.Contains("[server] POST http://adserver.example/escapeprison/adview.php d=" + d, play.All);
			WebViewObject view = play.Host.Get<WebViewObject>("InstalCheck");
			Assert.Equal("http://adserver.example/escapeprison/access_a.php?aid=YOUR_AD_ID", view.Url);
			Assert.True(view.Visible);
			// The page is expected with margins of 640, 1, 1 and 1136.
			Assert.Equal(new[] { 640, 1, 1, 1136 }, view.Margins);
		}
	}

	[Fact]
	public void T6_FailedMemberCheckKeepsThePageHidden()
	{
		using (var play = new Play())
		{
			Host.UseProxy(Refused);
			play.Host.Load("Title");
			play.Run("wait 0.5");
			Assert.Contains("MemberCheck->Failed", play.All);
			WebViewObject view = play.Host.Get<WebViewObject>("InstalCheck");
			// The failed check leaves the page with no URL and hidden.
			Assert.Null(view.Url);
			Assert.False(view.Visible);
		}
	}

	[Fact]
	public void T7_IconAdShowsHidesAndIsRemoved()
	{
		using (var play = Title(true))
		{
			play.Run("press AdIcon WebIconDisp IconBase");
			WebViewObject icon = play.Host.Get<WebViewObject>("webViewObjectIcon");
			Assert.Equal("http://adserver.example/escapeprison/icon.php?bkcolor=000000&os=1&aid=1234&device=&iconsize=80", icon.Url);
			// Margins 0 and 2 leave 80 of the 640 width, which matches iconsize=80 in the URL.
			Assert.Equal(80, 640 - icon.Margins[0] - icon.Margins[2]);
			Assert.True(icon.Visible);
			play.Run("press AdIcon VisibilityOff");
			Assert.False(icon.Visible);
			play.Run("press AdIcon VisibilityOn", "press AdIcon iconDestory");
			// iconDestory removes the view object, even after VisibilityOn.
			Assert.Null(play.Host.Find("webViewObjectIcon"));
		}
	}

	[Fact]
	public void T7_NoSecondViewWhileOneExistsAndANewOneHasOneQuery()
	{
		using (var play = Title(true))
		{
			play.Run("press AdIcon WebIconDisp IconBase", "press AdIcon WebIconDisp IconBase");
			// Engine.Objects is searched so that a second view with the same name would be
			// counted.
			Assert.Single(Engine.Objects, g => g.name == "webViewObjectIcon");
			play.Run("press AdIcon iconDestory", "press AdIcon WebIconDisp IconBase");
			// Splitting on '?' and skipping the first part leaves one part only when the URL has
			// exactly one '?'.
			Assert.Single(play.Host.Get<WebViewObject>("webViewObjectIcon").Url.Split('?').Skip(1));
		}
	}
}
