// Stage 7: a four-dial lock by the door; the code 8-1-6-3 is in the rooms' art.
using UnityEngine;

public partial class Stages
{
	public static void St7(Stage s)
	{
		ManagerSt7 m = s.Manager<ManagerSt7>();
		// The lock by the door and its close-up with the four dials and the open lamp.
		m.TenkeySSObj = s.Spot(3, "TenkeySS", "st7_tenkey");
		GameObject lockUp = s.CloseUp("TenkeySS", "st7_tenkey_ss");
		m.NumSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) m.NumSprite[i] = Stage.Tk(s.Place(lockUp, "TenkeyNum" + (i + 1), -120 + 80 * i, 0, "st7-11-20_f_0", 70, 90));
		m.TenkeyOpenSprite = Make.Sprite("TenkeyOpen", lockUp, 0, -200, -1, "tenkey_open_off", false);
	}
}
