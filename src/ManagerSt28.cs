/*
 * Runs one stage's puzzles. Tapped object names reach GimmicAction, which sends each one to the
 * toaster, dial, bag, key hole, door or Jinan handler. UseItem moves each carried item through its
 * selection states. The handlers share private flags, and the steps run in a fixed order: the raw
 * chicken goes into the toaster, closing the toaster opens the dial, and the code 12-3-9-6 shows
 * the cooked chicken. Jinan then eats it and drops the bone key, the key opens the lock, and the
 * door slides aside and enables ClearObj. GoAlpha0 and GoAlpha255 are separate fade coroutines
 * that callers start themselves.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt28 : MonoBehaviour {
	/* UI */
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	public GameObject ClearObj;

	/* UP判定補助 */
	public GameObject UpScreenCloseBtn;
	public GameObject BtnTap;

	/* セリフ */
	public UILabel Serifu;
	private int SerifuCnt = 0;

	/* 雑談カウント */
	private int JinanTalkNum;

	/* 扉 */
	public GameObject DoorObj;

	/* カバンUpObj */
	public GameObject[] BagUpObj;

	/* 使用ボタンフラグ */
	private bool Chicken1UseFlg = false;	//アイテム１チキン(焼いていない)
	private bool Chicken1UpFlg = false;
	private bool Chicken2UseFlg = false;	//アイテム３チキン(焼けた)
	private bool Chicken2UpFlg = false;
	private bool LensUseFlg = false;		//アイテム２レンズ
	private bool LensUpFlg = false;
	private bool BoneKeyUseFlg = false;		//アイテム４骨鍵
	private bool BoneKeyUpFlg = false;
	/// <summary>
	/// Set once the lens is handed to Jinan. After that, tapping Jinan toggles the lens view
	/// instead of chatting.
	/// </summary>
	private bool JinanLensOkFlg = false;	//レンズチェックフラグ
	private bool LensFlg = false;			//レンズ表示フラグ
	public GameObject LensBgObj;			//レンズ表示
	public Animation CirclePointAnime;

	/* トースター */
	public tk2dSprite ToasterDoorSprite;	//トースター
	public GameObject ToasterBaseObj;
	/// <summary>
	/// True after the raw chicken is placed, so the next toaster tap closes the door.
	/// </summary>
	private bool ChikenSetFlg = false;	//チキンセットフラグ
	public tk2dSprite ChickenSSSprite;		//チキンSS

	/* ダイアル */
	public GameObject[] BtnObj;
	public GameObject ToasterTabObj;
	/// <summary>
	/// BtnCnt counts dial presses in the current attempt and is the write position in BtnCheckCnt,
	/// which stores the pressed numbers in order for the check on the fourth press.
	/// </summary>
	private int BtnCnt = 0;
	private int[] BtnCheckCnt = new int[4]; 
	public tk2dSprite ToasterOpenSprite;
	public tk2dSprite ToasterErrorSprite;
	public GameObject Item3Obj;

	/* ジナン */
	public GameObject JinanBaseObj;			//ジナン本体
	public tk2dSpriteAnimator JinanEatAnime;
	public GameObject Item4Obj;

	/* 鍵穴 */
	public GameObject KeyHoleObj;	//鍵穴

