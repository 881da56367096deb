/*
 * With stages 1 and 2 saved as cleared, only stages 1 to 3 of the thirty take taps, and only 1 and
 * 2 show their clear mark.
 */
using UnityEngine;
using Xunit;

public class StageSelectTests
{
	[Fact]
	public void ClearedStagesAndTheNextOneAreOpen()
	{
		new Play("StageSelect", prefsFile: Helpers.Prefs(("StageNo1", 1), ("StageNo2", 2)));
		for (int n = 1; n <= 30; n++)
		{
			Assert.Equal(n <= 3, Helpers.Obj("stage" + n).collider.enabled);
			Assert.Equal(n <= 2, Helpers.Obj("StageClear" + n).activeSelf);
		}
	}
}
