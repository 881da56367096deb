/*
 * Drives one stage's puzzle chain: a hide-and-seek run, a colour-key swap puzzle, a key item, and
 * a door that leads to the clear object. Taps arrive in GimmicAction as object names. Taps on a
 * hiding spot open a speech screen, and BackBtnAction, run when that screen closes, moves the
 * character on by reading the flags and counter those taps set. Using the key on the hole renames
 * DoorObj to "DoorOpen", so the next door tap reaches DoorOpenAction.
 */
using System.Collections;
using UnityEngine;

public class ManagerSt24 : MonoBehaviour {
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject ClearObj;
	public GameObject UpScreenCloseBtn;
	public GameObject BtnTap;

	public UILabel Serifu;
	int SerifuCnt;
	int JinanTalkNum;

	public GameObject DoorObj;
	public GameObject JinanBaseObj;
	/// <summary>
	/// KakurenboStartFlg is set by the first invitation and consumed by BackBtnAction; KakurenboFlg
	/// turns on only after the last hiding spot and switches the character to random hint lines.
	/// </summary>
	bool KakurenboStartFlg;
	bool KakurenboFlg;

	public tk2dSprite JinanLakeSprite;
	int JinanLakeCnt;

	public GameObject ClothObj;
	public GameObject ClothJinanObj;
	public GameObject ClothJinanBaseObj;
	private bool ClothJinaUpFlg;

	public GameObject WallClothObj;
	public GameObject WallJinanBaseObj;
	private bool WallJinaUpFlg;

	public GameObject MemoSSObj;

	public GameObject ColorKeySSObj;
	public tk2dSprite[] ColorKeySSSprite = new tk2dSprite[4];

	public tk2dSprite[] ShelfDoorSprite;
	public GameObject ShelfObj;
	public GameObject Item2Obj;

	/// <summary>
	/// Selection state of the key item: each UseItem call with "key" steps the pair from neither,
	/// to Up, to Up and Use, then back to neither.
	/// </summary>
	private bool KeyUseFlg;
	private bool KeyUpFlg;

	private bool MemoUseFlg;
	private bool MemoUpFlg;

	public GameObject KeyHoleObj;

	public tk2dSprite[] ColorKeyUpSprite = new tk2dSprite[4];
	/// <summary>
	/// Only index 0 of these pairs is read: the flag marks a pending first pick in the key swap,
	/// and SetNum and Setstring hold its slot and colour.
	/// </summary>
	private bool[] ColorKeyChangeFlg = new bool[2];
	private int[] SetNum = new int[2];
	private string[] Setstring = new string[2];
	private string[] Changestring = new string[2];
	
	// Use this for initialization
	void Start () {
	}

	void UseItem ( string SpriteName ) {
		if ( SpriteName == "key" ) {
			if ( !KeyUseFlg && !KeyUpFlg ) {
				KeyUpFlg = true;
			}
			else if ( !KeyUseFlg && KeyUpFlg ) {
				KeyUseFlg = true;
			}
			else if ( KeyUseFlg && KeyUpFlg ) {
				KeyUseFlg = false;
				KeyUpFlg = false;
			}
		}
		if ( SpriteName == "st24_memo_ss" ) {
			if ( !MemoUseFlg && !MemoUpFlg ) {
				MemoUpFlg = true;
			}
			else if ( !MemoUseFlg && MemoUpFlg ) {
				MemoUseFlg = true;
			}
			else if ( MemoUseFlg && MemoUpFlg ) {
				MemoUseFlg = false;
				MemoUpFlg = false;
			}
		}
	}

