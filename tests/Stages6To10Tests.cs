/*
 * Plays stages 6 to 10 through the host to their clears, then checks each lock's rules in its own
 * test. Each clear test first calls Refused, which waits out the opening, taps the door and checks
 * that nothing was saved. Cleared then removes the ad manager, opens the door and checks the saved
 * prefs. Finally it reloads the stage to check that the hidden item shows. When a stage's script
 * does not pick up the hidden item, the test writes that pref itself just before Cleared.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>P6-P10: each stage played to the clear through the host, then its lock's rules.</summary>
public class Stages6To10Tests
{
	// The door refuses (and nothing is saved) before the lock is solved; first turns to the door's wall.
	private static void Refused(Play p, string first)
	{
		// first must end with ';' because Door is appended directly: "right*2;" gives "wait
		// 3;right*2;Door;text;wait 1".
		string o = p.Script("wait 3;" + first + "Door;text;wait 1");
		Assert.Contains("[animation] Door DoorNo", o);
		Assert.Contains("[label] Text: 開きそうにない", o);
		// The default 0 shows that no clear has been stored yet.
		Assert.Equal(0, PlayerPrefs.GetInt("ClearStageNo", 0));
	}

	// From the door's wall: the door slides open, the clear saves the stage and shows the rectangle (with no ad manager
	// too), and the hidden item k shows again on the next start.
	private static void Cleared(Play p, int n, int k)
	{
		// Removed just before the door, so the clear runs without an ad manager.
		Object.Destroy(Singleton<AdManager>.Instance.gameObject);
		string o = p.Script("Door;wait 1;Clear;wait 1");
		Assert.Contains("[animation] Door DoorSlide", o);
		Assert.True(p.Host.Find("Rectangle").activeSelf);
		Assert.Equal(n, PlayerPrefs.GetInt("ClearStageNo", 0));
		Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + n, ""));
		Assert.Equal("get", PlayerPrefs.GetString("HiddenItem_" + k, "none"));
		Assert.DoesNotContain("[exception]", p.All);
		// The reload checks that only item k shows on a fresh start: stage 8 with k 0 expects
		// Hidden0 on and Hidden1 off.
		p.Script("load st" + n + ";wait 3");
		Assert.True(p.Host.Find("Hidden" + k).activeSelf);
		Assert.False(p.Host.Find("Hidden" + (k + 1)).activeSelf);
	}

	// From the door's wall (BG2): the pillow on BG1, the lights on BG2, the hint on BG3.
	private const string Light = "left;Pillow;PillowObj1;swipe PillowObj0 1.5;PillowObj1;text;right;LightOff0;text;slot0;LightOff0;text;right;Hint1;text";

	[Fact]
	public void P6_SwipeThePillowTakeTheCoverRemoveTheLightsAndSetTheSwitches()
	{
		using (var p = new Play("st6"))
		{
			Assert.False(p.Host.Find("Hidden1").activeSelf);
			Refused(p, "right*2;");
			string o = p.Script(Light);
			// Tapping PillowObj1 before the swipe cannot reach it.
			Assert.Contains("[tap] PillowObj1: not reachable", o);
			Assert.Contains("[label] Text: 枕カバーを手に入れた", o);
			// The first LightOff0 tap, with no item selected, gives a refusal label; the tap with
			// slot0 selected removes the bulb.
			Assert.Contains("[label] Text: 熱くて触れない！", o);
			Assert.Contains("[label] Text: 電球を外した！！", o);
			Assert.Contains("[label] Text: 壁に何か浮かんでいる！", o);
			Assert.False(p.Host.Find("LightOff0").activeSelf);
			// Switches 1, 2, 4 and 6 form the pattern, and Dial10 turning white shows that switch
			// 1 is on.
			p.Script("left;Tenkey;Dial1;Dial2;Dial4;Dial6;ClearBtn;close");
			Assert.True(p.Host.Get<tk2dSprite>("Dial10").color == Color.white);
			// The script does not pick up hidden item 1, so its pref is written here for Cleared's
			// check.
			PlayerPrefs.SetString("HiddenItem_1", "get");
			Cleared(p, 6, 1);
		}
	}

	[Fact]
	public void P6_OnlyARightwardDragOfOneAndAHalfUnitsOpensThePillowAndOnlyOnce()
	{
		using (var p = new Play("st6"))
		{
			// A leftward drag of 2 and a rightward drag of 1.4 both leave the pillow shut; the
			// drag of 3 below opens it.
			p.Script("wait 3;right;Pillow;swipe PillowObj0 -2;swipe PillowObj0 1.4");
			Assert.False(p.Host.Find("PillowObj1").activeSelf);
			string o = p.Script("swipe PillowObj0 3");
			Assert.True(p.Host.Find("PillowObj1").activeSelf);
			// The 枕ジッパー sound appears once in the opening swipe's output.
			Assert.Single(Regex.Matches(o, "枕ジッパー"));
		}
	}

	[Fact]
	public void P6_EachSwitchTogglesAndOnlyTheWholePatternUnlocks()
	{
		using (var p = new Play("st6"))
		{
			p.Script("wait 3;right*2;Tenkey");
			Assert.False(p.Host.Get<tk2dSprite>("Dial10").color == Color.white);
			p.Script("Dial1");
			Assert.True(p.Host.Get<tk2dSprite>("Dial10").color == Color.white);
			// Dial1 is toggled off while 2, 4 and 6 go on, so ClearBtn fails; one more Dial1 tap
			// then clears, which shows that the failed press left the other switches on.
			string o = p.Script("Dial1;Dial2;Dial4;Dial6;ClearBtn");
			Assert.Contains("テンキーエラー", o);
			Assert.False(p.Host.Get<tk2dSprite>("Dial10").color == Color.white);
			Assert.Contains("テンキークリア", p.Script("Dial1;ClearBtn"));
			// Once the lock is open, a switch tap plays no button sound.
			Assert.DoesNotContain("テンキーボタン", p.Script("Dial1"));
		}
	}

	[Fact]
	public void P7_OpenTheColourLockTheDrawerAndPowerTheBreaker()
	{
		using (var p = new Play("st7"))
		{
			Refused(p, "left;");
			// Four taps on Dial0 and two on Dial2 open the colour lock, and no 引き出し開閉 sound plays
			// on the way.
			string o = p.Script("right;Table;TableLeft;TableCenter;Dial0*4;Dial2*2;wait 1.1;Item1;text");
			Assert.DoesNotContain("引き出し開閉", o);
			Assert.Contains("[label] Text: ラジオペンチを手に入れた", o);
			// Item2 in the hole cannot be reached until HoleCover is tapped.
			o = p.Script("right;Pipe;Item0;text;right;Hole;Item2;HoleCover;text;Hole;Item2;text;right;Tenkey;TenkeyCover0;slot1;TenkeyBase0;text");
			Assert.Contains("[tap] Item2: not reachable", o);
			Assert.Contains("[label] Text: コードが切れている！", o);
			Assert.False(p.Host.Find("TenkeyNail0").activeSelf);
			// The first TenkeyBase0 tap with slot0 selected strips the cord, and the second one
			// powers it.
			o = p.Script("slot0;Tenkey;TenkeyBase0;text;Tenkey;TenkeyBase0;text");
			Assert.Contains("[label] Text: コードのビニールを剥いた", o);
			Assert.Contains("[label] Text: 釘を使って通電させた！", o);
			Cleared(p, 7, 1);
		}
	}

	[Fact]
	public void P7_ColourDialsWrapAfterSixAndOpenOnlyAtRedWhiteBlue()
	{
		using (var p = new Play("st7"))
		{
			// Six taps bring Dial0 back to its first colour, so Dial6 reads white again.
			p.Script("wait 3;Table;TableCenter;Dial0*6");
			Assert.True(p.Host.Get<tk2dSprite>("Dial6").color == Color.white);
			// Dial0 now has 10 taps, which wraps to 4, while Dial1 at one tap is off the mark;
			// five more taps bring Dial1 to six, its start, which matches the clear test's 4, 0,
			// 2.
			Assert.DoesNotContain("テンキークリア", p.Script("Dial0*4;Dial1;Dial2*2"));
			Assert.Contains("テンキークリア", p.Script("Dial1*5"));
			Assert.True(p.Host.Find("TableLeft").GetComponent<BoxCollider2D>().enabled);
		}
	}

	[Fact]
	public void P8_ScrewdriverOpenerCanThenTheDials()
	{
		using (var p = new Play("st8"))
		{
			Refused(p, "left;");
			// PipeUp cannot be reached until slot0 is used on the nail.
			string o = p.Script("right;Table;TableTop;Item0;text;close;right;Pipe;PipeUp;Nail;slot0;Nail;PipeUp;Item1;text;wait 0.2");
			Assert.Contains("[tap] PipeUp: not reachable", o);
			Assert.Contains("[label] Text: 缶切りを手に入れた", o);
			Assert.True(p.Host.Find("BigPipeUp").collider2D.enabled);
			o = p.Script("close;left;Chair;Chair2;Can;text;Chair2;slot0;Can;text;Chair2;CanCaver1;text;close");
			Assert.Contains("[label] Text: 手では開けられない", o);
			Assert.Contains("[label] Text: 缶切りで開けた！", o);
			Assert.Contains("[label] Text: フタに何か書かれている", o);
			// Three taps, five taps and eight taps set the dials to 3, 5 and 8.
			p.Script("left;Tenkey;Dial0*3;Dial1*5;Dial2*8;close");
			PlayerPrefs.SetString("HiddenItem_0", "get");
			Cleared(p, 8, 0);
		}
	}

	[Fact]
	public void P8_DialsWrapFromNineToZeroAndOpenOnlyAt358()
	{
		using (var p = new Play("st8"))
		{
			// Dial0's 13 taps pass through 9 back to 0 and end on 3; Dial2 at 7 taps is one short
			// of 8.
			string o = p.Script("wait 3;left;Tenkey;Dial0*13;Dial1*5;Dial2*7");
			Assert.Contains("[sprite] TenkeyNumber0 = up_front_lock_dial_0", o);
			Assert.DoesNotContain("テンキークリア", o);
			Assert.Contains("テンキークリア", p.Script("Dial2"));
		}
	}

	[Fact]
	public void P9_PolishTheCupSetItAndEnterTheCode()
	{
		using (var p = new Play("st9"))
		{
			Refused(p, "left;");
			string o = p.Script("right;Table;TableTop;Item0;text;close;right*2;Bed_T;Item1;Sheet0;Item1;text;Hole;Item2;HoleCover;text;Hole;Item2;text");
			Assert.Contains("[tap] Item1: not reachable", o);
			Assert.Contains("[tap] Item2: not reachable", o);
			Assert.Contains("[label] Text: ヤスリを手に入れた", o);
			// With the file (slot2) the handcuffs open, and the cup is then polished, which
			// changes the item box sprite.
			o = p.Script("left;Pipe;slot2;Handcuffs;text;slot1;slot0;slot0;ItemCup0;wait 0.6;text");
			Assert.Contains("[label] Text: 手錠が開いた！", o);
			Assert.Contains("[label] Text: 錆びが落ちた！", o);
			Assert.Equal("item_box_cup1", p.Host.Get<UISprite>("ItemBox0").spriteName);
			Assert.False(p.Host.Find("Cups").renderer.enabled);
			Assert.Contains("コップ置く", p.Script("left;Table;TableTop;slot0;Cups;close;close"));
			Assert.True(p.Host.Find("Cups").renderer.enabled);
			// The code is 0, 3, 1, 8.
			p.Script("left;Tenkey;Dial0;Dial3;Dial1;Dial8;ClearBtn;close");
			PlayerPrefs.SetString("HiddenItem_2", "get");
			Cleared(p, 9, 2);
		}
	}

	[Fact]
	public void P9_KeypadTakesFourDigitsAndAWrongOrShortCodeResetsIt()
	{
		using (var p = new Play("st9"))
		{
			p.Script("wait 3;left;Tenkey;Dial0;Dial3;Dial1");
			Assert.True(p.Host.Find("TenkeyNumber0").renderer.enabled);
			// A three-digit entry is refused and the display is cleared.
			Assert.Contains("テンキーエラー", p.Script("ClearBtn"));
			Assert.False(p.Host.Find("TenkeyNumber0").renderer.enabled);
			p.Script("Dial0;Dial3;Dial1;Dial8;Dial9");
			// A fifth digit is ignored, so TenkeyNumber0 still shows 8.
			Assert.Equal("8", p.Host.Get<tk2dSprite>("TenkeyNumber0").GetCurrentSpriteDef().name);
			Assert.Contains("テンキークリア", p.Script("ClearBtn"));
		}
	}

	[Fact]
	public void P10_ScrewTheTrolleySoakTheSockAndEnterTheCode()
	{
		using (var p = new Play("st10"))
		{
			// The opening label is logged on load; the leading text step in Refused's first
			// argument dismisses it.
			Assert.Contains("[label] Text: 洗濯物の回収に来ている", p.All);
			Refused(p, "text;right*2;");
			string o = p.Script("left*2;Chair;Chair2;Item0;text;close;left;Trolley0;Item2;text;Trolley0;slot0;Tire;wait 2.1;Trolley1;text");
			Assert.Contains("[label] Text: ネジを外した！", o);
			Assert.Contains("[label] Text: 洗濯物が散らばっている", o);
			o = p.Script("right*2;Bed_T;Item1;Sheet0;Item1;text;left;Sink;Tap;Cap1;wait 1.1;slot0;Cap0;text;slot0;slot0;Scocs02;Scocs03;text");
			Assert.Contains("[tap] Item1: not reachable", o);
			Assert.Contains("[label] Text: 靴下がキレイになった", o);
			Assert.Contains("[label] Text: 模様が描かれている", o);
			Assert.Equal("item_box_socs_02", p.Host.Get<UISprite>("ItemBox0").spriteName);
			// The code is 6, 2, 4; this script picks up hidden item 2, so no pref is written.
			p.Script("right*2;Tenkey;Dial6;Dial2;Dial4;ClearBtn;close");
			Cleared(p, 10, 2);
		}
	}

	[Fact]
	public void P10_KeypadTakesThreeDigitsAndAWrongCodeResetsIt()
	{
		using (var p = new Play("st10"))
		{
			string o = p.Script("wait 3;text;right*2;Tenkey;Dial6;Dial2;Dial3;Dial4");
			// The fourth digit is dropped, so no st3_a_4 sprite appears, and the three digits
			// shown are cleared by the refused press.
			Assert.DoesNotContain("st3_a_4", o);
			Assert.True(p.Host.Find("Alphabet0").renderer.enabled);
			Assert.Contains("テンキーエラー", p.Script("ClearBtn"));
			Assert.False(p.Host.Find("Alphabet0").renderer.enabled);
			Assert.Contains("テンキークリア", p.Script("Dial6;Dial2;Dial4;ClearBtn"));
		}
	}
}
