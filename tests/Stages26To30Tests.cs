/*
 * These xUnit tests play stages 26 to 30 by feeding scripted input lines (tap, swipe, tilt, wait)
 * to Play.Run, then check sprites, object states, spoken lines, sounds and the cleared-stage flow.
 * The constants build each winning script from shared prefixes, so the theories can replay the
 * same opening steps before a wrong or right answer. Each test starts its own Play from a scene
 * name. Run and Cleared both return the Play, so calls can chain.
 */
using UnityEngine;
using Xunit;

public class Stages26To30Tests
{
	/// <summary>
	/// Box26 and Code26 are kept apart so the wrong-answer theory can replay Box26, tap Btn2 and
	/// Btn8, and then still enter Code26. Code26 taps buttons 1, 3, 4, 5, 6, 7 and 9 once each.
	/// </summary>
	const string Box26 = "tap BtnLeft\ntap Box\n", Code26 = "tap Btn1\ntap Btn3\ntap Btn4\ntap Btn5\ntap Btn6\ntap Btn7\ntap Btn9\n";
	const string Win26 = Box26 + Code26 + @"tap Item2
		tap ItemUpscreenCloseBtn
		tap UpscreenCloseBtn
		tap BtnLeft
		tap UseItem1
		tap Screw1
		tap Screw2
		tap Screw3
		tap Screw4
		tap UseItem1
		tap UseItem1
		tap ItemUpscreenCloseBtn
		tap Wall
		tap Clock
		tap Clock
		tap Clock
		tap Item1
		tap ItemUpscreenCloseBtn
		tap UpscreenCloseBtn
		tap BtnLeft
		tap UseItem2
		tap KeyHole
		tap UpscreenCloseBtn
		tap DoorOpen";

	/// <summary>
	/// The sign of each swipe distance sets the direction, giving the pattern +, -, -, +, +. The
	/// theory's wrong try of +, +, - differs in its second step.
	/// </summary>
	const string Swipes27 = "swipe Arrow 100\nswipe Arrow -100\nswipe Arrow -100\nswipe Arrow 100\nswipe Arrow 100\n";
	/// <summary>
	/// After the panel opens, Num1 is tapped seven times, Num2 five times and Num3 eight times.
	/// There is a 0.2 wait between Panel2 and BtnTap.
	/// </summary>
	const string Win27 = "tap BtnLeft\n" + Swipes27 + "tap Item1\ntap ItemUpscreenCloseBtn\ntap BtnLeft\ntap BtnLeft\ntap Panel\n"
		+ "tap Num1\ntap Num1\ntap Num1\ntap Num1\ntap Num1\ntap Num1\ntap Num1\ntap Num2\ntap Num2\ntap Num2\ntap Num2\ntap Num2\n"
		+ "tap Num3\ntap Num3\ntap Num3\ntap Num3\ntap Num3\ntap Num3\ntap Num3\ntap Num3\n" + @"tap Panel2
		wait 0.2
		tap BtnTap
		tap UpscreenCloseBtn
		tap DoorOpen";

	/// <summary>
	/// Dial28 ends with a newline and indentation, so Code28 starts on its own line. The toaster
	/// code is 12, 3, 9, 6, and the theory's wrong try swaps the first two buttons.
	/// </summary>
	const string Dial28 = @"tap BtnLeft
		tap BagSSOpen
		tap BagCloseUp
		tap Item1
		tap ItemUpscreenCloseBtn
		tap UpscreenCloseBtn
		tap BtnLeft
		tap UseItem1
		tap ToasterDoor
		tap ToasterDoor
		tap ToasterBase
		", Code28 = "tap ToasterBtn12\ntap ToasterBtn3\ntap ToasterBtn9\ntap ToasterBtn6\n";
	const string Win28 = Dial28 + Code28 + @"tap UpscreenCloseBtn
		tap Item3
		tap ItemUpscreenCloseBtn
		tap BtnRight
		tap BtnRight
		tap UseItem1
		tap JinanBase
		tap Item4
		tap ItemUpscreenCloseBtn
		tap BtnRight
		tap UseItem1
		tap KeyHole
		tap UpscreenCloseBtn
		tap DoorOpen";

	const string Items29 = "tap BtnLeft\ntap Item2\ntap ItemUpscreenCloseBtn\ntap BtnLeft\ntap Item3\ntap ItemUpscreenCloseBtn\n";
	/// <summary>
	/// The ride needs item 1 and then item 2 used on JinanBase. The theory's wrong try uses only
	/// item 2 and then closes the close-up.
	/// </summary>
	const string Ride29 = "tap UseItem1\ntap JinanBase\ntap UseItem2\ntap JinanBase\n";
	/// <summary>
	/// The script tilts between +0.5 and -0.5 three times each before returning.
	/// </summary>
	const string Win29 = Items29 + "tap Bg3_Hole\ntilt 0.5\ntilt -0.5\ntilt 0.5\ntilt -0.5\ntilt 0.5\ntilt -0.5\ntap BtnReturn\ntap BtnRight\ntap BtnRight\n"
		+ Ride29 + "tap Board\ntap Num1\ntap Num2\ntap Num2\ntap Num2\ntap Num2\ntap Num3\ntap Num3\ntap Num3\n" + @"tap UpscreenCloseBtn
		tap Item1
		tap ItemUpscreenCloseBtn
		tap BtnRight
		tap UseItem1
		tap KeyHole
		tap UpscreenCloseBtn
		tap DoorOpen";

