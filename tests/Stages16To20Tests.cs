using UnityEngine;
using Xunit;

/// <summary>P16–P20: each stage played to the clear through the host, and the rules of its lock and tilt.</summary>
public class Stages16To20Tests
{
	const string Close = "press \"UI Root\" TextUnDisp", UnDisp = "press \"UI Root\" GimmicUnDisp";
	static string Use(int slot) { return "press \"UI Root\" UseItem UseItemBox" + slot; }
	static string[] Lines(string s) { return s.Split('\n'); }

	static readonly string[] Open16 = Lines("wait 3\ntap Hole\ntap HoleCover\n" + Close + "\ntap Hole\ntap Item0\n" + Close
		+ "\ntap Toilet\ntap Cover1\ntap Cover0\ntap Item1\n" + Close + "\ntap Chair\ntap Chair2\n" + Use(1) + "\ntap Block\n" + Close
		+ "\ntap Chair2\ntap Item2\n" + Close + "\n" + Use(1) + "\n" + Use(0) + "\n" + Use(0) + "\ntap Compass\n" + Close + "\ntap Tenkey");
	static readonly string[] Open17 = Lines("wait 3\ntap Poster\ntap Item0\n" + Close + "\ntap Table\ntap TableTop\ntap Item1\n" + Close
		+ "\n" + Use(1) + "\n" + Use(1) + "\ntap Elephant\ntap Elephant\n" + Close + "\ntap Sink\ntap Tap\ntap Cap1\nwait 1.5\n" + Use(1)
		+ "\ntap Cap0\n" + Close + "\ntap Tenkey\ntap Plate\n" + Use(0) + "\ntap Nail0\ntap Nail1\ntap Nail2\ntap Nail3\ntap Plate");
	static readonly string[] Open18 = Lines("wait 3\ntap Tank\ntap TankCover\ntap Item0\n" + Close + "\ntap Item1\n" + Close + "\n" + Use(1)
		+ "\n" + Use(0) + "\n" + Use(0) + "\ntap Mirror1\n" + Close + "\n" + Use(0) + "\ntap MirrorSet\ntap LightScreen\n" + Close
		+ "\ntap Bed_B\ntap Item2\n" + Close + "\ntap Pipe\n" + Use(0) + "\ntap Shine\n" + Close + "\ntap Tenkey");
	static readonly string[] Open19 = Lines(Close + "\nwait 3\ntap Shelf\ntap Item0\n" + Close + "\ntap Shelf\ntap Item1\n" + Close
		+ "\n" + Use(0) + "\n" + Use(0) + "\ntap Book\ntap Book\n" + Close + "\n" + Use(1) + "\n" + Use(1) + "\ntap Book1\n" + Close
		+ "\n" + Use(1) + "\n" + Use(1));
	static readonly string[] Shakes = Lines("tilt -1 0 0\ntilt 1 0 0\ntilt -1 0 0\ntilt 1 0 0\ntilt -1 0 0\ntilt 1 0 0\ntilt -1 0 0\ntilt 1 0 0");

