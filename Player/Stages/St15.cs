// Stage 15: the xylophone tune 5-3-2-4-1 opens its drawer on the shelf key; the Bg2 shelf holds the
// ball; Jinan kicks it through the Bg3 poster, and the hole leads upstairs to the door key.
using UnityEngine;

public partial class Stages
{
	public static void St15(Stage s)
	{
		ManagerSt15 m = s.Manager<ManagerSt15>();
		// The xylophone and its close-up: five bars and the drawer with the shelf key.
		s.Spot(0, "st15_xylophone_ss", "st15_xylophone");
		m.XylophoneSSObj = s.CloseUp("st15_xylophone_ss", "st15_xylophone_up");
		m.UpBtnSprite = new tk2dSprite[5];
		for (int i = 0; i < 5; i++) m.UpBtnSprite[i] = Stage.Tk(s.Part(m.XylophoneSSObj, "UpBtn" + (i + 1), "st15_bar_" + (i + 1)));
		m.DrawerObj = Make.Sprite("Drawer", m.XylophoneSSObj, 0, -160, -1, "st15_drawer", false).gameObject;
		s.Item(m.DrawerObj, 1, "st15_key_up");
		m.DrawerObj.SetActive(false);

		// The Bg2 shelf stays shut until its key hole takes the shelf key; the ball lies behind it.
		m.ShelfObj = Stage.Find("Bg2_Shelf");
		m.ShelfObj.collider.enabled = false;
		Vector3 shelf = m.ShelfObj.transform.localPosition;
		m.Item2Obj = s.Place(s.Bg[1], "Item2", shelf.x, shelf.y, "st15_ball");
		m.Item2Obj.transform.localPosition = new Vector3(shelf.x, shelf.y, shelf.z + 0.5f);
		m.Item2Obj.SetActive(false);
		m.ShelfKeyHoleObj = s.Spot(1, "ShelfKeyHole", "st15_shelf_keyhole");

		// Bg3: Jinan stands here; the poster hides where the ball makes the hole upstairs.
		GameObject jinan = Stage.Find("JinanBase");
		jinan.transform.parent = s.Bg[2].transform;
		jinan.transform.localPosition = new Vector3(0, -200, -1);
		m.Bg3HoleObj = Stage.Find("Bg3_Hole");
		m.Bg3HoleObj.SetActive(false);
		Vector3 hole = m.Bg3HoleObj.transform.localPosition;
		m.PosterObj = Make.Sprite("Poster", s.Bg[2], hole.x, hole.y, hole.z, "st15_poster", false).gameObject;
		m.BallAnimation = Make.Sprite("Ball", s.Bg[2], 0, -120, -2, "st15_ball_kick", false).gameObject.AddComponent<Animation>();
		m.BallAnimation.gameObject.SetActive(false);

		// Upstairs the door key; by the door its key hole.
		m.KeySSObj = s.Item(s.Bg[4], 3, "key");
		m.KeyHoleObj = s.Spot(3, "KeyHole", "st15_keyhole");

		s.ItemCloseUp("st15_key_up");
		s.ItemCloseUp("st15_ball");
		s.ItemCloseUp("key");
		s.ItemLine("st15_key_up", "小さな鍵だにゃん。\n棚の鍵かにゃ？");
		s.ItemLine("st15_ball", "ボールだにゃん。\n蹴るのは得意だにゃん！");
		s.ItemLine("key", "鍵だにゃん。");
	}
}