	/// <summary>
	/// Haniwa30 stops at the Haniwa close-up. The pose taps that follow decide whether Bg6_Shelf
	/// becomes usable.
	/// </summary>
	const string Haniwa30 = "tap BtnLeft\ntap BtnLeft\ntap Bg3_Hole\ntap BtnRight\ntap Haniwa\n";
	const string Win30 = Haniwa30 + @"tap RightArm
		tap LeftLeg
		tap UpscreenCloseBtn
		tap Bg6_Shelf
		tap Item2
		tap ItemUpscreenCloseBtn
		tap BtnRight
		tap BtnReturn
		tap BtnLeft
		tap UseItem1
		tap Bomb
		tap GakuDoor";

	// Clear takes taps once the door is open; its tap saves the stage and shows the joint screen.
	[Fact]
	public void Stage26SafeDriverScrewsClockKeyOpenTheDoor()
	{
		Play play = new Play("st26").Run(Win26);
		Assert.Equal("st26_wall_open", Helpers.SpriteOf("Wall"));
		play.Cleared(26);
	}

	[Fact]
	public void Stage27SwipesSlideTheShelfAndTheCodeAndFlashOpenTheDoor()
	{
		Play play = new Play("st27").Run(Win27);
		// Once the swipe pattern has played, the shelf's local x position must be 50.
		Assert.Equal(50, Helpers.Obj("Shelf").transform.localPosition.x);
		Assert.False(Helpers.Obj("WhiteFlash").activeSelf);
		play.Cleared(27);
	}

	[Fact]
	public void Stage28ToastedChickenFedToTheCatGivesTheBoneKey()
	{
		Play play = new Play("st28").Run(Win28);
		Assert.Equal("tenkey_open_on", Helpers.SpriteOf("ToasterOpen"));
		Assert.True(Helpers.Obj("JinanBase").activeSelf);
		play.Cleared(28);
	}

	[Fact]
	public void Stage28TheRawChickenGivenToTheCatIsRefused()
	{
		new Play("st28").Run("tap BtnLeft\ntap BagSSOpen\ntap BagCloseUp\ntap Item1\ntap ItemUpscreenCloseBtn\ntap UpscreenCloseBtn\ntap BtnRight\ntap UseItem1\ntap JinanBase");
		// The cat's refusal line and its surprise bubble both appear when the raw chicken is used.
		Assert.Equal("このままはムリにゃん！！\nお腹いたくなるにゃん！", Helpers.Obj("Serifu").GetComponent<UILabel>().text);
		Assert.True(Play.Shown(Helpers.Obj("SerifuJinanSuprise")));
	}

	[Fact]
	public void Stage29TiltShowsTheBugAndTheRideBreaksThePotForTheKey()
	{
		Play play = new Play("st29").Run(Win29);
		Assert.True(Helpers.Obj("Mushi").renderer.enabled);
		Assert.False(Helpers.Obj("Pot").activeSelf);
		Assert.False(Helpers.Obj("Kabuto").activeSelf);
		play.Cleared(29);
	}

	[Fact]
	public void Stage30PoseMatchBombDropTheDoorAndNextIsTheEnding()
	{
		// Stage 30 is cleared first, so that tapping btn_next on the screen that follows loads the
		// Ending scene.
		Play play = new Play("st30").Run(Win30).Cleared(30);
		play.Run("tap btn_next");
		Assert.Equal("Ending", Application.loadedLevelName);
	}

	// Taking the item opens its own close-up alone; from the bag, closing it goes back to the bag.
	[Theory]
	[InlineData("st27", "tap BtnLeft\n" + Swipes27, "st8_memo_ss", "Shelf")]
	[InlineData("st28", "tap BtnLeft\ntap BagSSOpen\ntap BagCloseUp", "st28_chicken_1", "Item2")]
	public void TakingTheItemShowsOnlyItsCloseUp(string scene, string start, string closeUp, string after)
	{
		var (play, lines) = Helpers.Start(scene);
		play.Run(start);
		// The log is cleared so that only the sounds from the Item1 tap are counted. Assert.Single
		// then requires the close-up sound exactly once and forbids the close-button sound.
		lines.Clear();
		play.Run("tap Item1");
		Assert.Single(lines, "  sound アップ画面");
		Assert.DoesNotContain("  sound タップ・閉じるbtn", lines);
		Assert.True(Play.Shown(Helpers.Obj(closeUp)));
		play.Run("tap ItemUpscreenCloseBtn");
		Assert.True(Play.Shown(Helpers.Obj(after)));
	}

	// A wrong answer (order, code, pattern, pose) gives nothing; the right one after it still does.
	[Theory]
	[InlineData("st26", Box26, "tap Btn2\ntap Btn8\n" + Code26, "tap Btn2\ntap Btn8", "Item2")]
	[InlineData("st27", "tap BtnLeft", "swipe Arrow 100\nswipe Arrow 100\nswipe Arrow -100", Swipes27, "Item1")]
	[InlineData("st28", Dial28, "tap ToasterBtn3\ntap ToasterBtn12\ntap ToasterBtn9\ntap ToasterBtn6", Code28, "Item3")]
	[InlineData("st29", Items29 + "tap BtnRight\ntap BtnRight", "tap UseItem2\ntap JinanBase\ntap UpscreenCloseBtn", Ride29, "Board")]
	[InlineData("st30", Haniwa30, "tap LeftArm\ntap RightArm\ntap LeftLeg", "tap LeftArm", "Bg6_Shelf")]
	public void AWrongAnswerGivesNothingUntilTheRightOne(string scene, string start, string wrong, string right, string prize)
	{
		Play play = new Play(scene).Run(start).Run(wrong);
		GameObject go = Helpers.Obj(prize);
		// A prize counts as available only when it is active in the hierarchy and its collider is
		// enabled. After the wrong answer, at least one of these must be false; after the right
		// answer, both must be true.
		Assert.False(go.activeInHierarchy && go.collider.enabled);
		play.Run(right);
		Assert.True(go.activeInHierarchy && go.collider.enabled);
	}
}
