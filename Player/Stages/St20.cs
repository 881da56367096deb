// Stage 20: the four-dial keypad by the door opens when its first three read 7-1-0.
using UnityEngine;

public partial class Stages
{
	public static void St20(Stage s)
	{
		ManagerSt20 m = s.Manager<ManagerSt20>();
		s.Spot(1, "Ship", "st20_ship");
		m.TenkeySSObj = s.Spot(3, "TenkeySS", "st20_tenkey");
		GameObject pad = s.CloseUp("TenkeySS", "st20_tenkey_ss");
		// Four dials, as the code takes TenkeyNum1..4; the fourth is not part of the code.
		m.NumSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) m.NumSprite[i] = Stage.Tk(s.Place(pad, "TenkeyNum" + (i + 1), -120 + 80 * i, 0, "st7-11-20_f_0", 70, 90));
		m.TenkeyOpenSprite = Make.Sprite("TenkeyOpen", pad, 0, -150, -1, "tenkey_open_off", false);
	}
}
