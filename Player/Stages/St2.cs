// Stage 2: the key is tangled in the cat's hair; it opens the keyhole on the door.
using UnityEngine;

public partial class Stages
{
	public static void St2(Stage s)
	{
		ManagerSt2 m = s.Manager<ManagerSt2>();
		// The key on the cat's head, and the pick-up over it.
		GameObject cat = GameObject.Find("JinanBase");
		m.KeySSObj = Make.Sprite("KeySS", cat, 0, 20, -0.5f, "st2_key_ss", false, 30, 20).gameObject;
		s.Place(cat, "Item1", 0, 20, "key", 30, 20);
		m.KeyHoleObj = s.Spot(3, "KeyHole", "st2_keyhole");

		s.ItemCloseUp("key");
		s.ItemLine("key", "鍵だにゃん。");
	}
}
