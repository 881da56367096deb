// The scenes the scripts load, built with the objects their scripts find and the fields they need.
// Every sprite is a blank placeholder: there is no art, only names.
using System;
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
		tm.LoadXml = Make.Obj("LoadXml", null, 0, 0, 0);
		tm.AdView = Make.Script<ActAdView>("AdView").gameObject;
		tm.AdWindowBg = Make.Sprite("AdWindowBg", null, 2000, 0, -300, "ad_window_bg", false).gameObject;
		TitleEfect te = Make.Script<TitleEfect>("TitleEfect");
		te.ManSprite = new[] { Make.Sprite("title_man1", null, 160, 640, 1, null, false), Make.Sprite("title_man2", null, 320, 640, 1, null, false), Make.Sprite("title_man3", null, 480, 640, 1, null, false) };
		te.EffectFlg = new bool[3];
		Make.Sprite("title_bg", null, 320, 480, 10, null, false, 640, 960);
		foreach (string b in new[] { "btn_start", "btn_medal", "btn_twitter", "btn_line" })
			Make.Widget(b, null, 140 + 120 * Array.IndexOf(new[] { "btn_start", "btn_medal", "btn_twitter", "btn_line" }, b), 300, 0);
		Make.Widget("MoreApp", null, 320, 180, 0);
		Make.Script<UiManager>("UiManager");
	}

	static void StageSelectScene()
	{
		Make.Script<AdManager>("Ad");
		Make.Script<UICamera>("Camera");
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
				ss.StageSprite[n] = Make.Sprite("stage" + (n + 1), ss.Stage[p], -200 + 100 * (i % 5), 100 - 200 * (i / 5), 0, "select_stage" + (n + 1), true, 80, 80);
				ss.StageClear[n] = Make.Sprite("StageClear" + (n + 1), ss.StageSprite[n].gameObject, 0, 30, -1, "select_clear", false).gameObject;
				ss.StageClear[n].SetActive(false);
			}
			if (p > 0) ss.Stage[p].SetActive(false);
		}
		ss.DirBtn = new[] { Make.Widget("btn_right", null, 600, 480, -1).gameObject, Make.Widget("btn_left", null, 40, 480, -1).gameObject };
		ss.DirBtn[1].SetActive(false);
		Make.Widget("btn_home", null, 320, 880, -1);
		Make.Script<UiManager>("UiManager");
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
		c.DirBtnObj = new[] { Make.Widget("btn_left", null, 40, 480, -1).gameObject, Make.Widget("btn_right", null, 600, 480, -1).gameObject };
		c.DirBtnObj[0].SetActive(false);
		Make.Widget("btn_home", null, 320, 880, -1);
		c.MedalUpObj = Make.Widget("MedalUp", null, 320, 480, -10, true, 640, 960).gameObject;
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
		Make.Widget("StartBtn", null, 320, 200, 0).gameObject.AddComponent<StartBtn>();
		Make.Script<UiManager>("UiManager");
	}

	static void Ending()
	{
		Make.Script<AdManager>("Ad");
		Make.Script<UICamera>("Camera");
		Make.Sprite("ending", null, 320, 480, 10, null, false, 640, 960);
		Make.Widget("btn_home", null, 320, 200, 0);
		Make.Script<UiManager>("UiManager");
	}

	static void First()
	{
		Make.Script<UICamera>("Camera");
		Make.Sprite("first", null, 320, 480, 10, null, false, 640, 960);
	}
}
