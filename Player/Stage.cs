// The frame shared by the stage scenes st1..st30: the six rooms, the close-up holders, the item
// slots, the speech frame, the arrows, the menu, the hint, the tweet popup and the joint (clear)
// screen, each under the name the shared scripts look up. A stage's own objects are added by its
// method StN(Stage) in Stages/ (a partial class), placed on a grid so that none covers another.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public partial class Stages
{
}

public class Stage
{
	// The room area: centre and size. Close-ups are moved to the centre, in front of the rooms.
	public const float CenterX = 320, CenterY = 500, Width = 480, Height = 640;

	public readonly int No;
	public readonly GameObject[] Bg = new GameObject[6];
	public GameObject Gimmic, GimmicItem, ManagerObj, ClearObj, DoorObj, UpscreenCloseBtn, BtnTap;
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public StageManager SM;
	public UILabel Serifu;
	readonly Dictionary<GameObject, int> cells = new Dictionary<GameObject, int>();

	public static void Build(int no)
	{
		Stage s = new Stage(no);
		MethodInfo m = typeof(Stages).GetMethod("St" + no);
		if (m != null) m.Invoke(null, new object[] { s });
	}

	Stage(int no)
	{
		No = no;
		for (int i = 0; i < 6; i++)
			Bg[i] = Make.Sprite("Bg" + (i + 1), null, CenterX + 1000 * i, CenterY, 10, "bg" + (i + 1), false, Width, Height).gameObject;
		Gimmic = Make.Obj("Gimmic", null, 0, 0, 0);
		GimmicItem = Make.Obj("GimmicItem", null, 0, 0, 0);
		CloseUp("SerifuUp");

		// The house every stage shares, as BtnManager knows it.
		Spot(0, "JinanBase");
		Spot(1, "Bg2_Shouji");
		Spot(1, "Bg2_Shelf");
		Spot(2, "Bg3_Door");
		Spot(2, "Bg3_Hole");
		GameObject scroll = Spot(2, "KakejikuClose");
		Make.Sprite("KakejikuOpen", Bg[2], scroll.transform.localPosition.x, scroll.transform.localPosition.y, -2);
		Make.Obj("Door", Bg[3], 0, 0, 0);
		DoorObj = Spot(3, "Bg4_Door");
		ClearObj = Make.Sprite("Clear", Bg[3], DoorObj.transform.localPosition.x, DoorObj.transform.localPosition.y, -0.5f).gameObject;
		ClearObj.collider.enabled = false;
		Spot(5, "Bg6_Shelf");
		Make.Sprite("Bg6_Shelf_DoorLeft", Bg[5], -40, -300, -1, "bg6_shelf_close", false);
		Make.Sprite("Bg6_Shelf_DoorRight", Bg[5], 40, -300, -1, "bg6_shelf_close", false);

		// Arrows, top bar, item slots and the speech frame.
		Make.Widget("BtnLeft", null, 40, CenterY, -5, true, 60, 120);
		Make.Widget("BtnRight", null, 600, CenterY, -5, true, 60, 120);
		Make.Widget("BtnReturn", null, 320, 900, -5);
		GameObject top = Make.Obj("TopToolbar", null, 320, 960, -5);
		Make.Widget("BtnMenu", top, 280, -40, 0);
		Make.Sprite("StageName", top, -200, -40, 0, "UI_room_name_1", false);
		UpscreenCloseBtn = Make.Sprite("UpscreenCloseBtn", null, 520, 880, -6).gameObject;
		Make.Sprite("ItemUpscreenCloseBtn", null, 440, 880, -6);
		// The item slots are on the bottom bar, its anchor raised by the banner's height (100) and toolpos.
		GameObject bar = Make.Obj("BottomToolbar", Make.Obj("BottomToolbarAnchor", null, 320, 0, -4).AddComponent<UIAnchor>().gameObject, 0, -100, 0);
		Make.Obj("BottomCursorbar", Make.Obj("BottomCursorbarAnchor", null, 320, 0, -4).AddComponent<UIAnchor>().gameObject, 0, 0, 0);
		for (int i = 0; i < 3; i++)
		{
			Make.Sprite("UseItemBox" + (i + 1), bar, -120 + 120 * i, 60, 0, "UI_item_box_normal", false, 100, 100);
			tk2dSprite slot = Make.Sprite("UseItem" + (i + 1), bar, -120 + 120 * i, 60, -1, "", true, 90, 90);
			MyException.Disable(slot);
		}
		GameObject frame = Make.Sprite("SerifuFrame", null, 320, 140, -4, "serifu_frame", false, 620, 70).gameObject;
		Serifu = Make.Label("Serifu", null, 320, 140, -5);
		UILabel itemLine = Make.Label("SerifuItem", null, 320, 140, -5);
		Serifu.enabled = itemLine.enabled = false;
		UISprite next = Make.Widget("SerifuNext", null, 580, 140, -5, false);
		BtnTap = Make.Widget("BtnTap", null, 580, 140, -6, true, 80, 60).gameObject;
		Make.Widget("SerifuCloseBtn", null, 500, 140, -6);
		frame.SetActive(false);
		next.gameObject.SetActive(false);

		// Menu, tweet popup, hint and its review popup, joint screen, fade.
		Make.Widget("Menu", null, 320, 480, -15, true, 640, 960);
		Make.Sprite("MenuStage", null, 320, 640, -16, "menu_stage", false);
		Make.Sprite("MenuStNum", null, 320, 640, -17, "", false);
		Make.Widget("btn_close", null, 600, 900, -17);
		GameObject menu = GameObject.Find("Menu");
		foreach (string b in new[] { "btn_hint", "btn_twitter", "btn_line", "btn_home" })
			Make.Widget(b, menu, -120 + 80 * Array.IndexOf(new[] { "btn_hint", "btn_twitter", "btn_line", "btn_home" }, b), -100, -2);
		GameObject tweet = Make.Widget("TweetpopUp", null, 320, 480, -25, true, 640, 960).gameObject;
		Make.Widget("tweet_btn", tweet, 0, -80, -1);
		Make.Widget("tweet_close_btn", tweet, 200, 200, -1);
		Make.Widget("HintCloseBtn", null, 2000, 2000, -31).gameObject.AddComponent<AdWebViewMenu>();
		// The review popup's buttons sit where nothing lies under them (above the rooms, clear of the
		// top bar): a tap that moves the popup away is seen by the later scripts of the same frame.
		GameObject pops = Make.Obj("hint_review_pop", null, 320, -2000, -30);
		for (int p = 1; p <= 3; p++)
		{
			GameObject pop = Make.Widget("pop" + p, pops, 0, 0, 0, true, 640, 960).gameObject;
			for (int b = 1; b <= (p == 1 ? 2 : 3); b++) Make.Widget("pop" + p + "_btn_" + b, pop, -160 + 160 * (b - 1), 375, -1);
		}
		Make.Widget("btn_hrp_close", pops, -280, 380, -2);
		Make.Widget("Joint", null, 320, 480, -20, true, 640, 960);
		GameObject joint = Make.Obj("JointStage", null, 320, 480, -21);
		Make.Sprite("JointNum", joint, 0, 200, -1, "", false);
		Make.Widget("btn_retry", joint, -160, -200, -1);
		Make.Widget("btn_next", joint, 160, -200, -1);
		Make.Widget("btn_select", joint, 0, -320, -1);
		Make.Sprite("NewFadeinAnime", null, 320, 480, -40, "fade", false, 640, 960).color = new Color(0, 0, 0, 0);

		// The footer banner, placed by UiToolBarManager.
		Make.Sprite("FooterBannerBase", null, 320, 50, 0, "footer_banner_base", false, 640, 100);

		// The scripts, each on the object the others look it up by.
		Make.Script<UiToolBarManager>("UiToolBarManager");
		Make.Script<AdManager>("Ad");
		Make.Script<UICamera>("Camera");
		IM = Make.Script<ItemManager>("ItemManager");
		CM = Make.Script<CharacterManager>("CharacterManager");
		CM.SerifuFrameObj = frame;
		CM.SerifuLabel = Serifu;
		CM.SerifuItemLabel = itemLine;
		CM.SerifuNextObj = next;
		CM.SerifuJinanNormalObj = Make.Widget("SerifuJinanNormal", frame, -260, 0, -1, false);
		CM.SerifuJinanTroubleObj = Make.Widget("SerifuJinanTrouble", frame, -260, 0, -1, false);
		CM.SerifuJinanSupriseObj = Make.Widget("SerifuJinanSuprise", frame, -260, 0, -1, false);
		CM.SerifuJinanNormalObj.enabled = CM.SerifuJinanTroubleObj.enabled = CM.SerifuJinanSupriseObj.enabled = false;
		CM.ItemSpriteName = new string[0];
		CM.ItemSerifu = new string[0];
		ManagerObj = Make.Obj("Manager", null, 0, 0, 0);
		BM = Make.Script<BtnManager>("BtnManager");
		SM = Make.Script<StageManager>("StageManager");
		UM = Make.Script<UiManager>("UiManager");
		UM.SM = SM;
		GameObject.Find("NewFadeinAnime").AddComponent<NewFadeinAnime>().SM = SM;
	}

