// The Player's output: what shows for a moment, in the order it happens; sounds, ads and what
// moved, with its place; a script's exception is printed and play goes on.
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void AWrongWordShowsItsLampAndLockOutThenClearsThem()
	{
		var (play, lines) = Helpers.Start("st8");
		play.Run("tap BtnRight\ntap TenkeySS");
		lines.Clear();
		play.Run("tap TenkeyOkBtn");
		Helpers.InOrder(lines, "sound キーエラー", "sprite TenkeyError: tenkey_error_on", "hidden: TenkeyOkBtn", "sprite TenkeyError: tenkey_error_off", "shown: TenkeyOkBtn");
	}

	[Fact]
	public void SoundsAdsAndWhatMovedArePrinted()
	{
		var (play, lines) = Helpers.Start("Title");
		Assert.Contains("  music タイトル_ループ", lines);
		play.Run("wait 0.7");
		Assert.Matches(@"^  moved: title_man1 \(160, 640\), title_man2 \(320, 64\d\), title_man3 \(480, 640\)$", lines.Last());
		(play, lines) = Helpers.Start("st1");
		play.Run("tap BtnMenu");
		Helpers.InOrder(lines, "sound btn_メニュー_開く", "ad shown BigBanner", "ad hidden Banner");
	}

	[Fact]
	public void AScriptsExceptionIsPrintedAndPlayGoesOn()
	{
		var (play, lines) = Helpers.Start("st2");
		Assert.True(play.Do("send BtnManager UseItemFrame 7"));
		Assert.StartsWith("  exception IndexOutOfRangeException", lines.Last());
		Assert.True(play.Do("tap BtnRight"));
		Assert.True(Play.Shown(Helpers.Obj("Bg4")));
	}
}
