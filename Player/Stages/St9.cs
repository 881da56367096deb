// Stage 9: the cat shows off his tranquilliser watch and falls asleep (a balloon on his nose);
// the four-dial lock by the door takes 6-0-9-2 (in the rooms' art) and wakes him.
using UnityEngine;

public partial class Stages
{
	public static void St9(Stage s)
	{
		ManagerSt9 m = s.Manager<ManagerSt9>();
		// The cat: a tap opens his close-up, where the talk steps on by BtnTap. His face in the
		// room sleeps and his nose balloon (hidden until then) pops when tapped.
		GameObject cat = Stage.Find("JinanBase");
		s.CloseUp("JinanBase", "st9_jinan_up");
		m.JinanFaceSprite = Make.Sprite("JinanFace", cat, 0, 10, -0.5f, "bg_jinan_face_1", false);
		m.JinanFaceAnime = m.JinanFaceSprite.gameObject.AddComponent<tk2dSpriteAnimator>();
		m.JinanBalloonSprite = Stage.Tk(s.Place(cat, "JinanBalloon", 20, -15, "st9_balloon_1", 24, 24));
		m.JinanBalloonAnime = m.JinanBalloonSprite.gameObject.AddComponent<Animation>();
		m.JinanBalloonSprite.gameObject.SetActive(false);
		// The portrait in the speech frame blinks until he sleeps.
		m.JinanFaceUpAnime = s.CM.SerifuJinanNormalObj.gameObject.AddComponent<Animation>();

		// The lock by the door and its close-up with the four dials and the open lamp.
		m.TenkeySSObj = s.Spot(3, "TenkeySS", "st9_tenkey");
		GameObject lockUp = s.CloseUp("TenkeySS", "st9_tenkey_ss");
		m.NumSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) m.NumSprite[i] = Stage.Tk(s.Place(lockUp, "TenkeyNum" + (i + 1), -120 + 80 * i, 0, "tenkey_n_0", 70, 90));
		m.TenkeyOpenSprite = Make.Sprite("TenkeyOpen", lockUp, 0, -200, -1, "tenkey_open_off", false);
	}
}