//------------------------------------------------
	void Start () {
	
	}

	/// <summary>
	/// Moves the named item through a three-step cycle: neither flag, then Up only, then Use and
	/// Up, then back to neither. For example, three calls with st28_lens go from (false,false) to
	/// Up, to Use, and then to cleared. Any other name leaves every flag unchanged.
	/// </summary>
	void UseItem ( string SpriteName ) {

		if (SpriteName == "st28_chicken_1") {
			if(Chicken1UseFlg == false && Chicken1UpFlg == false) {
				Chicken1UpFlg = true;
			} else if(Chicken1UseFlg == false && Chicken1UpFlg == true) {
				Chicken1UseFlg = true;
			} else if(Chicken1UseFlg == true && Chicken1UpFlg == true) {
				Chicken1UseFlg = false;
				Chicken1UpFlg = false;
			}
		}

		if (SpriteName == "st28_chicken_2") {
			if(Chicken2UseFlg == false && Chicken2UpFlg == false) {
				Chicken2UpFlg = true;
			} else if(Chicken2UseFlg == false && Chicken2UpFlg == true) {
				Chicken2UseFlg = true;
			} else if(Chicken2UseFlg == true && Chicken2UpFlg == true) {
				Chicken2UseFlg = false;
				Chicken2UpFlg = false;
			}
		}

		if (SpriteName == "st28_lens") {
			if(LensUseFlg == false && LensUpFlg == false) {
				LensUpFlg = true;
			} else if(LensUseFlg == false && LensUpFlg == true) {
				LensUseFlg = true;
			} else if(LensUseFlg == true && LensUpFlg == true) {
				LensUseFlg = false;
				LensUpFlg = false;
			}
		}

		if (SpriteName == "st28_bone") {
			if(BoneKeyUseFlg == false && BoneKeyUpFlg == false) {
				BoneKeyUpFlg = true;
			} else if(BoneKeyUseFlg == false && BoneKeyUpFlg == true) {
				BoneKeyUseFlg = true;
			} else if(BoneKeyUseFlg == true && BoneKeyUpFlg == true) {
				BoneKeyUseFlg = false;
				BoneKeyUpFlg = false;
			}
		}
	}

	/// <summary>
	/// Names are matched one by one with no else.
	/// </summary>
	void GimmicAction ( string GimmicName ) {

		if (GimmicName == "JinanBase") {
			JinaRandomTalk ();
		}

		if (GimmicName == "DoorOpen") {
			DoorOpenAction ();
		}

		if (GimmicName == "Medal") {
			BM.BackBtnOnMouseDown("BagSSOpen");
			BM.ItemUpScreen("st1_manjyu_front");
		}

		/* カバンタップ */
		if (GimmicName == "BagSSOpen") {
			CM.CharaUpOn("Normal");
			Serifu.text = "家から持ってきた\n探偵お助けバッグにゃん。";
		}

		if (GimmicName == "BagCloseUp") {
			BagChange (0);
		}

		if (GimmicName == "BagOpenUp") {
			BagChange (1);
		}

		if (GimmicName == "Item1") {
			/* チキンとる */
			BM.ItemUpScreen("st28_chicken_1");
		}

		if (GimmicName == "Item2") {
			/* レンズとる */
			BM.ItemUpScreen("st28_lens");
		}

		if (GimmicName == "ToasterDoor") {
			/* トースター */
			ToasterAction ();
		}

		if (GimmicName == "ToasterBase") {
			/* ダイアル */
			CM.CharaUpOn("Normal");
			Serifu.text = "むずかしそうにゃん・・・。";
		}

		// Each dial button starts its own coroutine, because a wrong code waits one second before
		// it re-enables the buttons.
		if (GimmicName == "ToasterBtn1") {
			StartCoroutine(ToasterBtnAction (1));
		}
		if (GimmicName == "ToasterBtn2") {
			StartCoroutine(ToasterBtnAction (2));
		}
		if (GimmicName == "ToasterBtn3") {
			StartCoroutine(ToasterBtnAction (3));
		}
		if (GimmicName == "ToasterBtn4") {
			StartCoroutine(ToasterBtnAction (4));
		}
		if (GimmicName == "ToasterBtn5") {
			StartCoroutine(ToasterBtnAction (5));
		}
		if (GimmicName == "ToasterBtn6") {
			StartCoroutine(ToasterBtnAction (6));
		}
		if (GimmicName == "ToasterBtn7") {
			StartCoroutine(ToasterBtnAction (7));
		}
		if (GimmicName == "ToasterBtn8") {
			StartCoroutine(ToasterBtnAction (8));
		}
		if (GimmicName == "ToasterBtn9") {
			StartCoroutine(ToasterBtnAction (9));
		}
		if (GimmicName == "ToasterBtn10") {
			StartCoroutine(ToasterBtnAction (10));
		}
		if (GimmicName == "ToasterBtn11") {
			StartCoroutine(ToasterBtnAction (11));
		}
		if (GimmicName == "ToasterBtn12") {
			StartCoroutine(ToasterBtnAction (12));
		}

		if (GimmicName == "Item3") {
			/* チキンSS */
			ChickenSSSprite.gameObject.SetActive(false);
			BM.ItemUpScreen("st28_chicken_2");
		}

		if (GimmicName == "Item4") {
			/* 鍵とる */
			BM.ItemUpScreen("st28_bone");
		}

		if (GimmicName == "KeyHole") {
			KeyOpenAction ();
		}

	}

	void KeyOpenAction () {
		// Either flag counts as holding the bone key. Both are cleared and the item is removed
		// from view, so the key is spent here.
		if (BoneKeyUseFlg == true || BoneKeyUpFlg == true) {
			AudioController.Play("キーオープン");
			BoneKeyUseFlg = false;
			BoneKeyUpFlg = false;
			IM.UseItemViewDisable ("st28_bone");
			// Disabling the key hole collider blocks a second unlock. The door is renamed to the
			// exact string GimmicAction matches to call DoorOpenAction.
			KeyHoleObj.collider.enabled = false;
			BM.UpScreen ("SerifuUp");
			CM.CharaUpOn ("Normal");
			Serifu.text = "鍵が開いたにゃん！";
			DoorObj.transform.name = "DoorOpen";
		}
	}

	/* ダイアル */
	IEnumerator ToasterBtnAction ( int Num ) {
		// BtnCnt goes up before it is used, so press n writes to index n-1.
		BtnCnt ++;

		AudioController.Play("テンキー音");

		BtnCheckCnt[BtnCnt - 1] = Num;

		// Turns the dial tab 30 degrees per number. For example, 3 gives -90 and 12 gives -360,
		// which looks the same as 0.
		ToasterTabObj.transform.eulerAngles = new Vector3 (0, 0, -30 * Num);

		// The code is checked only on the fourth press; earlier presses just record their number.
		if (BtnCnt == 4) {
			if (BtnCheckCnt [0] == 12 && BtnCheckCnt [1] == 3 && BtnCheckCnt [2] == 9 && BtnCheckCnt [3] == 6) {
				AudioController.Play("キーオープン");
				// Success disables every dial button and the toaster base, so BtnCnt stays at 4
				// and no later press reaches this code.
				for(int i = 0; i < BtnObj.Length; i ++) {
					BtnObj[i].collider.enabled = false;
				}
				ToasterOpenSprite.SetSprite("tenkey_open_on");
				ToasterDoorSprite.SetSprite("st28_toaster_open");
				ToasterBaseObj.collider.enabled = false;				//トースターBtn
				ChickenSSSprite.gameObject.SetActive(true);
				ChickenSSSprite.SetSprite("toaster_chicken_ss_2");
				Serifu.text = "正解だにゃん。";
				Item3Obj.SetActive(true);
			} else {
				AudioController.Play("キーエラー");
				ToasterErrorSprite.SetSprite("tenkey_error_on");
				// A wrong code resets BtnCnt and the stored numbers, so the next attempt starts at
				// index 0. It also locks the buttons for one second while the error sprite shows.
				BtnCnt = 0;
				Serifu.text = "間違いだにゃん。";
				for(int i = 0; i < BtnObj.Length; i ++) {
					BtnObj[i].collider.enabled = false;
				}
				for(int i = 0; i < BtnCheckCnt.Length; i ++) {
					BtnCheckCnt[i] = 0;
				}
				yield return new WaitForSeconds(1.0f);
				Serifu.text = "むずかしそうにゃん・・・。";
				ToasterErrorSprite.SetSprite("tenkey_error_off");
				for(int i = 0; i < BtnObj.Length; i ++) {
					BtnObj[i].collider.enabled = true;
				}
			}
		}
	}

	/* トースター */
	void ToasterAction () {
		// A tap while holding the raw chicken puts it in the toaster, and a later tap with the
		// chicken placed closes the door. Without the chicken, taps do nothing.
		if (Chicken1UseFlg == true || Chicken1UpFlg == true) {
			IM.UseItemViewDisable ("st28_chicken_1");
			Chicken1UseFlg = false;
			Chicken1UpFlg = false;
			ChickenSSSprite.gameObject.SetActive(true);
			ChikenSetFlg = true;
		} else if (ChikenSetFlg == true) {
			ToasterDoorSprite.SetSprite("st28_toaster_close");
			// Closing disables the door and enables the toaster base collider, which is how the
			// dial becomes tappable.
			ToasterDoorSprite.collider.enabled = false;
			ChickenSSSprite.gameObject.SetActive(false);
			ToasterBaseObj.collider.enabled = true;			//トースターBtn
		}
	}

	/* カバン */
	void BagChange ( int Num ) {
		// 0 shows the second bag object and 1 shows the first; any other value changes nothing.
		if (Num == 0) {
			BagUpObj[0].SetActive(false);
			BagUpObj[1].SetActive(true);
		} else if (Num == 1) {
			BagUpObj[0].SetActive(true);
			BagUpObj[1].SetActive(false);
		}
	}

	void DoorOpenAction () {
		AudioController.Play("部屋４_ドアあける");
		// The door collider is disabled before the tween so repeated taps can't start another
		// slide. The door moves 165 units right in local x over one second, and ClearObj becomes
		// tappable only when the tween ends.
		DoorObj.collider.enabled = false;
		Go.to (DoorObj.transform, 1, new GoTweenConfig()
		       .localPosition(new Vector3 (DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z), false)
		       .onComplete(c => {
			ClearObj.collider.enabled = true;
		}));
	}

	/* ジナン雑談 */
	void JinaRandomTalk () {


		/* レンズ判定 */
		if (LensUseFlg == true || LensUpFlg == true) {
			// Handing over the lens spends it and only sets JinanLensOkFlg; nothing else happens
			// on this tap.
			LensUseFlg = false;
			LensUpFlg = false;
			IM.UseItemViewDisable ("st28_lens");
			JinanLensOkFlg = true;
		} else {

		// Raw chicken is refused but stays held, because its flags are not cleared.
		if (Chicken1UseFlg == true || Chicken1UpFlg == true) {
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Suprise");
			Serifu.text = "このままはムリにゃん！！\nお腹いたくなるにゃん！";
		} else if (Chicken2UseFlg == true || Chicken2UpFlg == true) {
			Chicken2UseFlg = false;
			Chicken2UpFlg = false;
			IM.UseItemViewDisable ("st28_chicken_2");
			StartCoroutine(JinanEat ());
		} else if (JinanLensOkFlg == true) {
			// Once the lens has been given, each tap toggles the lens background together with the
			// circle animation.
			if (LensFlg == false) {
				LensBgObj.SetActive (true);
				CirclePointAnime.Play ();
				LensFlg = true;
			} else if (LensFlg == true) {
				LensBgObj.SetActive (false);
				CirclePointAnime.Stop ();
				LensFlg = false;
			}
		} else if (JinanLensOkFlg == false) {
			// Random.Range with int bounds excludes the maximum, so this gives 1, 2 or 3, each
			// with its own line.
			JinanTalkNum = Random.Range (1, 4);
			BM.UpScreen ("SerifuUp");
			if (JinanTalkNum == 1) {
				CM.CharaUpOn ("Normal");
				Serifu.text = "にゃんだかもうすぐ部屋から\n出られそうな気がするにゃん！";
			} else if (JinanTalkNum == 2) {
				CM.CharaUpOn ("Normal");
				Serifu.text = "こんがり焼けたニャミチキが食べたいにゃん！";
			} else if (JinanTalkNum == 3) {
				CM.CharaUpOn ("Normal");
				Serifu.text = "レア探偵メダルが欲しいにゃん〜。";
			}
		}
	}


	}

	/* ジナン食べる */
	IEnumerator JinanEat () {
		// Swaps Jinan for the eating animation for two seconds, then reveals the bone key item and
		// restores Jinan.
		JinanBaseObj.SetActive (false);
		JinanEatAnime.gameObject.SetActive (true);
		JinanEatAnime.Play ();
		yield return new WaitForSeconds(2.0f);
		Item4Obj.SetActive (true);
		JinanBaseObj.SetActive (true);
		JinanEatAnime.Stop ();
		JinanEatAnime.gameObject.SetActive (false);
	}

