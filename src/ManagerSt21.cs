/*
 * Runs a room built around three carried items: a small key, a big key and a bar. Each item has a
 * pair of flags that UseItem steps through on repeated selection, and ItemUseFlgOff clears a pair
 * outright. GimmicAction routes taps by name. The tatami opens and closes only while the bar is
 * selected. While the tatami is open and the bar is not selected, the big key can be placed, which
 * shows PressKeyObj and sets KeySetFlg. Opening the tatami again with the bar then swaps
 * PressKeyObj for Item3Obj. Taking Item3 gives the small key, and using that on the key hole
 * renames DoorObj to "DoorOpen" for the door slide that enables ClearObj.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagerSt21 : MonoBehaviour {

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

	/// <summary>
	/// Per-item pair: "Up" marks the item as picked, "Use" marks it as being used. Each check below
	/// treats either flag as the item being held.
	/// </summary>
	private bool KeyUseFlg;
	private bool KeyUpFlg;
	private bool BigKeyUseFlg;
	private bool BigKeyUpFlg;
	private bool BarUseFlg;
	private bool BarUpFlg;

	public GameObject DoorObj;
	public GameObject KeySSObj;
	public GameObject KeyHoleObj;
	public GameObject BarSSObj;
	public GameObject BigKeySSObj;
	public GameObject PressKeyObj;
	public GameObject Item3Obj;

	public tk2dSprite TatamiSprite;
	private bool TatamiFlg;
	private bool KeySetFlg;
	private bool KeyGetFlg;

	void Start() {

	}

	/***** UseItem Action *****/
	private void UseItem(string SpriteName) {
		// Trace for repeated selection: the first sets KeyUpFlg, the second also sets KeyUseFlg,
		// and the third clears both. The use-without-up state matches no branch. The two blocks
		// below follow the same pattern.
		if(SpriteName == "key") {
			if(!KeyUseFlg && !KeyUpFlg) {
				KeyUpFlg = true;
			} else if(!KeyUseFlg && KeyUpFlg) {
				KeyUseFlg = true;
			} else if(KeyUseFlg && KeyUpFlg) {
				KeyUseFlg = false;
				KeyUpFlg = false;
			}
		}
		if(SpriteName == "st21_key") {
			if(!BigKeyUseFlg && !BigKeyUpFlg) {
				BigKeyUpFlg = true;
			} else if(!BigKeyUseFlg && BigKeyUpFlg) {
				BigKeyUseFlg = true;
			} else if(BigKeyUseFlg && BigKeyUpFlg) {
				BigKeyUseFlg = false;
				BigKeyUpFlg = false;
			}
		}
		if(SpriteName == "st21_bar") {
			if(!BarUseFlg && !BarUpFlg) {
				BarUpFlg = true;
			} else if(!BarUseFlg && BarUpFlg) {
				BarUseFlg = true;
			} else if(BarUseFlg && BarUpFlg) {
				BarUseFlg = false;
				BarUpFlg = false;
			}
		}
	}

	/***** Gimmic Action *****/
	private void GimmicAction(string GimmicName) {
		if(GimmicName == "DoorOpen") {
			DoorOpenAction();
		}
		// "Item3" is matched again further down, and both blocks run for the same tap.
		if(GimmicName == "Item3") {
			BM.ItemUpScreen("key");
			MyException.Disable(KeySSObj);
		}
		if(GimmicName == "JinanBase") {
			JinaRandomTalk();
		}
		if(GimmicName == "KeyHole") {
			KeyOpenAction();
		}
		if(GimmicName == "Tatami") {
			TatamiAction();
		}
		if(GimmicName == "Item1") {
			MyException.Disable(BigKeySSObj);
			BM.ItemUpScreen("st21_key");
		}
		if(GimmicName == "Item2") {
			MyException.Disable(BarSSObj);
			BM.ItemUpScreen("st21_bar");
		}
		if(GimmicName == "Item3") {
			MyException.Disable(KeySSObj);
			// Clearing KeySetFlg stops later tatami toggles from hiding PressKeyObj again.
			KeySetFlg = false;
			KeyGetFlg = true;
			BM.ItemUpScreen("key");
		}
		if(GimmicName == "Bg4_Door") {
			// With the big key held, this only sets the character and the text.
			if(BigKeyUseFlg || BigKeyUpFlg) {
				CM.CharaUpOn("Trouble");
				Serifu.text = "分厚くて鍵穴にはいらないにゃん！";
			}
		}
	}

	/***** Tatami Close Action *****/
	private void TatamiAction() {
		// While the bar is selected, each tap toggles the tatami open or closed.
		if(BarUseFlg || BarUpFlg) {
			if(!TatamiFlg) {
				TatamiSprite.SetSprite("st21_tatami_open");
				TatamiFlg = true;
				// Once the big key has been placed, opening the tatami swaps PressKeyObj for
				// Item3Obj.
				if(KeySetFlg) {
					PressKeyObj.SetActive(false);
					Item3Obj.SetActive(true);
				}
			} else if(TatamiFlg) {
				TatamiSprite.SetSprite("st10_tatami_1");
				TatamiFlg = false;
				if(KeySetFlg) {
					PressKeyObj.SetActive(false);
				}
			}
		} else if(!TatamiFlg) {
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Trouble");
			Serifu.text = "固すぎるにゃ・・・！\n開きそうにないにゃ・・。";
		} else if(TatamiFlg) {
			// Open tatami with the big key selected: the key is consumed, its flags are cleared
			// and IM is told to hide it from the use view.
			if(BigKeyUseFlg || BigKeyUpFlg) {
				BigKeyUseFlg = false;
				BigKeyUpFlg = false;
				IM.UseItemViewDisable("st21_key");
				PressKeyObj.SetActive(true);
				KeySetFlg = true;
			} else {
				TatamiSprite.SetSprite("st10_tatami_1");
				TatamiFlg = false;
				if(KeySetFlg) {
					PressKeyObj.SetActive(false);
				}
			}
		}
	}

	/***** Key Open Action *****/
	private void KeyOpenAction() {
		// The big key is checked first, so it wins if both keys are selected.
		if(BigKeyUseFlg || BigKeyUpFlg) {
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Trouble");
			Serifu.text = "分厚くて鍵穴にはいらないにゃん！";
		} else if(KeyUseFlg || KeyUpFlg) {
			AudioController.Play("キーオープン");
			KeyUseFlg = false;
			KeyUpFlg = false;
			IM.UseItemViewDisable("key");
			// The key hole stops taking taps, so this branch runs at most once.
			KeyHoleObj.collider.enabled = false;
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Normal");
			Serifu.text = "鍵が開いたにゃん！";
			// This is the name GimmicAction's "DoorOpen" branch matches.
			DoorObj.transform.name = "DoorOpen";
		}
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
			Serifu.text =  "部屋の中を色々調べてみるんだにゃん！\n早くするにゃん！";
		}
	}

	/***** DoorObj Action *****/
	private void DoorOpenAction() {
		AudioController.Play("部屋４_ドアあける");
		DoorObj.collider.enabled = false;
		// Slides the door +165 on local x over one second, then enables ClearObj's collider.
		Go.to(DoorObj.transform, 1.0f, 
		      new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z))
		      .onComplete(c => {
			ClearObj.collider.enabled = true;
		}));
	}

	/***** BackBtnAction *****/
	public void BackBtnAction() {
		SerifuCnt = 0;
	}

	/***** ItemUseFlg Off*****/
	public void ItemUseFlgOff(string SpriteName) {
		// Clears both flags for the named item whatever state they were in.
		if(SpriteName == "key") {
			KeyUseFlg = false;
			KeyUpFlg = false;
		}
		if(SpriteName == "st21_key") {
			BigKeyUseFlg = false;
			BigKeyUpFlg = false;
		}
		if(SpriteName == "st21_bar") {
			BarUseFlg = false;
			BarUpFlg = false;
		}
	}

	/***** SerifuChange *****/
	public void SerifuChange() {

	}

	/***** GoTween Alpha 0f *****/
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, Action cb) {
		float aTime = 0;
		while(aTime < sec) {
			aTime += Time.deltaTime / 2;
			// Alpha is computed as sec - aTime, so it starts at sec and falls to about 0. For
			// example, sec = 0.5 fades from 0.5, and only sec = 1 starts from full.
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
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
			// Halving deltaTime makes the fade run about 2 × sec seconds while alpha rises from 0
			// toward 1.
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if(cb != null) {
			cb();
		}
		yield return 0;
	}
}
