/*
 * Plays stages 16 to 20 from the Win array. It then checks wrong answers by the cat's line, stage
 * 16's light pad, stage 19's shooting game and stage 20's extra fourth dial. Several tests rely on
 * wait commands to let timed things play out, such as the lights and the game timer.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Stages16To20Tests
{
	/// <summary>
	/// Taps("Num1", 8) gives eight tap lines, each ending in a newline.
	/// </summary>
	static string Taps(string name, int n) { return string.Concat(Enumerable.Repeat("tap " + name + "\n", n)); }

	/// <summary>
	/// This is the code the lights show and the player types back on the pad: 5, 1, 9, 4, 2.
	/// </summary>
	const string Lights = "tap LightBtn5\ntap LightBtn1\ntap LightBtn9\ntap LightBtn4\ntap LightBtn2\n";
	const string Exit = "tap UpscreenCloseBtn\ntap DoorOpen";
	const string ToBg6 = "tap BtnLeft\ntap BtnLeft\ntap Bg3_Hole\ntap BtnLeft\n";

	/// <summary>
	/// The array is indexed by stage number minus 16, so its entries must stay in stage order from
	/// 16 to 20.
	/// </summary>
	static readonly string[] Win =
	{
		"tap BtnLeft\ntap BagSSClose\nwait 3\n" + Lights + @"tap UpscreenCloseBtn
			tap BagSSOpen
			tap BagCloseUp
			tap Item1
			tap ItemUpscreenCloseBtn
			tap BtnLeft
			tap UseItem1
			tap KeySS
			tap ItemUpscreenCloseBtn
			tap BtnLeft
			tap UseItem1
			tap KeyHole
			" + Exit,
		ToBg6 + @"tap Bg6_Shelf
			tap Item3
			tap ItemUpscreenCloseBtn
			tap BtnLeft
			tap UseItem1
			tap EngawaKeyHole
			tap UpscreenCloseBtn
			tap Bg5_DoorLeft
			tap Item4
			tap ItemUpscreenCloseBtn
			tap BtnReturn
			tap BtnLeft
			tap UseItem1
			tap KeyHole
			" + Exit,
		@"tap BtnLeft
			tap Bg2_Shelf
			tap Item1
			tap ItemUpscreenCloseBtn
			tap BtnRight
			tap UseItem1
			tap Target
			tap Item2
			tap ItemUpscreenCloseBtn
			tap BtnLeft
			tap BtnLeft
			tap Bg3_Hole
			tap Bg5_DoorLeft
			tap UseItem1
			tap Lake
			tap ItemUpscreenCloseBtn
			tap BtnReturn
			tap BtnLeft
			tap UseItem1
			tap Fire
			" + Exit,
		// The coin stays armed after the screws; it is put down (third slot tap) before the key
		// is picked up, so the key's slot can be tapped.
		"tap Item1\ntap ItemUpscreenCloseBtn\n" + ToBg6 + "tap ShelfTenkey\ntap UseItem1\ntap Screw1\ntap Screw2\n"
			+ Taps("Num1", 8) + Taps("Num2", 8) + Taps("Num3", 9) + Taps("Num4", 6) + @"tap UpscreenCloseBtn
			tap UseItem1
			tap UseItem1
			tap ItemUpscreenCloseBtn
			tap Bg6_Shelf
			tap Item2
			tap ItemUpscreenCloseBtn
			tap BtnLeft
			tap BtnReturn
			tap BtnLeft
			tap UseItem2
			tap KeyHole
			" + Exit,
		"tap BtnRight\ntap TenkeySS\n" + Taps("TenkeyNum1", 7) + "tap TenkeyNum2\n" + Exit,
	};

	[Theory]
	[InlineData(16)]
	[InlineData(17)]
	[InlineData(18)]
	[InlineData(19)]
	[InlineData(20)]
	public void WinningPathOpensTheDoorAndSavesTheClear(int n)
	{
		new Play("st" + n).Run(Win[n - 16]).Cleared(n);
	}

	// A wrong key, no water, a wrong dial: the cat's line, and the door stays shut.
	[Theory]
	[InlineData("st17", "tap BtnLeft\ntap BtnLeft\ntap Item2\ntap ItemUpscreenCloseBtn\ntap Bg3_Hole\ntap UseItem1\ntap EngawaKeyHole", "開かないにゃん・・・。")]
	[InlineData("st18", "tap BtnRight\ntap Fire", "燃えてるにゃん！！\n大変だにゃん！\n畳が焦げたら弁償しないといけないかもしれないにゃん！")]
	[InlineData("st20", "tap BtnRight\ntap TenkeySS\ntap TenkeyNum1\ntap TenkeyNum1\ntap TenkeyNum1\ntap TenkeyNum1\ntap TenkeyNum1\ntap TenkeyNum2",
		"コレはなんだにゃん・・・。\nびみょうに分からないにゃん・・・。")]
	public void AWrongAnswerLeavesTheDoorShut(string stage, string commands, string line)
	{
		new Play(stage).Run(commands);
		Assert.Equal(line, Helpers.Obj("Serifu").GetComponent<UILabel>().text);
		Assert.Null(Helpers.Obj("DoorOpen"));
	}

	[Fact]
	public void AWrongLightOrderLocksThePadUntilTheLightsReplay()
	{
		// Swapping LightBtn4 for LightBtn3 makes the fourth press wrong, and the pad then stops
		// taking taps. Only after the lights play again does the right order open the bag.
		Play play = new Play("st16").Run("tap BtnLeft\ntap BagSSClose\nwait 3\n" + Lights.Replace("LightBtn4", "LightBtn3"));
		Assert.False(Helpers.Obj("LightBtn4").collider.enabled);
		Assert.Equal("BagSSClose", Helpers.Obj("BagSSClose").name);
		play.Run("wait 3\n" + Lights);
		Assert.NotNull(Helpers.Obj("BagSSOpen"));
	}

	[Fact]
	public void TheLightsArePadButtonsLitInTheCodesOrder()
	{
		var (play, lines) = Helpers.Start("st16");
		play.Run("tap BtnLeft\ntap BagSSClose\nwait 3");
		// Each light is a pad button switched to its lit sprite, and the five must come in the
		// code's order.
		Helpers.InOrder(lines, new[] { 5, 1, 9, 4, 2 }.Select(n => "sprite LightBtn" + n + ": st16_light_btn_2").ToArray());
	}

	// Backing out of the pad, after two presses or during the lights, starts it afresh; tapping
	// the bag again during the lights does not play them twice.
	[Theory]
	[InlineData("wait 3\ntap LightBtn5\ntap LightBtn1\ntap UpscreenCloseBtn")]
	[InlineData("wait 0.5\ntap UpscreenCloseBtn")]
	[InlineData("wait 0.5")]
	public void BackingOutOrTappingTheBagAgainLeavesThePadClean(string before)
	{
		// The three cases back out after two presses, back out during the lights, or tap the bag
		// again during them. Each case then replays the lights and enters the full code.
		new Play("st16").Run("tap BtnLeft\ntap BagSSClose\n" + before + "\ntap BagSSClose\nwait 3\n" + Lights);
		Assert.NotNull(Helpers.Obj("BagSSOpen"));
	}

	const string Game = "tap BtnLeft\ntap Game\ntap GameStart";

	[Fact]
	public void ShootingTheFiveEnemiesInTimeShowsTheClear()
	{
		// Holding the player and dragging it to an enemy's x shoots that enemy. The loop aims at
		// the last enemy still taking taps until the result shows, and Last throws if no enemy is
		// left while the result is still hidden.
		Play play = new Play("st19").Run(Game + "\nhold Player");
		while (!Helpers.Obj("GameResult").activeSelf)
		{
			GameObject enemy = Enumerable.Range(1, 5).Select(i => Helpers.Obj("Enemy" + i)).Last(e => e.collider.enabled);
			play.Run("drag " + (int)enemy.transform.position.x + "\nwait 0.1");
		}
		play.Run("release");
		Assert.Equal("st19_game_clear", Helpers.SpriteOf("GameResult"));
		Assert.Equal("st19_game_ss_clear", Helpers.SpriteOf("GameResultSS"));
		Assert.False(Helpers.Obj("Player").collider.enabled);
	}

	[Fact]
	public void TheTimerRunningOutStopsTheEnemiesAndShowsTheStartAgain()
	{
		// Five seconds run the timer out. The enemies then hold still through two more seconds and
		// the result tap, and they move again one second after the next start.
		Play play = new Play("st19").Run(Game + "\nwait 5");
		Assert.Equal("st19_game_over", Helpers.SpriteOf("GameResult"));
		// The enemies stand still until the next start moves them again.
		Vector3 at = Helpers.Obj("Enemy1").transform.position;
		play.Run("wait 2\ntap GameResult");
		Assert.Equal(at, Helpers.Obj("Enemy1").transform.position);
		Assert.True(Helpers.Obj("GameStart").activeSelf);
		play.Run("tap GameStart\nwait 1");
		Assert.NotEqual(at, Helpers.Obj("Enemy1").transform.position);
	}

	[Fact]
	public void TheFourthDialTurnsAndTheFirstThreeStillOpenTheDoor()
	{
		// TenkeyNum4 turned once shows its new sprite, yet seven TenkeyNum1 presses and one
		// TenkeyNum2 press still open the door.
		new Play("st20").Run("tap BtnRight\ntap TenkeySS\ntap TenkeyNum4\n" + Taps("TenkeyNum1", 7) + "tap TenkeyNum2");
		Assert.Equal("st7-11-20_f_1", Helpers.SpriteOf("TenkeyNum4"));
		Assert.NotNull(Helpers.Obj("DoorOpen"));
	}
}