	void GimmicAction ( string GimmicName ) {
		if ( GimmicName == "JinanBase" ) {
			JinaRandomTalk();
		}
		if ( GimmicName == "DoorOpen" ) {
			DoorOpenAction();
		}
		if ( GimmicName == "JinanLake" ) {
			JinanLakeAction();
		}
		if ( GimmicName == "Cloth" ) {
			// The hunt runs lake, then cloth, then ClothJinanBase, then wall; each found line sets
			// a flag that BackBtnAction reads to show the next spot.
			MyException.Disable(ClothObj);
			ClothJinanObj.SetActive(true);
		}
		if ( GimmicName == "ClothJinan" ) {
			ClothJinanObj.SetActive(false);
			ClothJinanBaseObj.SetActive(true);
		}
		if ( GimmicName == "ClothJinanBase" ) {
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Suprise");
			Serifu.text = "！！！\nまた見つかっちゃったにゃん！\nあと１回勝負だにゃんっ！";
			ClothJinaUpFlg = true;
		}
		if ( GimmicName == "WallCloth" ) {
			MyException.Disable(WallClothObj);
			WallJinanBaseObj.collider.enabled = true;
		}
		if ( GimmicName == "WallJinanBase" ) {
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Suprise");
			Serifu.text = "また見つかっちゃったにゃんー。\nうえーーーん。";
			WallJinaUpFlg = true;
		}
		// Each Key tap passes the colour now shown in that slot, so swaps act on colours rather
		// than on fixed key objects.
		if ( GimmicName == "Key1" ) {
			string ColorKeyName = ColorKeyUpSprite[0].GetCurrentSpriteDef().name;
			ColorKeyChangeAction(ColorKeyName,0);
		}
		if ( GimmicName == "Key2" ) {
			string ColorKeyName = ColorKeyUpSprite[1].GetCurrentSpriteDef().name;
			ColorKeyChangeAction(ColorKeyName,1);
		}
		if ( GimmicName == "Key3" ) {
			string ColorKeyName = ColorKeyUpSprite[2].GetCurrentSpriteDef().name;
			ColorKeyChangeAction(ColorKeyName,2);
		}
		if ( GimmicName == "Key4" ) {
			string ColorKeyName = ColorKeyUpSprite[3].GetCurrentSpriteDef().name;
			ColorKeyChangeAction(ColorKeyName,3);
		}
		if ( GimmicName == "Item2" ) {
			Item2Obj.SetActive(false);
			ShelfObj.collider.enabled = true;
			BM.ItemUpScreen("key");
		}
		if ( GimmicName == "Item1" ) {
			MemoSSObj.SetActive(false);
			BM.ItemUpScreen("st24_memo_ss");
		}
		if ( GimmicName == "Keys" ) {
			CM.CharaUpOn("Normal");
			Serifu.text = "色々な鍵にゃん。";
		}
		if ( GimmicName == "KeyHole" ) {
			KeyOpenAction();
		}
	}

	/// <summary>
	/// Accepts the key while it is either raised or in use. The key-hole collider is switched off
	/// so it cannot fire twice.
	/// </summary>
	void KeyOpenAction () { 
		if ( KeyUseFlg || KeyUpFlg ) {
			AudioController.Play("キーオープン");
			KeyUseFlg = false;
			KeyUpFlg = false;
			IM.UseItemViewDisable("key");
			KeyHoleObj.collider.enabled = false;
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Normal");
			Serifu.text = "鍵が開いたにゃん！";
			DoorObj.transform.name = "DoorOpen";
		}
	}

	/// <summary>
	/// Two taps swap two keys. The first tap stores the colour and slot and hides that key. The
	/// second gives the tapped slot the stored colour and the stored slot the tapped colour, on
	/// both sprite sets. Example: tap slot 0 showing red, then slot 2 showing blue; slot 2 turns
	/// red, and slot 0 reappears blue.
	/// </summary>
	void ColorKeyChangeAction ( string ColorKeyName , int Num ) {
		AudioController.Play("テンキー音");

		if ( !ColorKeyChangeFlg[0] ) {
			Setstring[0] = ColorKeyName;
			MyException.Disable(ColorKeyUpSprite[Num]);
			SetNum[0] = Num;
			ColorKeyChangeFlg[0] = true;
		}
		else if ( ColorKeyChangeFlg[0] ) {
			ColorKeyUpSprite[Num].SetSprite(Setstring[0]);
			ColorKeySSSprite[Num].SetSprite(Setstring[0]);
			MyException.Enable(ColorKeyUpSprite[SetNum[0]]);
			ColorKeyUpSprite[SetNum[0]].SetSprite(ColorKeyName);
			ColorKeySSSprite[SetNum[0]].SetSprite(ColorKeyName);
			ColorKeyChangeFlg[0] = false;
		}

		// Checked after every tap: yellow, red, blue, black in slots 0–3 locks the keys and panel,
		// closes both shelf doors and shows Item2.
		if ( ColorKeyUpSprite[0].GetCurrentSpriteDef().name == "st24_key_yellow" &&
             ColorKeyUpSprite[1].GetCurrentSpriteDef().name == "st24_key_red" &&
             ColorKeyUpSprite[2].GetCurrentSpriteDef().name == "st24_key_blue" && 
		     ColorKeyUpSprite[3].GetCurrentSpriteDef().name == "st24_key_black" )
		{
			for( int i = 0; i < ColorKeyUpSprite.Length; i++){
				ColorKeyUpSprite[i].collider.enabled = false;
			}
			AudioController.Play("キーオープン");
			ColorKeySSObj.collider.enabled = false;
			ShelfDoorSprite[0].SetSprite("bg6_shelf_close");
			ShelfDoorSprite[1].SetSprite("bg6_shelf_close");
			Item2Obj.SetActive(true);
			Serifu.text = "正解だにゃん。\nやったにゃん！\nフタに鍵が貼られてるにゃん♪";
		}
	}

