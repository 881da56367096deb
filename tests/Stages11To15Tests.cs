/*
 * Plays stages 11 to 15 from winning paths built out of shared constants. It then checks that a
 * wrong dial, word or tune leaves its lock shut, that the coil close-up shows the cat's line, and
 * stage 14's sulking cat and paw sensor. C# constants may use ones declared below them, so Win11
 * can use Door.
 */
using UnityEngine;
using Xunit;

public class Stages11To15Tests
{
	// 11: the spray's ink shows the hint on the paper; the dial lock by the door takes 9-1-3-4.
	public const string Dial = "tap BtnRight\ntap TenkeySS\n" + "tap TenkeyNum1\ntap TenkeyNum1\ntap TenkeyNum1\ntap TenkeyNum1\ntap TenkeyNum1\n"
		+ "tap TenkeyNum1\ntap TenkeyNum1\ntap TenkeyNum1\ntap TenkeyNum1\ntap TenkeyNum2\ntap TenkeyNum3\ntap TenkeyNum3\ntap TenkeyNum3\n"
		+ "tap TenkeyNum4\ntap TenkeyNum4\ntap TenkeyNum4\n";
	/// <summary>
	/// Dial stops with TenkeyNum4 pressed three times. Win11 adds the fourth press that completes
	/// 9-1-3-4, while the wrong-answer test uses Dial alone.
	/// </summary>
	public const string Win11 = "tap BtnLeft\ntap BtnLeft\ntap Item1\ntap ItemUpscreenCloseBtn\ntap BtnRight\ntap UseItem1\n"
		+ "tap PaperBase\ntap PaperBase\ntap Paper\ntap UpscreenCloseBtn\ntap BtnRight\n" + Dial + "tap TenkeyNum4\n" + Door;
	public const string Door = "tap UpscreenCloseBtn\ntap DoorOpen";

	// 12 and 13: the word typed in the lock's input box, confirmed with OK.
	public const string Word = "tap BtnRight\ntap TenkeySS\nsend Manager OnChange ";
	/// <summary>
	/// Word ends in the middle of a command, so the typed word is appended straight after it.
	/// </summary>
	public const string Win12 = Word + "いっしょうけんめい\ntap TenkeyOkBtn\n" + Door;
	public const string Win13 = "tap Item3\ntap ItemUpscreenCloseBtn\ntap BtnLeft\ntap Bg2_Shelf\ntap Item1\ntap ItemUpscreenCloseBtn\n"
		+ "tap BtnRight\n" + Word + "赤\ntap TenkeyOkBtn\n" + Door;

	// 14: the bag's dials 4-2-0-1, the cushion inside; step, cushion, then the key at the key hole.
	public const string Step = "tap BtnLeft\ntap Item2\ntap ItemUpscreenCloseBtn\ntap Item1\ntap ItemUpscreenCloseBtn\ntap BtnLeft\n";
	/// <summary>
	/// Num1 pressed four times, Num2 twice, Num3 never and Num4 once set the bag to 4-2-0-1.
	/// </summary>
	public const string Win14 = "tap BtnLeft\ntap BagSSClose\ntap Num1\ntap Num1\ntap Num1\ntap Num1\ntap Num2\ntap Num2\ntap Num4\n"
		+ "tap UpscreenCloseBtn\ntap BagSSOpen\ntap BagCloseUp\ntap Item3\ntap ItemUpscreenCloseBtn\n" + Step
		+ "tap UseItem2\ntap Bg4_StepBase\ntap UseItem1\ntap Bg4_StepBase\ntap UseItem3\ntap KeyHole\ntap UpscreenCloseBtn\n" + Door;

