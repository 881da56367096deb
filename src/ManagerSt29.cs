/*
 * Runs another stage whose puzzles depend on shared private flags. Tapped object names reach
 * GimmicAction, items cycle through UseItem, and Jinan must wear the helmet before taking the
 * board. Setting the three-digit dial to 1-4-3 sets StartFlg, and the next BackBtnAction call
 * sends Jinan riding across the screen in a repeating loop. JinanGekitotu, the message Tubo sends
 * on collision, ends that loop and breaks the pot. Separately, Update watches device tilt to
 * reveal a hidden object, and the key item opens the lock so the door can slide aside and enable
 * ClearObj.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt29 : MonoBehaviour {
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

	/* 鍵フラグ */
	private bool KeyUseFlg = false;
	private bool KeyUpFlg = false;

	/* 扉 */
	public GameObject DoorObj;

	/* 各チェックフラグ */
	private bool BoardOnFlg = false;

	private bool KabutoUseFlg = false;	//アイテム１カブト
	private bool KabutoUpFlg = false;
	private bool BoardUseFlg = false;	//アイテム２スケボー
	private bool BoardUpFlg = false;

	/* アイテム１カブト */
	public GameObject KabutoObj;
	/// <summary>
	/// Set when Jinan wears the helmet; the board is accepted only after this.
	/// </summary>
	private bool KabutoSetFlg = false;

	/* アイテム２スケボー */
	public GameObject BoardObj;

	/* 数字 */
	public tk2dSprite[] NumSprite;

	/// <summary>
	/// StartFlg is set by the correct dial code and used up by BackBtnAction. StandByFlg, set by
	/// JinanGekitotu, ends the ride loop.
	/// </summary>
	private bool StartFlg = false;
	private bool StandByFlg = false;

	/* スケボーエフェクト */
	public GameObject BoardEffectObj;

	/* ジナン */
	public GameObject JinanBaseObj;			//ジナン本体

	/* ダイアル */
	public GameObject[] BtnObj;

	/* 壺スプライト */
	public tk2dSprite PotSprite;
	public GameObject PotBreakObj;

	/* 鍵穴 */
	public GameObject KeyHoleObj;	//鍵穴

	/* スタンバイ時の虫　・　極細青帝蝶 */
	public GameObject MushiObj;
	/// <summary>
	/// MushiFlg stops the tilt check once the object is shown. DirFlg records which side was passed
	/// last, and DirCnt counts the crossings.
	/// </summary>
	private bool MushiFlg = false;
	private bool DirFlg = false;
	private int DirCnt = 0;

	/* ダイアル数字 */
	private int[] TenkeyNum = new int[4];
	
