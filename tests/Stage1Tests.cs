/*
 * Drives stage 1 by tapping objects by name. It checks the saved clear, the loads into stage 2 and
 * then stage 3, the room arrows, the close-ups and the bag's dial code. Each test builds a fresh
 * Play and chains its calls, since Run returns a Play.
 */
using UnityEngine;
using Xunit;

public class Stage1Tests
{
	/// <summary>
	/// The bag's dials are Num1 pressed twice, Num2 and Num3 nine times each, and Num4 once. The
	/// last two lines are what the wrong-code test swaps out.
	/// </summary>
	public const string Dials = "tap Num1\ntap Num1\n" + "tap Num2\ntap Num2\ntap Num2\ntap Num2\ntap Num2\ntap Num2\ntap Num2\ntap Num2\ntap Num2\n"
		+ "tap Num3\ntap Num3\ntap Num3\ntap Num3\ntap Num3\ntap Num3\ntap Num3\ntap Num3\ntap Num3\ntap Num4";

	public const string Win = "tap BtnLeft\ntap BagSSClose\n" + Dials + @"
		tap BagCloseUp
		tap Item1
		tap ItemUpscreenCloseBtn
		tap BtnRight
		tap BtnRight
		tap TenkeySS
		tap BtnTap
		tap UseItem1
		tap ManjyuTenkeyHand
		tap UpscreenCloseBtn
		tap DoorOpen";

	[Fact]
	public void WinningPathSavesTheClearAndGoesOn()
	{
		Play play = new Play("st1").Run(Win).Cleared(1);
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage1"));
		play.Run("tap btn_next");
		Assert.Equal("st2", Application.loadedLevelName);
		// Stage 1's StageManager is kept across the load; stage 2's own one saves and moves on.
		play.Run("tap Item1\ntap ItemUpscreenCloseBtn\ntap UseItem1\ntap BtnRight\ntap KeyHole\ntap UpscreenCloseBtn\ntap DoorOpen\ntap Clear\ntap btn_next");
		Assert.Equal(2, PlayerPrefs.GetInt("StageNo"));
		Assert.Equal("st3", Application.loadedLevelName);
	}

	[Fact]
	public void ArrowsCycleTheRoomsAndTheHoleLeadsUpstairs()
	{
		Play play = new Play("st1");
		// Going left from room 1 visits rooms 2, 3 and 4, then returns to 1; BtnRight then steps
		// backwards through them.
		string[] left = { "UI_room_name_2", "UI_room_name_3", "UI_room_name_4", "UI_room_name_1" };
		foreach (string name in left)
		{
			play.Run("tap BtnLeft");
			Assert.Equal(name, Helpers.SpriteOf("StageName"));
		}
		play.Run("tap BtnRight");
		Assert.Equal("UI_room_name_4", Helpers.SpriteOf("StageName"));
		play.Run("tap BtnRight\ntap Bg3_Hole");
		Assert.Equal("UI_room_name_5", Helpers.SpriteOf("StageName"));
		Assert.True(Play.Shown(Helpers.Obj("Bg5")));
		play.Run("tap BtnReturn");
		Assert.Equal("UI_room_name_3", Helpers.SpriteOf("StageName"));
		Assert.True(Play.Shown(Helpers.Obj("Bg3")));
	}

	[Fact]
	public void CloseButtonEndsACloseUpSoTheNextOpens()
	{
		Play play = new Play("st1").Run("tap BtnLeft\ntap BagSSClose\ntap UpscreenCloseBtn\ntap BtnLeft\ntap BtnLeft\ntap TenkeySS");
		Assert.True(Play.Shown(Stage.Find("ManjyuTenkeyHand")));
		Assert.False(Play.Shown(Stage.Find("Num1")));
	}

	[Fact]
	public void AWrongCodeLeavesTheBagShutUntilTheLastPressMakesItRight()
	{
		// Dropping one Num3 press leaves it at eight, so the bag tap does nothing and Num1 stays
		// under BagSSClose. One more Num3 press then lets the bag open.
		Play play = new Play("st1").Run("tap BtnLeft\ntap BagSSClose\n" + Dials.Replace("tap Num3\ntap Num4", "tap Num4"));
		Assert.False(play.Do("tap BagCloseUp"));
		Assert.Equal("BagSSClose", Helpers.Obj("Num1").transform.parent.name);
		play.Run("tap Num3\ntap BagCloseUp");
		Assert.True(Helpers.Obj("Item1").activeInHierarchy);
	}
}
