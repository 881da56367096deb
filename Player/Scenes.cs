// The scenes the scripts load, built with the objects their scripts find and the fields they need.
// Every sprite is a blank placeholder: there is no art, only names.
using UnityEngine;

public static class Scenes
{
	public static void Build(string name)
	{
		switch (name)
		{
			case "Title": Title(); break;
			case "StageSelect": StageSelectScene(); break;
			case "Collection": CollectionScene(); break;
			case "Opening": Opening(); break;
			case "Ending": Ending(); break;
			case "1st": First(); break;
			default:
				// Any other name of the form stN, with N from 1 to 30, goes to Stage.Build: "st7"
				// parses to 7. Other names are only logged as errors, and nothing is built for
				// them.
				if (name.StartsWith("st") && int.TryParse(name.Substring(2), out int no) && no >= 1 && no <= 30) Stage.Build(no);
				else Debug.LogError("no scene " + name);
				break;
		}
	}

	static void Title()
	{
		Make.Script<AdManager>("Ad");
		Make.Script<UICamera>("Camera");
		TitleManager tm = Make.Script<TitleManager>("TitleManager");
		tm.LoadXml = Make.Script<LoadXml>("LoadXml").gameObject;
		tm.AdView = Make.Script<ActAdView>("AdView").gameObject;
		// The ad window background sits at x 2000, off the 640-wide screen, and cannot be tapped.
		tm.AdWindowBg = Make.Sprite("AdWindowBg", null, 2000, 0, -300, "ad_window_bg", false).gameObject;
		TitleEfect te = Make.Script<TitleEfect>("TitleEfect");
		te.ManSprite = new[] { Make.Sprite("title_man1", null, 160, 640, 1, null, false), Make.Sprite("title_man2", null, 320, 640, 1, null, false), Make.Sprite("title_man3", null, 480, 640, 1, null, false) };
		te.EffectFlg = new bool[3];
		Make.Sprite("title_logo", null, 320, 820, 1, null, false).gameObject.AddComponent<DestroyMyself>().TE = te;
		// At z 10 the background lies behind every other title object.
		Make.Sprite("title_bg", null, 320, 480, 10, null, false, 640, 960);
		string[] row = { "btn_start", "btn_medal", "btn_twitter", "btn_line", "Review", "Report", "btn_picture" };
		// The buttons go four to a row, 120 apart, with rows 100 apart. For example, i = 5
		// ("Report") lands at (140 + 120, 300 - 100) = (260, 200).
		for (int i = 0; i < row.Length; i++) Make.Widget(row[i], null, 140 + 120 * (i % 4), 300 - 100 * (i / 4), 0);
		// Both objects are still active here, so both are found and given the same tag.
		GameObject.Find("Review").tag = GameObject.Find("Report").tag = "review";
		Make.Widget("MoreApp", null, 320, 100, 0);

		// The picture popup: three cards, each opening its picture; a picture closes by PictureBack.
		MoviePopUp mpu = Make.Script<MoviePopUp>("MoviePopUp");
		// The popup background covers the whole screen at z -10, in front of the title buttons at
		// z 0. While it is open, taps land on it or on its children.
		mpu.PopUpObj = Make.Widget("MoviePopUpBg", null, 320, 480, -10, true, 640, 960).gameObject;
		mpu.PictureUpObj = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The cards sit at local x -160, 0 and 160, which puts them at screen x 160, 320 and
			// 480.
			Make.Widget("Card" + (i + 1), mpu.PopUpObj, -160 + 160 * i, 0, -1, true, 120, 160);
			// Each picture is a full-screen sprite at local z -2, in front of the cards, and
			// carries its own PictureBack button.
			mpu.PictureUpObj[i] = Make.Sprite("PictureUp" + (i + 1), mpu.PopUpObj, 0, 0, -2, "picture_" + (i + 1), true, 640, 960).gameObject;
			Make.Widget("PictureBack", mpu.PictureUpObj[i], 260, 400, -1);
			mpu.PictureUpObj[i].SetActive(false);
		}
		Make.Widget("MoviePopUpCloseBtn", mpu.PopUpObj, 260, 400, -1);
		// The popup is hidden only after its children are made, so it starts closed with all three
		// pictures inactive.
		mpu.PopUpObj.SetActive(false);
		Make.Script<UiManager>("UiManager").MPU = mpu;
	}

	static void StageSelectScene()
	{
		Make.Script<AdManager>("Ad");
		Make.Script<UICamera>("Camera");
		Select();
		// The bars ToolBarManager places: the footer banner at the bottom, the bottom bar above it,
		// the top bar at the top.
		Make.Sprite("FooterBannerBase", null, 320, 50, 0, "footer_banner_base", false, 640, 100);
		// The bottom bar's two buttons land at (240, 140) and (400, 140).
		GameObject bottom = Make.Obj("BottomToolbar", null, 320, 100, -1);
		Make.Widget("btn_twitter", bottom, -80, 40, 0);
		Make.Widget("btn_line", bottom, 80, 40, 0);
		Make.Widget("btn_home", Make.Obj("TopToolbar", null, 320, 960, -1), 0, -80, 0);
		Make.Script<ToolBarManager>("ToolBarManager");
		Make.Script<UiManager>("UiManager");
	}

	// The stage select screen: StageSelect with its three pages of stage buttons and the arrows.
	static void Select()
	{
		StageSelect ss = Make.Script<StageSelect>("StageSelect");
		ss.StageSprite = new tk2dSprite[30];
		ss.StageClear = new GameObject[30];
		ss.Stage = new GameObject[3];
		for (int p = 0; p < 3; p++)
		{
			ss.Stage[p] = Make.Obj("StageSet" + (p + 1), null, 320, 480, 0);
			for (int i = 0; i < 10; i++)
			{
				int n = p * 10 + i;
				// Each page has two rows of five stage buttons. For example, i = 7 gives x = -200
				// + 200 and y = 100 - 200, which is screen point (320, 380).
				ss.StageSprite[n] = Make.Sprite("stage" + (n + 1), ss.Stage[p], -200 + 100 * (i % 5), 100 - 200 * (i / 5), 0, "select_stage" + (n + 1), true, 80, 80);
				// Each clear mark is a child of its stage button, 30 above it, cannot be tapped,
				// and starts hidden.
				ss.StageClear[n] = Make.Sprite("StageClear" + (n + 1), ss.StageSprite[n].gameObject, 0, 30, -1, "select_clear", false).gameObject;
				ss.StageClear[n].SetActive(false);
			}
			// Only the first page starts active.
			if (p > 0) ss.Stage[p].SetActive(false);
		}
		// DirBtn[0] is the right arrow and DirBtn[1] the left one; the left arrow starts hidden
		// while the first page shows.
		ss.DirBtn = new[] { Make.Widget("btn_right", null, 600, 480, -1).gameObject, Make.Widget("btn_left", null, 40, 480, -1).gameObject };
		ss.DirBtn[1].SetActive(false);
	}

	static void CollectionScene()
	{
		Make.Script<UICamera>("Camera");
		Collection c = Make.Script<Collection>("Collection");
		c.SelectObj = new GameObject[3];
		c.ClearMedalObj = new GameObject[30];
		for (int p = 0; p < 3; p++)
		{
			c.SelectObj[p] = Make.Obj("MedalSet" + (p + 1), null, 320, 480, 0);
			for (int i = 0; i < 10; i++)
			{
				c.ClearMedalObj[p * 10 + i] = Make.Sprite("ClearMedal" + (p * 10 + i + 1), c.SelectObj[p], -200 + 100 * (i % 5), 100 - 200 * (i / 5), 0, "medal", false).gameObject;
				// The medals stay active but with their renderers off, so Play.Shown counts them
				// as not shown until a renderer is enabled.
				c.ClearMedalObj[p * 10 + i].renderer.enabled = false;
			}
			if (p > 0) c.SelectObj[p].SetActive(false);
		}
		c.TanteiMedalObj = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			c.TanteiMedalObj[i] = Make.Sprite("TenteiMedal" + (i + 1), null, 120 + 80 * i, 160, -1, "medal2_" + (i + 1)).gameObject;
			c.TanteiMedalObj[i].SetActive(false);
		}
		// The order here is the reverse of Select's: DirBtnObj[0] is the left arrow, which starts
		// hidden.
		c.DirBtnObj = new[] { Make.Button("btn_left", null, 40, 480, -1, c.gameObject, "LeftMove"), Make.Button("btn_right", null, 600, 480, -1, c.gameObject, "RightMove") };
		c.DirBtnObj[0].SetActive(false);
		Make.Button("btn_home", null, 320, 880, -1, c.gameObject, "HomeMove");
		// The medal close-up covers the screen, and a tap anywhere on it sends UpClose to
		// Collection.
		c.MedalUpObj = Make.Button("MedalUp", null, 320, 480, -10, c.gameObject, "UpClose", 640, 960);
		// An empty sprite name is passed so that the `??` in Make.Sprite does not fall back to the
		// object's name.
		c.MedalUpFontSprite = Make.Sprite("MedalUpFont", c.MedalUpObj, 0, 300, -1, "", false);
		c.GetMedalUpSprite = Make.Sprite("GetMedalUp", c.MedalUpObj, 0, 100, -1, "", false);
		c.JinanUpSprite = Make.Sprite("JinanUp", c.MedalUpObj, -150, -100, -1, "", false);
		c.MedalUpTitleSprite = Make.Sprite("MedalUpTitle", c.MedalUpObj, 0, 380, -1, "", false);
		c.JinanSerifuSprite = Make.Sprite("JinanSerifu", c.MedalUpObj, 100, -100, -1, "", false);
		c.MedalUpObj.SetActive(false);
	}

	static void Opening()
	{
		Make.Script<AdManager>("Ad");
		Make.Script<UICamera>("Camera");
		Make.Sprite("opening", null, 320, 480, 10, null, false, 640, 960);
		// With no target, NGUI's UIButtonMessage sends StartGame to the button's own object, which
		// is where StartBtn is added.
		Make.Button("StartBtn", null, 320, 200, 0, null, "StartGame").AddComponent<StartBtn>();
		Make.Script<UiManager>("UiManager");
	}

	static void Ending()
	{
		Make.Script<AdManager>("Ad");
		Make.Script<UICamera>("Camera");
		Make.Sprite("ending", null, 320, 480, 10, null, false, 640, 960);
		Make.Widget("btn_home", null, 320, 200, 0);
		// Both buttons use the same pattern: the null target sends each message to the script
		// added on that button.
		Make.Button("TwitterBtn", null, 200, 320, 0, null, "SendTwitterBtn").AddComponent<TwitterBtn>();
		Make.Button("btn_screenshot", null, 440, 320, 0, null, "ScreenShot").AddComponent<Test>();
		// The review popup, its buttons tagged review as UiManager reads them.
		GameObject review = Make.Widget("ReviewPopUp", null, 320, 640, -10, true, 400, 300).gameObject;
		Make.Widget("PopUpReview", review, -80, -60, -1).gameObject.tag = "review";
		Make.Widget("Close", review, 160, 110, -1).gameObject.tag = "review";
		Make.Script<UiManager>("UiManager").ReviewPopUpObj = review;
	}

	// Where the opening's start leads: the stage select screen, home button beside it.
	static void First()
	{
		Make.Script<UICamera>("Camera");
		Select();
		// The home button is at (320, 880), the same place Collection puts its own.
		Make.Widget("btn_home", null, 320, 880, -1);
	}
}
