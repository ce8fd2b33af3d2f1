/*
 * Plays stages 11 to 15 with the semicolon-separated commands of a Play session's Script, where
 * "name*n" repeats a command n times. Each stage has one test that walks it from start to clear
 * through Clear, and one that opens it directly to probe its lock. The solution constants are
 * prefixes that the tests extend, so each one ends on a semicolon and leaves the player where the
 * next command expects. Assertions read the returned log, All, Host objects and saved PlayerPrefs.
 */
using UnityEngine;
using Xunit;

/// <summary>P11–P15: each stage played from its start to the clear, and its lock's rules.</summary>
public class Stages11To15Tests
{
	// Plays a stage: the door refuses first, the solution (from the door's wall, back to it) opens it, the clear saves
	// the stage and the rectangle taunts, with no ad manager too.
	private static Play Clear(int n, string toDoor, string solution, string hidden = "HiddenItem_2")
	{
		var play = new Play();
		PlayerPrefs.SetString(hidden, "get");
		play.Host.Load("st" + n);
		// The hidden key maps to its object by dropping "Item_", so HiddenItem_2 must show
		// Hidden2, while Hidden0, which is not saved, stays hidden.
		Assert.True(play.Host.Find(hidden.Replace("Item_", "")).activeSelf);
		Assert.False(play.Host.Find("Hidden0").activeSelf);
		string refused = play.Script("wait 3;" + toDoor + ";Door;wait 1;text");
		Assert.Contains("[animation] Door DoorNo", refused);
		Assert.Contains("開きそうにない", refused);
		// "Door" is appended directly, so solution must end on the door's wall and with a trailing
		// semicolon.
		string end = play.Script(solution + "Door;wait 1");
		// The AdManager singleton is destroyed after the door opens and before Clear, so the clear
		// is checked without it.
		Object.Destroy(Singleton<AdManager>.Instance.gameObject);
		end += play.Script("Clear;wait 1");
		Assert.Contains("[animation] Door DoorSlide", end);
		Assert.Contains("clearstage=" + n, end);
		Assert.Equal(n, PlayerPrefs.GetInt("ClearStageNo", 0));
		Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + n, ""));
		Assert.NotEqual("", play.Host.Get<UILabel>("Rectangle/Text").text);
		Assert.DoesNotContain("[exception]", play.All);
		return play;
	}

	/// <summary>
	/// Collects both bulbs and fits one into each stand; the P11 solution continues from there with
	/// the stand turns.
	/// </summary>
	private const string Bulbs11 = "right;Item0;text;left;Pillow;Item1;text;right*2;Table;TableTop;slot1;BlueStand;text;TableTop;slot0;RedStand;text;";

	[Fact]
	public void P11_BulbsInTheStandsShowTheDigitsAndTheDialsOpenTheDoor()
	{
		// The lock opens after 8, 6, 9 and 9 presses on Dial0 to Dial3.
		using (var play = Clear(11, "left*2", Bulbs11 + "TableTop;RedStand*2;text;close;right*2;Tenkey;Dial0*8;Dial1*6;Dial2*9;Dial3*9;close;"))
		{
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
			// A bare stand only turns and says it has no bulb; no digit shows, nor the bulb before the pillow is lifted.
			Assert.Contains("電球が付いてない", play.Script("wait 3;Table;TableTop;BlueStand;text;close"));
			Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.False(play.Host.Find("DeskNum" + i).GetComponent<SpriteRenderer>().enabled));
			Assert.Contains("[tap] Item1: not reachable", play.Script("left*2;Item1"));
			// After ten presses the last sprite line shows dial 0 again, so the next entry starts
			// from 0.
			string wrap = play.Script("Tenkey;Dial0*10");
			Assert.EndsWith("TenkeyNumber4 = up_front_lock_dial_0", wrap);
			// That is 8, 6, 9, 8: one press short on the last dial, so the lock stays shut and the
			// door refuses.
			string wrong = play.Script("Dial0*8;Dial1*6;Dial2*9;Dial3*8;close;Door;wait 1");
			Assert.DoesNotContain("テンキークリア", wrong);
			Assert.Contains("DoorNo", wrong);
		}
	}

	/// <summary>
	/// Six presses that alternate Dial1 and Dial0, shared by both P12 tests.
	/// </summary>
	private const string Code12 = "Dial1;Dial0;Dial1;Dial0;Dial1;Dial0;";

	[Fact]
	public void P12_SharpenedPencilWritesTheMemoAndTheCodeOpensTheDoor()
	{
		using (var play = Clear(12, "left", "right;Table;TableLeft;Item0;text;close;right;Tank;TankCover;Item1;text;slot1;slot0;slot0;pen0;text;"
			+ "left;Table;TableTop;Book0;slot0;Book1;wait 1;text;close;left;Tenkey;" + Code12 + "close;"))
		{
			Assert.Contains("鉛筆の先を削った", play.All);
			Assert.Contains("記号が浮かんだ！", play.All);
			// The revealed memo ends fully opaque.
			Assert.Equal(1f, play.Host.Find("Memo").GetComponent<SpriteRenderer>().color.a);
		}
	}

	[Fact]
	public void P12_WrongSixDigitsAreRefusedAndTheEntryStartsAgain()
	{
		using (var play = new Play("st12"))
		{
			// The first close-up has its close button.
			play.Script("wait 3;left;Tenkey");
			Assert.True(play.Host.Find("UpCloseBtn").activeSelf);
			// Six presses fill an entry that does not match, so the error sound and the refusal
			// text appear.
			string wrong = play.Script("Dial1*6");
			Assert.Contains("テンキーエラー", wrong);
			Assert.Contains("違うようだ", wrong);
			// The next digit closes the message and counts as the first of a new entry.
			string right = play.Script(Code12);
			Assert.False(play.Host.Find("Text").activeSelf);
			Assert.True(play.Host.Find("UpCloseBtn").activeSelf);
			Assert.Contains("テンキークリア", right);
		}
	}

	/// <summary>
	/// Shared start of the P13 solution, ending with the wire made from the combined items.
	/// </summary>
	private const string Wire13 = "left;Pipe;Item0;wait 4;text;left;Table;TableLeft;Item1;text;close;slot1;slot0;slot0;Wire0;text;";

	[Fact]
	public void P13_ShelfInOrderShowsTheShineAndTheWireFetchesTheKey()
	{
		// This stage checks HiddenItem_1 instead of the default and closes its opening text before
		// walking to the door.
		using (var play = Clear(13, "text;left*2", Wire13 + "right;Bed_T;Sheet0;Item2;text;right*2;Shelf;Book0;Book4;Book1;Book4;wait 1;"
			+ "slot0;Shine;WireLong;Item3;text;slot0;left;Tenkey;KeyHole;close;", "HiddenItem_1"))
		{
			Assert.Contains("本の貸し出しが巡回で来ている", play.All);
			Assert.Contains("磁石を巻きつけた", play.All);
			Assert.Contains("ワイヤー投げる", play.All);
			Assert.Contains("鍵を手に入れた！", play.All);
			// The wire fetch saves HiddenItem_3.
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
			// Book2 tapped twice must sit at x 0.55; Book0 then Book3 leaves Book0 at −0.55, and
			// neither order lights the shine.
			play.Script("wait 3;text;left;Shelf;Book2;Book2");
			Assert.Equal(0.55f, play.Host.Find("Book2").transform.localPosition.x);
			string swap = play.Script("Book0;Book3;wait 1");
			Assert.Equal(-0.55f, play.Host.Find("Book0").transform.localPosition.x);
			Assert.DoesNotContain("テンキークリア", swap);
			Assert.False(play.Host.Find("Shine").activeSelf);
			// Tapping the keyhole without the key neither clears the lock nor opens the door.
			string key = play.Script("close;left;Tenkey;KeyHole;close;Door;wait 1");
			Assert.DoesNotContain("テンキークリア", key);
			Assert.Contains("DoorNo", key);
		}
	}

	[Fact]
	public void P14_KnobOpensTheDrawerAndTheMagnifierShowsTheDials()
	{
		using (var play = Clear(14, "left*2", "right;Item0;text;right;Table;TableCenter;slot0;TableHole;text;TableRight;Item1;text;close;"
			+ "right*2;Poster;slot0;modify_grass;text;close;Tenkey;Dial0*4;Dial1*6;Dial2*2;close;"))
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
			string bare = play.Script("wait 3;Table;TableRight;TableCenter;TableHole;text;close");
			Assert.DoesNotContain("引出しを開けた", bare);
			Assert.Contains("取ってがない・・・", bare);
			// Eight presses of Dial0 bring Dial3's rotation back to zero; the button tapped and
			// the object turned have different names.
			play.Script("left*2;Tenkey;Dial0*8");
			Assert.Equal(Quaternion.Euler(0, 0, 0), play.Host.Find("Dial3").transform.localRotation);
			// Checked at every turn: the third dial turned past its 2 first never opens.
			string wrong = play.Script("Dial2*3;Dial0*4;Dial1*6;close;Door;wait 1");
			Assert.DoesNotContain("テンキークリア", wrong);
			Assert.Contains("DoorNo", wrong);
		}
	}

	private const string Books15 = "left;Bed_T;Sheet0;Item0;text;left*2;Table;TableRight;Item1;text;close;slot0;slot0;Item2;BookMark;text;"
		+ "slot1;slot0;slot0;Book1;Book1;press \"UI Root\" GimmicItemUnDisp;";

	[Fact]
	public void P15_JoinedBookGivesTheCodeAndTheKeyOpensTheDoor()
	{
		// The locked book's pad takes 1619, then the key from Item3 goes into the door lock's
		// keyhole.
		using (var play = Clear(15, "left", Books15 + "Table;TableTop;KeyBook0;Dial1;Dial6;Dial1;Dial9;ClearBtn;text;Item3;text;close;slot1;left;Tenkey;KeyHole;close;"))
		{
			Assert.Contains("[sprite] Book1 = item_book_02_2", play.All);
			Assert.Contains("著者はだれか・・・？", play.All);
			Assert.Contains("TenkeyLamp4 = up_front_lock_lamp_green", play.All);
			// Every message sent during the run had a receiver.
			Assert.DoesNotContain("no receiver", play.All);
		}
	}

	[Fact]
	public void P15_WrongCodeClearsTheEntryAndOnlyFourDigitsCount()
	{
		using (var play = new Play("st15"))
		{
			// The locked book opens its own keypad; closed, it goes back to the desk top.
			string wrong = play.Script("wait 3;Table;TableTop;KeyBook0;Dial1;Dial6;Dial1;ClearBtn");
			Assert.Contains("本は鍵が掛かっている", wrong);
			Assert.Contains("テンキーエラー", wrong);
			Assert.False(play.Host.Find("Alphabet0").GetComponent<SpriteRenderer>().enabled);
			// A fifth digit is ignored: 1619 then 5 still opens the book.
			string right = play.Script("Dial1;Dial6;Dial1;Dial9;Dial5;ClearBtn");
			Assert.Contains("テンキークリア", right);
			// No sprite named st15_a_5 appears, so the fifth press drew nothing.
			Assert.DoesNotContain("st15_a_5", right);
			// The opened book makes Item3 touchable, and closing its text returns to the desk top
			// close-up.
			Assert.True(play.Host.Find("Item3").GetComponent<BoxCollider2D>().enabled);
			play.Script("text");
			Assert.True(play.Host.Find("Gimmic/TableTop").activeSelf);
		}
	}
}
