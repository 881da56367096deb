using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class Stages21To25Tests
{
	// 21: bar up, big key under the open tatami, close and lift it again for the small key. The bar
	// is let go (2 more slot taps) before the key is taken, so the key's slot stays free.
	const string Win21 = @"tap Item1
		tap ItemUpscreenCloseBtn
		tap BtnLeft
		tap Item2
		tap ItemUpscreenCloseBtn
		tap BtnRight
		tap UseItem2
		tap Tatami
		tap UseItem1
		tap Tatami
		tap Tatami
		tap UseItem2
		tap Tatami
		tap UseItem2
		tap UseItem2
		tap ItemUpscreenCloseBtn
		tap Item3
		tap ItemUpscreenCloseBtn
		tap UseItem1
		tap BtnRight
		tap KeyHole
		tap UpscreenCloseBtn
		tap DoorOpen";

	// 22: the two-finger tap frees the bag (and opens it); the watch pops the balloons 2, 1, 3.
	const string Watch22 = "tap BagSSClose\ntap HandLeft 2\ntap Item1\ntap ItemUpscreenCloseBtn\ntap UseItem1\ntap BtnRight\n";
	const string Win22 = Watch22 + "tap Balloon2\ntap Balloon1\ntap Balloon3\ntap UpscreenCloseBtn\ntap DoorOpen";

	// 24: hide-and-seek (lake, cloth, wall cloth) leaves the memo; the keys set yellow, red, blue,
	// black close the shelf on the key; the memo taken after that leaves the key where it is.
	const string Win24 = @"tap JinanBase
		tap UpscreenCloseBtn
		tap BtnLeft
		tap JinanLake
		tap JinanLake
		tap UpscreenCloseBtn
		tap BtnLeft
		tap Cloth
		tap ClothJinan
		tap ClothJinanBase
		tap UpscreenCloseBtn
		tap Bg3_Hole
		tap WallCloth
		tap WallJinanBase
		tap UpscreenCloseBtn
		tap BtnRight
		tap Keys
		tap Key1
		tap Key2
		tap Key3
		tap Key4
		tap UpscreenCloseBtn
		tap BtnLeft
		tap Item1
		tap ItemUpscreenCloseBtn
		tap BtnRight
		tap Item2
		tap ItemUpscreenCloseBtn
		tap UseItem2
		tap BtnLeft
		tap BtnReturn
		tap BtnLeft
		tap KeyHole
		tap UpscreenCloseBtn
		tap DoorOpen";

	// 25: sliders 1, 0, 3, 2.
	const string Win25 = "tap BtnRight\ntap TenkeySS\ntap Slider1\ntap Slider3\ntap Slider3\ntap Slider3\ntap Slider4\ntap Slider4\ntap UpscreenCloseBtn\ntap DoorOpen";

	static string Said() { return Helpers.Obj("Serifu").GetComponent<UILabel>().text; }

	[Theory]
	[InlineData(21, Win21)]
	[InlineData(22, Win22)]
	[InlineData(24, Win24)]
	[InlineData(25, Win25)]
	public void WinningPathSavesTheClear(int no, string win)
	{
		new Play("st" + no).Run(win).Cleared(no);
	}

	[Fact]
	public void Stage23SlidingPictureSolvedByTapsOpensTheDoor()
	{
		Play play = new Play("st23").Run("tap BtnRight\ntap Puzzle");
		// Which tile lies under each slot's button; then the fewest taps, breadth first.
		char[] b = new char[9];
		for (int i = 0; i < 9; i++)
			for (int t = 0; t < 9; t++)
				if (Helpers.Obj("Pic" + t).transform.position == Helpers.Obj("PBtn" + i).transform.position) b[i] = (char)('0' + t);
		string start = new string(b), goal = "012345678";
		var from = new Dictionary<string, (string prev, int tap)> { [start] = (null, 0) };
		var queue = new Queue<string>(new[] { start });
		while (!from.ContainsKey(goal))
		{
			string s = queue.Dequeue();
			int e = s.IndexOf('8');
			for (int n = 0; n < 9; n++)
				if (Math.Abs(n / 3 - e / 3) + Math.Abs(n % 3 - e % 3) == 1)
				{
					char[] c = s.ToCharArray();
					c[e] = c[n];
					c[n] = '8';
					if (from.TryAdd(new string(c), (s, n))) queue.Enqueue(new string(c));
				}
		}
		string taps = "";
		for (string s = goal; s != start; s = from[s].prev) taps = "tap PBtn" + from[s].tap + "\n" + taps;
		Assert.NotEqual(start, goal);
		play.Run(taps);
		Assert.Contains("パズルがそろった", Said());
		play.Run("tap UpscreenCloseBtn\ntap DoorOpen");
		play.Cleared(23);
	}

	// A wrong answer gets the cat's line, keeps the door shut and puts back what it used up.
	[Theory]
	[InlineData("st22", Watch22 + "tap Balloon1\ntap Balloon2\ntap Balloon3", "間違いみたいにゃ")]
	[InlineData("st21", "tap Item1\ntap ItemUpscreenCloseBtn\ntap UseItem1\ntap BtnRight\ntap KeyHole", "鍵穴にはいらない")]
	public void AWrongAnswerGetsALineAndTheDoorStaysShut(string scene, string commands, string line)
	{
		new Play(scene).Run(commands);
		Assert.Contains(line, Said());
		Assert.Null(GameObject.Find("DoorOpen"));
		Assert.All(Engine.Objects.Where(o => o.name.StartsWith("Balloon")), o => Assert.True(Play.Shown(o)));
	}
}
