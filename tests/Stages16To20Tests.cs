/*
 * Plays stages 16 to 20 through a Play session, with one test from start to clear for each stage
 * and one on its lock, tilt or item rules. Start loads a stage with HiddenItem_4 saved and checks
 * that the door refuses. The Open constants then carry each stage's item chain up to its lock, and
 * Clears destroys the AdManager, opens the door and checks the saved progress. "tilt x y z" feeds
 * device tilt, and Host.Field reads a GM_St16 field by name.
 */
using UnityEngine;
using Xunit;

/// <summary>P16–P20: each stage played to the clear through the host, and the rules of its lock and tilt.</summary>
public class Stages16To20Tests
{
	// Each from where its tests stand: Open16 in the hole's close-up, Open17 and Open19 on BG3, Open18 on BG0.
	const string Open16 = "HoleCover;text;Hole;Item0;text;left*2;Toilet;Item1;text;Chair;Chair2;slot1;Block;text;"
		+ "Chair2;Item2;text;slot1;slot0;slot0;Compass";
	const string Open17 = "Poster;Item0;text;right;Table;TableTop;Item1;text;slot1;slot1;Elephant";
	const string Open18 = "right;Tank;TankCover;Item0;text;right*2;Item1;text;slot1;slot0;slot0;Mirror1;text;slot0;MirrorSet;LightScreen;text;"
		+ "left*2;Bed_B;Item2;text;Pipe;slot0;Shine;text;right;Tenkey";
	const string Open19 = "Shelf;Item0;text;Shelf;Item1;text;slot0;slot0;Book;text;slot1;slot1";
	/// <summary>
	/// Four left–right swings on x; the shake puzzle needs a fifth, so the tests add one more swing
	/// where the item must appear.
	/// </summary>
	const string Shakes = "tilt -1 0 0;tilt 1 0 0;tilt -1 0 0;tilt 1 0 0;tilt -1 0 0;tilt 1 0 0;tilt -1 0 0;tilt 1 0 0";