	/// <summary>
	/// The first lake tap only changes the sprite, and the second shows the found line;
	/// BackBtnAction then needs a count of exactly 2 to move the character to the cloth.
	/// </summary>
	void JinanLakeAction () {
		JinanLakeCnt++;
		if ( JinanLakeCnt == 1 ) {
			JinanLakeSprite.SetSprite("st24_jinan_2");
		}
		if ( JinanLakeCnt == 2 ) {
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Suprise");
			Serifu.text = "見つかっちゃったにゃん！\n今のは練習にゃん・・・。";
		}
	}

	void DoorOpenAction () { 
		DoorObj.collider.enabled = false;
		// Go slides the door 165 units right in local space over 1 second; ClearObj becomes
		// tappable only once the tween completes.
		Go.to(DoorObj.transform, 1f, new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z),false).onComplete( c => { ClearObj.collider.enabled = true; } ));
	}

	void JinaRandomTalk () { 
		if ( !KakurenboFlg ) {
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Normal");
			Serifu.text = "なんだか暇にゃん。\n隠れんぼしようにゃん！\n鬼は君だにゃん。";
			KakurenboStartFlg = true;
		}
		if ( KakurenboFlg ) {
			JinanTalkNum = Random.Range(1,4);
			BM.UpScreen("SerifuUp");
			if ( JinanTalkNum == 1 ) {
				CM.CharaUpOn("Normal");
				Serifu.text = "困ったにゃん。\nドアが開かないと\n温泉に入れないにゃん・・・。";
			}
			else if ( JinanTalkNum == 2) {
				CM.CharaUpOn("Normal");
				Serifu.text = "これは事件だにゃん！\nドアを開けるのを\n手伝ってほしいにゃん。";
			}
			else if ( JinanTalkNum == 3) {
				CM.CharaUpOn("Normal");
				Serifu.text = "部屋の中を色々調べてみるんだにゃん！\n早くするにゃん！";
			}
		}
	}

	/// <summary>
	/// The checks run in hunt order. The wall stage restores JinanBaseObj, shows the memo and sets
	/// KakurenboFlg.
	/// </summary>
	public void BackBtnAction ( ) {
		SerifuCnt = 0;
		if ( KakurenboStartFlg ) {
			JinanBaseObj.SetActive(false);
			KakurenboStartFlg = false;
			JinanLakeSprite.gameObject.SetActive(true);
		}
		if ( JinanLakeCnt == 2 ) {
			JinanLakeSprite.gameObject.SetActive(false);
			ClothObj.SetActive(true);
		}
		if ( ClothJinaUpFlg ) {
			ClothJinanBaseObj.SetActive(false);
			WallClothObj.SetActive(true);
			ClothJinaUpFlg = false;
		}
		if ( WallJinaUpFlg ) {
			WallJinanBaseObj.SetActive(false);
			JinanBaseObj.SetActive(true);
			MemoSSObj.SetActive(true);
			KakurenboFlg = true;
		}
	}

	public void ItemUseFlgOff(string SpriteName){
		if ( SpriteName == "key" ) {
			KeyUseFlg = false;
			KeyUpFlg = false;
		}
		if ( SpriteName == "st24_memo_ss" ) {
			MemoUseFlg = false;
			MemoUpFlg = false;
		}
	}

	public void SerifuChange () {
	}

	/// <summary>
	/// Alpha runs from 1 to 0. Time is halved, so the fade takes about twice sec seconds.
	/// </summary>
	public IEnumerator GoAlpha0 (tk2dSprite sprite, float sec,System.Action cb) {
		float aTime = 0f;
		while(aTime < sec){
			aTime += Time.deltaTime / 2;
			sprite.color = new UnityEngine.Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f - aTime / sec);
			yield return 0;
		}
		if( cb != null) cb();

		yield return 0;
	}


	/// <summary>
	/// Alpha rises as aTime / sec. With deltaTime halved, a sec of 1 at 60 frames a second adds
	/// about 0.0083 per frame, so the fade takes roughly 120 frames.
	/// </summary>
	public IEnumerator GoAlpha255 (tk2dSprite sprite, float sec ,System.Action cb) {
		float aTime = 0f;
		while(aTime < sec){
			aTime += Time.deltaTime / 2;
			sprite.color = new UnityEngine.Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if( cb != null) cb();
		
		yield return 0;
	}
}