//------------------------------------------------
	void Start () {
	
	}

	/// <summary>
	/// Tilt gesture, only in room 4 (Bg5): each swing past +0.4 then past -0.4 adds two to DirCnt,
	/// so three full left-right swings reach 6 and show the hidden bug once.
	/// </summary>
	void Update () {
		/* スタンバイ時 */
		if (MushiFlg == false) {
			if (BM.StagetState == StageStat.Stage.Bg5) {
				if (Input.acceleration.x > 0.4f) {
					// DirFlg lets each side count only once until the other side is passed, so
					// holding the device tilted adds nothing.
					if (DirFlg == false) {
						DirCnt++;
						DirFlg = true;
					}
				}
				if (Input.acceleration.x < -0.4f) {
					if (DirFlg == true) {
						DirCnt++;
						DirFlg = false;
					}
				}
				// In one frame the tilt can't be past both thresholds, so DirCnt rises by at most
				// one per frame and the exact check for 6 can't be skipped.
				if (DirCnt == 6) {
					MushiFlg = true;
					MushiObj.renderer.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Each item follows the same three-step cycle: Up, then Use, then both cleared.
	/// </summary>
	void UseItem ( string SpriteName ) {

		if (SpriteName == "key") {
			if(KeyUseFlg == false && KeyUpFlg == false) {
				KeyUpFlg = true;
			} else if(KeyUseFlg == false && KeyUpFlg == true) {
				KeyUseFlg = true;
			} else if(KeyUseFlg == true && KeyUpFlg == true) {
				KeyUseFlg = false;
				KeyUpFlg = false;
			}
		}

		if (SpriteName == "st29_kabuto") {
			if(KabutoUseFlg == false && KabutoUpFlg == false) {
				KabutoUpFlg = true;
			} else if(KabutoUseFlg == false && KabutoUpFlg == true) {
				KabutoUseFlg = true;
			} else if(KabutoUseFlg == true && KabutoUpFlg == true) {
				KabutoUseFlg = false;
				KabutoUpFlg = false;
			}
		}

		if (SpriteName == "st29_boad") {
			if(BoardUseFlg == false && BoardUpFlg == false) {
				BoardUpFlg = true;
			} else if(BoardUseFlg == false && BoardUpFlg == true) {
				BoardUseFlg = true;
			} else if(BoardUseFlg == true && BoardUpFlg == true) {
				BoardUseFlg = false;
				BoardUpFlg = false;
			}
		}
	}

	void GimmicAction ( string GimmicName ) {
		
		if (GimmicName == "JinanBase") {
			JinaRandomTalk ();
		}
		
		if (GimmicName == "DoorOpen") {
			DoorOpenAction ();
		}

		if (GimmicName == "Item1") {
			BM.ItemUpScreen("key");
		}
		if (GimmicName == "Item2") {
			BM.ItemUpScreen("st29_kabuto");
		}
		if (GimmicName == "Item3") {
			BM.ItemUpScreen("st29_boad");
		}

		if (GimmicName == "Num1") {
			BtnChange (0);
		}
		if (GimmicName == "Num2") {
			BtnChange (1);
		}	
		if (GimmicName == "Num3") {
			BtnChange (2);
		}

		// Starts a two-part line. It shows the next-line marker and BtnTap and hides the close
		// button until SerifuChange runs.
		if (GimmicName == "Pot") {
			CM.CharaUpOn("Trouble");
			Serifu.text = "怪しい壺だにゃん。\n中に何かあるにゃん。\n・・・・・。";
			CM.SerifuNextObj.gameObject.SetActive(true);
			BtnTap.SetActive(true);
			UpScreenCloseBtn.SetActive(false);
		}

		if (GimmicName == "Board") {
			CM.CharaUpOn("Trouble");
			Serifu.text = "こまったにゃん・・・。\n分からないにゃん。";
		}

		if (GimmicName == "KeyHole") {
			KeyOpenAction ();
		}

	}

	void KeyOpenAction () {
		// Runs only while the key is held in either state. Disabling the collider blocks a second
		// unlock, and the new door name is the one GimmicAction matches for DoorOpenAction.
		if (KeyUseFlg == true || KeyUpFlg == true) {
			AudioController.Play("キーオープン");
			KeyUseFlg = false;
			KeyUpFlg = false;
			IM.UseItemViewDisable ("key");
			KeyHoleObj.collider.enabled = false;
			BM.UpScreen ("SerifuUp");
			CM.CharaUpOn ("Normal");
			Serifu.text = "鍵が開いたにゃん！";
			DoorObj.transform.name = "DoorOpen";
		}
	}

	void BtnChange ( int Num ) {
		AudioController.Play("テンキー音");

		// Each tap adds one and wraps from 9 to 0. For example, tapping Num2 four times from 0
		// shows 4.
		TenkeyNum [Num]++;

		if(TenkeyNum[Num] == 10) {
			TenkeyNum [Num] = 0;
		}

		NumSprite [Num].SetSprite ("tenkey_n_" + TenkeyNum [Num]);

		// The code is checked after every tap, so the dial opens as soon as the digits read 1, 4,
		// 3, whatever order the wheels were turned in.
		if(TenkeyNum[0] == 1 && TenkeyNum[1] == 4 && TenkeyNum[2] == 3) {
			AudioController.Play("キーオープン");
			for(int a = 0; a < NumSprite.Length; a++) {
				NumSprite [a].collider.enabled = false;
			}
			CM.CharaUpOn("Normal");
			Serifu.text = "正解だにゃん！ありがとにゃん♪\n出発だにゃん！";
			// Disabling the board and setting StartFlg passes control to BackBtnAction, which
			// starts the ride.
			BoardObj.collider.enabled = false;
			StartFlg = true;
		}
	}

	void DoorOpenAction () {
		AudioController.Play("部屋４_ドアあける");
		DoorObj.collider.enabled = false;
		Go.to (DoorObj.transform, 1, new GoTweenConfig()
		       .localPosition(new Vector3 (DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z), false)
		       .onComplete(c => {
			ClearObj.collider.enabled = true;
		}));
	}

	/* ジナン雑談 */
	void JinaRandomTalk () {

		/* ボードジナン反撃 */
		if (BoardUseFlg == true || BoardUpFlg == true) {
			// Holding the board takes priority over the helmet. Without the helmet on, Jinan
			// refuses and the board stays held.
			if(KabutoSetFlg == true) {
				BoardUseFlg = false;
				BoardUpFlg = false;
				IM.UseItemViewDisable ("st29_boad");
				BoardObj.SetActive(true);
				BoardOnFlg = true;
			} else if (KabutoSetFlg == false) {
				BM.UpScreen("SerifuUp");
				CM.CharaUpOn("Trouble");
				Serifu.text = "やめろにゃん！怖いにゃん！\n今のままだとケガしちゃうにゃん！\n危険だにゃん！！！";
			}
		} /* カブトジナンかぶる */
		else if (KabutoUseFlg == true || KabutoUpFlg == true) {
			// The helmet is spent and shown on Jinan, which unlocks the board branch above.
			KabutoUseFlg = false;
			KabutoUpFlg = false;
			IM.UseItemViewDisable ("st29_kabuto");
			KabutoObj.SetActive(true);
			KabutoSetFlg = true;
		} else if (BoardOnFlg == false) {
		/* ジナン雑談 */
		JinanTalkNum = Random.Range (1, 4);
		// Chat lines come from Random.Range(1, 4), which gives 1 to 3; while riding, Jinan uses a
		// different set.
		BM.UpScreen ("SerifuUp");
		if (JinanTalkNum == 1) {
			CM.CharaUpOn ("Normal");
			Serifu.text = "にゃんだかもうすぐ部屋から出られそうな気がするにゃん！";
		} else if (JinanTalkNum == 2) {
			CM.CharaUpOn ("Normal");
			Serifu.text = "庭に生き物がいっぱいいるにゃん・・・。\n怖いにゃん！";
		} else if (JinanTalkNum == 3) {
			CM.CharaUpOn ("Normal");
			Serifu.text = "レア探偵メダルが欲しいにゃん〜。";
		}
	} else if (BoardOnFlg == true) {
		/* ボードジナン雑談 */
		JinanTalkNum = Random.Range (1, 4);
		BM.UpScreen ("SerifuUp");
		if (JinanTalkNum == 1) {
			CM.CharaUpOn ("Normal");
			Serifu.text = "似合うかにゃん？";
		} else if (JinanTalkNum == 2) {
			CM.CharaUpOn ("Normal");
			Serifu.text = "今なら何でもできそうな気がするにゃん・・・！";
		} else if (JinanTalkNum == 3) {
			CM.CharaUpOn ("Normal");
			Serifu.text = "ドキドキするにゃん・・・！";
		}
	}
	}

	/* BackBtn */
	public void BackBtnAction () {
		SerifuCnt = 0;
		// Runs once: StartFlg is cleared after the ride starts.
		if (StartFlg == true) {
			AudioController.Play("st29キックボード走る");
			// Gives Jinan a physics body for contact with the pot. No gravity and FreezeAll keep
			// physics from moving it, so only the tween moves Jinan.
			JinanBaseObj.AddComponent<Rigidbody>();
			JinanBaseObj.rigidbody.useGravity = false;
			JinanBaseObj.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			BoardEffectObj.SetActive(true);
			// Moves Jinan to local x 1010 over two seconds, then jumps it back to -150 and passes
			// control to JinanBoardAction.
			Go.to (JinanBaseObj.transform, 2, new GoTweenConfig()
			       .localPosition(new Vector3 (1010, JinanBaseObj.transform.localPosition.y, JinanBaseObj.transform.localPosition.z), false)
			       .onComplete(c => {
				JinanBaseObj.transform.localPosition = new Vector3 (-150, JinanBaseObj.transform.localPosition.y, JinanBaseObj.transform.localPosition.z);
				JinanBoardAction();
				
			}));
			StartFlg = false;
		}
	}
	void JinanBoardAction () {
		// Repeats the same pass while StandByFlg is false. Once JinanGekitotu sets it, the pass
		// already running finishes and no new one starts.
		if (StandByFlg == false) {
			Go.to (JinanBaseObj.transform, 2, new GoTweenConfig()
			       .localPosition(new Vector3 (1010, JinanBaseObj.transform.localPosition.y, JinanBaseObj.transform.localPosition.z), false)
			       .onComplete(c => {
				JinanBaseObj.transform.localPosition = new Vector3 (-150, JinanBaseObj.transform.localPosition.y, JinanBaseObj.transform.localPosition.z);
				JinanBoardAction();
			}));
		}
	}

	/// <summary>
	/// Stops the ride loop first, then shows the hit effect for one second and swaps the pot for
	/// its broken form. After 1.1 more seconds it parks Jinan at x 510 and removes the helmet and
	/// board.
	/// </summary>
	IEnumerator JinanGekitotu () {
		StandByFlg = true;
		PotSprite.SetSprite("st29_hit_effect");
		yield return new WaitForSeconds(1.0f);
		PotSprite.gameObject.SetActive(false);
		PotBreakObj.SetActive(true);
		yield return new WaitForSeconds(1.1f);
		JinanBaseObj.transform.localPosition = new Vector3 (510, JinanBaseObj.transform.localPosition.y, JinanBaseObj.transform.localPosition.z);
		KabutoObj.SetActive (false);
		BoardObj.SetActive (false);
		// Clearing this returns Jinan's chat to the normal set.
		BoardOnFlg = false;
	}

	/* カメラON時　持ち出しアイテムフラグオフ */
	public void ItemUseFlgOff ( string SpriteName ) {
		
		if (SpriteName == "key") {
			KeyUseFlg = false;
			KeyUpFlg = false;
		}
		if (SpriteName == "st29_kabuto") {
			KabutoUseFlg = false;
			KabutoUpFlg = false;
		}
		if (SpriteName == "st29_boad") {
			BoardUseFlg = false;
			BoardUpFlg = false;
		}
	}


	/* セリフ */
	public void SerifuChange () {
		// Counts taps on the pot dialogue. The first tap restores the close button, hides BtnTap
		// and the marker, and shows the second line. BackBtnAction resets the count, so the pot
		// can be read again.
		SerifuCnt ++;
		if (SerifuCnt == 1) {
			BtnTap.SetActive(false);
			UpScreenCloseBtn.SetActive(true);
			CM.SerifuNextObj.gameObject.SetActive(false);
			Serifu.text = "怖くて手を入れきれないにゃん・・！\n割って確認するにゃん！\n激走スケボーに乗って体当たりするにゃん！";
		}
	}

	
//------------------------------------------------------------------
	/* フェード */
	public IEnumerator GoAlpha0( tk2dSprite sprite , float sec , System.Action cb ) {
		// aTime grows by half of each deltaTime, so the fade lasts about 2 × sec seconds. If sec
		// is zero or less, cb runs at once.
		float aTime = 0;
		while ( aTime < sec ) {
			aTime += Time.deltaTime / 2;
			sprite.color =  new Color( sprite.color.r , sprite.color.g , sprite.color.b , 1f - aTime / sec );  
			yield return 0;
		}
		if ( cb != null ) cb();
		yield return 0;
	}
	
	/// <summary>
	/// Raises alpha from 0 toward 1 at the same half rate as GoAlpha0.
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
