// Stage 10: the memo (Item1) lies under the tatami; the colour it tells is typed into the lock's
// NGUI input box by the door (which sends OnChange to Manager) and its OK button sends Answer.
using UnityEngine;

public partial class Stages
{
	public static void St10(Stage s)
	{
		ManagerSt10 m = s.Manager<ManagerSt10>();
		// The memo keeps stage 8's sprite name, as the manager reads it.
		m.TatamiSprite = Stage.Tk(s.Spot(1, "Tatami", "st10_tatami_1"));
		m.Item1Obj = s.Place(m.TatamiSprite.gameObject, "Item1", 0, 0, "st8_memo_ss", 40, 40);
		m.Item1Obj.SetActive(false);
		s.ItemCloseUp("st8_memo_ss");
		s.ItemLine("st8_memo_ss", "畳の下にメモがあったにゃん。");

		// The lock by the door; its close-up holds the lamps, the OK button and the input box,
		// which shows only while the close-up is open.
		(m.TenkeySSObj, m.TenkeyInputObj, m.TenkeyOkBtnSprite, m.TenkeyOpenSprite, m.TenkeyErrorSprite) = s.WordLock("st10_tenkey");
	}
}
