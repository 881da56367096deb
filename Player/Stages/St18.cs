// Stage 18: a dart from the Bg2 shelf hits the target, which drops a basin; the basin, filled at
// the lake behind the Bg5 doors, puts out the fire before the door.
using UnityEngine;

public partial class Stages
{
	public static void St18(Stage s)
	{
		ManagerSt18 m = s.Manager<ManagerSt18>();
		m.Item1Obj = s.Item(s.Bg[1], 1, "st18_arrow_1");
		m.Item1Obj.SetActive(false);

		// The target: a hit shows the basin that falls from it; a miss (never drawn) gives the
		// dart back as "Item3" (IM.ItemGet(3)).
		GameObject target = s.Spot(0, "Target", "st18_target");
		m.TargetAnime = target.AddComponent<Animation>();
		m.AtariObj = Make.Sprite("Atari", target, 0, 0, -0.5f, "st18_target_atari", false).gameObject;
		m.AtariObj.SetActive(false);
		GameObject basin = s.Place(m.AtariObj, "Item2", 0, -80, "st18_tab");
		m.Item2Anime = basin.AddComponent<Animation>();
		m.HazureObj = s.Place(target, "Hazure", 0, 0, "st18_target_hazure");
		m.HazureObj.SetActive(false);
		MyException.Disable(Make.Sprite("Item3", target, 0, 0, -0.5f, "st18_arrow_1", false));

		// The lake behind the sliding doors; filling the basin takes "Item4" (IM.ItemGet(4)).
		m.LakeObj = s.Place(s.Bg[4], "Lake", 0, -100, "st18_lake", 200, 160);
		m.LakeObj.transform.localPosition = new Vector3(0, -100, -0.5f);
		m.LakeObj.collider.enabled = false;
		MyException.Disable(Make.Sprite("Item4", m.LakeObj, 0, 0, -0.5f, "st18_tab_water", false));
		m.EngawaDoorObj = new[] { s.Place(s.Bg[4], "Bg5_DoorLeft", -60, -100, "bg5_door_left", 120, 200), s.Place(s.Bg[4], "Bg5_DoorRight", 60, -100, "bg5_door_right", 120, 200) };

		// The fire before the door, and the burnt wood left when it goes out.
		m.FireObj = s.Spot(3, "Fire", "st18_fire");
		Vector3 at = m.FireObj.transform.localPosition;
		m.WoodSprite = Make.Sprite("Wood", s.Bg[3], at.x, at.y, at.z, "st18_wood", false);
		m.WoodSprite.renderer.enabled = false;

		foreach (string k in new[] { "st18_arrow_1", "st18_tab", "st18_tab_water" }) s.ItemCloseUp(k);
		s.ItemLine("st18_arrow_1", "ダーツの矢だにゃん。");
		s.ItemLine("st18_tab", "金だらいだにゃん。\n何か入れられそうだにゃん。");
		s.ItemLine("st18_tab_water", "水がいっぱい入ったにゃん。");
	}
}
