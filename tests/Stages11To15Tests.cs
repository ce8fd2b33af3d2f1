using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>P11–P15: each stage played from its start to the clear, and its lock's rules.</summary>
public class Stages11To15Tests
{
	private const string Shut = "press \"UI Root\" TextUnDisp;", Back = "press \"UI Root\" GimmicUnDisp;";

	private static string[] Cmd(string script) { return script.Split(';').Select(c => c.Trim()).Where(c => c.Length > 0).ToArray(); }
	private static string Taps(string name, int n) { return string.Concat(Enumerable.Repeat("tap " + name + ";", n)); }
	private static string Use(int slot) { return "press \"UI Root\" UseItem UseItemBox" + slot + ";"; }

	// Plays a stage: the door refuses first, the solution opens it, the clear saves the stage.
	private static Play Clear(int n, string solution, string hidden = "HiddenItem_2")
	{
		var play = new Play();
		PlayerPrefs.SetString(hidden, "get");
		play.Host.Load("st" + n);
		Assert.True(play.Host.Find(hidden.Replace("Item_", "")).activeSelf);
		Assert.False(play.Host.Find("Hidden0").activeSelf);
		string refused = play.Run(Cmd("wait 3;" + Shut + "tap Door;wait 1;" + Shut));
		Assert.Contains("[animation] Door DoorNo", refused);
		Assert.Contains("開きそうにない", refused);
		string end = play.Run(Cmd(solution + "tap Door;wait 1;tap Clear;wait 1"));
		Assert.Contains("[animation] Door DoorSlide", end);
		Assert.Contains("clearstage=" + n, end);
		Assert.Equal(n, PlayerPrefs.GetInt("ClearStageNo", 0));
		Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + n, ""));
		Assert.DoesNotContain("[exception]", play.All);
		return play;
	}

	private static readonly string Bulbs11 = "tap Item0;" + Shut + "tap Pillow;tap Item1;" + Shut + "tap Table;tap TableTop;" + Use(1)
		+ "tap BlueStand;" + Shut + "tap Table;tap TableTop;" + Use(0) + "tap RedStand;" + Shut;

	[Fact]
	public void P11_BulbsInTheStandsShowTheDigitsAndTheDialsOpenTheDoor()
	{
		using (var play = Clear(11, "tap Hint;" + Shut + "tap Item1;" + Bulbs11 + "tap TableTop;tap RedStand;tap RedStand;" + Shut + "tap Tenkey;"
			+ Taps("Dial0", 8) + Taps("Dial1", 6) + Taps("Dial2", 9) + Taps("Dial3", 9) + Back))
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
			Assert.Contains("電球が付いてない", play.Run(Cmd("wait 3;tap Table;tap TableTop;tap BlueStand;" + Shut)));
			string wrap = play.Run(Cmd("tap Tenkey;" + Taps("Dial0", 10)));
			Assert.EndsWith("TenkeyNumber4 = up_front_lock_dial_0", wrap);
			string wrong = play.Run(Cmd(Taps("Dial0", 8) + Taps("Dial1", 6) + Taps("Dial2", 9) + Taps("Dial3", 8) + Back + "tap Door;wait 1"));
			Assert.DoesNotContain("テンキークリア", wrong);
			Assert.Contains("DoorNo", wrong);
		}
	}

	private const string Code12 = "tap Dial1;tap Dial0;tap Dial1;tap Dial0;tap Dial1;tap Dial0;";

	[Fact]
	public void P12_SharpenedPencilWritesTheMemoAndTheCodeOpensTheDoor()
	{
		using (var play = Clear(12, "tap Table;tap TableLeft;tap Item0;" + Shut + Back + "tap Tank;tap TankCover;tap Item1;" + Shut
			+ Use(1) + Use(0) + Use(0) + "tap pen0;" + Shut + "tap Table;tap TableTop;tap Book0;" + Use(0) + "tap Book1;wait 1;" + Shut + Back
			+ "tap Tenkey;" + Code12 + Back))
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
			string wrong = play.Run(Cmd("wait 3;tap Tenkey;" + Taps("Dial1", 6)));
			Assert.Contains("テンキーエラー", wrong);
			Assert.Contains("違うようだ", wrong);
			// The next digit closes the message and counts as the first of a new entry.
			string right = play.Run(Cmd(Code12));
			Assert.False(play.Host.Find("Text").activeSelf);
			Assert.True(play.Host.Find("UpCloseBtn").activeSelf);
			Assert.Contains("テンキークリア", right);
		}
	}

	private static readonly string Wire13 = "tap Pipe;tap Item0;wait 4;" + Shut + "tap Table;tap TableLeft;tap Item1;" + Shut + Back
		+ Use(1) + Use(0) + Use(0) + "tap Wire0;" + Shut;

	[Fact]
	public void P13_ShelfInOrderShowsTheShineAndTheWireFetchesTheKey()
	{
		using (var play = Clear(13, Wire13 + "tap Bed_T;tap Sheet0;tap Item2;" + Shut + "tap Shelf;tap Book0;tap Book4;tap Book1;tap Book4;wait 1;"
			+ Use(0) + "tap Shine;tap WireLong;tap Item3;" + Shut + Use(0) + "tap Tenkey;tap KeyHole;" + Back, "HiddenItem_1"))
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
			play.Run(Cmd("wait 3;" + Shut + "tap Shelf;tap Book2;tap Book2"));
			Assert.Equal(0.55f, play.Host.Find("Book2").transform.localPosition.x);
			string swap = play.Run(Cmd("tap Book0;tap Book3;wait 1"));
			Assert.Equal(-0.55f, play.Host.Find("Book0").transform.localPosition.x);
			Assert.DoesNotContain("テンキークリア", swap);
			Assert.False(play.Host.Find("Shine").activeSelf);
			string key = play.Run(Cmd(Back + "tap Tenkey;tap KeyHole;" + Back + "tap Door;wait 1"));
			Assert.DoesNotContain("テンキークリア", key);
			Assert.Contains("DoorNo", key);
		}
	}

	[Fact]
	public void P14_KnobOpensTheDrawerAndTheMagnifierShowsTheDials()
	{
		using (var play = Clear(14, "tap Item0;" + Shut + "tap Table;tap TableCenter;" + Use(0) + "tap TableHole;" + Shut
			+ "tap Table;tap TableRight;tap Item1;" + Shut + Back + "tap Poster;" + Use(0) + "tap modify_grass;" + Back + Back + Shut
			+ "tap Tenkey;" + Taps("Dial0", 4) + Taps("Dial1", 6) + Taps("Dial2", 2) + Back))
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
			string bare = play.Run(Cmd("wait 3;tap Table;tap TableRight;tap TableCenter;tap TableHole;" + Shut));
			Assert.Contains("[tap] TableRight: not reachable", bare);
			Assert.Contains("取ってがない・・・", bare);
			play.Run(Cmd("tap Tenkey;" + Taps("Dial0", 8)));
			Assert.Equal(Quaternion.Euler(0, 0, 0), play.Host.Find("Dial3").transform.localRotation);
			// Checked at every turn: the third dial turned past its 2 first never opens.
			string wrong = play.Run(Cmd(Taps("Dial2", 3) + Taps("Dial0", 4) + Taps("Dial1", 6) + Back + "tap Door;wait 1"));
			Assert.DoesNotContain("テンキークリア", wrong);
			Assert.Contains("DoorNo", wrong);
		}
	}

	private static readonly string Books15 = "tap Bed_T;tap Sheet0;tap Item0;" + Shut + "tap Table;tap TableRight;tap Item1;" + Shut + Back
		+ Use(0) + Use(0) + "tap Item2;tap BookMark;" + Shut + Use(1) + Use(0) + Use(0) + "tap Book1;tap Book1;press \"UI Root\" GimmicItemUnDisp;";

	[Fact]
	public void P15_JoinedBookGivesTheCodeAndTheKeyOpensTheDoor()
	{
		using (var play = Clear(15, Books15 + "tap Tenkey;tap Dial1;tap Dial6;tap Dial1;tap Dial9;tap ClearBtn;" + Back
			+ "tap Table;tap TableTop;tap Item3;" + Shut + Back + Use(1) + "tap Tenkey;tap KeyHole;" + Back))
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
			string wrong = play.Run(Cmd("wait 3;tap Tenkey;tap Dial1;tap Dial6;tap Dial1;tap ClearBtn"));
			Assert.Contains("テンキーエラー", wrong);
			Assert.False(play.Host.Find("Alphabet0").GetComponent<SpriteRenderer>().enabled);
			// A fifth digit is ignored: 1619 then 5 still opens the book.
			string right = play.Run(Cmd("tap Dial1;tap Dial6;tap Dial1;tap Dial9;tap Dial5;tap ClearBtn"));
			Assert.Contains("テンキークリア", right);
			Assert.DoesNotContain("st15_a_5", right);
			Assert.True(play.Host.Find("Item3").GetComponent<BoxCollider2D>().enabled);
		}
	}
}
