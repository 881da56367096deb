// Stage 4: the cat's bow-tie recorder plays right-left-left-right; press the keypad's buttons so.
using UnityEngine;

public partial class Stages
{
	public static void St4(Stage s)
	{
		ManagerSt4 m = s.Manager<ManagerSt4>();
		// The two-button keypad by the door.
		m.TenkeySSObj = s.Spot(3, "TenkeySS", "st4_tenkey");
		GameObject pad = s.CloseUp("TenkeySS", "st4_tenkey_ss");
		m.BtnSprite = new[] { Stage.Tk(s.Part(pad, "TenkeyBtnLeft", "st4_btn_left")), Stage.Tk(s.Part(pad, "TenkeyBtnRight", "st4_btn_right")) };
	}
}
