// Stage 8: the memo (Item1) tells the word; it is typed into the lock's NGUI input box by the door
// (which sends OnChange to Manager) and its OK button sends Answer.
using UnityEngine;

public partial class Stages
{
	public static void St8(Stage s)
	{
		ManagerSt8 m = s.Manager<ManagerSt8>();
		s.Item(s.Bg[1], 1, "st8_memo_ss");
		s.ItemCloseUp("st8_memo_ss");
		s.ItemLine("st8_memo_ss", "なにか書いてあるメモだにゃん。");

		// The lock by the door; its close-up holds the lamps, the OK button and the input box,
		// which shows only while the close-up is open.
		m.TenkeySSObj = s.Spot(3, "TenkeySS", "st8_tenkey");
		GameObject lockUp = s.CloseUp("TenkeySS", "st8_tenkey_ss");
		m.TenkeyOpenSprite = Make.Widget("TenkeyOpen", lockUp, -60, 200, -1, false);
		m.TenkeyOpenSprite.spriteName = "tenkey_open_off";
		m.TenkeyErrorSprite = Make.Widget("TenkeyError", lockUp, 60, 200, -1, false);
		m.TenkeyErrorSprite.spriteName = "tenkey_error_off";
		m.TenkeyInputObj = Make.Widget("TenkeyInput", lockUp, 0, 0, -1, true, 360, 80).gameObject;
		m.TenkeyInputObj.SetActive(false);
		m.TenkeyOkBtnSprite = Make.Widget("TenkeyOkBtn", lockUp, 0, -120, -1, true, 120, 80);
	}
}
