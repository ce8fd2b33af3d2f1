/*
 * Opening a stage 1 message by tapping Window on the next wall shows the label text with its close
 * button in place of the right arrow, and TextUnDisp hides both.
 */
using UnityEngine;
using Xunit;

public class MessageTests
{
	[Fact]
	public void U6_TextShowsWithItsCloseButtonAndCloses()
	{
		using (var play = new Play("st1"))
		{
			play.Script("wait 3;press Tuto Close;right;Window");
			Assert.Contains("[label] Text: 光がもれている", play.All);
			Assert.True(play.Host.Find("toolB/TextCloseBtn").activeSelf);
			Assert.False(play.Host.Find("toolB/RightBtn").activeSelf);
			play.Run("press \"UI Root\" TextUnDisp");
			Assert.False(play.Host.Find("toolB/TextCloseBtn").activeSelf);
			Assert.False(play.Host.Find("toolB/Text").activeSelf);
		}
	}
}
