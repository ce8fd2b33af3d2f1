using UnityEngine;
using Xunit;

/// <summary>P11–P15: each stage played from its start to the clear, and its lock's rules.</summary>
public class Stages11To15Tests
{
	// Plays a stage: the door refuses first, the solution opens it, the clear saves the stage.
	private static Play Clear(int n, string solution, string hidden = "HiddenItem_2")
	{
		var play = new Play();
		PlayerPrefs.SetString(hidden, "get");
		play.Host.Load("st" + n);
		Assert.True(play.Host.Find(hidden.Replace("Item_", "")).activeSelf);
		Assert.False(play.Host.Find("Hidden0").activeSelf);
		string refused = play.Script("wait 3;text;Door;wait 1;text");
		Assert.Contains("[animation] Door DoorNo", refused);
		Assert.Contains("開きそうにない", refused);
		string end = play.Script(solution + "Door;wait 1;Clear;wait 1");
		Assert.Contains("[animation] Door DoorSlide", end);
		Assert.Contains("clearstage=" + n, end);
		Assert.Equal(n, PlayerPrefs.GetInt("ClearStageNo", 0));
		Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + n, ""));
		Assert.DoesNotContain("[exception]", play.All);
		return play;
	}

	private const string Bulbs11 = "Item0;text;Pillow;Item1;text;Table;TableTop;slot1;BlueStand;text;Table;TableTop;slot0;RedStand;text;";

	[Fact]
	public void P11_BulbsInTheStandsShowTheDigitsAndTheDialsOpenTheDoor()
	{
		using (var play = Clear(11, "Hint;text;Item1;" + Bulbs11 + "TableTop;RedStand;RedStand;text;Tenkey;Dial0*8;Dial1*6;Dial2*9;Dial3*9;close;"))
		{
			Assert.Contains("[tap] Item1: not reachable", play.All);
			Assert.Contains("電球を取り付けた", play.All);
			Assert.Contains("数字が浮かんでいる", play.All);
			Assert.True(play.Host.Find("DeskNum0").GetComponent<SpriteRenderer>().enabled);
			Assert.Contains("テンキークリア", play.All);
		}
	}

	[Fact]
	public void P11_LockWrapsEachDialAndRefusesAWrongDigit()
	{
		using (var play = new Play("st11"))
		{
			// A bare stand only turns and says it has no bulb.
			Assert.Contains("電球が付いてない", play.Script("wait 3;Table;TableTop;BlueStand;text"));
			string wrap = play.Script("Tenkey;Dial0*10");
			Assert.EndsWith("TenkeyNumber4 = up_front_lock_dial_0", wrap);
			string wrong = play.Script("Dial0*8;Dial1*6;Dial2*9;Dial3*8;close;Door;wait 1");
			Assert.DoesNotContain("テンキークリア", wrong);
			Assert.Contains("DoorNo", wrong);
		}
	}

	private const string Code12 = "Dial1;Dial0;Dial1;Dial0;Dial1;Dial0;";

	[Fact]
	public void P12_SharpenedPencilWritesTheMemoAndTheCodeOpensTheDoor()
	{
		using (var play = Clear(12, "Table;TableLeft;Item0;text;close;Tank;TankCover;Item1;text;slot1;slot0;slot0;pen0;text;"
			+ "Table;TableTop;Book0;slot0;Book1;wait 1;text;close;Tenkey;" + Code12 + "close;"))
		{
			Assert.Contains("鉛筆の先を削った", play.All);
			Assert.Contains("記号が浮かんだ！", play.All);
			Assert.Equal(1f, play.Host.Find("Memo").GetComponent<SpriteRenderer>().color.a);
		}
	}

	[Fact]
	public void P12_WrongSixDigitsAreRefusedAndTheEntryStartsAgain()
	{
		using (var play = new Play("st12"))
		{
			string wrong = play.Script("wait 3;Tenkey;Dial1*6");
			Assert.Contains("テンキーエラー", wrong);
			Assert.Contains("違うようだ", wrong);
			// The next digit closes the message and counts as the first of a new entry.
			string right = play.Script(Code12);
			Assert.False(play.Host.Find("Text").activeSelf);
			Assert.True(play.Host.Find("UpCloseBtn").activeSelf);
			Assert.Contains("テンキークリア", right);
		}
	}

	private const string Wire13 = "Pipe;Item0;wait 4;text;Table;TableLeft;Item1;text;close;slot1;slot0;slot0;Wire0;text;";

	[Fact]
	public void P13_ShelfInOrderShowsTheShineAndTheWireFetchesTheKey()
	{
		using (var play = Clear(13, Wire13 + "Bed_T;Sheet0;Item2;text;Shelf;Book0;Book4;Book1;Book4;wait 1;"
			+ "slot0;Shine;WireLong;Item3;text;slot0;Tenkey;KeyHole;close;", "HiddenItem_1"))
		{
			Assert.Contains("本の貸し出しが巡回で来ている", play.All);
			Assert.Contains("磁石を巻きつけた", play.All);
			Assert.Contains("ワイヤー投げる", play.All);
			Assert.Contains("鍵を手に入れた！", play.All);
			Assert.Equal("get", PlayerPrefs.GetString("HiddenItem_3", ""));
			// The wire's hidden item shows on the next start of any stage.
			play.Host.Load("st14");
			Assert.True(play.Host.Find("Hidden3").activeSelf);
		}
	}

	[Fact]
	public void P13_ShelfAndKeyholeRefuseTheWrongMove()
	{
		using (var play = new Play("st13"))
		{
			play.Script("wait 3;text;Shelf;Book2;Book2");
			Assert.Equal(0.55f, play.Host.Find("Book2").transform.localPosition.x);
			string swap = play.Script("Book0;Book3;wait 1");
			Assert.Equal(-0.55f, play.Host.Find("Book0").transform.localPosition.x);
			Assert.DoesNotContain("テンキークリア", swap);
			Assert.False(play.Host.Find("Shine").activeSelf);
			string key = play.Script("close;Tenkey;KeyHole;close;Door;wait 1");
			Assert.DoesNotContain("テンキークリア", key);
			Assert.Contains("DoorNo", key);
		}
	}

	[Fact]
	public void P14_KnobOpensTheDrawerAndTheMagnifierShowsTheDials()
	{
		using (var play = Clear(14, "Item0;text;Table;TableCenter;slot0;TableHole;text;Table;TableRight;Item1;text;close;"
			+ "Poster;slot0;modify_grass;close;close;text;Tenkey;Dial0*4;Dial1*6;Dial2*2;close;"))
		{
			Assert.Contains("取っ手をとり付けた", play.All);
			Assert.Contains("虫眼鏡を手に入れた", play.All);
			Assert.Contains("テンキークリア", play.All);
		}
	}

	[Fact]
	public void P14_DrawersNeedTheKnobAndTheDialsWrapAtEight()
	{
		using (var play = new Play("st14"))
		{
			string bare = play.Script("wait 3;Table;TableRight;TableCenter;TableHole;text");
			Assert.Contains("[tap] TableRight: not reachable", bare);
			Assert.Contains("取ってがない・・・", bare);
			play.Script("Tenkey;Dial0*8");
			Assert.Equal(Quaternion.Euler(0, 0, 0), play.Host.Find("Dial3").transform.localRotation);
			// Checked at every turn: the third dial turned past its 2 first never opens.
			string wrong = play.Script("Dial2*3;Dial0*4;Dial1*6;close;Door;wait 1");
			Assert.DoesNotContain("テンキークリア", wrong);
			Assert.Contains("DoorNo", wrong);
		}
	}

	private const string Books15 = "Bed_T;Sheet0;Item0;text;Table;TableRight;Item1;text;close;slot0;slot0;Item2;BookMark;text;"
		+ "slot1;slot0;slot0;Book1;Book1;press \"UI Root\" GimmicItemUnDisp;";

	[Fact]
	public void P15_JoinedBookGivesTheCodeAndTheKeyOpensTheDoor()
	{
		using (var play = Clear(15, Books15 + "Tenkey;Dial1;Dial6;Dial1;Dial9;ClearBtn;close;Table;TableTop;Item3;text;close;slot1;Tenkey;KeyHole;close;"))
		{
			Assert.Contains("[sprite] Book1 = item_book_02_2", play.All);
			Assert.Contains("著者はだれか・・・？", play.All);
			Assert.Contains("TenkeyLamp4 = up_front_lock_lamp_green", play.All);
			Assert.DoesNotContain("no receiver", play.All);
		}
	}

	[Fact]
	public void P15_WrongCodeClearsTheEntryAndOnlyFourDigitsCount()
	{
		using (var play = new Play("st15"))
		{
			string wrong = play.Script("wait 3;Tenkey;Dial1;Dial6;Dial1;ClearBtn");
			Assert.Contains("テンキーエラー", wrong);
			Assert.False(play.Host.Find("Alphabet0").GetComponent<SpriteRenderer>().enabled);
			// A fifth digit is ignored: 1619 then 5 still opens the book.
			string right = play.Script("Dial1;Dial6;Dial1;Dial9;Dial5;ClearBtn");
			Assert.Contains("テンキークリア", right);
			Assert.DoesNotContain("st15_a_5", right);
			Assert.True(play.Host.Find("Item3").GetComponent<BoxCollider2D>().enabled);
		}
	}
}
