// Stage 20: the three-dial keypad by the door opens at 7-1-0.
using UnityEngine;

public partial class Stages
{
	public static void St20(Stage s)
	{
		ManagerSt20 m = s.Manager<ManagerSt20>();
		s.Spot(1, "Ship", "st20_ship");
		m.TenkeySSObj = s.Spot(3, "TenkeySS", "st20_tenkey");
		GameObject pad = s.CloseUp("TenkeySS", "st20_tenkey_ss");
		// Three dials, as many as the code's digits (TenkeyNum holds three).
		m.NumSprite = new tk2dSprite[3];
		for (int i = 0; i < 3; i++) m.NumSprite[i] = Stage.Tk(s.Place(pad, "TenkeyNum" + (i + 1), -80 + 80 * i, 0, "st7-11-20_f_0", 70, 90));
		m.TenkeyOpenSprite = Make.Sprite("TenkeyOpen", pad, 0, -150, -1, "tenkey_open_off", false);
	}
}