	// A tappable object in room 0..5 (Bg1..Bg6).
	public GameObject Spot(int room, string name, string sprite = null)
	{
		return Part(Bg[room], name, sprite);
	}

	// A tappable object inside a room, a close-up or another object, on the next free grid cell.
	public GameObject Part(GameObject parent, string name, string sprite = null)
	{
		cells.TryGetValue(parent, out int n);
		cells[parent] = n + 1;
		return Make.Sprite(name, parent, -200 + 80 * (n % 6), 260 - 80 * (n / 6), -1, sprite).gameObject;
	}

	// A tappable object at a chosen place in its parent, in front of it: for what must cover, or be
	// covered by, another object.
	public GameObject Place(GameObject parent, string name, float x, float y, string sprite = null, float w = 60, float h = 60)
	{
		return Make.Sprite(name, parent, x, y, -1, sprite, true, w, h).gameObject;
	}

	// A pick-up: "ItemN" showing the item's sprite.
	public GameObject Item(GameObject parent, int n, string sprite)
	{
		return Part(parent, "Item" + n, sprite);
	}

	// An object close-up: a child of Gimmic, kept off screen until it is opened.
	public GameObject CloseUp(string name, string sprite = null)
	{
		int k = Gimmic.transform.childCount;
		return Make.Sprite(name, Gimmic, -1000 * (k + 1), CenterY, 5, sprite, true, Width, Height).gameObject;
	}

