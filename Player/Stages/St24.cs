// Stage 24: hide-and-seek with the cat leaves a memo; the colour keys in the open shelf, set in
// order, close it on the door key.
using UnityEngine;

public partial class Stages
{
	public static void St24(Stage s)
	{
		ManagerSt24 m = s.Manager<ManagerSt24>();
		m.JinanBaseObj = Stage.Find("JinanBase");
		// The cat's hiding places, each shown when the last one is found.
		m.JinanLakeSprite = Stage.Tk(s.Spot(1, "JinanLake", "st24_jinan_1"));
		m.JinanLakeSprite.gameObject.SetActive(false);
		m.ClothObj = s.Spot(2, "Cloth", "st24_cloth");
		m.ClothJinanObj = s.Place(m.ClothObj, "ClothJinan", 0, 0, "st24_cloth_jinan");
		m.ClothJinanBaseObj = s.Place(m.ClothObj, "ClothJinanBase", 0, 0, "st24_jinan_base");
		m.ClothJinanObj.SetActive(false);
		m.ClothJinanBaseObj.SetActive(false);
		m.ClothObj.SetActive(false);
		// The cat behind the wall cloth takes taps once the cloth is lifted; the memo is left there.
		m.WallClothObj = s.Spot(4, "WallCloth", "st24_wall_cloth");
		m.WallJinanBaseObj = Make.Sprite("WallJinanBase", m.WallClothObj, 0, 0, 0.5f, "st24_jinan_base").gameObject;
		m.WallJinanBaseObj.collider.enabled = false;
		m.WallClothObj.SetActive(false);
		m.MemoSSObj = Make.Obj("MemoSS", s.Bg[4], 100, -200, -1);
		s.Place(m.MemoSSObj, "Item1", 0, 0, "st24_memo_ss");
		m.MemoSSObj.SetActive(false);

		// The colour keys in the open shelf; set in order, the shelf shuts on the key.
		m.ColorKeySSObj = s.Spot(5, "Keys", "st24_keys_ss");
		GameObject up = s.CloseUp("Keys", "st24_keys_up");
		string[] colours = { "st24_key_red", "st24_key_yellow", "st24_key_black", "st24_key_blue" };
		for (int i = 0; i < 4; i++)
		{
			m.ColorKeySSSprite[i] = Make.Sprite("KeySS" + (i + 1), m.ColorKeySSObj, -22.5f + 15 * i, 0, -1, colours[i], false, 15, 40);
			m.ColorKeyUpSprite[i] = Stage.Tk(s.Place(up, "Key" + (i + 1), -150 + 100 * i, 0, colours[i], 80, 200));
		}
		m.ShelfObj = Stage.Find("Bg6_Shelf");
		m.ShelfObj.collider.enabled = false;
		m.ShelfDoorSprite = new[] { Stage.Tk(Stage.Find("Bg6_Shelf_DoorLeft")), Stage.Tk(Stage.Find("Bg6_Shelf_DoorRight")) };
		foreach (tk2dSprite door in m.ShelfDoorSprite) door.SetSprite("bg6_shelf_open");
		m.Item2Obj = s.Place(s.Bg[5], "Item2", 0, -300, "key");
		m.Item2Obj.SetActive(false);
		m.KeyHoleObj = s.Spot(3, "KeyHole");

		s.ItemCloseUp("st24_memo_ss");
		s.ItemCloseUp("key");
		s.ItemLine("st24_memo_ss", "メモだにゃん。\n色の順番が書いてあるにゃん。");
		s.ItemLine("key", "鍵だにゃん。");
	}
}
