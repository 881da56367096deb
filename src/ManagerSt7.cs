/*
 * Runs a keypad room with the same flow as the earlier rooms. A tapped gimmick name goes through
 * GimmicAction to the character, the keypad or the door. Each keypad tap steps one digit, and the
 * combination check after it locks the keypad and renames the door "DoorOpen". DoorOpenAction
 * slides the door and enables the clear object once the tween ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt7: MonoBehaviour {
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;

	public GameObject ClearObj;
	public GameObject UpScreenCloseBtn;
	public GameObject BtnTap;
	public UILabel Serifu;
	/// <summary>
	/// Only BackBtnAction resets this; nothing here reads it.
	/// </summary>
	private int SerifuCnt;
	int JinanTalkNum;

	public GameObject DoorObj;

	public tk2dSprite[] NumSprite;
	public GameObject TenkeySSObj;
	public tk2dSprite TenkeyOpenSprite;
	/// <summary>
	/// Digit, 0 to 9, per keypad slot, indexed like NumSprite; it wraps from 9 back to 0 in
	/// BtnChange.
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
		if(GimmicName == "TenkeySS"){
			CM.CharaUpOn("Trouble");
			
			Serifu.text = "コレはなんだにゃん・・・。"+"\n"+"びみょうに分からないにゃん・・・。";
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

	void DoorOpenAction(){
		AudioController.Play("部屋４_ドアあける");
		// The collider is disabled before the tween so that repeated taps cannot queue more
		// slides.
		DoorObj.collider.enabled = false;
		
		
		// The clear object's collider turns on only in the completion callback, after the
		// one-second, 165-unit slide.
		Go.to(DoorObj.transform,1f,new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x+165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z),false).onComplete(delegate(AbstractGoTween c){
			ClearObj.collider.enabled = true;	
		}));
	}
	void BtnChange (int Num) {
		AudioController.Play("テンキー音");
		TenkeyNum[Num]++;
		if (TenkeyNum [Num] == 10) {
			TenkeyNum [Num] = 0;
		};
		NumSprite [Num].SetSprite ("st7-11-20_f_" + TenkeyNum [Num]);

		// This runs after every tap, so setting the slots to 8, 1, 6, 3 in any order opens on the
		// final tap.
		if (TenkeyNum [0] == 8 && TenkeyNum [1] == 1 && TenkeyNum [2] == 6 && TenkeyNum [3] == 3)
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
		// Range(1,4) on ints yields 1 to 3, so one of the three lines is always shown.
		JinanTalkNum = UnityEngine.Random.Range(1,4);
		BM.UpScreen("SerifuUp");
		if (JinanTalkNum == 1) {
			CM.CharaUpOn("Normal");
			Serifu.text = "今日の顔もばっちりにゃん！。";
		} else if (JinanTalkNum == 2) {
			CM.CharaUpOn("Normal");
			Serifu.text = "毎朝鏡で自分の顔を"+"\n"+"チェックしてるにゃん。";
		} else if (JinanTalkNum == 3) {
			CM.CharaUpOn("Normal");
			Serifu.text = "今日の謎はびみょうに"+"\n"+"分からないにゃん。"+"\n"+"協力してにゃん。";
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
	/// Alpha falls as 1 minus elapsed/sec. Elapsed gains only half of each frame's delta, so sec
	/// 0.5 fades out over about one second before cb runs.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite,float sec, Action cb){float aTime = 0f;while(aTime<sec){aTime+=Time.deltaTime/2;sprite.color=new Color(sprite.color.r,sprite.color.g,sprite.color.b,1f-aTime/sec);yield return 0;}if(cb!=null)cb();yield return 0;}
	public IEnumerator GoAlpha255(tk2dSprite sprite,float sec,Action cb){float aTime = 0f;while(aTime<sec){aTime+=Time.deltaTime/2;sprite.color=new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);yield return 0;}if(cb!=null)cb();yield return 0;}
};