//------------------------------------------------------------------

	/* BackBtn */
	public void BackBtnAction () {
		SerifuCnt = 0;
	}

	/* カメラON時　持ち出しアイテムフラグオフ */
	public void ItemUseFlgOff ( string SpriteName ) {

		// Clears both flags for the named item so it returns to unselected; unknown names do
		// nothing.
		if (SpriteName == "st28_chicken_1") {
			Chicken1UseFlg = false;
			Chicken1UpFlg = false;
		}
		if (SpriteName == "st28_chicken_2") {
			Chicken2UseFlg = false;
			Chicken2UpFlg = false;
		}
		if (SpriteName == "st28_lens") {
			LensUseFlg = false;
			LensUpFlg = false;
		}
		if (SpriteName == "st28_bone") {
			BoneKeyUseFlg = false;
			BoneKeyUpFlg = false;
		}
	}

	/* セリフ */
	public void SerifuChange () {

	}

//------------------------------------------------------------------
	/* フェード */
	public IEnumerator GoAlpha0( tk2dSprite sprite , float sec , System.Action cb ) {
		// aTime grows by half of each frame's deltaTime, so the fade takes about twice sec: with
		// sec 1 at 60 fps, about 120 frames. If sec is zero or less, the loop is skipped and cb
		// runs with alpha unchanged.
		float aTime = 0;
		while ( aTime < sec ) {
			aTime += Time.deltaTime / 2;
			// The RGB values are kept; only alpha falls from 1 toward 0.
			sprite.color =  new Color( sprite.color.r , sprite.color.g , sprite.color.b , 1f - aTime / sec );  
			yield return 0;
		}
		if ( cb != null ) cb();
		yield return 0;
	}

	/// <summary>
	/// Mirrors GoAlpha0, raising alpha from 0 toward 1 at the same half rate, so it also takes
	/// about 2 × sec seconds.
	/// </summary>
	public IEnumerator GoAlpha255( tk2dSprite sprite , float sec , System.Action cb ) {
		float aTime = 0;
		while ( aTime < sec ) {
			aTime += Time.deltaTime / 2;
			sprite.color =  new Color( sprite.color.r , sprite.color.g , sprite.color.b , aTime / sec );  
			yield return 0;
		}
		if ( cb != null ) cb();
		yield return 0;
	}
}
