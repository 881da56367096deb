// Stage 19: a coin turns out the two screws of the keypad cover on the Bg6 shelf; 8-8-9-6 opens
// the shelf and its key. Beside it, the shooting game: five enemies within 300 frames.
using UnityEngine;

public partial class Stages
{
	public static void St19(Stage s)
	{
		ManagerSt19 m = s.Manager<ManagerSt19>();
		m.CoinSSObj = s.Item(s.Bg[0], 1, "st19_coin");

		// The keypad on the shelf: in the room, its cover and screws drawn small; in the close-up,
		// the screws to turn on the cover that hides the four dials.
		m.ShelfTenkeyObj = s.Spot(5, "ShelfTenkey", "st19_shelf_tenkey");
		GameObject pad = s.CloseUp("ShelfTenkey", "st19_shelf_tenkey_ss");
		m.NumSprite = new tk2dSprite[4];
		for (int i = 0; i < 4; i++) m.NumSprite[i] = Stage.Tk(s.Place(pad, "Num" + (i + 1), -112.5f + 75 * i, 0, "tenkey_n_0", 75, 60));
		m.TenkeyCoverObj = new[] { s.Place(pad, "TenkeyCover", 0, 0, "st19_tenkey_cover", 340, 120), Make.Sprite("TenkeyCoverSS", m.ShelfTenkeyObj, 0, 0, -0.5f, "st19_tenkey_cover_ss", false).gameObject };
		m.TenkeyCoverObj[0].transform.localPosition = new Vector3(0, 0, -2);
		m.ScrewObj = new GameObject[2];
		m.ScrewSSObj = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			m.ScrewObj[i] = s.Place(pad, "Screw" + (i + 1), -150 + 300 * i, 0, "st19_screw", 40, 40);
			m.ScrewObj[i].transform.localPosition = new Vector3(-150 + 300 * i, 0, -3);
			m.ScrewSSObj[i] = Make.Sprite("ScrewSS" + (i + 1), m.ShelfTenkeyObj, -20 + 40 * i, 0, -1, "st19_screw_ss", false).gameObject;
		}
		m.ShelfObj = Stage.Find("Bg6_Shelf");
		m.ShelfObj.collider.enabled = false;
		m.Item2Obj = s.Item(s.Bg[5], 2, "key");
		m.Item2Obj.SetActive(false);
		m.KeySSObj = m.Item2Obj;
		m.KeyHoleObj = s.Spot(3, "KeyHole", "st19_keyhole");

		// The game: its small screen in Bg2, its close-up "Game". The play field sits in front of
		// the close-up's own box, so shots meet only the field's objects.
		m.GameSSObj = s.Spot(1, "Game", "st19_game_ss");
		m.GameResultSSSprite = Make.Sprite("GameResultSS", m.GameSSObj, 0, 0, -0.5f, "st19_game_ss_start", false);
		GameObject field = Make.Sprite("GameBg", s.CloseUp("Game", "st19_game"), 0, 0, -10, "st19_game_bg", false, 300, 300).gameObject;
		m.GameStartObj = s.Place(field, "GameStart", 0, -30, "st19_game_start", 160, 60);
		m.GameResultSprite = Stage.Tk(s.Place(field, "GameResult", 0, -30, "st19_game_result", 240, 160));
		m.GameResultSprite.gameObject.SetActive(false);
		m.GameStartObj.transform.localPosition = m.GameResultSprite.transform.localPosition = new Vector3(0, -30, -4);
		m.GameTimeSprite = new[] { Make.Sprite("GameTime1", field, 110, 135, -1, "st19_game_no_3", false, 20, 30), Make.Sprite("GameTime2", field, 130, 135, -1, "st19_game_no_0", false, 20, 30) };
		m.EnemySprite = new tk2dSprite[5];
		for (int i = 0; i < 5; i++)
		{
			m.EnemySprite[i] = Make.Sprite("Enemy" + (i + 1), field, -100 + 50 * i, 80 - 20 * i, -3, "st19_game_jinan", true, 40, 40);
			m.EnemySprite[i].gameObject.AddComponent<Enemy>();
		}
		Make.Sprite("Wall", field, 0, 130, -3, "st19_game_wall", true, 300, 20).gameObject.AddComponent<Wall>();
		m.PlayerObj = Make.Sprite("Player", field, 0, -100, -3, "st19_game_player", true, 40, 40).gameObject;
		PlayerMove p = m.PlayerObj.AddComponent<PlayerMove>();
		GameObject shot = Make.Sprite("Shoot", null, 0, 0, 0, "st19_game_shoot", true, 10, 20).gameObject;
		shot.AddComponent<Shoot>();
		shot.AddComponent<Rigidbody>().useGravity = false;
		p.ShootObj = Make.Prefab(shot);
		p.AtackObj = new GameObject[4];
		p.GameBgObj = field;

		s.ItemCloseUp("st19_coin");
		s.ItemCloseUp("key");
		s.ItemLine("st19_coin", "コインだにゃん。\nネジが回せそうだにゃん。");
		s.ItemLine("key", "鍵だにゃん。");
	}
}