	// 15: the tune 5-3-2-4-1, the shelf key, the ball kicked by Jinan in Bg3, the key upstairs.
	public const string Tune = "tap UpBtn5\ntap UpBtn3\ntap UpBtn2\ntap UpBtn4\ntap UpBtn1";
	/// <summary>
	/// Tapping UpBtn5, 3, 2, 4 and 1 in that order makes Item1 appear, as the wrong-tune test
	/// checks.
	/// </summary>
	public const string Win15 = "tap st15_xylophone_ss\n" + Tune + "\ntap Item1\ntap ItemUpscreenCloseBtn\ntap BtnLeft\ntap UseItem1\n"
		+ "tap ShelfKeyHole\ntap UpscreenCloseBtn\ntap Bg2_Shelf\ntap Item2\ntap ItemUpscreenCloseBtn\ntap BtnLeft\ntap UseItem1\n"
		+ "tap JinanBase\ntap Bg3_Hole\ntap Item3\ntap ItemUpscreenCloseBtn\ntap BtnReturn\ntap BtnLeft\ntap UseItem1\ntap KeyHole\n" + Door;

	[Theory]
	[InlineData(11, Win11)]
	[InlineData(12, Win12)]
	[InlineData(13, Win13)]
	[InlineData(14, Win14)]
	[InlineData(15, Win15)]
	public void WinningPathOpensTheDoorAndTheClearIsSaved(int n, string win)
	{
		new Play("st" + n).Run(win).Cleared(n);
	}

	// A wrong code, word or tune leaves the lock shut; the right one then opens it.
	[Theory]
	[InlineData("st11", Dial, "tap TenkeyNum4", "DoorOpen")]
	[InlineData("st12", Word + "一生懸命\ntap TenkeyOkBtn", "send Manager OnChange いっしょうけんめい\ntap TenkeyOkBtn", "DoorOpen")]
	[InlineData("st15", "tap st15_xylophone_ss\ntap UpBtn5\ntap UpBtn3\ntap UpBtn2\ntap UpBtn1\ntap UpBtn4", Tune, "Item1")]
	public void AWrongAnswerLeavesItShutUntilTheRightOne(string scene, string wrong, string right, string opened)
	{
		// GameObject.Find returns only active objects, so a null here means the door or item has
		// not appeared yet.
		Play play = new Play(scene).Run(wrong);
		Assert.Null(GameObject.Find(opened));
		play.Run(right);
		Assert.NotNull(GameObject.Find(opened));
	}

	[Theory]
	[InlineData("st12")]
	[InlineData("st13")]
	public void TheCoilOpensItsCloseUpWithTheCatsLine(string stage)
	{
		new Play(stage).Run("tap CoilSS");
		// The shown close-up is looked up by name among Gimmic's children.
		Assert.True(Play.Shown(Helpers.Obj("Gimmic").transform.FindChild("CoilSS").gameObject));
		Assert.True(Play.Shown(Helpers.Obj("Serifu")));
		Assert.Equal("蚊取り線香だにゃ！", Helpers.Obj("Serifu").GetComponent<UILabel>().text);
	}

	[Fact]
	public void WithTheStepAloneJinanSulksAndTheDoorStaysShut()
	{
		// Only the step is placed, without the cushion, so tapping the keyhole shows the sulking
		// cat. His close button stays hidden until BtnTap advances his line.
		Play play = new Play("st14").Run("tap BtnLeft\n" + Step + "tap UseItem1\ntap Bg4_StepBase\ntap KeyHole");
		Assert.True(Helpers.Obj("JinanSuneruBase").activeSelf);
		Assert.False(Helpers.Obj("UpscreenCloseBtn").activeSelf);
		play.Run("tap BtnTap");
		Assert.StartsWith("嫌にゃん", Helpers.Obj("Serifu").GetComponent<UILabel>().text);
		play.Run("tap UpscreenCloseBtn");
		Assert.Null(GameObject.Find("DoorOpen"));
	}

	[Fact]
	public void ThePawSensorsLineAdvancesToTheCloseButton()
	{
		// Tapping past the paw sensor's line and closing must bring the room arrows back.
		new Play("st14").Run("tap BtnRight\ntap TenkeySS\ntap BtnTap\ntap UpscreenCloseBtn");
		Assert.True(Helpers.Obj("BtnLeft").activeSelf);
	}
}
