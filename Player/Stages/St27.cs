// Stage 27: the arrow swiped right, left, left, right, right slides the shelf off the memo; the
// panel's keypad takes 7-5-8-0, and the remote panel's flash unlocks the door.
using UnityEngine;

public partial class Stages
{
	public static void St27(Stage s)
	{
		ManagerSt27 m = s.Manager<ManagerSt27>();
		// The arrow (wide, so a swipe begins and ends on it) and the shelf that hides the memo.
		m.ArrowSprite = Stage.Tk(s.Place(s.Bg[1], "Arrow", 0, -240, "st27_arrow_1", 400, 80));
		m.ShelfObj = Make.Sprite("Shelf", s.Bg[1], -150, -60, -1, "st27_shelf", false, 120, 160).gameObject;
		m.Item1Obj = Make.Sprite("Item1", s.Bg[1], -150, -60, -0.5f, "st8_memo_ss").gameObject;
		m.Item1Obj.collider.enabled = false;
		m.Item1Obj.SetActive(false);

		// The panel by the door: the keypad, then the remote panel that flashes.
		m.TenkeySSObj = s.Spot(3, "Panel", "st27_panel");
		GameObject panel = s.CloseUp("Panel", "st27_panel_ss");
		m.TenkeyBaseObj = s.Place(panel, "TenkeyBase", 0, 0, "st27_tenkey_base", 320, 100);
		m.NumSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) m.NumSprite[i] = Stage.Tk(s.Place(m.TenkeyBaseObj, "Num" + (i + 1), -112.5f + 75 * i, 0, "tenkey_n_0", 75, 60));
		m.Panel2Obj = s.Place(panel, "Panel2", 0, 0, "st27_panel_2", 320, 100);
		m.Panel2Obj.SetActive(false);
		m.Panel3Obj = Make.Sprite("Panel3", panel, 0, 0, -1, "st27_panel_3", false, 320, 100).gameObject;
		m.Panel3Obj.SetActive(false);
		m.WhiteFlashSprite = Make.Sprite("WhiteFlash", null, 320, 480, -30, "white_flash", false, 640, 960);
		m.WhiteFlashSprite.gameObject.SetActive(false);

		s.ItemCloseUp("st8_memo_ss");
		s.ItemLine("st8_memo_ss", "メモだにゃん。\n矢印が書いてあるにゃん。");
	}
}
