/*
 * Plays the base rooms and stages 1 to 5 through a Play session's Script commands, including
 * "load" and "wait", and asserts on the log, Host objects and PlayerPrefs. Start loads a stage
 * with HiddenItem_0 saved and checks that the door refuses, and Clears destroys the AdManager and
 * checks the door, the rectangle and the saved progress. Each stage has a start-to-clear test and
 * a test on its lock's wrap or wrong-code rules, where the number of presses on each dial makes up
 * the code.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs P0-P5: the base rooms and stages 1 to 5 played through the host, and their locks' rules.
/// </summary>
public class Stages1To5Tests
{
	// A stage with the hidden item of stage 3 already found: the door (on the wall left of the first) refuses before the lock.
	private static Play Start(string scene)
	{
		var play = new Play();
		PlayerPrefs.SetString("HiddenItem_0", "get");
		// The stage starts facing the first wall, and "left" turns to the door's wall.
		string output = play.Script("load " + scene + ";wait 3;left;Door;wait 1;text");
		Assert.Contains("[animation] Door DoorNo", output);
		Assert.Contains("[label] Text: 開きそうにない", output);
		// After refusing, the door stays touchable.
		Assert.True(play.Host.Find("Door").collider2D.enabled);
		Assert.True(play.Host.Find("Hidden0").activeSelf);
		return play;
	}

	// The clear needs no ad manager: without one the rectangle shows all the same.
	private static void Clears(Play play, int stage)
	{
		Object.Destroy(Singleton<AdManager>.Instance.gameObject);
		// Closes the lock's close-up first, since the door is tapped from the room view.
		string output = play.Script("close;Door;wait 1;Clear;wait 1");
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
			play.Script("wait 3;Sink;Cap1;wait 1.5");
			// Tapping Cap1 drains the sink and its cap sprite fades to 0; the tap fills it back to
			// 1.
			Assert.Equal(0f, Alpha(play, "sink_cap_sprite"));
			play.Script("Tap;wait 1.5");
			Assert.Equal(1f, Alpha(play, "sink_cap_sprite"));
			// While the sink drains, its caps take no touch.
			play.Script("Cap0;Cap1");
			Assert.True(play.Host.Find("Cap1").activeSelf);
			// Once it has drained again, Cap1 works again.
			play.Script("wait 1.5;Tap;Cap1;wait 1.5");
			Assert.Equal(0f, Alpha(play, "sink_cap_sprite"));
			play.Script("close;right;Toilet;Cover1;Code;wait 0.5");
			// The toilet's Code is untouchable for a time after the cover is opened: it is still
			// off 0.5 s in and back on after 4 s more.
			Assert.False(play.Host.Find("Cover1").activeSelf);
			Assert.False(play.Host.Find("Code").collider2D.enabled);
			play.Script("wait 4");
			Assert.True(play.Host.Find("Code").collider2D.enabled);
			Assert.Equal(1f, Alpha(play, "toilet_water0"));
			float y = play.Host.Find("TankCover").transform.localPosition.y;
			play.Script("close;Tank;TankCover");
			// The first tap lifts TankCover to y 1.58, and a second tap returns it to the y
			// recorded before.
			Assert.Equal(1.58f, play.Host.Find("TankCover").transform.localPosition.y);
			play.Script("TankCover;close;right;Bed_T;Sheet0;close;Pillow;Hole;HoleCover");
			Assert.Equal(y, play.Host.Find("TankCover").transform.localPosition.y);
			Assert.False(play.Host.Find("Sheet0").activeSelf);
			// Tapping the pillow moves it to y 3.7.
			Assert.Equal(3.7f, play.Host.Find("Pillow").transform.localPosition.y);
			Assert.False(play.Host.Find("HoleCover").activeSelf);
			Assert.True(play.Host.Find("hole").activeSelf);
			// BaseRoom has the same refusing door on the wall to the left.
			Assert.Contains("Door DoorNo", play.Script("load BaseRoom;wait 3;left;Door;wait 1"));
			Assert.True(play.Host.Find("Door").collider2D.enabled);
			Assert.DoesNotContain("[exception]", play.All);
		}
	}

	[Fact]
	public void P1_Stage1ToTheClear()
	{
		using (var play = Start("st1"))
		{
			string output = play.Script("right;Trush;text;Sink;Tap;text;Sink;Cap1;wait 1.5;text;"
				+ "right;Toilet;Code;wait 5;text;right;Hole;HoleCover;text;Hole;Hole2;text;"
				+ "right;Tenkey;Dial0;Dial1*6;Dial2*4");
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
			string output = play.Script("wait 3;left;Tenkey;Dial0*10");
			// The last [sprite] line is picked because other log lines can follow it; after ten
			// presses Dial0 shows 0 again.
			Assert.EndsWith("TenkeyNumber3 = up_front_lock_dial_0", output.Split('\n').Last(l => l.StartsWith("[sprite]")));
			// Starting from 0 again, this enters 1, 6, 3, one press short on the third dial, so
			// the door stays shut.
			output = play.Script("Dial0;Dial1*6;Dial2*3;close;Door");
			Assert.DoesNotContain("テンキークリア", output);
			Assert.Contains("Door DoorNo", output);
		}
	}

	[Fact]
	public void P2_Stage2ToTheClear()
	{
		using (var play = Start("st2"))
		{
			// Dirt0 cannot be reached before the sheet is taken.
			Assert.Contains("Dirt0: not reachable", play.Script("left;Bed_T;Dirt0"));
			string output = play.Script("Sheet0;Dirt0;text;Bed_B;Item0;text;slot0;Bed_T;Dirt0;wait 1.5;text;"
				+ "right;Tenkey;Dial0;Dial0;Dial1;Dial1;ClearBtn");
			Assert.Contains("[label] Text: シーツが汚れている", output);
			Assert.Contains("[label] Text: スポンジを手に入れた", output);
			Assert.Contains("[label] Text: マークがあらわれた！", output);
			// The sponge used from slot0 leaves ItemBox0 empty.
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
			// An empty entry is refused.
			Assert.Contains("テンキーエラー", play.Script("wait 3;left;Tenkey;ClearBtn"));
			string output = play.Script("Dial2*3");
			Assert.Contains("Dial2 = up_front_lock_btn_03\n", output);
			Assert.EndsWith("Dial6 = up_front_lock_btn_02", output.TrimEnd());
			// An incomplete entry is refused, and one more Dial1 then opens the lock.
			Assert.Contains("テンキーエラー", play.Script("Dial0;Dial0;Dial1;ClearBtn"));
			Assert.Contains("テンキークリア", play.Script("Dial1;ClearBtn"));
		}
	}

	[Fact]
	public void P3_Stage3ToTheClearWithItsHiddenItem()
	{
		using (var play = new Play("st3"))
		{
			Assert.False(play.Host.Find("Hidden0").activeSelf);
			// The door and the lock are on the third wall, the pipe and the bed on the second, the hidden item on the fourth.
			Assert.Contains("Door DoorNo", play.Script("wait 3;right*2;Door;wait 1;text"));
			string output = play.Script("left;Pipe;Nail;text;Bed_B;Item0;text;"
				+ "Pipe;PipeUp;slot0;BigPipeUp0");
			Assert.Contains("[label] Text: ネジが緩んでいる！", output);
			Assert.Contains("[label] Text: 懐中電灯を手に入れた", output);
			Assert.True(play.Host.Find("BigPipeUp1").activeSelf);
			// The flashlight put back (its close-up, then the slot again) undoes the pipe.
			play.Script("slot0;slot0");
			Assert.False(play.Host.Find("BigPipeUp1").activeSelf);
			// The hidden item lies on the fourth wall; waiting lets it be collected before
			// HiddenItem_0 is checked.
			play.Script("press \"UI Root\" GimmicItemUnDisp;right*2;Item1;wait 4");
			Assert.Equal("get", PlayerPrefs.GetString("HiddenItem_0", "none"));
			Assert.True(play.Host.Find("Hidden0").activeSelf);
			// Five presses of Dial1 and four of Dial2 open the lock.
			play.Script("left;Tenkey;Dial1*5;Dial2*4;ClearBtn");
			Clears(play, 3);
			// Reloading the stage keeps Hidden0 shown.
			play.Script("load st3;wait 1");
			Assert.True(play.Host.Find("Hidden0").activeSelf);
		}
	}

	[Fact]
	public void P3_WrongCodeIsRefusedAndDialsWrapAfterFive()
	{
		using (var play = new Play("st3"))
		{
			Assert.Contains("テンキーエラー", play.Script("wait 3;left*2;Tenkey;Dial1;ClearBtn"));
			// Six presses from 0 run 1 to 5 and then back to 0.
			string output = play.Script("Dial0*6");
			Assert.EndsWith("Dial3 = up_front_lock_btn_0", output.TrimEnd());
			// Only four presses of Dial1 are needed here, since the refused entry above left Dial1
			// at 1: 1 + 4 = 5, matching the five presses in the clear.
			Assert.Contains("テンキークリア", play.Script("Dial1*4;Dial2*4;ClearBtn"));
		}
	}

	[Fact]
	public void P4_Stage4ToTheClear()
	{
		using (var play = Start("st4"))
		{
			// The text over the table top closes back to the table's close-up.
			string output = play.Script("right;Table;TableTop;Book0;text;close;left;Poster;Zoo;text;Poster;Elephant;text;"
				+ "Tenkey;Dial4;Dial8;Dial0;Dial6;Dial2;ClearBtn");
			Assert.Contains("[sound] 本開く", output);
			Assert.True(play.Host.Find("Book1").activeSelf);
			Assert.Contains("[label] Text: 牛とカンガルーの絵だ！", output);
			Assert.Contains("[label] Text: 象の絵だ！", output);
			// The fifth digit's letter sprite is st3_a_4.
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
			Assert.Contains("テンキーエラー", play.Script("wait 3;left;Tenkey;Dial4;Dial8;ClearBtn"));
			// The refusal clears the letters shown so far.
			Assert.False(play.Host.Find("Alphabet0").renderer.enabled);
			Assert.False(play.Host.Find("Alphabet1").renderer.enabled);
			// After the reset, Dial4 fills the first position again rather than the second.
			Assert.DoesNotContain("Alphabet1", play.Script("Dial4"));
			play.Script("Dial8;Dial0;Dial6;Dial2");
			// A sixth digit after 4, 8, 0, 6, 2 draws nothing, and the lock still opens.
			Assert.DoesNotContain("[sprite]", play.Script("Dial9"));
			Assert.Contains("テンキークリア", play.Script("ClearBtn"));
		}
	}

	[Fact]
	public void P5_Stage5ToTheClear()
	{
		using (var play = Start("st5"))
		{
			string output = play.Script("right;Table;TableTop;Memo;text;right*2;Bed_B;Item0;text;slot0;"
				+ "right;Tenkey;Nail0;Nail1;Nail2;Nail3;Plate;Dial0;Dial0;Dial1;Dial2*3");
			Assert.Contains("[label] Text: 何かのメモだ", output);
			// The coin from the bed sits in ItemBox0 and is used on the nails.
			Assert.Equal("item_box_coin", play.Host.Get<UISprite>("ItemBox0").spriteName);
			Assert.False(play.Host.Find("Plate").activeSelf);
			Assert.True(play.Host.Find("DialObj1").activeSelf);
			// Three presses of Dial2 leave it at y 0.8.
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
			// Without the coin, the nail gives no response.
			Assert.DoesNotContain("蛇口", play.Script("wait 3;left;Tenkey;Nail0"));
			play.Script("close;left;Bed_B;Item0;text;slot0;right;Tenkey;Nail0;Nail1;Nail2;Plate");
			Assert.True(play.Host.Find("Plate").activeSelf);
			// The dials lie under the plate: not reachable while one screw holds it.
			Assert.Contains("Dial0: not reachable", play.Script("Dial0"));
			play.Script("Nail3;Plate;Dial3*4;Dial0;Dial0;Dial1");
			// Four presses bring Dial3 back to y −0.8.
			Assert.Equal(-0.8f, play.Host.Find("Dial3").transform.localPosition.y);
			Assert.Equal(-0.2f, play.Host.Find("Dial7").transform.localPosition.y);
			Assert.Contains("テンキークリア", play.Script("Dial2*3"));
		}
	}
}
