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
			play.Run("wait 1", "press Title GoStage", "wait 4", "press Tuto Close", "tap Door", "wait 1");
			Assert.Contains("[scene] st1", play.All);
			Assert.Contains("[animation] Door DoorNo", play.All);
			play.Run("tap Dial0");
			for (int i = 0; i < 6; i++) { play.Run("tap Dial1"); }
			for (int i = 0; i < 4; i++) { play.Run("tap Dial2"); }
			play.Run("tap Door", "wait 1", "tap Clear", "wait 1");
			Assert.Equal(1, PlayerPrefs.GetInt("ClearStageNo"));
			Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_1"));
			Assert.Contains(Host.Server.Requests, r => r.Url.EndsWith("/clear_update.php") && r.Field("clearstage") == "1");
			Assert.Contains(Host.Server.Requests, r => r.Url.EndsWith("/start_update.php"));
			Assert.Equal("1", play.Host.Get<UISprite>("Rectangle/Nums1").spriteName);
			play.Run("press \"UI Root\" SceneNext", "wait 1");
			Assert.Equal("st2", Application.loadedLevelName);
			Assert.DoesNotContain("[exception]", play.All);
		}
	}
}
