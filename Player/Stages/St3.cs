// Stage 3: the scroll, opened five times, gives the umabou; fed to the cat, it gives the key.
using UnityEngine;

public partial class Stages
{
	public static void St3(Stage s)
	{
		ManagerSt3 m = s.Manager<ManagerSt3>();
		// The count on the open scroll, and the umabou that shows when it reaches 0.
		GameObject open = GameObject.Find("KakejikuOpen");
		m.KakejikuNumSprite = Make.Sprite("KakejikuNum", open, 0, 0, -0.5f, "st3_kakejiku_5", false);
		m.KakejikuNumSprite.renderer.enabled = false;
		m.Item1Obj = s.Item(s.Bg[2], 1, "st3_umabou");
		m.UmabouSS1Obj = Make.Sprite("UmabouSS1", m.Item1Obj, 0, 0, 0.5f, "st3_umabou_ss", false).gameObject;
		m.Item1Obj.SetActive(false);

		// The cat: its face, the umabou in its mouth, and the key it drops.
		GameObject cat = GameObject.Find("JinanBase");
		m.JinaFaceBaseSprite = Make.Sprite("JinaFaceBase", cat, 0, 10, -0.5f, "st3_jinan_face_base", false);
		m.UmabouSS2Obj = Make.Sprite("UmabouSS2", cat, 0, -10, -0.6f, "st3_umabou_ss2", false).gameObject;
		m.UmabouSS2Obj.renderer.enabled = false;
		m.Item2Obj = s.Item(s.Bg[0], 2, "key");
		m.KeySSObj = Make.Sprite("KeySS", m.Item2Obj, 0, 0, 0.5f, "st3_key_ss", false).gameObject;
		m.Item2Obj.SetActive(false);
		m.KeyHoleObj = s.Spot(3, "KeyHole", "st3_keyhole");

		s.ItemCloseUp("st3_umabou");
		s.ItemLine("st3_umabou", "うまぼうだにゃん。おいしそうだにゃん。");
		s.ItemCloseUp("key");
		s.ItemLine("key", "鍵だにゃん。");
	}
}