	// Door refused before, opened after; the clear saves ClearStageNo and ClearStage_N.
	static void Clears(Play play, int n)
	{
		Assert.Contains("> tap Door\n[animation] Door DoorSlide", play.Run("tap Door", "wait 1", "tap Clear", "wait 1"));
		Assert.Equal(n, PlayerPrefs.GetInt("ClearStageNo"));
		Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + n));
		Assert.DoesNotContain("[exception]", play.All);
		Assert.DoesNotContain("[error]", play.All);
	}

	// A stage opened with HiddenItem_4 saved: its Hidden4 shows; the door refuses before the lock.
	static Play Start(string scene)
	{
		var play = new Play();
		PlayerPrefs.SetString("HiddenItem_4", "get");
		play.Host.Load(scene);
		Assert.True(play.Host.Find("Hidden4").activeSelf);
		Assert.False(play.Host.Find("Hidden3").activeSelf);
		Assert.Contains("[label] Text: 開きそうにない", play.Run("wait 3", "tap Door", "wait 1", Close));
		return play;
	}

	[Fact]
	public void P16_PlaysToTheClear()
	{
		using (var play = Start("st16"))
		{
			Assert.Contains("[label] Text: コンパスが出来た！", play.Run(Open16));
			play.Run("press \"UI Root\" StageArrow RightBtn", "press GameManager StageArrow");
			Assert.Equal(Quaternion.Euler(0, 0, 180), play.Host.Find("Needlle1").transform.localRotation);
			Assert.Contains("テンキークリア", play.Run("tap Dial2", "tap Dial1", "tap Dial1", "tap Dial0", "tap Dial3", "tap Dial2", UnDisp));
			Clears(play, 16);
		}
	}

	[Fact]
	public void P16_WrongCodeResetsAndADialClosesTheText()
	{
		using (var play = new Play("st16"))
		{
			play.Run("wait 3", "tap Tenkey", "tap Dial2", "tap Dial1", "tap Dial1", "tap Dial0", "tap Dial3");
			Assert.Contains("[label] Text: 違うようだ", play.Run("tap Dial3"));
			Assert.Equal(0, (int)Host.Field(play.Host.Find("GameManager").GetComponent<GM_St16>(), "TenkeyCnt"));
			play.Run("tap Dial2");
			Assert.False(play.Host.Find("Text").activeSelf);
			Assert.Contains("テンキークリア", play.Run("tap Dial1", "tap Dial1", "tap Dial0", "tap Dial3", "tap Dial2"));
		}
	}

	[Fact]
	public void P17_PlaysToTheClear()
	{
		using (var play = Start("st17"))
		{
			Assert.Contains("[label] Text: 文字に色が付いた！", play.Run(Open17));
			Assert.True(play.Host.Find("InputText").activeSelf);
			Assert.Contains("テンキークリア", play.Run("press GameManager OnAnswerInput 6410", "tap ClearBtn", UnDisp));
			Assert.False(play.Host.Find("InputText").activeSelf);
			Clears(play, 17);
		}
	}

	[Fact]
	public void P17_PlateNeedsEveryNailAndAWrongAnswerIsCleared()
	{
		using (var play = new Play("st17"))
		{
			play.Run("wait 3", "tap Poster", "tap Item0", Close, "tap Tenkey", "tap Nail0", Use(0), "tap Nail0", "tap Nail1", "tap Nail2", "tap Plate");
			Assert.False(play.Host.Find("ClearBtn").activeSelf);
			play.Run("tap Nail3", "tap Plate", "press GameManager OnAnswerInput 6401");
			Assert.Contains("テンキーエラー\n[label] Answer: ", play.Run("tap ClearBtn"));
			Assert.Contains("テンキーエラー", play.Run("tap ClearBtn"));
		}
	}

	[Fact]
	public void P18_PlaysToTheClearAndKeepsItsHiddenItem()
	{
		using (var play = new Play("st18"))
		{
			Assert.Contains("[label] Text: 開きそうにない", play.Run("wait 3", "tap Door", "wait 1", Close));
			Assert.Contains("[label] Text: コインを手に入れた", play.Run(Open18));
			Assert.Equal("get", PlayerPrefs.GetString("HiddenItem_4"));
			Assert.Contains("テンキークリア", play.Run(Use(3), "tap Coin0", Use(2), "tap Coin1", Use(1), "tap Coin2", "tap ClearBtn", UnDisp));
			Clears(play, 18);
			play.Host.Load("st18");
			Assert.True(play.Host.Find("Hidden4").activeSelf);
		}
	}

	[Fact]
	public void P18_WrongCoinIsRefusedAndTakenBack()
	{
		using (var play = new Play("st18"))
		{
			play.Run(Open18);
			play.Run(Use(2), "tap Coin0", Use(3), "tap Coin1", Use(1), "tap Coin2");
			Assert.Contains("テンキーエラー", play.Run("tap ClearBtn"));
			play.Run("tap Coin0", "tap Coin1");
			Assert.False(play.Host.Find("Coin0").GetComponent<SpriteRenderer>().enabled);
			Assert.Equal("item_box_coin_gold", play.Host.Find("ItemBox1").GetComponent<UISprite>().spriteName);
			Assert.Contains("テンキークリア", play.Run(Use(2), "tap Coin0", Use(1), "tap Coin1", "tap ClearBtn"));
		}
	}

	[Fact]
	public void P19_PlaysToTheClear()
	{
		using (var play = Start("st19"))
		{
			play.Run(Open19);
			play.Run(Shakes);
			play.Run("tilt -1 0 0", "tilt 1 0 0", "wait 2.2");
			Assert.Contains("[label] Text: メモを手に入れた", play.Run("tap Item2"));
			Assert.Contains("[label] Text: 色々な国旗が並んでいる", play.Run("tap Memo", Close, "tap Tenkey"));
			Assert.Contains("テンキークリア", play.Run("press GameManager OnAnswerInput 8", "tap ClearBtn", UnDisp));
			Assert.False(play.Host.Find("InputText").activeSelf);
			Clears(play, 19);
		}
	}

	[Fact]
	public void P19_ShakesCountOnlyWithTheBookOpenAndAWrongAnswerIsRefused()
	{
		using (var play = new Play("st19"))
		{
			play.Run(Open19);
			play.Run("press \"UI Root\" GimmicItemUnDisp");
			play.Run(Shakes);
			play.Run(Use(1), Use(1));
			play.Run(Shakes);
			Assert.Contains("not reachable", play.Run("wait 2.2", "tap Item2"));
			Assert.Contains("アイテムゲット", play.Run("tilt -1 0 0", "tilt 1 0 0", "wait 2.2", "tap Item2"));
			Assert.Contains("テンキーエラー\n[label] Answer: ", play.Run("press GameManager OnAnswerInput 9", "tap Tenkey", "tap ClearBtn"));
		}
	}

	[Fact]
	public void P20_PlaysToTheClear()
	{
		using (var play = Start("st20"))
		{
			play.Run("tap Trush", "tilt 0 1 0", "wait 1");
			Assert.Contains("[label] Text: 玉が入った瓶を手に入れた", play.Run("tap Item0"));
			Assert.Contains("[label] Text: 図が描かれている", play.Run(Close, "tap Table", "tap TableTop", "tap Hint"));
			play.Run(Close, "tap Tenkey", "tap Dial4", "tap Dial6", "tap Dial9", "tap Dial9", "tap Dial2");
			Assert.Contains("テンキークリア", play.Run("tap ClearBtn", UnDisp));
			Clears(play, 20);
		}
	}

	[Fact]
	public void P20_BinTipsOnlyWhileOpenAndAWrongCodeResets()
	{
		using (var play = new Play("st20"))
		{
			Assert.DoesNotContain("[animation] TrushAnime", play.Run("wait 3", "tilt 0 1 0", "tilt 0 0 0", "tap Trush", UnDisp, "tilt 0 1 0", "tilt 0 0.5 0"));
			Assert.Contains("[label] Text: ごみ箱の底が取れた！", play.Run("tap Trush", "tilt 0 1 0", "wait 1"));
			play.Run(Close, "tap Tenkey", "tap Dial4", "tap Dial6", "tap Dial9", "tap Dial9");
			Assert.Contains("テンキーエラー", play.Run("tap ClearBtn"));
			Assert.False(play.Host.Find("Alphabet0").GetComponent<Renderer>().enabled);
			play.Run("tap Dial4", "tap Dial6", "tap Dial9", "tap Dial9", "tap Dial2", "tap Dial1");
			Assert.Contains("テンキークリア", play.Run("tap ClearBtn"));
		}
	}
}