	// The door (on the wall in front) opens; the clear saves ClearStageNo and ClearStage_N, and the rectangle taunts,
	// with no ad manager too.
	static void Clears(Play play, int n)
	{
		// Destroyed first so that the clear is checked without an ad manager.
		Object.Destroy(Singleton<AdManager>.Instance.gameObject);
		Assert.Contains("[animation] Door DoorSlide", play.Script("Door;wait 1;Clear;wait 1"));
		Assert.Equal(n, PlayerPrefs.GetInt("ClearStageNo"));
		Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + n));
		Assert.NotEqual("", play.Host.Get<UILabel>("Rectangle/Text").text);
		Assert.DoesNotContain("[exception]", play.All);
		Assert.DoesNotContain("[error]", play.All);
	}

	// A stage opened with HiddenItem_4 saved: its Hidden4 shows; on the door's wall the door refuses before the lock.
	static Play Start(string scene, string toDoor)
	{
		var play = new Play();
		PlayerPrefs.SetString("HiddenItem_4", "get");
		play.Host.Load(scene);
		// Only the saved hidden item shows: Hidden4 appears and Hidden3 does not.
		Assert.True(play.Host.Find("Hidden4").activeSelf);
		Assert.False(play.Host.Find("Hidden3").activeSelf);
		Assert.Contains("[label] Text: 開きそうにない", play.Script("wait 3;" + toDoor + ";Door;wait 1;text"));
		return play;
	}

	[Fact]
	public void P16_PlaysToTheClear()
	{
		using (var play = Start("st16", "right*2"))
		{
			// The first close-up has its close button: the toolbar's text is its own, hidden at the start.
			play.Script("Hole");
			Assert.True(play.Host.Find("UpCloseBtn").activeSelf);
			// Open16 must end with the compass made.
			Assert.Contains("[label] Text: コンパスが出来た！", play.Script(Open16));
			play.Script("text;right;press GameManager StageArrow");
			// After the StageArrow press, the compass needle must sit at 180 degrees.
			Assert.Equal(Quaternion.Euler(0, 0, 180), play.Host.Find("Needlle1").transform.localRotation);
			// The code is Dial2, Dial1, Dial1, Dial0, Dial3, Dial2.
			Assert.Contains("テンキークリア", play.Script("right;Tenkey;Dial2;Dial1;Dial1;Dial0;Dial3;Dial2;close"));
			Clears(play, 16);
		}
	}

	[Fact]
	public void P16_CompassOnlyOnceTheHoleIsOpenWrongCodeResetsAndADialClosesTheText()
	{
		using (var play = new Play("st16"))
		{
			// Item0 cannot be reached before the hole cover is lifted.
			Assert.Contains("[tap] Item0: not reachable", play.Script("wait 3;right*2;Hole;Item0"));
			play.Script("close;Tenkey;Dial2;Dial1;Dial1;Dial0;Dial3");
			// Five right digits and then Dial3 in place of Dial2 are refused, and TenkeyCnt drops
			// to 0, so the next Dial2 starts a new entry.
			Assert.Contains("[label] Text: 違うようだ", play.Script("Dial3"));
			Assert.Equal(0, (int)Host.Field(play.Host.Find("GameManager").GetComponent<GM_St16>(), "TenkeyCnt"));
			play.Script("Dial2");
			Assert.False(play.Host.Find("Text").activeSelf);
			Assert.True(play.Host.Find("UpCloseBtn").activeSelf);
			Assert.Contains("テンキークリア", play.Script("Dial1;Dial1;Dial0;Dial3;Dial2"));
		}
	}

	[Fact]
	public void P17_PlaysToTheClear()
	{
		using (var play = Start("st17", "left"))
		{
			// The elephant paper's first tap tilts it and says so.
			Assert.Contains("[label] Text: 何か模様が描かれている", play.Script(Open17));
			Assert.Contains("[label] Text: 文字に色が付いた！", play.Script("text;Sink;Tap;Cap1;wait 1.5;slot1;Cap0"));
			play.Script("text;left;Tenkey;Plate;slot0;Nail0;Nail1;Nail2;Nail3;Plate");
			Assert.True(play.Host.Find("InputText").activeSelf);
			// The answer 6410 is fed straight to OnAnswerInput rather than typed.
			Assert.Contains("テンキークリア", play.Script("press GameManager OnAnswerInput 6410;ClearBtn;close"));
			Assert.False(play.Host.Find("InputText").activeSelf);
			Clears(play, 17);
		}
	}

	[Fact]
	public void P17_PlateNeedsEveryNailAndAWrongAnswerIsCleared()
	{
		using (var play = new Play("st17"))
		{
			// Nail0 tapped without the coin does nothing; with three of the four nails out, the
			// plate keeps ClearBtn hidden.
			play.Script("wait 3;left;Poster;Item0;text;Tenkey;Nail0;slot0;Nail0;Nail1;Nail2;Plate");
			Assert.False(play.Host.Find("ClearBtn").activeSelf);
			play.Script("Nail3;Plate;press GameManager OnAnswerInput 6401");
			// The wrong answer 6401 is refused and the Answer label is emptied, and a second
			// ClearBtn is refused again.
			Assert.Contains("テンキーエラー\n[label] Answer: ", play.Script("ClearBtn"));
			Assert.Contains("テンキーエラー", play.Script("ClearBtn"));
		}
	}

	[Fact]
	public void P18_PlaysToTheClearAndKeepsItsHiddenItem()
	{
		using (var play = new Play("st18"))
		{
			// Loaded without Start, because this stage is the one that saves HiddenItem_4.
			Assert.Contains("[label] Text: 開きそうにない", play.Script("wait 3;left*2;Door;wait 1;text;right*2"));
			// The mirror in the tank is neither seen nor taken before the lid is lifted.
			Assert.Contains("[tap] Item0: not reachable", play.Script("right;Tank;Item0;close;left"));
			Assert.Contains("[label] Text: コインを手に入れた", play.Script(Open18));
			Assert.Equal("get", PlayerPrefs.GetString("HiddenItem_4"));
			// Coins go slot3 to Coin0, slot2 to Coin1 and slot1 to Coin2.
			Assert.Contains("テンキークリア", play.Script("slot3;Coin0;slot2;Coin1;slot1;Coin2;ClearBtn;close"));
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
			play.Script("wait 3;" + Open18);
			// The first two coins are swapped, so the lock refuses.
			play.Script("slot2;Coin0;slot3;Coin1;slot1;Coin2");
			Assert.Contains("テンキーエラー", play.Script("ClearBtn"));
			// Tapping placed coins takes them back: Coin0 empties and ItemBox1 holds the gold coin
			// again; Coin2 already holds the right coin.
			play.Script("Coin0;Coin1");
			Assert.False(play.Host.Find("Coin0").GetComponent<SpriteRenderer>().enabled);
			Assert.Equal("item_box_coin_gold", play.Host.Find("ItemBox1").GetComponent<UISprite>().spriteName);
			Assert.Contains("テンキークリア", play.Script("slot2;Coin0;slot1;Coin1;ClearBtn"));
		}
	}

	[Fact]
	public void P19_PlaysToTheClear()
	{
		using (var play = Start("st19", "text;right*2"))
		{
			// The closed book's first tap opens it and shows its text.
			Assert.Contains("[label] Text: どういう意味だ？", play.Script("right;" + Open19));
			play.Script(Shakes);
			// The fifth swing, plus a wait, brings out Item2.
			play.Script("tilt -1 0 0;tilt 1 0 0;wait 2.2");
			Assert.Contains("[label] Text: メモを手に入れた", play.Script("Item2"));
			Assert.Contains("[label] Text: 色々な国旗が並んでいる", play.Script("Memo"));
			// The answer 8 opens the lock and hides the input field.
			Assert.Contains("テンキークリア", play.Script("text;left;Tenkey;press GameManager OnAnswerInput 8;ClearBtn;close"));
			Assert.False(play.Host.Find("InputText").activeSelf);
			Clears(play, 19);
		}
	}

	[Fact]
	public void P19_ShakesCountOnlyWithTheBookOpenAndAWrongAnswerIsRefused()
	{
		using (var play = new Play("st19"))
		{
			play.Script("text;wait 3;left;" + Open19);
			// The book is closed, so the four swings that follow do not count; it is then reopened
			// for four more, which fall one short.
			play.Script("press \"UI Root\" GimmicItemUnDisp");
			play.Script(Shakes);
			play.Script("slot1;slot1");
			play.Script(Shakes);
			Assert.DoesNotContain("アイテムゲット", play.Script("wait 2.2;Item2"));
			Assert.Contains("アイテムゲット", play.Script("tilt -1 0 0;tilt 1 0 0;wait 2.2;Item2"));
			Assert.Contains("テンキーエラー\n[label] Answer: ", play.Script("text;left;Tenkey;press GameManager OnAnswerInput 9;ClearBtn"));
		}
	}

	[Fact]
	public void P20_PlaysToTheClear()
	{
		using (var play = Start("st20", "left"))
		{
			// The bottle is taken only once the tilted bin has dropped its bottom.
			Assert.DoesNotContain("瓶を手に入れた", play.Script("right;Trush;Item0"));
			// Tilting while the bin's close-up is open drops its bottom.
			play.Script("tilt 0 1 0;wait 1");
			Assert.Contains("[label] Text: 玉が入った瓶を手に入れた", play.Script("Item0"));
			Assert.Contains("[label] Text: 図が描かれている", play.Script("text;Table;TableTop;Hint"));
			play.Script("text;close;left;Tenkey;Dial4;Dial6;Dial9;Dial9;Dial2");
			Assert.Contains("テンキークリア", play.Script("ClearBtn;close"));
			Clears(play, 20);
		}
	}

	[Fact]
	public void P20_BinTipsOnlyWhileOpenAndAWrongCodeResets()
	{
		using (var play = new Play("st20"))
		{
			// Tilts made before the close-up opens or after it closes never play the bin's
			// animation.
			Assert.DoesNotContain("[animation] TrushAnime", play.Script("wait 3;tilt 0 1 0;tilt 0 0 0;Trush;close;tilt 0 1 0;tilt 0 0.5 0"));
			Assert.Contains("[label] Text: ごみ箱の底が取れた！", play.Script("Trush;tilt 0 1 0;wait 1"));
			// Four digits without the final 2 are refused, and the entry's letters are cleared.
			play.Script("text;left;Tenkey;Dial4;Dial6;Dial9;Dial9");
			Assert.Contains("テンキーエラー", play.Script("ClearBtn"));
			Assert.False(play.Host.Find("Alphabet0").GetComponent<Renderer>().enabled);
			// A sixth digit after 4, 6, 9, 9, 2 is ignored, and the lock still opens.
			play.Script("Dial4;Dial6;Dial9;Dial9;Dial2;Dial1");
			Assert.Contains("テンキークリア", play.Script("ClearBtn"));
		}
	}
}
