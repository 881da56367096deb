// Stage 17: two fake keys downstairs; the Bg6 shelf holds the engawa key, which unlocks the Bg5
// sliding doors; the real key lies behind them.
using UnityEngine;

public partial class Stages
{
	public static void St17(Stage s)
	{
		ManagerSt17 m = s.Manager<ManagerSt17>();
		GameObject fake1 = s.Item(s.Bg[0], 1, "st17_key_fake");
		GameObject fake2 = s.Item(s.Bg[2], 2, "st17_key_fake");
		m.Item3Obj = s.Item(s.Bg[5], 3, "st17_key_engawa");
		m.Item3Obj.SetActive(false);

		// The sliding doors cover the real key; both they and it are locked at the start.
		m.EngawaKeyHoleObj = s.Spot(4, "EngawaKeyHole", "st17_keyhole");
		m.Item4Obj = s.Place(s.Bg[4], "Item4", 0, -100, "key");
		m.Item4Obj.transform.localPosition = new Vector3(0, -100, -0.5f);
		m.Item4Obj.collider.enabled = false;
		m.EngawaDoorObj = new[] { s.Place(s.Bg[4], "Bg5_DoorLeft", -60, -100, "bg5_door_left", 120, 200), s.Place(s.Bg[4], "Bg5_DoorRight", 60, -100, "bg5_door_right", 120, 200) };
		foreach (GameObject d in m.EngawaDoorObj) d.collider.enabled = false;
		m.KeyObj = new[] { fake1, fake2, m.Item3Obj, m.Item4Obj };
		m.KeySSObj = m.Item4Obj;
		m.KeyHoleObj = s.Spot(3, "KeyHole", "st17_keyhole");

		foreach (string k in new[] { "st17_key_fake", "st17_key_engawa", "key" }) s.ItemCloseUp(k);
		s.ItemLine("st17_key_fake", "鍵だにゃん。\nどこの鍵かにゃん？");
		s.ItemLine("st17_key_engawa", "縁側の鍵だにゃん。");
		s.ItemLine("key", "鍵だにゃん。");
	}
}
