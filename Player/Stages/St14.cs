// Stage 14: the bag's dials 4-2-0-1 open it for the cushion; with the step and the cushion on the
// step base, the key armed at the high key hole makes Jinan jump up and unlock the door.
using UnityEngine;

public partial class Stages
{
	public static void St14(Stage s)
	{
		ManagerSt14 m = s.Manager<ManagerSt14>();
		// The bag: the room bag is renamed "BagSSOpen" by the code and then opens the open bag's close-up.
		m.BagSSObj = s.Spot(1, "BagSSClose", "st14_bag");
		GameObject dials = s.CloseUp("BagSSClose", "st14_bag_ss");
		m.NumSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) m.NumSprite[i] = Stage.Tk(s.Part(dials, "Num" + (i + 1), "tenkey_n_0"));
		GameObject bag = s.CloseUp("BagSSOpen", "st14_bag_open_ss");
		m.BagUpObj = new[] { s.Place(bag, "BagCloseUp", 0, 0, "st14_bag_close", 300, 200), s.Place(bag, "BagOpenUp", 0, 0, "st14_bag_open", 300, 200) };
		s.Place(m.BagUpObj[1], "Item3", 0, 0, "st14_cushion_1");
		m.BagUpObj[1].SetActive(false);

		// The step and the key lie in Bg3.
		s.Item(s.Bg[2], 2, "st14_step");
		GameObject key = s.Item(s.Bg[2], 1, "key");
		m.KeySSObj = Make.Sprite("KeySS", key, 0, 0, 0.5f, "st14_key_ss", false).gameObject;

		// By the door: the step base taking the step and the cushion, the high key hole.
		GameObject stepBase = s.Spot(3, "Bg4_StepBase", "st14_step_base");
		m.StepObj = Make.Sprite("Step", stepBase, 0, 0, -0.5f, "st14_step_on", false).gameObject;
		m.CushionObj = Make.Sprite("Cushion", stepBase, 0, 20, -0.6f, "st14_cushion_on", false).gameObject;
		m.StepObj.SetActive(false);
		m.CushionObj.SetActive(false);
		m.KeyHoleObj = s.Spot(3, "KeyHole", "st14_keyhole");
		// The paw sensor, whose close-up holds only the cat's line.
		s.Spot(3, "TenkeySS", "st14_tenkey");
		s.CloseUp("TenkeySS", "st14_tenkey_ss");

		// Jinan, his sulking pose in the same place, his jump and the cover that stops taps meanwhile.
		m.JinanBaseObj = Stage.Find("JinanBase");
		m.JinanBaseAnimation = m.JinanBaseObj.AddComponent<Animation>();
		m.JinanBaseShadowObj = Make.Sprite("JinanBaseShadow", m.JinanBaseObj, 0, -30, 0.5f, "jinan_shadow", false).gameObject;
		Vector3 at = m.JinanBaseObj.transform.localPosition;
		m.JinanSuneruBaseObj = Make.Sprite("JinanSuneruBase", s.Bg[0], at.x, at.y, at.z, "jinan_suneru").gameObject;
		m.JinanSuneruBaseObj.SetActive(false);
		m.UIRootObj = Make.Obj("UIRoot", null, 0, 0, 0);
		m.DispAllCollider = Make.Sprite("DispAllCollider", null, 320, 480, -50, "", true, 640, 960).gameObject;
		m.DispAllCollider.renderer.enabled = false;
		m.DispAllCollider.collider.enabled = false;

		s.ItemCloseUp("st14_cushion_1");
		s.ItemCloseUp("st14_step");
		s.ItemCloseUp("key");
		s.ItemLine("st14_cushion_1", "ふかふかのクッションだにゃん。");
		s.ItemLine("st14_step", "踏み台だにゃん。\nちょっと低いにゃん。");
		s.ItemLine("key", "鍵だにゃん。");
	}
}
