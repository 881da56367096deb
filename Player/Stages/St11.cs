// Stage 11: the dial lock by the door takes 9-1-3-4; the spray's ink on the paper shows the hint.
using UnityEngine;

public partial class Stages
{
	public static void St11(Stage s)
	{
		ManagerSt11 m = s.Manager<ManagerSt11>();
		// The dial lock by the door and its close-up.
		m.TenkeySSObj = s.Spot(3, "TenkeySS", "st11_tenkey");
		GameObject lockUp = s.CloseUp("TenkeySS", "st11_tenkey_ss");
		m.NumSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) m.NumSprite[i] = Stage.Tk(s.Part(lockUp, "TenkeyNum" + (i + 1), "st7-11-20_f_0"));
		m.TenkeyOpenSprite = Make.Sprite("TenkeyOpen", lockUp, 0, -200, -1, "tenkey_open_off", false);

		// The paper: its base takes the ink, and once gone shows the hint on the paper behind it.
		m.PaperObj = s.Spot(1, "Paper", "st11_paper");
		m.PaperObj.collider.enabled = false;
		m.HintObj = Make.Sprite("Hint", m.PaperObj, 0, 0, -0.5f, "st11_hint", false).gameObject;
		m.HintObj.renderer.enabled = false;
		m.PaperBaseObj = s.Place(s.Bg[1], "PaperBase", m.PaperObj.transform.localPosition.x, m.PaperObj.transform.localPosition.y, "st11_paper_1");
		m.PaperBaseObj.transform.localPosition += new Vector3(0, 0, -1);
		m.Paper1Sprite = Stage.Tk(m.PaperBaseObj);
		m.InkSprite = Make.Sprite("Ink", m.PaperBaseObj, 0, 0, -0.5f, "st11_ink", false);
		m.InkSprite.color = new Color(1, 1, 1, 0);

		// The spray.
		GameObject spray = s.Item(s.Bg[2], 1, "st11_spray");
		m.SpraySSObj = Make.Sprite("SpraySS", spray, 0, 0, 0.5f, "st11_spray_ss", false).gameObject;
		s.ItemCloseUp("st11_spray");
		s.ItemLine("st11_spray", "スプレーだにゃん。\n何かにかけてみるにゃん。");
	}
}
