// Stage 12: the word lock by the door opens to "いっしょうけんめい", typed in its input box.
using UnityEngine;

public partial class Stages
{
	public static void St12(Stage s)
	{
		ManagerSt12 m = s.Manager<ManagerSt12>();
		// The word lock by the door: its close-up holds the input box, the OK button and two lamps.
		m.TenkeySSObj = s.Spot(3, "TenkeySS", "st12_tenkey");
		GameObject lockUp = s.CloseUp("TenkeySS", "st12_tenkey_ss");
		m.TenkeyInputObj = Make.Widget("TenkeyInput", lockUp, 0, 100, -1, true, 300, 60).gameObject;
		m.TenkeyInputObj.SetActive(false);
		m.TenkeyOkBtnSprite = Make.Widget("TenkeyOkBtn", lockUp, 0, 0, -1, true, 120, 60);
		m.TenkeyOpenSprite = Make.Widget("TenkeyOpen", lockUp, -80, -200, -1, false);
		m.TenkeyOpenSprite.spriteName = "tenkey_open_off";
		m.TenkeyErrorSprite = Make.Widget("TenkeyError", lockUp, 80, -200, -1, false);
		m.TenkeyErrorSprite.spriteName = "tenkey_error_off";
		s.Spot(0, "CoilSS", "st12_coil");
	}
}
