/*
 * Runs a puzzle room. GimmicAction matches tapped names to character talk, an item close-up, a
 * puzzle remark or the door slide. TenkeyOff is the success step: it plays the open sound, changes
 * the character to Normal with a cheer, stops the puzzle panel taking taps and renames DoorObj to
 * "DoorOpen". That name matches the door branch, which slides the door and then enables ClearObj's
 * collider. GoAlpha0 and GoAlpha255 fade a sprite's alpha and then run an optional callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagerSt23 : MonoBehaviour {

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
	public GameObject PuzzleSSObj;

	private bool KeyUseFlg;
	private bool KeyUpFlg;

	void Start() {

	}

	/***** UseItem Action *****/
	private void UseItem(string SpriteName) {
	}

	/***** Gimmic Action *****/
	private void GimmicAction(string GimmicName) {
		// Each name has its own if, so unmatched names do nothing.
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
		if(GimmicName == "Puzzle") {
			CM.CharaUpOn("Trouble");
			Serifu.text = "パズルだにゃん。\nなんだか難しそうだにゃん・・。";
		}
	}

	/***** TenkeyOff Action *****/
	private void TenkeyOff() {
		AudioController.Play("キーオープン");
		// Clears the Trouble pose before setting Normal.
		CM.CharaUpOff("Trouble");
		CM.CharaUpOn("Normal");
		Serifu.text = "やったにゃん！\nパズルがそろったにゃんー！\n鍵が開いたみたいにゃん！";
		// The puzzle panel stops taking taps once it is solved.
		PuzzleSSObj.collider.enabled = false;

		// This is the name GimmicAction's "DoorOpen" branch matches.
		DoorObj.transform.name = "DoorOpen";
	}

	/***** DoorObj Action *****/
	private void DoorOpenAction() {
		AudioController.Play("部屋４_ドアあける");
		// Turning the collider off first blocks a second tap during the one-second slide.
		DoorObj.collider.enabled = false;
		// Moves the door +165 on local x, then enables ClearObj's collider when the tween
		// finishes.
		Go.to(DoorObj.transform, 1.0f, 
		      new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z))
		      .onComplete(c => {
			ClearObj.collider.enabled = true;
		}));
	}

	/***** Jina RandomTalk *****/
	private void JinaRandomTalk() {
		// Gives 1, 2 or 3, since the upper bound is excluded.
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
			Serifu.text =  "君は僕のお友達にゃん。\n全部クリアしてもアプリを消さないで欲しいにゃん・・・。！";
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
			// Halving deltaTime stretches the fade to about 2 × sec seconds, e.g. sec = 1 fades
			// over about 2 seconds.
			aTime += Time.deltaTime / 2;
			// Alpha falls from 1 toward 0 as aTime approaches sec.
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f - aTime / sec);
			yield return 0;
		}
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
			// Alpha rises from 0 toward 1 on the same timing.
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if(cb != null) {
			cb();
		}
		yield return 0;
	}
}
