/*
 * Runs one room's reactions to taps. GimmicAction matches a tapped object's name to a line of
 * dialogue, an item close-up or a dial step. Each of four dials counts 0 to 9 and wraps, and its
 * digit sprite is updated on every tap. When the first three dials read 7, 1, 0, the dials and the
 * panel stop taking taps and DoorObj is renamed to "DoorOpen". That name matches GimmicAction's
 * door branch, whose one-second slide enables ClearObj's collider when it finishes. GoAlpha0 and
 * GoAlpha255 are coroutines that fade a sprite's alpha out or in, then run an optional callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagerSt20 : MonoBehaviour {

	//Other.
	public BtnManager	BM;
	public UiManager	UM;
	public ItemManager	IM;
	public CharacterManager CM;

	public GameObject ClearObj;

	//UI.
	public GameObject UpScreenCloseBtn;
	public GameObject BtnTap;

	//Serifu.
	public UILabel Serifu;
	private int SerifuCnt;
	private int JinanTalkNum;

	public GameObject DoorObj;

	public tk2dSprite[] NumSprite;
	public GameObject TenkeySSObj;
	public tk2dSprite TenkeyOpenSprite;
	/// <summary>
	/// Holds the four dials' digits. Only the first three are compared for the code.
	/// </summary>
	private int[] TenkeyNum = new int[4];


	void Start() {

	}

	/***** UseItem Action *****/
	private void UseItem(string SpriteName) {
	}

	/***** Gimmic Action *****/
	private void GimmicAction(string GimmicName) {
		// Each name is tested in its own if rather than an else-if chain; a name that matches
		// nothing does nothing.
		if(GimmicName == "JinanBase") {
			JinaRandomTalk();
		}
		if(GimmicName == "DoorOpen") {
			DoorOpenAction();
		}
		if(GimmicName == "Item1") {
			BM.BackBtnOnMouseDown("BagSSOpen");
			BM.ItemUpScreen("st1_manjyu_front");
		}
		if(GimmicName == "Ship") {
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Normal");
			Serifu.text = "おもちゃの船だにゃん。\nかっこいいにゃんー！";
		}

		// The four dial names map to TenkeyNum and NumSprite indexes 0 to 3.
		if(GimmicName == "TenkeyNum1") {
			BtnChange(0);
		}
		if(GimmicName == "TenkeyNum2") {
			BtnChange(1);
		}
		if(GimmicName == "TenkeyNum3") {
			BtnChange(2);
		}
		if(GimmicName == "TenkeyNum4") {
			BtnChange(3);
		}
		if(GimmicName == "TenkeySS") {
			CM.CharaUpOn("Trouble");
			Serifu.text = "コレはなんだにゃん・・・。\nびみょうに分からないにゃん・・・。";
		}
	}

	/***** Btn Up *****/
	private void BtnChange(int Num) {
		AudioController.Play("テンキー音");

		// A dial at 9 steps to 10 and is reset to 0 here, so taps cycle 0..9 forever.
		TenkeyNum[Num]++;
		if(TenkeyNum[Num] == 10) {
			TenkeyNum[Num] = 0;
		}
		// The sprite name ends in the digit, e.g. a dial showing 7 gets "st7-11-20_f_7".
		NumSprite[Num].SetSprite("st7-11-20_f_" + TenkeyNum[Num]);

		// This is checked after every tap, so whichever tap completes the code triggers it. The
		// fourth dial is never compared, so 7-1-0 with any fourth digit passes.
		if(TenkeyNum[0] == 7 && TenkeyNum[1] == 1 && TenkeyNum[2] == 0) {
			for(int i = 0; i < NumSprite.Length; i++) {
				NumSprite[i].collider.enabled = false;
			}
			AudioController.Play("キーオープン");
			CM.CharaUpOff("Trouble");
			CM.CharaUpOn("Normal");
			Serifu.text = "正解だにゃん！\nよくやったにゃん！";
			TenkeySSObj.collider.enabled = false;
			TenkeyOpenSprite.SetSprite("tenkey_open_on");

			// This is the name GimmicAction's "DoorOpen" branch matches.
			DoorObj.transform.name = "DoorOpen";
		}
	}

	/***** DoorObj Action *****/
	private void DoorOpenAction() {
		AudioController.Play("部屋４_ドアあける");
		// The collider goes off first so the door cannot be tapped again while it slides.
		DoorObj.collider.enabled = false;
		// Moves the door 165 units along local x over one second, keeping y and z. ClearObj only
		// becomes tappable when the tween completes.
		Go.to(DoorObj.transform, 1.0f, 
		      new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z))
		      .onComplete(c => {
			ClearObj.collider.enabled = true;
		}));
	}

	/***** Jina RandomTalk *****/
	private void JinaRandomTalk() {
		// The integer overload excludes the upper bound, so the result is 1, 2 or 3 and each
		// branch below can occur.
		JinanTalkNum = UnityEngine.Random.Range(1, 4);
		BM.UpScreen("SerifuUp");
		if(JinanTalkNum == 1) {
			CM.CharaUpOn("Normal");
			Serifu.text = "困ったにゃん。\nドアが開かないと\n温泉に入れないにゃん・・・。";
		} else if(JinanTalkNum == 2) {
			CM.CharaUpOn("Normal");
			Serifu.text = "これは事件だにゃん！\nドアを開けるのを\n手伝ってほしいにゃん。";
		} else if(JinanTalkNum == 3) {
			CM.CharaUpOn("Normal");
			Serifu.text =  "部屋の中を色々調べてみるんだにゃん！\n早くするにゃん！";
		}
	}

	/***** BackBtnAction *****/
	public void BackBtnAction() {
		SerifuCnt = 0;
	}

	/***** ItemUseFlg Off*****/
	public void ItemUseFlgOff(string SpriteName) {
	}

	/***** SerifuChange *****/
	public void SerifuChange() {

	}

	/***** GoTween Alpha 0f *****/
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, Action cb) {
		float aTime = 0;
		while(aTime < sec) {
			// Halving deltaTime makes the fade take about twice sec, e.g. sec = 1 runs about 2
			// seconds. Alpha goes from 1 toward 0.
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f - aTime / sec);
			yield return 0;
		}
		// The callback runs once after the loop ends and may be null.
		if(cb != null) {
			cb();
		}
		yield return 0;
	}

	/***** GoTween Alpha 255f *****/
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, Action cb) {
		float aTime = 0;
		while(aTime < sec) {
			aTime += Time.deltaTime / 2;
			// Alpha rises as aTime / sec, from 0 toward 1, over about 2 × sec seconds.
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if(cb != null) {
			cb();
		}
		yield return 0;
	}
}
