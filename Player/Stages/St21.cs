// Stage 21: the bar lifts the tatami; the big key laid under it brings out the small key for the door.
using UnityEngine;

public partial class Stages
{
	public static void St21(Stage s)
	{
		ManagerSt21 m = s.Manager<ManagerSt21>();
		// The big key and the bar, each over its picture in the room.
		GameObject bigKey = s.Item(s.Bg[0], 1, "st21_key");
		m.BigKeySSObj = Make.Sprite("BigKeySS", bigKey, 0, 0, 0.5f, "st21_key_ss", false).gameObject;
		GameObject bar = s.Item(s.Bg[1], 2, "st21_bar");
		m.BarSSObj = Make.Sprite("BarSS", bar, 0, 0, 0.5f, "st21_bar_ss", false).gameObject;

		// The tatami: the big key pressed under it, and the small key that comes out.
		m.TatamiSprite = Stage.Tk(s.Place(s.Bg[0], "Tatami", 0, -160, "st10_tatami_1", 240, 160));
		m.PressKeyObj = Make.Sprite("PressKey", m.TatamiSprite.gameObject, -60, 0, -1, "st21_press_key", false).gameObject;
		m.PressKeyObj.SetActive(false);
		m.Item3Obj = s.Place(m.TatamiSprite.gameObject, "Item3", 60, 0, "key");
		m.KeySSObj = Make.Sprite("KeySS", m.Item3Obj, 0, 0, 0.5f, "key_ss", false).gameObject;
		m.Item3Obj.SetActive(false);
		m.KeyHoleObj = s.Spot(3, "KeyHole");

		s.ItemCloseUp("st21_key");
		s.ItemCloseUp("st21_bar");
		s.ItemCloseUp("key");
		s.ItemLine("st21_key", "大きな鍵だにゃん。");
		s.ItemLine("st21_bar", "丈夫な棒だにゃん。");
		s.ItemLine("key", "鍵だにゃん。");
	}
}
