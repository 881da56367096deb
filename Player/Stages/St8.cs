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
		(m.TenkeySSObj, m.TenkeyInputObj, m.TenkeyOkBtnSprite, m.TenkeyOpenSprite, m.TenkeyErrorSprite) = s.WordLock("st8_tenkey");
	}
}
