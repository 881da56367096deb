// Stage 22: a two-finger tap frees the bag's hands; with the watch from the bag the balloons burst 2, 1, 3.
using UnityEngine;

public partial class Stages
{
	public static void St22(Stage s)
	{
		ManagerSt22 m = s.Manager<ManagerSt22>();
		// The bag: its hands cover the closed bag until the two-finger tap turns them off.
		s.Spot(0, "BagSSClose", "st22_bag");
		m.BagSSObj = s.CloseUp("BagSSClose", "st22_bag_ss");
		m.BagUpObj = new[] { s.Place(m.BagSSObj, "BagCloseUp", 0, 0, "st22_bag_close", 300, 60), s.Place(m.BagSSObj, "BagOpenUp", 0, 0, "st22_bag_open", 300, 200) };
		m.HandSprite = new[] { Stage.Tk(s.Place(m.BagUpObj[0], "HandLeft", -75, 0, "st22_hand_left", 150, 60)), Stage.Tk(s.Place(m.BagUpObj[0], "HandRight", 75, 0, "st22_hand_right", 150, 60)) };
		s.Place(m.BagUpObj[1], "Item1", 0, 0, "st22_watch");
		m.BagUpObj[1].SetActive(false);

		// The balloons before the door.
		string[] colours = { "st22_balloon_orange", "st22_balloon_red", "st22_balloon_yellow" };
		m.BalloonSprite = new tk2dSprite[3];
		for (int i = 0; i < 3; i++) m.BalloonSprite[i] = Stage.Tk(s.Spot(3, "Balloon" + (i + 1), colours[i]));
		m.KeyHoleObj = Make.Sprite("KeyHole", s.DoorObj, 20, 0, -0.5f, "keyhole", false).gameObject;

		s.ItemCloseUp("st22_watch");
		s.ItemLine("st22_watch", "時計だにゃん。\n針がとがってるにゃん。");
	}
}
