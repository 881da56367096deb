// Stage 13: the word lock by the door opens to "red" (赤, あか ...); three memos are the hints, the
// first one inside the Bg2 shelf.
using UnityEngine;

public partial class Stages
{
	public static void St13(Stage s)
	{
		ManagerSt13 m = s.Manager<ManagerSt13>();
		// The word lock by the door, as in stage 12.
		(m.TenkeySSObj, m.TenkeyInputObj, m.TenkeyOkBtnSprite, m.TenkeyOpenSprite, m.TenkeyErrorSprite) = s.WordLock("st13_tenkey");
		// The coil opens its close-up, where the cat says what it is.
		s.Spot(0, "CoilSS", "st13_coil");
		s.CloseUp("CoilSS", "st13_coil_ss");

		// The memos: the first behind the sliding shelf, shown only while the shelf is open.
		Vector3 shelf = Stage.Find("Bg2_Shelf").transform.localPosition;
		GameObject[] memo = { s.Place(s.Bg[1], "Item1", shelf.x, shelf.y, "st13_memo_1_ss"), s.Item(s.Bg[2], 2, "st13_memo_2_ss"), s.Item(s.Bg[0], 3, "st13_memo_3_ss") };
		memo[0].transform.localPosition = new Vector3(shelf.x, shelf.y, shelf.z + 0.5f);
		m.Item1Obj = memo[0];
		m.Item1Obj.SetActive(false);
		m.MemoSSObj = new GameObject[3];
		string[] lines = { "メモだにゃん。\n何か書いてあるにゃん。", "またメモだにゃん。\nヒントかにゃ？", "三枚目のメモだにゃん。\n色が気になるにゃん。" };
		for (int i = 0; i < 3; i++)
		{
			m.MemoSSObj[i] = Make.Sprite("Memo" + (i + 1) + "SS", memo[i], 0, 0, 0.5f, "st13_memo_" + (i + 1), false).gameObject;
			s.ItemCloseUp("st13_memo_" + (i + 1) + "_ss");
			s.ItemLine("st13_memo_" + (i + 1) + "_ss", lines[i]);
		}
	}
}
