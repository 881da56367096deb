// Stage 6: the open scroll shows the symbols that give 8-1-5-7 for the keypad's four dials.
using UnityEngine;

public partial class Stages
{
	public static void St6(Stage s)
	{
		ManagerSt6 m = s.Manager<ManagerSt6>();
		m.KakejikuHintObj = Make.Sprite("KakejikuHint", GameObject.Find("KakejikuOpen"), 0, 0, -0.5f, "st6_kakejiku_hint", false).gameObject;
		m.KakejikuHintObj.renderer.enabled = false;

		// The four-dial keypad by the door.
		m.TenkeySSObj = s.Spot(3, "TenkeySS", "st6_tenkey");
		GameObject pad = s.CloseUp("TenkeySS", "st6_tenkey_ss");
		m.NumSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) m.NumSprite[i] = Stage.Tk(s.Part(pad, "TenkeyNum" + (i + 1), "st6_tenkey_f_0"));
		m.TenkeyOpenSprite = Make.Sprite("TenkeyOpen", pad, 0, -200, -1, "tenkey_open_off", false);
	}
}
