// Stage 5: the colours on the shouji give 5-4-3 for the keypad's three dials.
using UnityEngine;

public partial class Stages
{
	public static void St5(Stage s)
	{
		ManagerSt5 m = s.Manager<ManagerSt5>();
		// The three-dial keypad by the door.
		m.TenkeySSObj = s.Spot(3, "TenkeySS", "st5_tenkey");
		GameObject pad = s.CloseUp("TenkeySS", "st5_tenkey_ss");
		m.NumSprite = new tk2dSprite[3];
		for (int i = 0; i < 3; i++) m.NumSprite[i] = Stage.Tk(s.Part(pad, "TenkeyNum" + (i + 1), "tenkey_n_0"));
		m.TenkeyOpenSprite = Make.Sprite("TenkeyOpen", pad, 0, -200, -1, "tenkey_open_off", false);
	}
}
