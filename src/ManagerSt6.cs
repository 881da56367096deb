/*
 * Runs one puzzle room by routing each tapped gimmick name through GimmicAction to the talking
 * character, a scroll hint, a four-digit keypad or the door. Each keypad tap steps one digit and
 * redraws its sprite. Once all four digits match, the keypad locks and the door object is renamed
 * "DoorOpen", the name GimmicAction sends to DoorOpenAction. The door then slides aside, and the
 * clear object becomes tappable only after that tween ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt6: MonoBehaviour {
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject ClearObj;
	public GameObject UpScreenCloseBtn;
	public GameObject BtnTap;
	public UILabel Serifu;
	/// <summary>
	/// Only BackBtnAction touches this, resetting it; nothing in this class reads it.
	/// </summary>
	private int SerifuCnt;
	int JinanTalkNum;

	public GameObject DoorObj;
	public GameObject KakejikuHintObj;

	public tk2dSprite[] NumSprite;
	public GameObject TenkeySSObj;
	public tk2dSprite TenkeyOpenSprite;
	/// <summary>
	/// Digit, 0 to 9, shown in each of the four keypad slots; the indices match NumSprite.
	/// </summary>
	private int[] TenkeyNum = new int[4];

	void Start() {

	}
	void UseItem(string SpriteName) {

	}
	void GimmicAction (string GimmicName){
		if (GimmicName == "JinanBase") {
			JinaRandomTalk();
		};
		if (GimmicName == "DoorOpen") {
			DoorOpenAction();
		};
		// The pairing is crossed: tapping the open scroll hides the hint, and tapping the closed
		// one shows it.
		if (GimmicName == "KakejikuOpen") {
			KakejikuAction("Close");
		};
		if (GimmicName == "KakejikuClose") {
			KakejikuAction("Open");
		};
		if(GimmicName == "TenkeySS"){
			CM.CharaUpOn("Trouble");
			
			Serifu.text = "コレはなんだにゃん・・・。"+"\n"+"ちょっとだけ分からないにゃん・・・。";
		};
		if (GimmicName == "TenkeyNum1") {
			BtnChange (0);
		};
		if (GimmicName == "TenkeyNum2") {
			BtnChange (1);
		};
		if (GimmicName == "TenkeyNum3") {
			BtnChange (2);
		};
		if (GimmicName == "TenkeyNum4") {
			BtnChange (3);
		};
	}
	void KakejikuAction(string KakejikuName){
		if (KakejikuName == "Close") {

			KakejikuHintObj.renderer.enabled=false;
		}else if (KakejikuName == "Open") {
			KakejikuHintObj.renderer.enabled=true;
		};
	}
	void DoorOpenAction(){
		AudioController.Play("部屋４_ドアあける");
		// The collider is turned off first so that a second tap cannot start another slide while
		// the tween runs.
		DoorObj.collider.enabled = false;
		
		
		// Slides 165 units along local x over one second, and only on completion enables the clear
		// object, so the exit cannot be used mid-slide.
		Go.to(DoorObj.transform,1f,new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x+165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z),false).onComplete(delegate(AbstractGoTween c){
			ClearObj.collider.enabled = true;	
		}));
	}
	void BtnChange (int Num) {
		AudioController.Play("テンキー音");
		// Example: a slot showing 9 becomes 10, wraps to 0 and draws sprite "st6_tenkey_f_0".
		TenkeyNum[Num]++;
		if (TenkeyNum [Num] == 10) {
			TenkeyNum [Num] = 0;
		};
		NumSprite [Num].SetSprite ("st6_tenkey_f_" + TenkeyNum [Num]);

		// This is checked after every tap, so the keypad opens on whichever tap completes the
		// combination, in any slot order.
		if (TenkeyNum [0] == 8 && TenkeyNum [1] == 1 && TenkeyNum [2] == 5 && TenkeyNum [3] == 7)
		{
			for (int i = 0; i < NumSprite.Length; i++) {
				NumSprite [i].collider.enabled = false;
			};
			AudioController.Play("キーオープン");
			CM.CharaUpOff("Trouble");
			CM.CharaUpOn("Normal");

			Serifu.text = "正解だにゃん！"+"\n"+"よくやったにゃん！";

			TenkeySSObj.collider.enabled = false;
			TenkeyOpenSprite.SetSprite ("tenkey_open_on");
			DoorObj.transform.name="DoorOpen";
		};
	}
	void JinaRandomTalk (){
		// Integer Range excludes its upper bound, so the value is 1, 2 or 3 and exactly one branch
		// runs.
		JinanTalkNum = UnityEngine.Random.Range(1,4);
		BM.UpScreen("SerifuUp");
		if (JinanTalkNum == 1) {
			CM.CharaUpOn("Normal");
			Serifu.text = "掛け軸に意味のわからない"+"\n"+"記号が書いてあるにゃん・・・。";
		} else if (JinanTalkNum == 2) {
			CM.CharaUpOn("Normal");
			Serifu.text = "もうお手上げだにゃん・・・。";
		} else if (JinanTalkNum == 3) {
			CM.CharaUpOn("Normal");
			Serifu.text = "今日の晩御飯は"+"\n"+"何にしようかにゃん。";
		};
	}
	public void BackBtnAction(){
		SerifuCnt = 0;
	}
	public void ItemUseFlgOff(string SpriteName) {
	
	}
	public void SerifuChange (){
		
	}
	/// <summary>
	/// Elapsed time grows by half of each frame's delta, so the fade takes about twice sec. Alpha
	/// is sec minus elapsed: with sec 1 it falls from near 1 to 0 over about two seconds, then cb
	/// runs if it is given.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite,float sec, Action cb){float aTime = 0f;while(aTime<sec){aTime+=Time.deltaTime/2;sprite.color=new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec-aTime);yield return 0;}if(cb!=null)cb();yield return 0;}
	/// <summary>
	/// Uses the same timing, but alpha rises as elapsed/sec and reaches 1 after about twice sec.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite,float sec,Action cb){float aTime = 0f;while(aTime<sec){aTime+=Time.deltaTime/2;sprite.color=new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);yield return 0;}if(cb!=null)cb();yield return 0;}
};
