/*
 * Replaces the digit keypad with a typed answer. OnChange keeps the trimmed input, and Answer
 * starts AnswerCheck, which either unlocks the door or shows an error for two seconds and restores
 * the prompt. A memo item cycles through three states in UseItem using two flags. In the second
 * state it hides the text input if the keypad panel is up. ItemBackBtnAction brings the input
 * back, and BackBtnAction closes the panel. The door then opens as in the other rooms, enabling
 * the clear object after its slide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt8: MonoBehaviour {
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	
	public GameObject ClearObj;
	public GameObject UpScreenCloseBtn;
	public GameObject BtnTap;
	public UILabel Serifu;
	private int SerifuCnt;
	int JinanTalkNum;
	
	public GameObject DoorObj;

	private string WordsInputText;
	public GameObject TenkeySSObj;
	public UISprite TenkeyOpenSprite;
	public UISprite TenkeyErrorSprite;
	public UISprite TenkeyOkBtnSprite;
	public GameObject TenkeyInputObj;
	/// <summary>
	/// Set when the TenkeySS gimmick shows the input panel and cleared by BackBtnAction; the memo
	/// handling checks it before hiding or re-showing input.
	/// </summary>
	private bool TenkeyUpFlg;
	/// <summary>
	/// MemoUpFlg and MemoUseFlg together form the memo's state, which ItemUseFlgOff resets to both
	/// false.
	/// </summary>
	private bool MemoUseFlg;
	private bool MemoUpFlg;

	void Start() {
		
	}
	void UseItem(string SpriteName) {
		if (SpriteName == "st8_memo_ss") {
			// Example cycle: the first use raises the memo, the second marks it in use and hides
			// keypad input, and the third clears both. Use true with up false matches no branch.
			if(MemoUseFlg==false&&MemoUpFlg==false){
				MemoUpFlg = true;
			}else if(MemoUseFlg==false&&MemoUpFlg==true){
				MemoUseFlg = true;
				if(TenkeyUpFlg==true){
					TenkeyInputObj.SetActive(false);
				}
			}else if(MemoUseFlg==true&&MemoUpFlg==true){
				MemoUseFlg=false;
				MemoUpFlg = false;
			};
		};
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
			TenkeyInputObj.SetActive(true);
			TenkeyUpFlg=true;
		};
		if (GimmicName == "Item1") {
			BM.ItemUpScreen("st8_memo_ss");
		};
	}

	void DoorOpenAction(){
		AudioController.Play("部屋４_ドアあける");
		DoorObj.collider.enabled = false;
		
		
		Go.to(DoorObj.transform,1f,new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x+165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z),false).onComplete(delegate(AbstractGoTween c){
			ClearObj.collider.enabled = true;	
		}));
	}
	void JinaRandomTalk (){
		JinanTalkNum = UnityEngine.Random.Range(1,4);
		BM.UpScreen("SerifuUp");
		if (JinanTalkNum == 1) {
			CM.CharaUpOn("Normal");
			Serifu.text = "早く温泉に入りたいにゃん。";
		} else if (JinanTalkNum == 2) {
			CM.CharaUpOn("Normal");
			Serifu.text = "探偵マスターになりたいにゃん！";
		} else if (JinanTalkNum == 3) {
			CM.CharaUpOn("Normal");
			Serifu.text = "早く謎を解いてにゃん。"+"\n"+"待ってるにゃん。";
		};
	}
	public void OnChange(string text) {
		// Only trailing newlines, ASCII spaces and full-width spaces are removed, so leading
		// spaces still make the comparison fail.
		WordsInputText = text.TrimEnd(new char[]{'\n',' ','　'});
	}

	public void Answer (){
		StartCoroutine(AnswerCheck());
	}

	public IEnumerator AnswerCheck (){
		// WordsInputText stays null until OnChange runs, so pressing Answer before typing takes
		// the error branch.
		if (WordsInputText == "サキニカエル") {
			AudioController.Play("キーオープン");
			TenkeyOkBtnSprite.collider.enabled=false;
			Serifu.text = "正解だにゃん！"+"\n"+"よくやったにゃん！";
			
			TenkeyOpenSprite.spriteName = "tenkey_open_on";
			TenkeySSObj.collider.enabled=false;
			DoorObj.transform.name="DoorOpen";
			TenkeyInputObj.collider.enabled = false;
			CM.CharaUpOff("Trouble");
			CM.CharaUpOn("Normal");

		} else {
			AudioController.Play("キーエラー");
			// The OK button is paired with Enable after the two-second wait, when the error sprite
			// and prompt line are restored too.
			MyException.Disable(TenkeyOkBtnSprite);
			Serifu.text = "全然違うにゃん！"+"\n"+"しっかりするにゃん！";
			TenkeyErrorSprite.spriteName = "tenkey_error_on";
			yield return new WaitForSeconds(2.0f);
			Serifu.text="コレはなんだにゃん・・・。"+"\n"+"ちょっとだけ分からないにゃん・・・。";
			MyException.Enable(TenkeyOkBtnSprite);
			TenkeyErrorSprite.spriteName = "tenkey_error_off";
		};
	}
	public void BackBtnAction(){
		SerifuCnt = 0;
		if (TenkeyUpFlg == true) {
			TenkeyInputObj.SetActive(false);
			TenkeyUpFlg=false;
		};
	}
	public void ItemBackBtnAction(){
		if (TenkeyUpFlg == true) {
			// Re-shows input that UseItem's second memo step hid, but only while the keypad panel
			// is still open.
			TenkeyInputObj.SetActive(true);
		};	
	}
	public void ItemUseFlgOff(string SpriteName) {
		if (SpriteName == "st8_memo_ss") {
			MemoUseFlg = false;
			MemoUpFlg = false;
		};
	}
	public void SerifuChange (){

		
		
	}
	
	/// <summary>
	/// Alpha goes from 1 to 0 as elapsed/sec. Elapsed gains half of each frame's delta, so the fade
	/// lasts about twice sec, then cb runs if it is set.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite,float sec, Action cb){float aTime = 0f;while(aTime<sec){aTime+=Time.deltaTime/2;sprite.color=new Color(sprite.color.r,sprite.color.g,sprite.color.b,1f-aTime/sec);yield return 0;}if(cb!=null)cb();yield return 0;}
	public IEnumerator GoAlpha255(tk2dSprite sprite,float sec,Action cb){float aTime = 0f;while(aTime<sec){aTime+=Time.deltaTime/2;sprite.color=new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);yield return 0;}if(cb!=null)cb();yield return 0;}
};
