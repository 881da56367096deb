// Stage 26: the safe's buttons give the driver, the driver takes the wall's screws out, the clock's
// hand turned three steps gives the key for the keyhole by the door.
using UnityEngine;

public partial class Stages
{
	public static void St26(Stage s)
	{
		ManagerSt26 m = s.Manager<ManagerSt26>();
		// The safe: nine buttons; the pattern opens it and shows the driver.
		s.Spot(1, "Box", "st26_box");
		m.BoxSSSprite = Stage.Tk(s.CloseUp("Box", "st26_box_ss"));
		m.BtnSprite = new tk2dSprite[9];
		for (int i = 0; i < 9; i++) m.BtnSprite[i] = Stage.Tk(s.Place(m.BoxSSSprite.gameObject, "Btn" + (i + 1), -80 + 80 * (i % 3), 160 - 80 * (i / 3), "st16_btn"));
		m.Item2Obj = s.Place(m.BoxSSSprite.gameObject, "Item2", 0, -160, "st26_driver");
		m.DriverSSObj = Make.Sprite("DriverSS", m.Item2Obj, 0, 0, -1, "st26_driver_ss", false).gameObject;
		m.Item2Obj.SetActive(false);

		// The wall: four screws hold it shut; behind it the clock and its panel.
		GameObject wall = s.Place(s.Bg[2], "Wall", 0, -120, "st26_wall", 240, 200);
		m.WallSprite = Stage.Tk(wall);
		wall.collider.enabled = false;
		m.ScrewSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) m.ScrewSprite[i] = Stage.Tk(s.Place(wall, "Screw" + (i + 1), i % 2 == 0 ? -100 : 100, i < 2 ? 80 : -80, "st26_screw", 30, 30));
		GameObject clockUp = s.CloseUp("Wall", "st26_wall_ss");
		m.ClockUpObj = s.Place(clockUp, "Clock", 0, 100, "st26_clock", 200, 200);
		m.StickLongAnime = Make.Sprite("StickLong", m.ClockUpObj, 0, 40, -1, "st26_stick_long", false).gameObject.AddComponent<Animation>();
		m.StickShortObj = Make.Sprite("StickShort", m.ClockUpObj, 0, 20, -1, "st26_stick_short", false).gameObject;
		m.PanelSSObj = Make.Sprite("PanelSS", clockUp, -100, -180, -1, "st26_panel_ss", false, 120, 120).gameObject;
		m.Item1Obj = s.Place(clockUp, "Item1", 120, -180, "key");
		m.KeySSObj = Make.Sprite("KeySS", m.Item1Obj, 0, 0, -1, "st26_key_ss", false).gameObject;
		m.Item1Obj.SetActive(false);

		m.KeyHoleObj = s.Spot(3, "KeyHole", "st26_keyhole");

		s.ItemCloseUp("key");
		s.ItemCloseUp("st26_driver");
		s.ItemLine("key", "鍵だにゃん。");
		s.ItemLine("st26_driver", "ドライバーだにゃん。\nネジが回せるにゃん。");
	}
}
