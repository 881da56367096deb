// Stage 28: the raw chicken from the bag goes in the toaster, the dial set 12-3-9-6 cooks it, the
// cat eats it and leaves the bone key for the keyhole; the lens on the cat shows a hint.
using UnityEngine;

public partial class Stages
{
	public static void St28(Stage s)
	{
		ManagerSt28 m = s.Manager<ManagerSt28>();
		// The bag: the closed bag opens on a tap; the chicken and the lens are inside.
		s.Spot(1, "BagSSOpen", "st28_bag");
		GameObject bag = s.CloseUp("BagSSOpen", "st28_bag_ss");
		m.BagUpObj = new[] { s.Place(bag, "BagCloseUp", 0, 0, "st1_bag_close", 300, 60), s.Place(bag, "BagOpenUp", 0, 0, "st1_bag_open", 300, 200) };
		s.Place(m.BagUpObj[1], "Item1", -60, 0, "st28_chicken_1");
		s.Place(m.BagUpObj[1], "Item2", 60, 0, "st28_lens");
		m.BagUpObj[1].SetActive(false);

		// The toaster: its door takes the chicken; its dial (a close-up) opens only once it is shut.
		m.ToasterDoorSprite = Stage.Tk(s.Spot(2, "ToasterDoor", "st28_toaster_open"));
		Vector3 at = m.ToasterDoorSprite.transform.localPosition;
		m.ChickenSSSprite = Make.Sprite("ChickenSS", s.Bg[2], at.x, at.y, -1.5f, "toaster_chicken_ss_1", false);
		m.ChickenSSSprite.gameObject.SetActive(false);
		m.Item3Obj = Make.Sprite("Item3", s.Bg[2], at.x, at.y, -2, "st28_chicken_2").gameObject;
		m.Item3Obj.SetActive(false);
		m.ToasterBaseObj = s.Spot(2, "ToasterBase", "st28_toaster_base");
		m.ToasterBaseObj.collider.enabled = false;
		GameObject dial = s.CloseUp("ToasterBase", "st28_toaster_ss");
		m.BtnObj = new GameObject[12];
		for (int i = 0; i < 12; i++) m.BtnObj[i] = s.Part(dial, "ToasterBtn" + (i + 1), "st28_toaster_btn");
		m.ToasterTabObj = Make.Sprite("ToasterTab", dial, 0, -100, -1, "st28_toaster_tab", false).gameObject;
		m.ToasterOpenSprite = Make.Sprite("ToasterOpen", dial, -60, -220, -1, "tenkey_open_off", false);
		m.ToasterErrorSprite = Make.Sprite("ToasterError", dial, 60, -220, -1, "tenkey_error_off", false);

		// The cat: it eats the cooked chicken and leaves the bone; the lens shows the hint over the room.
		m.JinanBaseObj = Stage.Find("JinanBase");
		Vector3 cat = m.JinanBaseObj.transform.localPosition;
		m.JinanEatAnime = Make.Sprite("JinanEat", s.Bg[0], cat.x, cat.y, -1, "st28_jinan_eat", false).gameObject.AddComponent<tk2dSpriteAnimator>();
		m.JinanEatAnime.gameObject.SetActive(false);
		m.Item4Obj = s.Item(s.Bg[0], 4, "st28_bone");
		m.Item4Obj.SetActive(false);
		m.LensBgObj = Make.Sprite("LensBg", s.Bg[0], 0, 0, -3, "st28_lens_bg", false, Stage.Width, Stage.Height).gameObject;
		m.CirclePointAnime = Make.Sprite("CirclePoint", m.LensBgObj, 0, 0, -1, "st28_circle_point", false).gameObject.AddComponent<Animation>();
		m.LensBgObj.SetActive(false);

		m.KeyHoleObj = s.Spot(3, "KeyHole", "st28_keyhole");

		foreach (string item in new[] { "st28_chicken_1", "st28_lens", "st28_chicken_2", "st28_bone" }) s.ItemCloseUp(item);
		s.ItemLine("st28_chicken_1", "生のチキンだにゃん。\n焼いたらおいしそうにゃん。");
		s.ItemLine("st28_lens", "虫めがねだにゃん。");
		s.ItemLine("st28_chicken_2", "こんがり焼けたチキンだにゃん！");
		s.ItemLine("st28_bone", "骨の形の鍵だにゃん。");
	}
}
