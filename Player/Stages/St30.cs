// Stage 30: the haniwa posed (right arm up, left leg one step) unlocks the shelf upstairs; its match
// lights the bomb by the door, which blows the framed door loose; tapped, the door falls.
using UnityEngine;

public partial class Stages
{
	public static void St30(Stage s)
	{
		ManagerSt30 m = s.Manager<ManagerSt30>();
		s.Item(s.Bg[1], 1, "st8_memo_ss");

		// The haniwa by the shelf; its close-up has the four limbs, each drawn in its poses.
		m.ShelfObj = Stage.Find("Bg6_Shelf");
		m.ShelfObj.collider.enabled = false;
		m.HaniwaObj = s.Spot(5, "Haniwa", "st30_haniwa");
		GameObject haniwa = s.CloseUp("Haniwa", "st30_haniwa_ss");
		m.LeftArmBaseObj = s.Place(haniwa, "LeftArm", -120, 60, "st30_base", 80, 80);
		m.RightArmBaseObj = s.Place(haniwa, "RightArm", 120, 60, "st30_base", 80, 80);
		m.LeftLegBaseObj = s.Place(haniwa, "LeftLeg", -60, -160, "st30_base", 80, 80);
		m.RightLegBaseObj = s.Place(haniwa, "RightLeg", 60, -160, "st30_base", 80, 80);
		m.LeftArmObj = Poses(m.LeftArmBaseObj, "st30_left_arm_", 2);
		m.RightArmObj = Poses(m.RightArmBaseObj, "st30_right_arm_", 2);
		m.LeftLegObj = Poses(m.LeftLegBaseObj, "st30_left_leg_", 3);
		m.RightLegObj = Poses(m.RightLegBaseObj, "st30_right_leg_", 3);

		// The match on the opened shelf.
		m.Item2Obj = s.Item(s.Bg[5], 2, "st30_match");
		m.MatchSSObj = Make.Sprite("MatchSS", m.Item2Obj, 0, 0, -1, "st30_match_ss", false).gameObject;
		m.Item2Obj.SetActive(false);

		// By the door: the bomb, the hole it leaves, and the fallen door.
		m.BombSprite = Stage.Tk(s.Spot(3, "Bomb", "st30_bomb"));
		m.HoleObj = s.Spot(3, "Hole", "st30_hole");
		m.HoleObj.SetActive(false);
		m.DoorAnime = s.DoorObj.AddComponent<Animation>();
		Vector3 door = s.DoorObj.transform.localPosition;
		m.DoorDownObj = Make.Sprite("DoorDown", s.Bg[3], door.x, door.y - 60, -1, "st30_door_down", false).gameObject;
		m.DoorDownObj.SetActive(false);

		s.ItemCloseUp("st8_memo_ss");
		s.ItemCloseUp("st30_match");
		s.ItemLine("st8_memo_ss", "メモだにゃん。\nはにわの絵が描いてあるにゃん。");
		s.ItemLine("st30_match", "マッチだにゃん。\n火がつけられるにゃん。");
	}

	// A limb's poses: sprites over its base, the first shown, the others hidden.
	static GameObject[] Poses(GameObject limb, string sprite, int n)
	{
		GameObject[] poses = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			poses[i] = Make.Sprite(limb.name + "Pose" + (i + 1), limb, 0, 0, -1, sprite + (i + 1), false).gameObject;
			poses[i].renderer.enabled = i == 0;
		}
		return poses;
	}
}
