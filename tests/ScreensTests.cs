/*
 * Drives the ad, stage-select, result and card-collection screens through a Play session, and
 * checks its Host objects, the saved PlayerPrefs and the log text that Run returns and All
 * collects. Each test opens its own session in a using block. It seeds PlayerPrefs before a scene
 * loads, either directly or through Scene, then alternates commands with assertions on object
 * state or on counted log lines. Margins, sprite names and URLs are fixed values that the screens
 * must reproduce exactly.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Ads (A1), stage select (S1), result (R1) and the card collection (C1).</summary>
public class ScreensTests
{
	/// <summary>
	/// Counts literal, non-overlapping occurrences of line in all. Regex.Escape stops the square
	/// brackets of log tags from being read as a character class, so "[interstitial]" matches only
	/// that exact text.
	/// </summary>
	private static int Count(string all, string line) { return Regex.Matches(all, Regex.Escape(line)).Count; }

	/// <summary>
	/// Reads prefs as key/value pairs, so they must come in pairs, and saves each one as a string
	/// before Load so the scene sees them as it starts. For example, ("Result", "ResultType",
	/// "true") sets one key and then loads Result.
	/// </summary>
	private static Play Scene(string scene, params string[] prefs)
	{
		var play = new Play();
		for (int i = 0; i < prefs.Length; i += 2) { PlayerPrefs.SetString(prefs[i], prefs[i + 1]); }
		play.Host.Load(scene);
		return play;
	}

	/// <summary>
	/// Margins are read as left, top, right, bottom, as the banner and rectangle checks below
	/// assume.
	/// </summary>
	private static int[] Margins(Play play, string name) { return play.Host.Get<WebViewObject>(name).Margins; }

	[Fact]
	public void A1_BannersByNameRectangleAndInterstitials()
	{
		using (var play = new Play())
		{
			// Saved before the stage loads; with it, the menu press below must log an
			// interstitial.
			PlayerPrefs.SetInt("interstitialmenurate", 100);
			play.Host.Load("st1");
			// Each banner gets a 1086 margin on a 1136-high screen, which leaves a 50-unit strip:
			// the top banner's is its bottom margin and the lower banner's is its top margin.
			Assert.Equal(new[] { 0, 0, 0, 1086 }, Margins(play, "上段バナー"));
			Assert.Equal(new[] { 0, 1086, 0, 0 }, Margins(play, "下段バナー"));
			int[] rectangle = Margins(play, "レクタングル");
			// Size is derived from the margins on a 640 x 1136 screen: width is 640 − left − right
			// and height is 1136 − top − bottom, and they must come to 300 x 250.
			Assert.Equal(new[] { 300, 250 }, new[] { 640 - rectangle[0] - rectangle[2], 1136 - rectangle[1] - rectangle[3] });
			Assert.True(play.Host.Get<WebViewObject>("下段バナー").Visible);
			// Opening a close-up swaps the lower banner for the close-up banner, and closing the
			// gimmick view swaps them back.
			play.Run("wait 3", "press Tuto Close", "tap Chair");
			Assert.False(play.Host.Get<WebViewObject>("下段バナー").Visible);
			Assert.True(play.Host.Get<WebViewObject>("アップ画面バナー").Visible);
			play.Run("press \"UI Root\" GimmicUnDisp");
			Assert.True(play.Host.Get<WebViewObject>("下段バナー").Visible);
			Assert.False(play.Host.Get<WebViewObject>("アップ画面バナー").Visible);

			// Pausing alone shows no interstitial; exactly one appears on resume.
			Assert.DoesNotContain("[interstitial]", play.Run("pause"));
			Assert.Equal(1, Count(play.Run("resume"), "[interstitial] goodad"));
			Assert.Contains("[interstitial] nend", play.Run("press info MenuBtnPush", "wait 1"));

			// Goes to the lock and enters Dial0 once, Dial1 six times and Dial2 four times, the
			// same stage 1 code that P1_Stage1ToTheClear uses.
			play.Run("press info MenuBtnPush", "wait 1", "press \"UI Root\" StageArrow LeftBtn", "tap Tenkey", "tap Dial0");
			play.Run(Enumerable.Repeat("tap Dial1", 6).Concat(Enumerable.Repeat("tap Dial2", 4)).ToArray());
			// The clear must hide the top banner and then show the rectangle, in that order and on
			// adjacent log lines.
			string clear = play.Run("press \"UI Root\" GimmicUnDisp", "tap Door", "wait 1", "tap Clear", "wait 1");
			Assert.Contains("[webview] 上段バナー hidden\n[webview] レクタングル shown", clear);
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void A1_StageSelectAndResultShowAnInterstitialOnResumeOnly()
	{
		// Both scenes run the same check, each with a fresh session.
		foreach (string scene in new[] { "StageSelect", "Result" })
		{
			using (var play = new Play(scene))
			{
				// Neither the pause nor the wait that follows may show an interstitial; only the
				// resume does.
				Assert.Equal(0, Count(play.Run("pause", "wait 1"), "[interstitial]"));
				Assert.Equal(1, Count(play.Run("resume"), "[interstitial]"));
			}
		}
	}

	[Fact]
	public void S1_ProgressUnlocksMarksAndTheChosenStageLoadsOnce()
	{
		// With no ClearStageNo saved, the saved ClearStage strings neither unlock st02 nor mark it
		// as cleared, and st01 alone is selectable.
		using (var play = Scene("StageSelect", "ClearStage_2", "clear", "ClearStage_3", "clear", "HiddenItem_1", "get"))
		{
			Assert.True(play.Host.Find("st01").collider2D.enabled);
			Assert.False(play.Host.Find("st02").collider2D.enabled);
			Assert.False(play.Host.Get<UISprite>("st02/Clear").enabled);
		}
		using (var play = new Play())
		{
			// ClearStageNo 3 unlocks st04, which is opaque and has no rock, while st05 stays
			// behind its rock; only st03, whose ClearStage_3 is saved, gets its clear mark.
			PlayerPrefs.SetInt("ClearStageNo", 3);
			PlayerPrefs.SetString("ClearStage_3", "clear");
			PlayerPrefs.SetString("HiddenItem_1", "get");
			play.Host.Load("StageSelect");
			Assert.True(play.Host.Find("st04").collider2D.enabled);
			Assert.Equal(1f, play.Host.Get<UI2DSprite>("st04").color.a);
			Assert.False(play.Host.Find("st04/Rock").activeSelf);
			Assert.False(play.Host.Find("st05").collider2D.enabled);
			Assert.True(play.Host.Find("st05/Rock").activeSelf);
			Assert.True(play.Host.Get<UISprite>("st03/Clear").enabled);
			Assert.False(play.Host.Get<UISprite>("st02/Clear").enabled);
			Assert.Equal("1", play.Host.Get<UISprite>("st21/No1").spriteName);
			// HiddenItem_1 gives Star1 its checked sprite, while Star0, with no HiddenItem_0
			// saved, has an empty sprite name.
			Assert.Equal("hyde_item_check_02", play.Host.Get<UISprite>("Star1").spriteName);
			Assert.Equal("", play.Host.Get<UISprite>("Star0").spriteName);

			// Two selections in a row: only the first loads, so exactly one "[scene] st" line
			// appears, and it is st4.
			play.Run("press StageSelect SelectSecene st4", "press StageSelect SelectSecene st2", "wait 1");
			Assert.Equal(1, Count(play.All, "[scene] st"));
			Assert.Contains("[scene] st4", play.All);
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void S1_ArrowsHideAtEitherEnd()
	{
		using (var play = new Play("StageSelect"))
		{
			// The left arrow is hidden at the first stage.
			Assert.False(play.Host.Find("LeftBtn").activeSelf);
			// Twenty-four right presses move from st01 to st25, the last stage, where the right
			// arrow hides; twenty-four left presses bring it back to st01.
			play.Run(Enumerable.Repeat("press StageSelect ArrowBtnPush RightBtn", 24).ToArray());
			Assert.Equal("st25", play.Host.Get<UICenterOnChild>("Child").centeredObject.name);
			Assert.False(play.Host.Find("RightBtn").activeSelf);
			Assert.True(play.Host.Find("LeftBtn").activeSelf);
			play.Run(Enumerable.Repeat("press StageSelect ArrowBtnPush LeftBtn", 24).ToArray());
			Assert.Equal("st01", play.Host.Get<UICenterOnChild>("Child").centeredObject.name);
			Assert.True(play.Host.Find("RightBtn").activeSelf);
			Assert.False(play.Host.Find("LeftBtn").activeSelf);
		}
	}

	[Fact]
	public void R1_BadEndingPopupsReviewTweetLineAndSceneChange()
	{
		using (var play = Scene("Result", "reviewurl", "http://store.example/review", "lineurl", "http://store.example/app"))
		{
			// MyScore is set after the load, yet the tweet below still carries 120.
			PlayerPrefs.SetInt("MyScore", 120);
			play.Run("wait 1");
			// With no ResultType saved, the bad ending shows together with its popup.
			Assert.True(play.Host.Find("Bad").activeSelf);
			Assert.False(play.Host.Find("True").activeSelf);
			Assert.True(play.Host.Find("PopUp").activeSelf);
			// Closing the ending popup brings up the review popup.
			play.Run("press Result PopupUnDisp");
			Assert.True(play.Host.Find("ReviewPopUp").activeSelf);
			// Pushing review opens the saved reviewurl and stores ReviewFin as "Fin".
			Assert.Contains("[url] http://store.example/review", play.Run("press Result ReviewPush", "press Result ReviewPopUpUnDisp"));
			Assert.Equal("Fin", PlayerPrefs.GetString("ReviewFin"));
			// The tweet first sends com=1&point=120 to str_a.php, then opens the tweet intent with
			// the URL-escaped text that carries the score.
			string tweet = play.Run("press Result BtnTweetPush", "wait 1");
			Assert.Contains("str_a.php com=1&point=120", tweet);
			Assert.Contains("[url] https://twitter.com/intent/tweet?&text=" + WWW.EscapeURL("脱獄に挑戦中！ 120ポイント #脱出ゲーム"), tweet);
			// The LINE message embeds the saved lineurl.
			Assert.Contains("[url] http://line.me/R/msg/text/?" + WWW.EscapeURL("『 脱出ゲーム PRISON』→http://store.example/app"), play.Run("press Result BtnLinePush"));
			play.Run("press Result SceneChange Title", "wait 1");
			Assert.Contains("[scene] Title", play.All);
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void R1_TrueEndingAsksForAReviewOnlyUntilOneIsPushed()
	{
		// The true ending skips the ending popup and asks for a review at once.
		using (var play = Scene("Result", "ResultType", "true"))
		{
			play.Run("wait 1");
			Assert.True(play.Host.Find("True").activeSelf);
			Assert.False(play.Host.Find("PopUp").activeSelf);
			Assert.True(play.Host.Find("ReviewPopUp").activeSelf);
		}
		// A saved ReviewFin of "Fin" stops the request.
		using (var play = Scene("Result", "ResultType", "true", "ReviewFin", "Fin"))
		{
			play.Run("wait 1");
			Assert.False(play.Host.Find("ReviewPopUp").activeSelf);
		}
		// Bad ending: once pushed on this screen, closing the popup again asks no more.
		using (var play = new Play("Result"))
		{
			// The popup is reopened and closed after a review push within the same session.
			play.Run("wait 1", "press Result PopupUnDisp", "press Result ReviewPush", "press Result ReviewPopUpUnDisp",
				"press Result PopupDisp", "press Result PopupUnDisp");
			Assert.False(play.Host.Find("ReviewPopUp").activeSelf);
		}
	}

	[Fact]
	public void C1_CardsFromProgressNewCardAndPictureByTouch()
	{
		// Card1 saved as 1 and CardGetCnt saved as 1 make picture_1 touchable with its card
		// sprite, while picture_2 stays untouchable.
		using (var play = Scene("Result", "Card1", "1", "CardGetCnt", "1"))
		{
			Assert.True(play.Host.Find("picture_1").collider.enabled);
			Assert.Equal("movie_card_1", play.Host.Get<tk2dSprite>("picture_1").GetCurrentSpriteDef().name);
			Assert.False(play.Host.Find("picture_2").collider.enabled);
			Assert.False(play.Host.Find("Movie").activeSelf);
			// Gaining a card raises CardGetCnt from 1 to 2, makes picture_2 touchable and opens
			// PictureObj1; picture N pairs with PictureObj N−1.
			play.Run("call Movie MoviePopUpOn", "call Movie CardGetAction");
			Assert.Equal(2, PlayerPrefs.GetInt("CardGetCnt"));
			Assert.True(play.Host.Find("picture_2").collider.enabled);
			Assert.True(play.Host.Find("PictureObj1").activeInHierarchy);
			play.Run("press Movie PictureUpOff");
			Assert.False(play.Host.Find("PictureUpObj").activeSelf);
			// Tapping picture_1 opens PictureObj0, whose collider stays off while it is shown.
			play.Run("tap picture_1");
			Assert.True(play.Host.Find("PictureObj0").activeInHierarchy);
			Assert.False(play.Host.Find("PictureObj0").collider.enabled);
			// The three popups are closed in the reverse order of opening, ending with Movie
			// hidden.
			play.Run("press Movie PicturePopUpOff", "press Movie PictureUpOff", "press Movie MoviePopUpOff");
			Assert.False(play.Host.Find("Movie").activeSelf);
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void C1_OnlyCardsStoredAsTheirNumberCountAndTheNewestOpens()
	{
		// Card2 saved as 1 rather than 2 does not count, so picture_2 stays untouchable; the
		// action then stores Card3 as 3 and opens only PictureObj2.
		using (var play = Scene("Result", "Card1", "1", "Card2", "1", "CardGetCnt", "2"))
		{
			Assert.False(play.Host.Find("picture_2").collider.enabled);
			play.Run("call Movie MoviePopUpOn", "call Movie CardGetAction");
			Assert.Equal(3, PlayerPrefs.GetInt("Card3"));
			Assert.True(play.Host.Find("PictureObj2").activeInHierarchy);
			Assert.False(play.Host.Find("PictureObj0").activeSelf);
			Assert.False(play.Host.Find("PictureObj1").activeSelf);
		}
	}
}
