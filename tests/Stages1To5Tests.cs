using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs P0-P5: the base rooms and stages 1 to 5 played through the host, and their locks' rules.
/// </summary>
public class Stages1To5Tests
{
	// Commands split at ';'; text, close and slot0 stand for the toolbar buttons.
	private static string Do(Play play, string commands)
	{
		return play.Run(commands.Split(';').Select(c => c.Trim()
			.Replace("text", "press \"UI Root\" TextUnDisp").Replace("close", "press \"UI Root\" GimmicUnDisp")
			.Replace("slot0", "press \"UI Root\" UseItem UseItemBox0")).ToArray());
	}

	// A stage with the hidden item of stage 3 already found: the door refuses before the lock.
	private static Play Start(string scene)
	{
		var play = new Play();
		PlayerPrefs.SetString("HiddenItem_0", "get");
		string output = Do(play, "load " + scene + "; wait 3; tap Door; wait 1; text");
		Assert.Contains("[animation] Door DoorNo", output);
		Assert.Contains("[label] Text: 開きそうにない", output);
		Assert.True(play.Host.Find("Door").collider2D.enabled);
		Assert.True(play.Host.Find("Hidden0").activeSelf);
		return play;
	}

	private static void Clears(Play play, int stage)
	{
		string output = Do(play, "close; tap Door; wait 1; tap Clear; wait 1");
		Assert.Contains("[animation] Door DoorSlide", output);
		Assert.True(play.Host.Find("Rectangle").activeSelf);
		Assert.Equal(stage, PlayerPrefs.GetInt("ClearStageNo", 0));
		Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + stage, "none"));
		Assert.DoesNotContain("[exception]", play.All);
		Assert.DoesNotContain("[error]", play.All);
	}

	private static float Alpha(Play play, string name) { return play.Host.Get<SpriteRenderer>(name).color.a; }

	[Fact]
	public void P0_BaseRoomSinkToiletBedAndHole()
	{
		using (var play = new Play("Base"))
		{
			Do(play, "wait 3; tap Sink; tap Cap1; wait 1.5");
			Assert.Equal(0f, Alpha(play, "sink_cap_sprite"));
			Do(play, "tap Tap; wait 1.5");
			Assert.Equal(1f, Alpha(play, "sink_cap_sprite"));
			Assert.Contains("not reachable", Do(play, "tap Cap0; tap Cap1"));
			Do(play, "wait 1.5; tap Tap; tap Cap1; wait 1.5");
			Assert.Equal(0f, Alpha(play, "sink_cap_sprite"));
			Do(play, "tap Toilet; tap Cover1; tap Code; wait 0.5");
			Assert.False(play.Host.Find("Cover1").activeSelf);
			Assert.False(play.Host.Find("Code").collider2D.enabled);
			Do(play, "wait 4");
			Assert.True(play.Host.Find("Code").collider2D.enabled);
			Assert.Equal(1f, Alpha(play, "toilet_water0"));
			float y = play.Host.Find("TankCover").transform.localPosition.y;
			Do(play, "tap Tank; tap TankCover");
			Assert.Equal(1.58f, play.Host.Find("TankCover").transform.localPosition.y);
			Do(play, "tap TankCover; tap Bed_T; tap Sheet0; tap Pillow; tap Hole; tap HoleCover");
			Assert.Equal(y, play.Host.Find("TankCover").transform.localPosition.y);
			Assert.False(play.Host.Find("Sheet0").activeSelf);
			Assert.Equal(3.7f, play.Host.Find("Pillow").transform.localPosition.y);
			Assert.False(play.Host.Find("HoleCover").activeSelf);
			Assert.True(play.Host.Find("hole").activeSelf);
			Do(play, "load BaseRoom; wait 3; tap Door; wait 1");
			Assert.Contains("Door DoorNo", Do(play, "tap Door; wait 1"));
			Assert.True(play.Host.Find("Door").collider2D.enabled);
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void P1_Stage1ToTheClear()
	{
		using (var play = Start("st1"))
		{
			string output = Do(play, "tap Trush; text; tap Sink; tap Tap; text; tap Sink; tap Cap1; wait 1.5; text; "
				+ "tap Toilet; tap Cover1; tap Cover0; text; tap Toilet; tap Code; wait 5; text; "
				+ "tap Hole; tap HoleCover; text; tap Hole; tap Hole2; text; tap Poster; tap Green; "
				+ "tap Tenkey; tap Dial0" + string.Concat(Enumerable.Repeat("; tap Dial1", 6)) + string.Concat(Enumerable.Repeat("; tap Dial2", 4)));
			Assert.Contains("[label] Text: 水が溜まっている", output);
			Assert.Contains("[sprite] Dirt0 = up_rear_toilet_no_02", output);
			Assert.Contains("[label] Text: 数字が現れた！", output);
			Assert.Contains("[label] Text: 脱獄用の道具を隠す穴だ", output);
			Assert.Contains("[sound] テンキークリア", output);
			Clears(play, 1);
		}
	}

	[Fact]
	public void P1_DialsWrapAndANearMissStaysLocked()
	{
		using (var play = new Play("st1"))
		{
			string output = Do(play, "wait 3; tap Tenkey" + string.Concat(Enumerable.Repeat("; tap Dial0", 10)));
			Assert.EndsWith("TenkeyNumber3 = up_front_lock_dial_0", output.Split('\n').Last(l => l.StartsWith("[sprite]")));
			output = Do(play, "tap Dial0" + string.Concat(Enumerable.Repeat("; tap Dial1", 6)) + string.Concat(Enumerable.Repeat("; tap Dial2", 3)) + "; close; tap Door");
			Assert.DoesNotContain("テンキークリア", output);
			Assert.Contains("Door DoorNo", output);
		}
	}

	[Fact]
	public void P2_Stage2ToTheClear()
	{
		using (var play = Start("st2"))
		{
			Assert.Contains("not reachable", Do(play, "tap Bed_T; tap Dirt0"));
			string output = Do(play, "tap Sheet0; tap Dirt0; text; tap Bed_B; tap Item0; text; slot0; slot0; tap Sponge; "
				+ "press \"UI Root\" GimmicItemUnDisp; slot0; tap Bed_T; tap Dirt0; wait 1.5; text; "
				+ "tap Tenkey; tap Dial0; tap Dial0; tap Dial1; tap Dial1; tap ClearBtn");
			Assert.Contains("[label] Text: シーツが汚れている", output);
			Assert.Contains("[label] Text: スポンジを手に入れた", output);
			Assert.Contains("[label] Text: マークがあらわれた！", output);
			Assert.False(play.Host.Get<UISprite>("ItemBox0").enabled);
			Assert.True(play.Host.Find("Dirt1").activeSelf);
			Assert.Contains("[sound] テンキークリア", output);
			Clears(play, 2);
		}
	}

	[Fact]
	public void P2_WrongCodeIsRefusedAndDialsWrapFromThreeToOne()
	{
		using (var play = new Play("st2"))
		{
			Assert.Contains("テンキーエラー", Do(play, "wait 3; tap Tenkey; tap ClearBtn"));
			string output = Do(play, "tap Dial2; tap Dial2; tap Dial2");
			Assert.Contains("Dial2 = up_front_lock_btn_03\n", output);
			Assert.EndsWith("Dial6 = up_front_lock_btn_02", output.TrimEnd());
			Assert.Contains("テンキーエラー", Do(play, "tap Dial0; tap Dial0; tap Dial1; tap ClearBtn"));
			Assert.Contains("テンキークリア", Do(play, "tap Dial1; tap ClearBtn"));
		}
	}

	[Fact]
	public void P3_Stage3ToTheClearWithItsHiddenItem()
	{
		using (var play = new Play("st3"))
		{
			Assert.False(play.Host.Find("Hidden0").activeSelf);
			Assert.Contains("Door DoorNo", Do(play, "wait 3; tap Door; wait 1; text"));
			string output = Do(play, "tap Pipe; text; tap Pipe; tap Nail; text; tap Bed_B; tap Item0; text; "
				+ "tap Pipe; tap PipeUp; slot0; tap BigPipeUp0");
			Assert.Contains("[label] Text: ネジが緩んでいる！", output);
			Assert.Contains("[label] Text: 懐中電灯を手に入れた", output);
			Assert.True(play.Host.Find("BigPipeUp1").activeSelf);
			Do(play, "slot0; slot0");
			Assert.False(play.Host.Find("BigPipeUp1").activeSelf);
			Do(play, "close; tap Item1; wait 4");
			Assert.Equal("get", PlayerPrefs.GetString("HiddenItem_0", "none"));
			Assert.True(play.Host.Find("Hidden0").activeSelf);
			Do(play, "tap Tenkey" + string.Concat(Enumerable.Repeat("; tap Dial1", 5)) + string.Concat(Enumerable.Repeat("; tap Dial2", 4)) + "; tap ClearBtn");
			Clears(play, 3);
			Do(play, "load st3; wait 1");
			Assert.True(play.Host.Find("Hidden0").activeSelf);
		}
	}

	[Fact]
	public void P3_WrongCodeIsRefusedAndDialsWrapAfterFive()
	{
		using (var play = new Play("st3"))
		{
			Assert.Contains("テンキーエラー", Do(play, "wait 3; tap Tenkey; tap Dial1; tap ClearBtn"));
			string output = Do(play, string.Join("; ", Enumerable.Repeat("tap Dial0", 6)));
			Assert.EndsWith("Dial3 = up_front_lock_btn_0", output.TrimEnd());
			Assert.Contains("テンキークリア", Do(play, string.Join("; ", Enumerable.Repeat("tap Dial1", 4)) + "; tap Dial2; tap Dial2; tap Dial2; tap Dial2; tap ClearBtn"));
		}
	}

	[Fact]
	public void P4_Stage4ToTheClear()
	{
		using (var play = Start("st4"))
		{
			string output = Do(play, "tap Table; tap TableTop; tap Book0; text; tap Poster; tap Zoo; text; tap Poster; tap Elephant; text; "
				+ "tap Tenkey; tap Dial4; tap Dial8; tap Dial0; tap Dial6; tap Dial2; tap ClearBtn");
			Assert.Contains("[sound] 本開く", output);
			Assert.True(play.Host.Find("Book1").activeSelf);
			Assert.Contains("[label] Text: 牛とカンガルーの絵だ！", output);
			Assert.Contains("[label] Text: 象の絵だ！", output);
			Assert.Contains("[sprite] Alphabet4 = st3_a_4", output);
			Assert.Contains("[sound] テンキークリア", output);
			Clears(play, 4);
		}
	}

	[Fact]
	public void P4_WrongCodeResetsTheEntryAndASixthDigitIsIgnored()
	{
		using (var play = new Play("st4"))
		{
			Assert.Contains("テンキーエラー", Do(play, "wait 3; tap Tenkey; tap Dial4; tap Dial8; tap ClearBtn"));
			Assert.False(play.Host.Find("Alphabet0").renderer.enabled);
			Assert.False(play.Host.Find("Alphabet1").renderer.enabled);
			Assert.DoesNotContain("Alphabet1", Do(play, "tap Dial4"));
			Do(play, "tap Dial8; tap Dial0; tap Dial6; tap Dial2");
			Assert.DoesNotContain("[sprite]", Do(play, "tap Dial9"));
			Assert.Contains("テンキークリア", Do(play, "tap ClearBtn"));
		}
	}

	[Fact]
	public void P5_Stage5ToTheClear()
	{
		using (var play = Start("st5"))
		{
			string output = Do(play, "tap Table; tap TableTop; tap Memo; tap MemoObj; text; tap Bed_B; tap Item0; text; slot0; "
				+ "tap Tenkey; tap Nail0; tap Nail1; tap Nail2; tap Nail3; tap Plate; "
				+ "tap Dial0; tap Dial0; tap Dial1; tap Dial2; tap Dial2; tap Dial2");
			Assert.Contains("[label] Text: 何かのメモだ", output);
			Assert.Equal("item_box_coin", play.Host.Get<UISprite>("ItemBox0").spriteName);
			Assert.False(play.Host.Find("Plate").activeSelf);
			Assert.True(play.Host.Find("DialObj1").activeSelf);
			Assert.Equal(0.8f, play.Host.Find("Dial2").transform.localPosition.y);
			Assert.Contains("[sound] テンキークリア", output);
			Clears(play, 5);
		}
	}

	[Fact]
	public void P5_ScrewsNeedTheCoinThePlateAllScrewsAndDialsWrapAtFour()
	{
		using (var play = new Play("st5"))
		{
			Assert.DoesNotContain("蛇口", Do(play, "wait 3; tap Tenkey; tap Nail0"));
			Do(play, "close; tap Bed_B; tap Item0; text; slot0; tap Tenkey; tap Nail0; tap Nail1; tap Nail2; tap Plate");
			Assert.True(play.Host.Find("Plate").activeSelf);
			Assert.False(play.Host.Find("DialObj0").activeSelf);
			Do(play, "tap Dial3; tap Dial3; tap Dial3; tap Dial3; tap Dial0; tap Dial0; tap Dial1");
			Assert.Equal(-0.8f, play.Host.Find("Dial3").transform.localPosition.y);
			Assert.Equal(-0.2f, play.Host.Find("Dial7").transform.localPosition.y);
			Assert.Contains("テンキークリア", Do(play, "tap Dial2; tap Dial2; tap Dial2"));
		}
	}
}
