using Xunit;

public class ItemSlotTests
{
	[Fact]
	public void AnItemTakenWhileAnotherIsSelectedCanBeSelectedOnceThatIsPutDown()
	{
		Play play = new Play("st14").Run("tap BtnLeft\ntap BtnLeft\ntap Item2\ntap ItemUpscreenCloseBtn\ntap UseItem1\ntap Item1\ntap ItemUpscreenCloseBtn");
		// Slot 2 refuses the tap while the item in slot 1 is still selected.
		Assert.False(play.Do("tap UseItem2"));
		play.Run("tap UseItem1\ntap ItemUpscreenCloseBtn\ntap UseItem1\ntap UseItem2");
		Assert.Equal("UI_item_box_push", Helpers.SpriteOf("UseItemBox2"));
	}
}
