/*
 * Plays stages 2 to 6 from fixed tap scripts. Each winning path must save its clear, and a wrong
 * keypad answer must keep the door shut. Stage 3's scroll and cat and stage 2's keyhole are
 * checked on their own. The constants are joined into longer paths, so each one followed by
 * another must end with a newline.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Stages02To06Tests
{
	/// <summary>
	/// Repeats a command n times, each copy ending in a newline, so Rep("tap BtnTap", 4) gives four
	/// tap lines that more commands can follow.
	/// </summary>
	static string Rep(string lines, int n) { return string.Concat(Enumerable.Repeat(lines + "\n", n)); }

	// In room 3 the scroll starts open: closing it does not count, opening it does (five times for the umabou).
	const string ScrollOnce = "tap BtnLeft\ntap BtnLeft\ntap KakejikuOpen\ntap KakejikuClose\n";
	const string Door = "tap BtnRight\ntap KeyHole\ntap UpscreenCloseBtn\ntap DoorOpen";
	const string Pad = "tap BtnRight\ntap TenkeySS\n";
	const string Shut = "tap UpscreenCloseBtn\ntap DoorOpen";
	const string Umabou = "tap Item1\ntap ItemUpscreenCloseBtn\ntap BtnLeft\ntap BtnLeft\n";

	/// <summary>
	/// Stage 5's code is 5, 4 and 3 presses on its three keys, and stage 6's is 8, 1, 5 and 7 on
	/// four keys. Stage 4's is the arrow order right, left, left, right.
	/// </summary>
	public static TheoryData<int, string> Wins = new TheoryData<int, string>
	{
		{ 2, "tap Item1\ntap ItemUpscreenCloseBtn\ntap UseItem1\n" + Door },
		{ 3, ScrollOnce + Rep("tap KakejikuOpen\ntap KakejikuClose", 4) + Umabou + "tap UseItem1\ntap JinanBase\ntap UpscreenCloseBtn\n"
			+ "tap Item2\ntap ItemUpscreenCloseBtn\ntap UseItem1\n" + Door },
		{ 4, "tap JinanBase\n" + Rep("tap BtnTap", 4) + "tap UpscreenCloseBtn\n" + Pad
			+ "tap TenkeyBtnRight\ntap TenkeyBtnLeft\ntap TenkeyBtnLeft\ntap TenkeyBtnRight\n" + Shut },
		{ 5, Pad + Rep("tap TenkeyNum1", 5) + Rep("tap TenkeyNum2", 4) + Rep("tap TenkeyNum3", 3) + Shut },
		{ 6, ScrollOnce + "tap BtnLeft\ntap TenkeySS\n"
			+ Rep("tap TenkeyNum1", 8) + Rep("tap TenkeyNum2", 1) + Rep("tap TenkeyNum3", 5) + Rep("tap TenkeyNum4", 7) + Shut },
	};

	[Theory]
	[MemberData(nameof(Wins))]
	public void WinningPathSavesTheClear(int n, string path)
	{
		new Play("st" + n).Run(path).Cleared(n);
	}

	[Fact]
	public void TheScrollGivesTheUmabouOnItsFifthOpeningAndTheFedCatTheKey()
	{
		// ScrollOnce, three more rounds and one last opening make five openings. Item1 is still
		// hidden then, and the close after it shows the counter at 0.
		Play play = new Play("st3").Run(ScrollOnce + Rep("tap KakejikuOpen\ntap KakejikuClose", 3) + "tap KakejikuOpen");
		Assert.False(Helpers.Obj("Item1").activeSelf);
		play.Run("tap KakejikuClose");
		Assert.Equal("st3_kakejiku_0", Helpers.SpriteOf("KakejikuNum"));
		play.Run(Umabou + "tap JinanBase\ntap UpscreenCloseBtn");
		Assert.False(Helpers.Obj("Item2").activeSelf);
		play.Run("tap UseItem1\ntap JinanBase");
		Assert.True(Helpers.Obj("Item2").activeSelf);
		Assert.Equal("st3_jinan_face", Helpers.SpriteOf("JinaFaceBase"));
	}

	[Fact]
	public void TheCatTellsOfTheKeyAndTheKeyholeWantsItSelected()
	{
		Play play = new Play("st2").Run("tap Item1\ntap ItemUpscreenCloseBtn\ntap JinanBase");
		Assert.StartsWith("髪に鍵が", Helpers.Obj("Serifu").GetComponent<UILabel>().text);
		play.Run("tap UpscreenCloseBtn\ntap BtnRight\ntap KeyHole");
		Assert.Null(Helpers.Obj("DoorOpen"));
	}

	/// <summary>
	/// For stages 5 and 6 the wrong entry is one press short on the last key, and the right string
	/// adds that press. For stage 4, four right arrows are followed by the whole right order.
	/// </summary>
	public static TheoryData<int, string, string> Wrongs = new TheoryData<int, string, string>
	{
		{ 4, Rep("tap TenkeyBtnRight", 4), "tap TenkeyBtnRight\ntap TenkeyBtnLeft\ntap TenkeyBtnLeft\ntap TenkeyBtnRight" },
		{ 5, Rep("tap TenkeyNum1", 5) + Rep("tap TenkeyNum2", 4) + Rep("tap TenkeyNum3", 2), "tap TenkeyNum3" },
		{ 6, Rep("tap TenkeyNum1", 8) + Rep("tap TenkeyNum2", 1) + Rep("tap TenkeyNum3", 5) + Rep("tap TenkeyNum4", 6), "tap TenkeyNum4" },
	};

	// A wrong order or code leaves the door shut and the keypad's line on; the right one then opens it.
	[Theory]
	[MemberData(nameof(Wrongs))]
	public void AWrongAnswerLeavesTheDoorShut(int n, string wrong, string right)
	{
		Play play = new Play("st" + n).Run(Pad + wrong);
		Assert.Null(Helpers.Obj("DoorOpen"));
		Assert.StartsWith("コレ", Helpers.Obj("Serifu").GetComponent<UILabel>().text);
		play.Run(right);
		Assert.NotNull(Helpers.Obj("DoorOpen"));
	}
}
