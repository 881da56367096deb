// Stage 12: the word lock by the door opens to "いっしょうけんめい", typed in its input box.
using UnityEngine;

public partial class Stages
{
	public static void St12(Stage s)
	{
		ManagerSt12 m = s.Manager<ManagerSt12>();
		// The word lock by the door: its close-up holds the input box, the OK button and two lamps.
		(m.TenkeySSObj, m.TenkeyInputObj, m.TenkeyOkBtnSprite, m.TenkeyOpenSprite, m.TenkeyErrorSprite) = s.WordLock("st12_tenkey");
		// The coil opens its close-up, where the cat says what it is.
		s.Spot(0, "CoilSS", "st12_coil");
		s.CloseUp("CoilSS", "st12_coil_ss");
	}
}
