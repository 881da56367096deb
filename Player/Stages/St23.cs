// Stage 23: the sliding-tile picture by the door; solved, it unlocks the door.
using UnityEngine;

public partial class Stages
{
	public static void St23(Stage s)
	{
		ManagerSt23 m = s.Manager<ManagerSt23>();
		// The tiles in the close-up (Pic) and their small twins on the wall (GPic); a fixed
		// button over each slot takes the taps. The wall puzzle lies clear of the buttons' place,
		// so the tap that opens the close-up slides no tile.
		m.PuzzleSSObj = s.Place(s.Bg[3], "Puzzle", 170, -250, "st23_puzzle_ss", 100, 100);
		GameObject up = s.CloseUp("Puzzle", "st23_puzzle_up");
		for (int i = 0; i < 9; i++)
		{
			float x = -120 + 120 * (i % 3), y = 120 - 120 * (i / 3);
			Make.Sprite("Pic" + i, up, x, y, -1, "st23_pic_" + i, false, 120, 120);
			Make.Sprite("GPic" + i, m.PuzzleSSObj, x / 4, y / 4, -1, "st23_pic_" + i, false, 30, 30);
			s.Place(up, "PBtn" + i, x, y, "st23_pbtn", 120, 120).renderer.enabled = false;
		}
		MyException.Disable(s.Place(up, "PBtnClear", 0, -260, "st23_pbtn_clear", 200, 60));
		up.AddComponent<SlidePazzule>().Manager = s.ManagerObj;

		s.Item(s.Bg[1], 1, "st1_manjyu_front");
		s.ItemCloseUp("st1_manjyu_front");
		s.ItemLine("st1_manjyu_front", "おいしそうなまんじゅうだにゃん。");
	}
}
