using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>P6-P10: each stage played to the clear through the host, then its lock's rules.</summary>
public class Stages6To10Tests
{
	// "a;b" runs commands a and b; "~" closes a text, "^" a close-up, "useN" presses item slot N, "tap X*n" taps n times.
	private static string Run(Play p, string script)
	{
		script = script.Replace("~", "press \"UI Root\" TextUnDisp").Replace("^", "press \"UI Root\" GimmicUnDisp");
		script = Regex.Replace(script, @"use(\d)", "press \"UI Root\" UseItem UseItemBox$1");
		script = Regex.Replace(script, @"tap (\w+)\*(\d+)", m => string.Join(";", Enumerable.Repeat("tap " + m.Groups[1].Value, int.Parse(m.Groups[2].Value))));
		return p.Run(script.Split(';'));
	}

	// The door refuses (and nothing is saved) before the lock is solved.
	private static void Refused(Play p, string first = "")
	{
		string o = Run(p, "wait 3;" + first + "tap Door;~;wait 1");
		Assert.Contains("[animation] Door DoorNo", o);
		Assert.Contains("[label] Text: 開きそうにない", o);
		Assert.Equal(0, PlayerPrefs.GetInt("ClearStageNo", 0));
	}

	// The door slides open, the clear saves the stage, and the hidden item k shows again on the next start.
	private static void Cleared(Play p, int n, int k)
	{
		string o = Run(p, "tap Door;wait 1;tap Clear;wait 1");
		Assert.Contains("[animation] Door DoorSlide", o);
		Assert.Equal(n, PlayerPrefs.GetInt("ClearStageNo", 0));
		Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + n, ""));
		Assert.Equal("get", PlayerPrefs.GetString("HiddenItem_" + k, "none"));
		Assert.DoesNotContain("[exception]", p.All);
		Run(p, "load st" + n + ";wait 3");
		Assert.True(p.Host.Find("Hidden" + k).activeSelf);
		Assert.False(p.Host.Find("Hidden" + (k + 1)).activeSelf);
	}

	private const string Light = "tap Pillow;swipe PillowObj0 1.5;tap PillowObj1;~;tap LightOff0;~;use0;tap LightOff0;~;tap Hint1;~";

	[Fact]
	public void P6_SwipeThePillowTakeTheCoverRemoveTheLightsAndSetTheSwitches()
	{
		using (var p = new Play("st6"))
		{
			Assert.False(p.Host.Find("Hidden1").activeSelf);
			Refused(p);
			string o = Run(p, Light);
			Assert.Contains("[label] Text: 枕カバーを手に入れた", o);
			Assert.Contains("[label] Text: 熱くて触れない！", o);
			Assert.Contains("[label] Text: 電球を外した！！", o);
			Assert.Contains("[label] Text: 壁に何か浮かんでいる！", o);
			Assert.False(p.Host.Find("LightOff0").activeSelf);
			Run(p, "tap Tenkey;tap Dial1;tap Dial2;tap Dial4;tap Dial6;tap ClearBtn;^");
			Assert.True(p.Host.Get<tk2dSprite>("Dial10").color == Color.white);
			PlayerPrefs.SetString("HiddenItem_1", "get");
			Cleared(p, 6, 1);
		}
	}

	[Fact]
	public void P6_OnlyARightwardDragOfOneAndAHalfUnitsOpensThePillowOnce()
	{
		using (var p = new Play("st6"))
		{
			Run(p, "wait 3;tap Pillow;swipe PillowObj0 -2;swipe PillowObj0 1.4");
			Assert.False(p.Host.Find("PillowObj1").activeSelf);
			string o = Run(p, "swipe PillowObj0 1.5;swipe PillowObj0 3");
			Assert.True(p.Host.Find("PillowObj1").activeSelf);
			Assert.Single(Regex.Matches(o, "枕ジッパー"));
		}
	}

	[Fact]
	public void P6_EachSwitchTogglesAndOnlyTheWholePatternUnlocks()
	{
		using (var p = new Play("st6"))
		{
			string o = Run(p, "wait 3;tap Tenkey;tap Dial1*2;tap Dial2;tap Dial4;tap Dial6;tap ClearBtn");
			Assert.Contains("テンキーエラー", o);
			Assert.False(p.Host.Get<tk2dSprite>("Dial10").color == Color.white);
			Assert.Contains("テンキークリア", Run(p, "tap Dial1;tap ClearBtn"));
			Assert.Contains("[tap] Dial1: not reachable", Run(p, "tap Dial1"));
		}
	}

	[Fact]
	public void P7_OpenTheColourLockTheDrawerAndPowerTheBreaker()
	{
		using (var p = new Play("st7"))
		{
			Refused(p);
			string o = Run(p, "tap Table;tap TableLeft;tap TableCenter;tap Dial0*4;tap Dial2*2;wait 1.1;tap Item1;~");
			Assert.Contains("[tap] TableLeft: not reachable", o);
			Assert.Contains("[label] Text: ラジオペンチを手に入れた", o);
			o = Run(p, "tap Pipe;tap Item0;~;tap Hole;tap HoleCover;~;tap Hole;tap Item2;~;tap Tenkey;tap TenkeyCover0;use1;tap TenkeyBase0;~");
			Assert.Contains("[label] Text: コードが切れている！", o);
			Assert.False(p.Host.Find("TenkeyNail0").activeSelf);
			o = Run(p, "use1;use0;tap Tenkey;tap TenkeyBase0;~;use1;tap Tenkey;tap TenkeyBase0;~");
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
			Run(p, "wait 3;tap Table;tap TableCenter;tap Dial0*6");
			Assert.True(p.Host.Get<tk2dSprite>("Dial6").color == Color.white);
			Assert.DoesNotContain("テンキークリア", Run(p, "tap Dial0*4;tap Dial1;tap Dial2*2"));
			Assert.Contains("テンキークリア", Run(p, "tap Dial1*5"));
			Assert.True(p.Host.Find("TableLeft").GetComponent<BoxCollider2D>().enabled);
		}
	}

	[Fact]
	public void P8_ScrewdriverOpenerCanThenTheDials()
	{
		using (var p = new Play("st8"))
		{
			Refused(p);
			string o = Run(p, "tap Table;tap TableTop;tap Item0;~;tap Pipe;tap PipeUp;tap Nail;use0;tap Nail;tap PipeUp;tap Item1;~;wait 0.2");
			Assert.Contains("[tap] PipeUp: not reachable", o);
			Assert.Contains("[label] Text: 缶切りを手に入れた", o);
			Assert.True(p.Host.Find("BigPipeUp").collider2D.enabled);
			o = Run(p, "tap Chair;tap Chair2;tap Can;~;tap Chair;tap Chair2;use0;tap Can;~;tap Chair;tap Chair2;tap CanCaver1;~");
			Assert.Contains("[label] Text: 手では開けられない", o);
			Assert.Contains("[label] Text: 缶切りで開けた！", o);
			Assert.Contains("[label] Text: フタに何か書かれている", o);
			Run(p, "tap Tenkey;tap Dial0*3;tap Dial1*5;tap Dial2*8;^");
			PlayerPrefs.SetString("HiddenItem_0", "get");
			Cleared(p, 8, 0);
		}
	}

	[Fact]
	public void P8_DialsWrapFromNineToZeroAndOpenOnlyAt358()
	{
		using (var p = new Play("st8"))
		{
			string o = Run(p, "wait 3;tap Tenkey;tap Dial0*13;tap Dial1*5;tap Dial2*7");
			Assert.Contains("[sprite] TenkeyNumber0 = up_front_lock_dial_0", o);
			Assert.DoesNotContain("テンキークリア", o);
			Assert.Contains("テンキークリア", Run(p, "tap Dial2"));
		}
	}

	[Fact]
	public void P9_PolishTheCupSetItAndEnterTheCode()
	{
		using (var p = new Play("st9"))
		{
			Refused(p);
			string o = Run(p, "tap Table;tap TableTop;tap Item0;~;tap Bed_T;tap Item1;tap Sheet0;tap Item1;~;tap Hole;tap HoleCover;~;tap Hole;tap Item2;~");
			Assert.Contains("[tap] Item1: not reachable", o);
			Assert.Contains("[label] Text: ヤスリを手に入れた", o);
			o = Run(p, "tap Pipe;use2;tap Handcuffs;~;use1;use0;use0;tap ItemCup0;wait 0.6;~");
			Assert.Contains("[label] Text: 手錠が開いた！", o);
			Assert.Contains("[label] Text: 錆びが落ちた！", o);
			Assert.Equal("item_box_cup1", p.Host.Get<UISprite>("ItemBox0").spriteName);
			Assert.Contains("コップ置く", Run(p, "tap Table;tap TableTop;use0;tap Cups;^"));
			Run(p, "tap Tenkey;tap Dial0;tap Dial3;tap Dial1;tap Dial8;tap ClearBtn;^");
			PlayerPrefs.SetString("HiddenItem_2", "get");
			Cleared(p, 9, 2);
		}
	}

	[Fact]
	public void P9_KeypadTakesFourDigitsAndAWrongOrShortCodeResetsIt()
	{
		using (var p = new Play("st9"))
		{
			string o = Run(p, "wait 3;tap Tenkey;tap Dial0;tap Dial3;tap Dial1;tap ClearBtn");
			Assert.Contains("テンキーエラー", o);
			Assert.False(p.Host.Find("TenkeyNumber0").renderer.enabled);
			o = Run(p, "tap Dial0;tap Dial3;tap Dial1;tap Dial8;tap Dial9");
			Assert.Equal("8", p.Host.Get<tk2dSprite>("TenkeyNumber0").GetCurrentSpriteDef().name);
			Assert.Contains("テンキークリア", Run(p, "tap ClearBtn"));
		}
	}

	[Fact]
	public void P10_ScrewTheTrolleySoakTheSockAndEnterTheCode()
	{
		using (var p = new Play("st10"))
		{
			Assert.Contains("[label] Text: 洗濯物の回収に来ている", p.All);
			Refused(p, "~;");
			string o = Run(p, "tap Chair;tap Chair2;tap Item0;~;tap Trolley0;tap Item2;~;tap Trolley0;use0;tap Tire;wait 2.1;tap Trolley1;~");
			Assert.Contains("[label] Text: ネジを外した！", o);
			Assert.Contains("[label] Text: 洗濯物が散らばっている", o);
			o = Run(p, "tap Bed_T;tap Sheet0;tap Item1;~;tap Sink;tap Tap;tap Cap1;wait 1.1;use0;tap Cap0;~;use0;use0;tap Scocs02;tap Scocs03;~");
			Assert.Contains("[label] Text: 靴下がキレイになった", o);
			Assert.Contains("[label] Text: 模様が描かれている", o);
			Assert.Equal("item_box_socs_02", p.Host.Get<UISprite>("ItemBox0").spriteName);
			Run(p, "tap Tenkey;tap Dial6;tap Dial2;tap Dial4;tap ClearBtn;^");
			Cleared(p, 10, 2);
		}
	}

	[Fact]
	public void P10_KeypadTakesThreeDigitsAndAWrongCodeResetsIt()
	{
		using (var p = new Play("st10"))
		{
			string o = Run(p, "wait 3;~;tap Tenkey;tap Dial6;tap Dial2;tap Dial3;tap Dial4;tap ClearBtn");
			Assert.DoesNotContain("st3_a_4", o);
			Assert.Contains("テンキーエラー", o);
			Assert.False(p.Host.Find("Alphabet0").renderer.enabled);
			Assert.Contains("テンキークリア", Run(p, "tap Dial6;tap Dial2;tap Dial4;tap ClearBtn"));
		}
	}
}
