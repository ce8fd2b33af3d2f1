/*
 * Checks the behaviour every stage shares, each test starting a Play host on a fresh preferences
 * file and steering it with Run, which returns only the lines its commands printed, or Script,
 * which turns bare words into taps and toolbar shorthands. Assertions read the printed log (sound,
 * label, webview, server and url lines), the active state and transforms of named objects, sprite
 * names, saved PlayerPrefs and fields of the toolbar and UI Root components. Most tests wait 3
 * seconds first so the intro cut-in has ended and input is on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What every stage shares: intro, tutorial, walls, tap input, close-ups, items, hint, menu, clear.</summary>
public class InterfaceTests
{
	/// <summary>
	/// Sprite name of the UISprite on the named object; stage digits, the menu button and item
	/// slots are all checked through it.
	/// </summary>
	private static string Sprite(Play play, string name) { return play.Host.Get<UISprite>(name).spriteName; }

	[Fact]
	public void U1_IntroShowsStageDigitsAndEnablesInputOnlyAfterTheCutin()
	{
		using (var play = new Play("st1"))
		{
			// Tapped during the intro, while CutinCollider is still active, the chair gives no タッチ
			// sound; after the 3-second wait the same tap does.
			Assert.DoesNotContain("[sound] タッチ", play.Run("tap Chair"));
			Assert.True(play.Host.Find("CutinCollider").activeSelf);
			play.Run("wait 3");
			// The stage number shows as two digit sprites, with a leading 0 for st1; st12 below
			// gives 1 and 2 in both the cut-in and the day display.
			Assert.Equal("0", Sprite(play, "Day/Nums0"));
			Assert.Equal("1", Sprite(play, "Day/Nums1"));
			Assert.False(play.Host.Find("CutinCollider").activeSelf);
			Assert.Null(play.Host.Find("Cutin"));
			Assert.True(play.Host.Find("Tuto").activeSelf);
			Assert.Contains("[sound] タッチ", play.Run("tap Chair"));
		}
		using (var play = new Play("st12"))
		{
			Assert.Equal("1", Sprite(play, "Cutin/Nums0"));
			Assert.Equal("2", Sprite(play, "Cutin/Nums1"));
			play.Run("wait 3");
			Assert.Equal("1", Sprite(play, "Day/Nums0"));
			Assert.Equal("2", Sprite(play, "Day/Nums1"));
			// The tutorial opens on st1 but stays hidden on st12.
			Assert.False(play.Host.Find("Tuto").activeSelf);
		}
	}

	[Fact]
	public void U2_TutorialArrowsPageThroughAndHideAtTheEnds()
	{
		using (var play = new Play("st1"))
		{
			play.Run("wait 3");
			Assert.False(play.Host.Find("Tuto/LeftBtn").activeSelf);
			// Two right presses from page 0 reach page 2, the last, where RightBtn hides; two left
			// presses return to page 0, where LeftBtn hides.
			play.Run("press Tuto ArrowBtnPush RightBtn", "press Tuto ArrowBtnPush RightBtn");
			Assert.True(play.Host.Find("TutoPage2").activeSelf);
			Assert.False(play.Host.Find("TutoPage0").activeSelf);
			Assert.False(play.Host.Find("Tuto/RightBtn").activeSelf);
			Assert.True(play.Host.Find("Tuto/LeftBtn").activeSelf);
			play.Run("press Tuto ArrowBtnPush LeftBtn", "press Tuto ArrowBtnPush LeftBtn");
			Assert.True(play.Host.Find("TutoPage0").activeSelf);
			Assert.False(play.Host.Find("Tuto/LeftBtn").activeSelf);
			Assert.True(play.Host.Find("Tuto/RightBtn").activeSelf);
			play.Run("press Tuto Close");
			Assert.False(play.Host.Find("Tuto").activeSelf);
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void U3_ArrowsTurnThroughTheFourWallsAndWrapBothWays()
	{
		using (var play = new Play("st2"))
		{
			play.Run("wait 3");
			NGUI_Toolbar_B toolB = play.Host.Get<NGUI_Toolbar_B>("toolB");
			Vector3 centre = play.Host.Find("BG0").transform.position;
			// LeftBtn from wall 0 wraps to wall 3, whose background moves to the centre recorded
			// from BG0 while BG0 moves off it.
			play.Run("press \"UI Root\" StageArrow LeftBtn");
			Assert.Equal(3, toolB.StageState);
			Assert.Equal(centre, play.Host.Find("BG3").transform.position);
			Assert.NotEqual(centre, play.Host.Find("BG0").transform.position);
			play.Run("press \"UI Root\" StageArrow RightBtn");
			Assert.Equal(centre, play.Host.Find("BG0").transform.position);
			// From wall 0 the four right presses give 1, 2, 3 and then 0 (4 % 4), so the last one
			// wraps forward; StageState and the centred background follow.
			for (int i = 1; i <= 4; i++)
			{
				play.Run("press \"UI Root\" StageArrow RightBtn");
				Assert.Equal(i % 4, toolB.StageState);
				Assert.Equal(centre, play.Host.Find("BG" + i % 4).transform.position);
			}
		}
	}

	[Fact]
	public void U4_TapRunsTheGimmickWithPooledEffectSoundAndTween()
	{
		using (var play = new Play("st1"))
		{
			// After one right turn, tapping Window prints the sound and message, shows the pooled
			// effect and starts a tween that scales Window above 0.8.
			string printed = play.Script("wait 3;press Tuto Close;right;Window");
			Assert.Contains("[sound] タッチ", printed);
			Assert.Contains("[label] Text: 光がもれている", printed);
			GameObject effect = play.Host.Find("tapprefab(Clone)");
			Assert.True(effect.activeSelf);
			Assert.True(play.Host.Find("Window").transform.localScale.x > 0.8f);
			play.Run("wait 0.5");
			Assert.False(effect.activeSelf);
			// Half a second later the effect is hidden and Window's scale is back at 0.8, compared
			// to three decimal places.
			Assert.Equal(0.8f, play.Host.Find("Window").transform.localScale.x, 3);
			// A finger on the wall where no gimmick is still plays the effect (the pooled one again) and sound.
			printed = play.Script("text;BG1");
			Assert.Contains("[sound] タッチ", printed);
			Assert.DoesNotContain("[label]", printed);
			Assert.True(effect.activeSelf);
			Assert.Single(Engine.Objects, g => g.name == "tapprefab(Clone)");
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void U5_CloseUpOpensAndASubViewReturnsToItsParent()
	{
		using (var play = new Play("st1"))
		{
			play.Run("wait 3", "press Tuto Close", "tap Chair");
			Assert.True(play.Host.Find("Gimmic/Chair").activeSelf);
			Assert.True(play.Host.Find("UpCloseBtn").activeSelf);
			Assert.False(play.Host.Find("toolB/LeftBtn").activeSelf);
			Assert.Contains("[webview] アップ画面バナー shown", play.All);
			// Chair2 is a sub-view of Chair: opening it hides Chair, and each GimmicUnDisp steps
			// back one level, first to Chair, then out of the close-up.
			play.Run("tap Chair2");
			Assert.False(play.Host.Find("Gimmic/Chair").activeSelf);
			play.Run("press \"UI Root\" GimmicUnDisp");
			Assert.False(play.Host.Find("Gimmic/Chair2").activeSelf);
			Assert.True(play.Host.Find("Gimmic/Chair").activeSelf);
			Assert.True(play.Host.Find("UpCloseBtn").activeSelf);
			play.Run("press \"UI Root\" GimmicUnDisp");
			Assert.False(play.Host.Find("Gimmic/Chair").activeSelf);
			Assert.False(play.Host.Find("UpCollider").activeSelf);
			Assert.True(play.Host.Find("toolB/LeftBtn").activeSelf);
			// A sub-view closed through its text goes back to its parent too.
			play.Run("tap Table", "tap TableLeft", "press \"UI Root\" TextUnDisp");
			Assert.False(play.Host.Find("Gimmic/TableLeft").activeSelf);
			Assert.True(play.Host.Find("Gimmic/Table").activeSelf);
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void U7_ItemIsPickedSelectedViewedResetAndRemoved()
	{
		using (var play = new Play("st2"))
		{
			NGUI_Toolbar_T toolT = play.Host.Get<NGUI_Toolbar_T>("toolT");
			NGUIManager ui = play.Host.Get<NGUIManager>("UI Root");
			// Pressing an empty slot selects nothing.
			play.Run("wait 3", "press \"UI Root\" UseItem UseItemBox0");
			Assert.False(toolT.ItemPushFlg[0]);
			// right*2 is two right presses; Bed_B then Item0 puts the sponge into slot 0 only, and
			// text closes the pickup message.
			play.Script("right*2;Bed_B;Item0;text");
			Assert.Equal("item_box_sponge", toolT.ItemBox[0].spriteName);
			Assert.True(toolT.ItemBox[0].enabled);
			Assert.False(toolT.ItemBox[1].enabled);
			// Three presses on a filled slot: the first selects it, the second opens its item
			// close-up, the third returns the slot to its item_box_01 frame with both flags
			// cleared.
			play.Run("press \"UI Root\" UseItem UseItemBox0");
			Assert.True(toolT.ItemPushFlg[0]);
			Assert.False(ui.gimmic_item_up_flg);
			play.Run("press \"UI Root\" UseItem UseItemBox0");
			Assert.True(ui.gimmic_item_up_flg);
			Assert.True(play.Host.Find("UpItemCloseBtn").activeSelf);
			// Line count before the third press, so the error check covers just that press.
			int from = play.Host.Lines.Count;
			play.Run("press \"UI Root\" UseItem UseItemBox0");
			Assert.Equal("item_box_01", toolT.UseItemBox[0].spriteName);
			Assert.False(toolT.ItemPushFlg[0] || toolT.ItemUpFlg[0]);
			Assert.DoesNotContain("[error]", string.Join("\n", play.Host.Lines.Skip(from)));
			// The sponge is given again directly, then ItemDelete by its sprite name leaves
			// neither of the first two slots enabled.
			ui.ItemGet("item_box_sponge");
			play.Run("press \"UI Root\" ItemDelete item_box_sponge");
			Assert.False(toolT.ItemBox[0].enabled || toolT.ItemBox[1].enabled);
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void U7_ItemCloseUpOfTheSlotsSpriteOpensAndClosingResetsTheSlot()
	{
		using (var play = new Play("st2"))
		{
			NGUI_Toolbar_T toolT = play.Host.Get<NGUI_Toolbar_T>("toolT");
			// The first child under ItemGimmic is an item close-up view; giving an item of the
			// same name makes two presses on its slot open that view.
			GameObject view = play.Host.Find("ItemGimmic").transform.GetChild(0).gameObject;
			play.Run("wait 3");
			play.Host.Get<NGUIManager>("UI Root").ItemGet(view.name);
			play.Run("press \"UI Root\" UseItem UseItemBox0", "press \"UI Root\" UseItem UseItemBox0");
			Assert.True(view.activeSelf);
			// GimmicItemUnDisp closes the view and also resets the slot frame and its close-up
			// flag.
			play.Run("press \"UI Root\" GimmicItemUnDisp");
			Assert.False(view.activeSelf);
			Assert.Equal("item_box_01", toolT.UseItemBox[0].spriteName);
			Assert.False(toolT.ItemUpFlg[0]);
		}
	}

	[Fact]
	public void U8_HintShowsItsWebViewSwapsTheBannerAndLogs()
	{
		using (var play = new Play("st1"))
		{
			play.Run("wait 3", "press Tuto Close");
			// Once the tutorial closes, the hint page for stage 1 is already loaded into the menu
			// web view, before any hint press.
			Assert.Contains("[webview] webViewObjectMenu load http://game-server.example/escapeprison/hint_android.php?os=1&10142&stage=1&review=ReviewOK", play.All);
			// The first hint press hides the bottom banner, posts a hint update and shows the web
			// view and HintScreen; the second hides the web view and brings BtnHint back.
			string shown = play.Run("press \"UI Root\" HintBtnPush", "wait 0.5");
			Assert.Contains("[webview] 下段バナー hidden", shown);
			Assert.Contains("[server] POST http://game-server.example/escapeprison/hint_update.php", shown);
			Assert.Contains("[webview] webViewObjectMenu shown", shown);
			Assert.True(play.Host.Find("HintScreen").activeSelf);
			Assert.False(play.Host.Find("BtnHint").activeSelf);
			Assert.Contains("[webview] webViewObjectMenu hidden", play.Run("press \"UI Root\" HintBtnPush"));
			Assert.True(play.Host.Find("BtnHint").activeSelf);
			// In a close-up the close-up banner is the one swapped.
			play.Run("tap Chair");
			// With a close-up open, the hint swaps the close-up banner instead of the bottom one.
			Assert.Contains("[webview] アップ画面バナー hidden", play.Run("press \"UI Root\" HintBtnPush"));
			Assert.Contains("[webview] アップ画面バナー shown", play.Run("press \"UI Root\" HintBtnPush"));
		}
	}

	[Fact]
	public void U9_MenuOpensAndClosesWithAnInterstitialWhenTheRateIsMet()
	{
		// No scene yet, so interstitialmenurate is saved before st1 loads; 100 shows the
		// interstitial on the menu press, 0 shows none after a reload.
		using (var play = new Play())
		{
			PlayerPrefs.SetInt("interstitialmenurate", 100);
			play.Host.Load("st1");
			play.Run("wait 3", "press Tuto Close");
			string opened = play.Run("press \"UI Root\" MenuBtnPush", "wait 0.5");
			Assert.Contains("[interstitial] nend", opened);
			Assert.True(play.Host.Find("Menu").activeSelf);
			// After 0.5 seconds the menu is at full scale and DummyBtn shows btn_menu_02; closing
			// sets btn_menu_01 and re-enables MenuBtn's collider.
			Assert.Equal(Vector3.one, play.Host.Find("Menu").transform.localScale);
			Assert.Equal("btn_menu_02", Sprite(play, "DummyBtn"));
			Assert.True(play.Host.Find("MenuCollider0").activeSelf);
			play.Run("press \"UI Root\" MenuBtnPush", "wait 0.5");
			Assert.False(play.Host.Find("Menu").activeSelf);
			Assert.Equal("btn_menu_01", Sprite(play, "DummyBtn"));
			Assert.True(play.Host.Find("MenuBtn").GetComponent<Collider2D>().enabled);
			PlayerPrefs.SetInt("interstitialmenurate", 0);
			play.Host.Load("st1");
			Assert.DoesNotContain("[interstitial]", play.Run("wait 3", "press \"UI Root\" MenuBtnPush", "wait 0.5"));
		}
	}

	[Fact]
	public void U10_MenuActionsOpenTheirUrlsAndThePopup()
	{
		using (var play = new Play("st1"))
		{
			play.Run("wait 3", "press Tuto Close");
			// Each share and report button prints its URL on a [url] line; only the start of the
			// encoded text is compared.
			Assert.Contains("[url] mailto:support@mail.example?subject=%e8%84%b1%e5%87%ba", play.Run("press \"UI Root\" BtnReportPush"));
			string tweet = play.Run("press \"UI Root\" BtnTweetPush", "wait 0.5");
			// The tweet press also posts com=1 and point=0 to the server.
			Assert.Contains("[server] POST http://api.example/escapeprison/twitter/str_a.php com=1&point=0", tweet);
			Assert.Contains("[url] https://twitter.com/intent/tweet?&text=%e8%84%b1", tweet);
			Assert.Contains("[url] http://line.me/R/msg/text/?%e3%80%8e", play.Run("press \"UI Root\" BtnLinePush"));
			Assert.Contains("[url] http://bit.ly/1k6V9r7", play.Run("press \"UI Root\" BtnAsobiPush"));
			// left turns to the poster's wall; tapping Poster, closing its text, tapping Poster
			// again and tapping Green opens the popup.
			play.Script("left;Poster;text;Poster;Green");
			Assert.True(play.Host.Find("PopUp").activeSelf);
			Assert.Contains("[url] http://bit.ly/1Phb8Ag", play.Run("press \"UI Root\" PopupDisp"));
			play.Run("press \"UI Root\" PopupUnDisp");
			Assert.False(play.Host.Find("PopUp").activeSelf);
			// An unknown app still shows the popup, with an empty URL.
			play.Run("press \"UI Root\" BtnPopupPush Nothing");
			Assert.True(play.Host.Find("PopUp").activeSelf);
			Assert.EndsWith("[url] ", play.Run("press \"UI Root\" PopupDisp"));
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void U11_DoorRefusesThenOpensAndTheClearSavesLogsShowsAndMovesOn()
	{
		using (var play = new Play("st1"))
		{
			// Before the dial is set, the door plays DoorNo and keeps its collider enabled so it
			// can be tapped again.
			play.Script("wait 3;press Tuto Close;left;Door;wait 1;text");
			Assert.Contains("[animation] Door DoorNo", play.All);
			Assert.True(play.Host.Find("Door").GetComponent<Collider2D>().enabled);
			play.Run("tap Tenkey", "tap Dial0");
			for (int i = 0; i < 6; i++) { play.Run("tap Dial1"); }
			for (int i = 0; i < 4; i++) { play.Run("tap Dial2"); }
			// With the dial set, the door plays DoorSlide and Clear shows; tapping it posts
			// clearstage=1, saves progress and shows the result with the stage digits and a
			// non-empty text.
			play.Run("press \"UI Root\" GimmicUnDisp", "tap Door", "wait 1");
			Assert.Contains("[animation] Door DoorSlide", play.All);
			Assert.True(play.Host.Find("Clear").activeSelf);
			string cleared = play.Run("tap Clear", "wait 1");
			Assert.Contains("[server] POST http://game-server.example/escapeprison/clear_update.php", cleared);
			Assert.Contains("clearstage=1", cleared);
			Assert.Equal(1, PlayerPrefs.GetInt("ClearStageNo"));
			Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_1"));
			Assert.True(play.Host.Find("Rectangle").activeSelf);
			Assert.Equal("1", Sprite(play, "Rectangle/Nums1"));
			Assert.NotEqual("", play.Host.Get<UILabel>("Rectangle/Text").text);
			Assert.Contains("[scene] st2", play.Run("press \"UI Root\" SceneNext", "wait 1"));
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void U11_ClearStageNoOnlyRisesAndSceneNextNamesTheNextNumber()
	{
		using (var play = new Play())
		{
			// Saving at st9 lifts ClearStageNo from 5 to 9; saving st3 afterwards leaves it at 9
			// but still marks ClearStage_3 as clear.
			PlayerPrefs.SetInt("ClearStageNo", 5);
			play.Host.Load("st9");
			play.Run("press SavetoSaver StageSave");
			Assert.Equal(9, PlayerPrefs.GetInt("ClearStageNo"));
			play.Host.Load("st3");
			play.Run("press SavetoSaver StageSave");
			Assert.Equal(9, PlayerPrefs.GetInt("ClearStageNo"));
			Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_3"));
			play.Host.Load("st9");
			// SceneNext from st9 loads st10, so the two-digit stage number is handled.
			Assert.Contains("[scene] st10", play.Run("press \"UI Root\" SceneNext", "wait 1"));
		}
	}
}
