/*
 * Plays stages 7 to 10: two dial locks set by press counts and two word locks fed through
 * Manager's OnChange message and confirmed with OK. It also checks that a wrong word sounds an
 * error and keeps the door shut.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Stages07To10Tests
{
	const string ToLock = "tap BtnRight\ntap TenkeySS\n";
	const string ToDoor = "tap UpscreenCloseBtn\ntap DoorOpen";

	// The dial taps that turn each of the four dials on from 0.
	static string Dials(params int[] turns)
	{
		// Each count becomes that many taps on the matching dial. Dials(8, 1, 6, 3) gives eight
		// TenkeyNum1 taps, one TenkeyNum2, six TenkeyNum3 and three TenkeyNum4, and a 0 gives
		// none.
		return string.Concat(turns.SelectMany((n, i) => Enumerable.Repeat("tap TenkeyNum" + (i + 1) + "\n", n)));
	}

	[Fact]
	public void Stage7TheDialsAt8163OpenTheDoor()
	{
		Play play = new Play("st7").Run(ToLock + Dials(8, 1, 6, 3));
		Assert.Equal("tenkey_open_on", Helpers.SpriteOf("TenkeyOpen"));
		// Once the dials are solved, they stop taking taps.
		Assert.False(Helpers.Obj("TenkeyNum1").collider.enabled);
		play.Run(ToDoor).Cleared(7);
	}

	[Fact]
	public void Stage8TheMemoReadAtTheLockGivesTheWord()
	{
		// The memo is used twice at the lock, which hides the input box until the item screen is
		// closed.
		Play play = new Play("st8").Run("tap BtnLeft\ntap Item1\ntap ItemUpscreenCloseBtn\ntap BtnRight\n" + ToLock + "tap UseItem1\ntap UseItem1");
		Assert.False(Helpers.Obj("TenkeyInput").activeSelf);
		play.Run("tap ItemUpscreenCloseBtn");
		Assert.True(Play.Shown(Helpers.Obj("TenkeyInput")));
		play.Run("send Manager OnChange サキニカエル\ntap TenkeyOkBtn");
		Assert.False(Helpers.Obj("TenkeyInput").collider.enabled);
		play.Run(ToDoor).Cleared(8);
	}

	[Fact]
	public void Stage9TheCatSleepsAnd6092OpensTheDoorAndWakesHim()
	{
		Play play = new Play("st9").Run("tap JinanBase\ntap BtnTap\ntap BtnTap\ntap BtnTap\ntap UpscreenCloseBtn\ntap JinanBalloon");
		Assert.Equal("bg_jinan_face_2", Helpers.SpriteOf("JinanFace"));
		Assert.Equal("st9_balloon_1", Helpers.SpriteOf("JinanBalloon"));
		play.Run(ToLock + Dials(6, 0, 9, 2));
		Assert.False(Helpers.Obj("JinanBalloon").activeSelf);
		Assert.True(Helpers.Obj("JinanFace").GetComponent<tk2dSpriteAnimator>().Playing);
		play.Run(ToDoor).Cleared(9);
	}

	[Fact]
	public void Stage10TheMemoUnderTheTatamiGivesTheColour()
	{
		Play play = new Play("st10").Run("tap BtnLeft\ntap Tatami\ntap Item1\ntap ItemUpscreenCloseBtn\ntap BtnRight\n" + ToLock);
		Assert.Equal("st8_memo_ss", Helpers.SpriteOf("UseItem1"));
		play.Run("send Manager OnChange 白\ntap TenkeyOkBtn");
		play.Run(ToDoor).Cleared(10);
	}

	[Theory]
	[InlineData("st8", "サキニカエ", "サキニカエル")]
	[InlineData("st10", "黒", "白色")]
	public void AWrongWordKeepsTheDoorShutAndTheOkButtonComesBack(string stage, string wrong, string right)
	{
		// The wrong word is one kana short for st8 and a different colour for st10. Once the error
		// lamp is back off, OK takes taps again and the door stays shut.
		Play play = new Play(stage).Run(ToLock + "send Manager OnChange " + wrong + "\ntap TenkeyOkBtn");
		Assert.Contains("キーエラー", AudioController.Played);
		Assert.Equal("tenkey_error_off", Helpers.Obj("TenkeyError").GetComponent<UISprite>().spriteName);
		Assert.True(Helpers.Obj("TenkeyOkBtn").collider.enabled);
		Assert.False(play.Do("tap DoorOpen"));
		play.Run("send Manager OnChange " + right + "\ntap TenkeyOkBtn\n" + ToDoor);
		Assert.True(Helpers.Obj("Clear").collider.enabled);
	}
}
