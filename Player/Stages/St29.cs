// Stage 29: the helmet, then the skateboard, go on the cat; the board's code 1-4-3 sends it riding
// into the pot, which breaks and gives the key. Tilting the phone upstairs shows a butterfly.
using UnityEngine;

public partial class Stages
{
	public static void St29(Stage s)
	{
		ManagerSt29 m = s.Manager<ManagerSt29>();
		s.Item(s.Bg[1], 2, "st29_kabuto");
		s.Item(s.Bg[2], 3, "st29_boad");

		// The cat wears the helmet and rides the board; the board's close-up holds the code.
		m.JinanBaseObj = Stage.Find("JinanBase");
		m.KabutoObj = Make.Sprite("Kabuto", m.JinanBaseObj, 0, 30, -1, "st29_kabuto_on", false).gameObject;
		m.KabutoObj.SetActive(false);
		m.BoardObj = s.Place(m.JinanBaseObj, "Board", 0, -40, "st29_boad_on", 60, 20);
		m.BoardEffectObj = Make.Sprite("BoardEffect", m.BoardObj, -40, 0, -1, "st29_boad_effect", false).gameObject;
		m.BoardEffectObj.SetActive(false);
		m.BoardObj.SetActive(false);
		GameObject board = s.CloseUp("Board", "st29_boad_ss");
		m.NumSprite = new tk2dSprite[3];
		for (int i = 0; i < 3; i++) m.NumSprite[i] = Stage.Tk(s.Place(board, "Num" + (i + 1), -75 + 75 * i, 0, "tenkey_n_0", 75, 60));
		m.BtnObj = new GameObject[0];

		// The pot on the cat's way (the same row as the cat), and what is left of it with the key.
		Vector3 cat = m.JinanBaseObj.transform.localPosition;
		GameObject pot = s.Place(s.Bg[0], "Pot", cat.x + 320, cat.y, "st29_pot", 80, 80);
		pot.AddComponent<Tubo>();
		m.PotSprite = Stage.Tk(pot);
		s.CloseUp("Pot", "st29_pot_ss");
		m.PotBreakObj = Make.Sprite("PotBreak", s.Bg[0], cat.x + 320, cat.y, -1, "st29_pot_break", false, 80, 80).gameObject;
		s.Place(m.PotBreakObj, "Item1", 0, 0, "key");
		m.PotBreakObj.SetActive(false);

		m.KeyHoleObj = s.Spot(3, "KeyHole", "st29_keyhole");
		m.MushiObj = Make.Sprite("Mushi", s.Bg[4], 100, 0, -1, "st29_mushi", false).gameObject;
		m.MushiObj.renderer.enabled = false;

		foreach (string item in new[] { "key", "st29_kabuto", "st29_boad" }) s.ItemCloseUp(item);
		s.ItemLine("key", "鍵だにゃん。");
		s.ItemLine("st29_kabuto", "カブトだにゃん。\nかぶれば安全にゃん。");
		s.ItemLine("st29_boad", "スケボーだにゃん。\n数字のロックがついてるにゃん。");
	}
}
