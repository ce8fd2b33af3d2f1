/*
 * Plays stages 21 to 25 through the host with scripted taps, then checks the logged lines, the
 * scene objects and the saved prefs. Start writes the hidden-item prefs, loads the stage, removes
 * the ad manager and waits out the opening. It also checks that Hidden0 to Hidden4 are active
 * exactly where an index was seeded. Each clear test captures the door's refusal output first and
 * passes it to Cleared once the lock is open. Each lock test starts with no hidden items, probes
 * one puzzle's rules and reads private game-manager fields through Host.Field.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Stages 21 to 25 played through the host: each to its clear, their locks, and stage 25's two endings.</summary>
public class Stages21To25Tests
{
	// Walls: each stage starts at BG0; `left` from there is BG3, `right` BG1 (the door is on BG3, in stage 23 on BG2).
	private const string Refused = "Door;wait 1;text";
	/// <summary>
	/// Starts with a separator so it can be appended straight onto a script that has no trailing
	/// one; the Clear tap must follow the one-second wait after the door tap.
	/// </summary>
	private const string Opened = ";Door;wait 1;Clear;wait 1";

	// From the door's wall (BG3; stage 23: BG2).
	private const string St21Items = "right*2;Toilet;Item3;text;left;Sink;Soap;Item2;text;right*2;Bed_T;Sheet0;Item1;text;left*2;Table;TableCenter;slot0;KeyHole;text;TableCenter;slot1;KeyHole;wait 1.5;Item0;text;close";
	/// <summary>
	/// Like the other item scripts, this one has no trailing separator, so callers append their own
	/// steps starting with ';'.
	/// </summary>
	private const string St22Items = "right;Trush;Item0;text;slot0;slot0;Paper;text;right*2;Bed_B;Item1;text";
	/// <summary>
	/// The Rect step, done after combining slot0 and slot1, must come before Pipe and Plate; the
	/// stage 23 lock test skips it and is refused at the plate.
	/// </summary>
	private const string St23Items = "right;Item1;text;right*2;Tank;Item0;text;slot0;slot0;slot1;Rect;text;slot0;Pipe;Plate;Item2;Item2;text;slot0;slot0;ItemPlate;text";
	/// <summary>
	/// Ends on Plate with no text step: P24 taps the dial cells next, and the lock test shows that
	/// the cells are out of reach while the plate is on.
	/// </summary>
	private const string St24Items = "left*2;Toilet;Item0;text;right;Bed_T;slot0;Rip;Item1;text;right*2;Table;TableTop;Book0;Item2;text;slot0;slot1;Cutter;text;slot0;left;Tenkey;Nail0;Nail1;Nail2;Nail3;slot2;Nail0;Nail1;Nail2;Nail3;Plate";
	// From BG1 (the tank and the window).
	private const string St25Light = "Tank;TankCover;Item0;text;slot0;slot0;Ziplock;Light;LightBtn;wait 0.5;text;Window;slot0;Shine;wait 3;text";

	// A fresh host whose save holds hidden item k, at the stage with input on; the clear needs no ad manager.
	private static Play Start(string stage, params int[] hidden)
	{
		var play = new Play();
		// The prefs are written before Load because the check below expects their Hidden objects
		// to be active right after the opening.
		foreach (int k in hidden) { PlayerPrefs.SetString("HiddenItem_" + k, "get"); }
		play.Host.Load(stage);
		// Removed straight after loading, so every clear in these tests runs without the ad
		// manager.
		Object.Destroy(Singleton<AdManager>.Instance.gameObject);
		play.Script("wait 3");
		// Only indices 0 to 4 are checked; for example, Start("st22", 1) passes only when Hidden1
		// alone is active.
		for (int i = 0; i < 5; i++) { Assert.Equal(hidden.Contains(i), play.Host.Find("Hidden" + i).activeSelf); }
		return play;
	}

	// The door refused before, and the clear saved.
	private static void Cleared(Play play, int stage, string refusal)
	{
		// refusal holds only the output from before the lock was solved, so the refusal animation
		// and label are looked for there, while DoorSlide is searched for in the whole log.
		Assert.Contains("[animation] Door DoorNo", refusal);
		Assert.Contains("[label] Text: 開きそうにない", refusal);
		Assert.Contains("[animation] Door DoorSlide", play.All);
		// Both prefs are keyed by stage: for example, stage 23 expects ClearStageNo 23 and
		// ClearStage_23 set to "clear".
		Assert.Equal(stage, PlayerPrefs.GetInt("ClearStageNo"));
		Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + stage));
		Assert.DoesNotContain("[exception]", play.All);
	}

	[Fact]
	public void P21_PlaysToTheClear()
	{
		using (var play = Start("st21", 0))
		{
			string refusal = play.Script("left;" + Refused);
			// After the items, the note is combined twice, then hidden through the UI root's
			// undisplay handler; the output must show the note's changed sprite.
			string items = play.Script(St21Items + ";slot0;slot0;Note;text;slot0;slot0;slot2;Note;press \"UI Root\" GimmicItemUnDisp");
			Assert.Contains("[label] Text: 穴の中のガムが取れた！", items);
			Assert.Contains("[sprite] Note = item_note_02", items);
			Assert.True(play.Host.Find("Mirror").activeSelf);
			// Entering 8, 7, 2 opens the lock, whereas the lock test's 2, 7, 8 is refused.
			play.Script("left;Tenkey;Dial8;Dial7;Dial2;ClearBtn;text" + Opened);
			Assert.Contains("[label] Text: 鍵が開いた！", play.All);
			// Only this test checks for [error]; Cleared checks for [exception].
			Assert.DoesNotContain("[error]", play.All);
			Cleared(play, 21, refusal);
		}
	}

	[Fact]
	public void P21_Lock_WrongEntryResetsAndAFourthDigitIsIgnored()
	{
		using (var play = Start("st21"))
		{
			var gm = play.Host.Find("GameManager").GetComponent<GM_St21>();
			// Without the items the keyhole gives a different label from the one on the clear
			// path.
			Assert.Contains("[label] Text: ガムが鍵穴に詰まっている", play.Script("Table;TableCenter;KeyHole;text;close"));
			Assert.False(play.Host.Find("Alphabet0").GetComponent<SpriteRenderer>().enabled);
			// Four digits are typed, but no st21_a_9 sprite appears, so the fourth digit is
			// dropped.
			string typed = play.Script("left;Tenkey;Dial2;Dial7;Dial8;Dial9");
			Assert.DoesNotContain("st21_a_9", typed);
			// ClearBtn on the wrong entry 2, 7, 8 plays the error sound, resets TenkeyCnt to 0 and
			// hides the first letter again, while Who stays shown.
			play.Script("ClearBtn");
			Assert.Contains("[sound] テンキーエラー", play.All);
			Assert.Equal(0, (int)Host.Field(gm, "TenkeyCnt"));
			Assert.False(play.Host.Find("Alphabet0").GetComponent<SpriteRenderer>().enabled);
			Assert.True(play.Host.Find("Who").GetComponent<SpriteRenderer>().enabled);
			// The door still refuses after the failed entry.
			Assert.Contains("[label] Text: 開きそうにない", play.Script("text;" + Refused));
		}
	}

	[Fact]
	public void P22_PlaysToTheClear()
	{
		using (var play = Start("st22", 1))
		{
			string refusal = play.Script("left;" + Refused);
			// ResetBtn is pressed here with slot1 selected; the lock test shows that pressing it
			// with no item selected leaves the input field off.
			string items = play.Script(St22Items + ";right;Tenkey;slot1;ResetBtn");
			Assert.Contains("[label] Text: 表示がバグっている", items);
			Assert.True(play.Host.Find("Password").activeSelf);
			// The answer goes in through OnAnswerInput; lowercase cels here and CELS in the lock
			// test are both accepted, while cELS is refused.
			play.Script("press GameManager OnAnswerInput cels;ClearBtn;close" + Opened);
			Assert.False(play.Host.Find("InputText").activeSelf);
			Cleared(play, 22, refusal);
		}
	}

	[Fact]
	public void P22_Lock_ResetNeedsThePenAndTheWordIsCaseExact()
	{
		using (var play = Start("st22"))
		{
			var field = play.Host.Find("InputText").GetComponent<BoxCollider2D>();
			// Tapping ResetBtn without selecting the item just taken gives the hint label and
			// leaves the input collider disabled.
			Assert.Contains("[label] Text: 何か細いものがあれば押せそうだ", play.Script("right*2;Bed_B;Item1;text;right;Tenkey;ResetBtn"));
			Assert.False(field.enabled);
			// With slot0 selected, ResetBtn enables the field's collider.
			play.Script("slot0;ResetBtn");
			Assert.True(field.enabled);
			string wrong = play.Script("press GameManager OnAnswerInput cELS;ClearBtn");
			Assert.Contains("[sound] テンキーエラー", wrong);
			// A refused entry empties the Answer label.
			Assert.Contains("[label] Answer: ", wrong);
			Assert.Contains("[sound] テンキークリア", play.Script("press GameManager OnAnswerInput CELS;ClearBtn"));
		}
	}

	[Fact]
	public void P23_PlaysToTheClear()
	{
		using (var play = Start("st23", 2))
		{
			// Stage 23's door is on BG2, which is two turns right from BG0.
			string refusal = play.Script("right*2;" + Refused);
			string items = play.Script(St23Items);
			Assert.Contains("[label] Text: 角を削った！", items);
			Assert.Contains("[label] Text: 金属板を手に入れた", items);
			Assert.Contains("[label] Text: 数字が並んでいる", items);
			// 713 is accepted, while the lock test's 731 is refused.
			play.Script("right;Tenkey;press GameManager OnAnswerInput 713;ClearBtn;close" + Opened);
			Assert.False(play.Host.Find("InputText").activeSelf);
			Cleared(play, 23, refusal);
		}
	}

	[Fact]
	public void P23_Lock_WrongCodeIsClearedAndTheUnfiledToolDoesNotFit()
	{
		using (var play = Start("st23"))
		{
			// Taking the plate route without the Rect step gives the label for a corner that does
			// not fit, and Nail stays active.
			Assert.Contains("[label] Text: 角が合わない・・・", play.Script("left;Item1;text;right*2;slot0;Pipe;Plate;Item2"));
			Assert.True(play.Host.Find("Nail").activeSelf);
			string wrong = play.Script("text;right;Tenkey;press GameManager OnAnswerInput 731;ClearBtn");
			Assert.Contains("[sound] テンキーエラー", wrong);
			// ClearString is read through Host.Field and is empty after the wrong code.
			Assert.Equal(string.Empty, Host.Field(play.Host.Find("GameManager").GetComponent<GM_St23>(), "ClearString"));
		}
	}

	[Fact]
	public void P24_PlaysToTheClear()
	{
		using (var play = Start("st24", 3))
		{
			string refusal = play.Script("left;" + Refused);
			string items = play.Script(St24Items);
			Assert.Contains("[label] Text: カッターが完成した！", items);
			Assert.Contains("[sprite] Nail3 = up_front_nail_02", items);
			Assert.False(play.Host.Find("Nail7").activeSelf);
			Assert.True(play.Host.Find("DialObj0").activeSelf);
			// A cell turns yellow and back; the lock opens on the five cells of the answer only.
			Assert.DoesNotContain("lamp_green", play.Script("Dial0;Dial3;Dial4;Dial6;Dial9;Dial10"));
			// After these six taps, Dial12 reads yellow (1, 1, 0, 1); a second tap on Dial0
			// switches that cell back off, which leaves cells 3, 4, 6, 9 and 10, turns the lamp
			// green and sets Dial12 back to white.
			Assert.Equal(new Color(1, 1, 0, 1), play.Host.Find("Dial12").GetComponent<tk2dSprite>().color);
			Assert.Contains("[sprite] TenkeyLamp0 = up_front_lock_lamp_green", play.Script("Dial0"));
			Assert.Equal(Color.white, play.Host.Find("Dial12").GetComponent<tk2dSprite>().color);
			play.Script("text" + Opened);
			Cleared(play, 24, refusal);
		}
	}

	[Fact]
	public void P24_Lock_ScrewsNeedTheirSlitAndThePlateHidesTheCells()
	{
		using (var play = Start("st24"))
		{
			// Before the cutter is built, the screws are refused and Nail0 keeps its first sprite.
			Assert.Contains("[label] Text: ネジ穴があっていない", play.Script("Table;TableTop;Item2;text;close;slot0;left;Tenkey;Nail0"));
			Assert.Equal("up_front_nail_01", play.Host.Get<tk2dSprite>("Nail0").GetCurrentSpriteDef().name);
			// Tapping Plate without the cutter leaves it in place, so Dial3 cannot be reached and
			// the cells stay hidden.
			Assert.Contains("[tap] Dial3: not reachable", play.Script("Plate;Dial3"));
			Assert.False(play.Host.Find("DialObj0").activeSelf);
			Assert.True(play.Host.Find("Plate").activeSelf);
		}
	}

	[Fact]
	public void P25_DoorEndingIsBad()
	{
		using (var play = Start("st25", 4))
		{
			string refusal = play.Script("left;" + Refused);
			// Two turns left from the door's wall (BG3) reach BG1, where St25Light starts; one
			// turn right from there reaches the hole.
			string fire = play.Script("left*2;" + St25Light + ";right;Hole;HoleCover;Hole1;text");
			Assert.Contains("[sound] 火事", fire);
			Assert.Contains("[label] Text: 本当にまたここから出ていいのか？", fire);
			// "fir" is refused, while "Fire" opens the lock for the door ending.
			string wrong = play.Script("right;Tenkey;press GameManager OnAnswerInput fir;ClearBtn");
			Assert.Contains("[sound] テンキーエラー", wrong);
			// Leaving by the door stores ResultType "bad" and loads the Result scene.
			play.Script("press GameManager OnAnswerInput Fire;ClearBtn;close;Door;wait 1;Clear;wait 1.5");
			Assert.Equal("bad", PlayerPrefs.GetString("ResultType"));
			Assert.Contains("[scene] Result", play.All);
			Cleared(play, 25, refusal);
		}
	}

	[Fact]
	public void P25_HoleEndingIsTrueWithEveryHiddenItemAndTheFire()
	{
		using (var play = Start("st25", 0, 1, 2, 3, 4))
		{
			// Before the light, the hole gives a different label.
			Assert.Contains("[label] Text: 点呼が来たら", play.Script("right*2;Hole;HoleCover;Hole1;text"));
			// With all five hidden items and the fire from St25Light, Hole2 ends the stage with
			// ResultType "true", with no door tap, and still saves the clear for stage 25.
			play.Script("left;" + St25Light + ";right;Hole;Hole1;Hole2;wait 1.5");
			Assert.Equal("true", PlayerPrefs.GetString("ResultType"));
			Assert.Contains("[scene] Result", play.All);
			Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_25"));
			Assert.DoesNotContain("[exception]", play.All);
		}
	}
}
