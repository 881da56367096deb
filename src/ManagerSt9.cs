/*
 * Runs a room in which the character's demonstration puts him to sleep until the keypad is solved.
 * Before the solution, JinaRandomTalk starts a tap-through dialogue while he is awake.
 * SerifuChange steps it, and its second step sets SleepFlg and starts the balloon animation. While
 * SleepFlg holds, taps on the keypad, doors and shoji show only the sleeping face and ZZZ text.
 * Setting the digits to 6, 0, 9, 2 hides the balloon, restarts the face animation and clears
 * SleepFlg. It also sets TenkeyOkFlg, after which talking picks one of three random lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerSt9: MonoBehaviour {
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


	/// <summary>
	/// Set only by SerifuChange's second step and cleared only when the keypad is solved.
	/// </summary>
	private bool SleepFlg;

	public Animation JinanFaceUpAnime;
	public tk2dSpriteAnimator JinanFaceAnime;
	public tk2dSprite JinanFaceSprite;
	
	public Animation JinanBalloonAnime;
	public tk2dSprite JinanBalloonSprite;
	
	public tk2dSprite[] NumSprite;
	public GameObject TenkeySSObj;
	public tk2dSprite TenkeyOpenSprite;
	/// <summary>
	/// Set only on solving and never reset in this class; it switches JinaRandomTalk from the
	/// demonstration to random lines.
	/// </summary>
	private bool TenkeyOkFlg;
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
			// The keypad inspection text depends on sleep: awake shows the puzzled line, asleep
			// stops the face-up animation and shows the sleeping portrait.
			if(SleepFlg==false){
			CM.CharaUpOn("Trouble");
			
				Serifu.text = "コレはなんだにゃん・・・。"+"\n"+"ちょっとだけ分からないにゃん・・・。";
			}else if(SleepFlg==true){
				CM.CharaUpOn("Normal");
				JinanFaceUpAnime.Stop();
				CM.SerifuJinanNormalObj.spriteName="serifu_jinan_normal_2";
				Serifu.text = "ZZZ・・・";
			}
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
		
		if(GimmicName == "JinanBalloon"){
			StartCoroutine(BalloonBreak());
		};

		// The two door branches drop the Trouble portrait before showing Normal, while the shoji
		// branch below calls only CharaUpOn.
		if(GimmicName == "Bg3_Door"&&SleepFlg==true){
			CM.CharaUpOff("Trouble");
			CM.CharaUpOn("Normal");
			JinanFaceUpAnime.Stop();
			CM.SerifuJinanNormalObj.spriteName="serifu_jinan_normal_2";
			Serifu.text = "ZZZ・・・";
		};
		if(GimmicName == "Bg4_Door"&&SleepFlg==true){
			CM.CharaUpOff("Trouble");
			CM.CharaUpOn("Normal");
			JinanFaceUpAnime.Stop();
			CM.SerifuJinanNormalObj.spriteName="serifu_jinan_normal_2";
			Serifu.text = "ZZZ・・・";
		};
		if(GimmicName == "Bg2_Shouji"&&SleepFlg==true){
			CM.CharaUpOn("Normal");
			JinanFaceUpAnime.Stop();
			CM.SerifuJinanNormalObj.spriteName="serifu_jinan_normal_2";
			Serifu.text = "ZZZ・・・";
		};
	}
	/// <summary>
	/// The balloon collider stays off for the one-second swap so that it cannot be re-tapped
	/// mid-coroutine; afterwards the sprite, collider and animation are restored.
	/// </summary>
	private IEnumerator BalloonBreak(){
		AudioController.Play("st9_麻酔時計を打つ");
		JinanBalloonAnime.collider.enabled=false;
		JinanBalloonAnime.Stop();
		JinanBalloonSprite.SetSprite("st9_balloon_2");
		yield return new WaitForSeconds(1.0f);
		JinanBalloonSprite.SetSprite("st9_balloon_1");
		JinanBalloonAnime.collider.enabled=true;
		JinanBalloonAnime.Play();
	}

	void BtnChange (int Num) {
		AudioController.Play("テンキー音");
		TenkeyNum[Num]++;
		if (TenkeyNum [Num] == 10) {
			TenkeyNum [Num] = 0;

		};
		NumSprite [Num].SetSprite ("tenkey_n_" + TenkeyNum [Num]);
		
		// There is no SleepFlg check, so the combination opens whether the character is asleep or
		// awake.
		if (TenkeyNum [0] == 6 && TenkeyNum [1] == 0 && TenkeyNum [2] == 9 && TenkeyNum [3] == 2)
		{
			for (int i = 0; i < NumSprite.Length; i++) {
				NumSprite [i].collider.enabled = false;
			};
			AudioController.Play("キーオープン");
			CM.CharaUpOff("Trouble");
			CM.CharaUpOn("Normal");
			
			Serifu.text = "にゃ・・・ドアが開いたにゃん。"+"\n"+"いい訓練だったにゃん。";
			
			TenkeySSObj.collider.enabled = false;
			TenkeyOpenSprite.SetSprite ("tenkey_open_on");
			DoorObj.transform.name="DoorOpen";
			// Undoes the sleep setup from SerifuChange's second step: the balloon is hidden and
			// the face animation resumes.
			JinanBalloonAnime.gameObject.SetActive(false);
			JinanFaceAnime.Play();
			SleepFlg=false;
			TenkeyOkFlg=true;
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
		if (TenkeyOkFlg == false) {

			if (SleepFlg == false) {
				CM.CharaUpOn ("Normal");
				// Swaps the close button for the tap button; SerifuChange's third step swaps them
				// back.
				UpScreenCloseBtn.SetActive (false);
				BtnTap.SetActive (true);
				Serifu.text = "" + "これは時計の形をした" + "\n" + "麻酔銃だにゃん！"  + "\n" + "麻酔のところが高くて"  + "\n" + "時計は買えなかったにゃん。";
			} else if (SleepFlg == true) {
				CM.CharaUpOn("Normal");
				JinanFaceUpAnime.Stop ();
				CM.SerifuJinanNormalObj.spriteName = "serifu_jinan_normal_2";
				Serifu.text = "ZZZ・・・";
			};
		} else if (TenkeyOkFlg == true) {
			// Integer Range excludes 4, giving 1, 2 or 3.
			JinanTalkNum = UnityEngine.Random.Range (1, 4);
			BM.BackBtnOnMouseDown("JinanBase");
			BM.UpScreen ("SerifuUp");
			if (JinanTalkNum == 1) {
				CM.CharaUpOn ("Normal");
				Serifu.text = "早く温泉に入りたいにゃん。";
			} else if (JinanTalkNum == 2) {
				CM.CharaUpOn ("Normal");
				Serifu.text = "探偵マスターになりたいにゃん！";
			} else if (JinanTalkNum == 3) {
				CM.CharaUpOn ("Normal");
				Serifu.text = "早く謎を解いてにゃん。" + "\n" + "待ってるにゃん。";
			};
		}
	}
	public void BackBtnAction(){
		// Resetting here means leaving mid-dialogue restarts SerifuChange at step one.
		SerifuCnt = 0;
	}
	public void ItemBackBtnAction(){
		
	}
	public void ItemUseFlgOff(string SpriteName) {
		
	}
	public void SerifuChange (){
		// Steps run 1 for the first line, 2 to fall asleep and 3 for the final line, after which
		// the count resets to 0 so the next call starts at step 1 again.
		SerifuCnt ++;
		AudioController.Play("タップ・閉じるbtn");
		if (SerifuCnt == 1) {
			Serifu.text = "撃ってるところを"+"\n"+"見せてあげるにゃん。";
		};
		if (SerifuCnt == 2) {
			AudioController.Play("st9_ジナン眠る");
			Serifu.text = "・・にゃ！！！"+"\n"+"逆に・・つけてた・・にゃ・・・";
			CM.CharaUpOn("Normal");
			JinanFaceUpAnime.Stop();
			CM.SerifuJinanNormalObj.spriteName="serifu_jinan_normal_2";
			JinanFaceAnime.Stop();
			JinanFaceSprite.SetSprite("bg_jinan_face_2");
			JinanBalloonAnime.gameObject.SetActive(true);
			JinanBalloonAnime.Play();
			
			SleepFlg=true;
		};
		if (SerifuCnt == 3) {
			Serifu.text="ZZZ・・・・";
			BtnTap.SetActive(false);
			UpScreenCloseBtn.SetActive(true);
			
			// Without this reset a later dialogue would count past 3 and match no step.
			SerifuCnt=0;
		};
		
	}
	/// <summary>
	/// Alpha is 1 minus elapsed/sec, and elapsed gains half of each frame's delta. For example, sec
	/// 1 fades out over about two seconds, then cb runs if it is not null.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite,float sec, Action cb){float aTime = 0f;while(aTime<sec){aTime+=Time.deltaTime/2;sprite.color=new Color(sprite.color.r,sprite.color.g,sprite.color.b,1f-aTime/sec);yield return 0;}if(cb!=null)cb();yield return 0;}
	/// <summary>
	/// Alpha rises as elapsed/sec with the same halved timing, so it reaches full opacity after
	/// about twice sec.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite,float sec,Action cb){float aTime = 0f;while(aTime<sec){aTime+=Time.deltaTime/2;sprite.color=new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);yield return 0;}if(cb!=null)cb();yield return 0;}
};