	// An item close-up: a child of GimmicItem named as the item's sprite.
	public GameObject ItemCloseUp(string sprite)
	{
		int k = GimmicItem.transform.childCount;
		return Make.Sprite(sprite, GimmicItem, -1000 * (k + 1), -2000, 2, sprite, true, Width, Height).gameObject;
	}

	// The word lock by the door: a spot "TenkeySS" opening a close-up with the input box (inactive
	// until the lock is opened), the OK button and the open and error lamps.
	public (GameObject spot, GameObject input, UISprite ok, UISprite open, UISprite error) WordLock(string sprite)
	{
		GameObject spot = Spot(3, "TenkeySS", sprite);
		GameObject up = CloseUp("TenkeySS", sprite + "_ss");
		UISprite open = Make.Widget("TenkeyOpen", up, -60, 200, -1, false);
		open.spriteName = "tenkey_open_off";
		UISprite error = Make.Widget("TenkeyError", up, 60, 200, -1, false);
		error.spriteName = "tenkey_error_off";
		GameObject input = Make.Widget("TenkeyInput", up, 0, 0, -1, true, 360, 80).gameObject;
		input.SetActive(false);
		return (spot, input, Make.Button("TenkeyOkBtn", up, 0, -120, -1, ManagerObj, "Answer", 120, 80).GetComponent<UISprite>(), open, error);
	}

	// The line the cat says over an item's close-up.
	public void ItemLine(string sprite, string line)
	{
		CM.ItemSpriteName = Append(CM.ItemSpriteName, sprite);
		CM.ItemSerifu = Append(CM.ItemSerifu, line);
	}

	static string[] Append(string[] a, string s)
	{
		string[] b = new string[a.Length + 1];
		a.CopyTo(b, 0);
		b[a.Length] = s;
		return b;
	}

	// The stage's manager on "Manager", with the fields every stage shares already wired.
	public T Manager<T>() where T : MonoBehaviour, new()
	{
		T m = ManagerObj.AddComponent<T>();
		Set(m, "BM", BM); Set(m, "UM", UM); Set(m, "IM", IM); Set(m, "CM", CM);
		Set(m, "ClearObj", ClearObj); Set(m, "DoorObj", DoorObj); Set(m, "UpScreenCloseBtn", UpscreenCloseBtn);
		Set(m, "BtnTap", BtnTap); Set(m, "Serifu", Serifu);
		return m;
	}

	static void Set(object target, string field, object value)
	{
		FieldInfo f = target.GetType().GetField(field);
		if (f != null && f.FieldType.IsInstanceOfType(value)) f.SetValue(target, value);
	}

	public static tk2dSprite Tk(GameObject go) { return go.GetComponent<tk2dSprite>(); }

	// Any object of the scene by name, shown or not.
	public static GameObject Find(string name)
	{
		return Engine.Objects.Find(go => go.name == name);
	}
}
