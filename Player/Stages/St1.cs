// Stage 1: the TV shows the bag's code 2-9-9-1; the manjyu from the bag goes on the paw sensor.
using UnityEngine;

public partial class Stages
{
	public static void St1(Stage s)
	{
		ManagerSt1 m = s.Manager<ManagerSt1>();
		// The bag: its dials cover the closed bag until the code turns their colliders off.
		s.Spot(1, "BagSSClose", "st1_bag");
		m.BagSSObj = s.CloseUp("BagSSClose", "st1_bag_ss");
		m.BagUpObj = new[] { s.Place(m.BagSSObj, "BagCloseUp", 0, 0, "st1_bag_close", 300, 60), s.Place(m.BagSSObj, "BagOpenUp", 0, 0, "st1_bag_open", 300, 200) };
		m.NumSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) m.NumSprite[i] = Stage.Tk(s.Place(m.BagUpObj[0], "Num" + (i + 1), -112.5f + 75 * i, 0, "tenkey_n_0", 75, 60));
		m.NumSprite[0].transform.parent = m.BagSSObj.transform;
		for (int i = 1; i < 4; i++) m.NumSprite[i].transform.parent = m.BagSSObj.transform;
		s.Place(m.BagUpObj[1], "Item1", 0, 0, "st1_manjyu_front");
		m.BagUpObj[1].SetActive(false);

		// The paw sensor by the door.
		m.NikukyuuSenserSSObj = s.Spot(3, "TenkeySS", "st1_senser");
		GameObject sensor = s.CloseUp("TenkeySS", "st1_senser_ss");
		s.Part(sensor, "ManjyuTenkeyHand", "st1_senser_hand");
		m.NikukyuuOpenSprite = Make.Sprite("NikukyuuOpen", sensor, 0, -200, -1, "tenkey_open_off", false);
		m.NikukyuuErrorSprite = Make.Sprite("NikukyuuError", sensor, 80, -200, -1, "tenkey_error_on", false);
		m.ManjyuOnObj = Make.Sprite("ManjyuOn", sensor, 0, 0, -2, "st1_manjyu_on", false).gameObject;
		m.ManjyuOnObj.renderer.enabled = false;

		// The TV and the number it shows.
		m.TVSprite = Stage.Tk(s.Spot(2, "Bg3_TV", "st1_tv_off"));
		m.TVNumObj = Make.Sprite("TVNum", m.TVSprite.gameObject, 0, 0, -0.5f, "st1_tv_num", false).gameObject;
		MyException.Disable(m.TVNumObj);
		m.KeyHoleObj = s.DoorObj;

		s.ItemCloseUp("st1_manjyu_front");
		s.ItemLine("st1_manjyu_front", "おいしそうなまんじゅうだにゃん。");
	}
}
