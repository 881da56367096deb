// Stage 16: the bag plays five lights; pressing them back (5-1-9-4-2) opens it; its cat hand
// reaches the high key.
using UnityEngine;

public partial class Stages
{
	public static void St16(Stage s)
	{
		ManagerSt16 m = s.Manager<ManagerSt16>();
		// The bag, renamed "BagSSOpen" by the code: the 3x3 pad of lights in one close-up,
		// the bag's inside in the other.
		m.BagSSObj = s.Spot(1, "BagSSClose", "st16_bag");
		GameObject pad = s.CloseUp("BagSSClose", "st16_bag_ss");
		m.NumSprite = new tk2dSprite[9];
		for (int i = 0; i < 9; i++)
		{
			m.NumSprite[i] = Stage.Tk(s.Place(pad, "LightBtn" + (i + 1), -90 + 90 * (i % 3), 60 - 90 * (i / 3), "st16_light_btn_1", 80, 80));
			m.NumSprite[i].collider.enabled = false;
		}
		// The lights are the pad's own buttons, lit in the code's order.
		m.LightNumSprite = new[] { m.NumSprite[4], m.NumSprite[0], m.NumSprite[8], m.NumSprite[3], m.NumSprite[1] };
		GameObject bag = s.CloseUp("BagSSOpen", "st16_bag_ss_open");
		m.BagUpObj = new[] { s.Place(bag, "BagCloseUp", 0, 0, "st16_bag_close", 300, 200), s.Place(bag, "BagOpenUp", 0, 0, "st16_bag_open", 300, 200) };
		s.Place(m.BagUpObj[1], "Item1", 0, 0, "st16_cat_hand");
		m.BagUpObj[1].SetActive(false);

		// The key hangs high; the code takes it as "Item2" (IM.ItemGet(2)) once the cat hand reaches.
		m.KeySSObj = s.Spot(2, "KeySS", "st16_key_ss");
		Make.Sprite("Item2", m.KeySSObj, 0, 0, -0.5f, "key", false);
		m.KeyHoleObj = s.Spot(3, "KeyHole", "st16_keyhole");

		s.ItemCloseUp("st16_cat_hand");
		s.ItemCloseUp("key");
		s.ItemLine("st16_cat_hand", "猫の手だにゃん。\n高いところに届きそうだにゃん。");
		s.ItemLine("key", "鍵だにゃん。");
	}
}
