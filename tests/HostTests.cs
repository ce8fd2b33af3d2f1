/*
 * End-to-end runs of the game through Play, which builds a host on its own preferences file and
 * feeds it typed commands. One test plays from the title through stage 1's door puzzle and clear
 * into stage 2, checking saved progress, server posts and the result digits. The other loads each
 * scene in turn and checks only that scene's output for exceptions and errors.
 */
using UnityEngine;
using Xunit;

public class HostTests
{
	// The README's example: title, start button, stage 1 played to the clear, next stage.
	[Fact]
	public void TitleToSecondStage()
	{
		using (var play = new Play("Title"))
		{
			play.Run("wait 1", "press Title GoStage", "wait 4", "press Tuto Close", "press \"UI Root\" StageArrow LeftBtn", "tap Door", "wait 1");
			Assert.Contains("[scene] st1", play.All);
			Assert.Contains("[animation] Door DoorNo", play.All);
			play.Run("press \"UI Root\" TextUnDisp", "tap Tenkey", "tap Dial0");
			// The tap counts on each dial set the code the door accepts; change them and the door
			// keeps refusing, so the clear assertions below fail.
			for (int i = 0; i < 6; i++) { play.Run("tap Dial1"); }
			for (int i = 0; i < 4; i++) { play.Run("tap Dial2"); }
			play.Run("press \"UI Root\" GimmicUnDisp", "tap Door", "wait 1", "tap Clear", "wait 1");
			Assert.Equal(1, PlayerPrefs.GetInt("ClearStageNo"));
			Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_1"));
			Assert.Contains(Host.Server.Requests, r => r.Url.EndsWith("/clear_update.php") && r.Field("clearstage") == "1");
			Assert.Contains(Host.Server.Requests, r => r.Url.EndsWith("/start_update.php"));
			Assert.Equal("1", play.Host.Get<UISprite>("Rectangle/Nums1").spriteName);
			play.Run("press \"UI Root\" SceneNext", "wait 1");
			Assert.Equal("st2", Application.loadedLevelName);
			Assert.DoesNotContain("[exception]", play.All);
			Assert.DoesNotContain("[error]", play.All);
		}
	}

	// Every scene the scripts load builds and runs its Start and first seconds without an exception.
	[Fact]
	public void EveryScenesStarts()
	{
		// Five named scenes plus st1 to st25 give 30 scenes, all run on one host in order.
		var scenes = new System.Collections.Generic.List<string> { "Title", "StageSelect", "Result", "Base", "BaseRoom" };
		for (int i = 1; i <= 25; i++) { scenes.Add("st" + i); }
		using (var play = new Play())
		{
			foreach (string scene in scenes)
			{
				// Run returns only what these two commands printed, so each scene is checked on
				// its own output.
				string output = play.Run("load " + scene, "wait 3");
				Assert.Contains("[scene] " + scene, output);
				Assert.DoesNotContain("[exception]", output);
				Assert.DoesNotContain("[error]", output);
			}
		}
	}
}
