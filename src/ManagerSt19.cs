/*
 * Runs a room with a shooting minigame and a shelf puzzle. UseItem steps the coin and key
 * selection flags, and GimmicAction sends tapped object names to their handlers. GameStart starts
 * the repeating EnemyMove coroutine, the BGM and the frame-counting timer in Update. The round
 * ends with a game over when the timer runs down, or with a clear when EnemyDestroy counts five
 * hits. The coin removes two screws to uncover a keypad, the code 8896 unlocks the shelf holding
 * the key, and the key renames the door so it can slide open and enable ClearObj's collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt19 : MonoBehaviour {

	//外部参照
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

	private bool CoinUseFlg;
	private bool CoinUpFlg;

	private bool KeyUseFlg;
	private bool KeyUpFlg;

	public GameObject DoorObj;

	public GameObject CoinSSObj;

	public tk2dSprite[] EnemySprite;
	/// <summary>
	/// Hits counted by EnemyDestroy; the round clears when this reaches 5.
	/// </summary>
	int DestroyCnt;

	/// <summary>
	/// Counts frames, not seconds. It drops by one each Update while TimerFlg is set, from 300 down
	/// to 10, which is 290 frames (about 4.8 s at 60 fps).
	/// </summary>
	int Timer = 300;
	public tk2dSprite[] GameTimeSprite;
	bool TimerFlg;
	public GameObject GameStartObj;
	public tk2dSprite GameResultSprite;
	public tk2dSprite GameResultSSSprite;
	public GameObject GameSSObj;
	public GameObject PlayerObj;

	public GameObject[] ScrewObj;
	public GameObject[] ScrewSSObj;
	public GameObject[] TenkeyCoverObj;
	int ScrewCnt;

	/// <summary>
	/// The four keypad digits, each 0 to 9, advanced by BtnChange.
	/// </summary>
	int[] TenkeyNum = new int[4];
	public tk2dSprite[] NumSprite;

	public GameObject ShelfTenkeyObj;
	public GameObject ShelfObj;
	private bool ShelfFlg;
	public GameObject Item2Obj;

	public GameObject KeySSObj;
	public GameObject KeyHoleObj;

	void Start () {

	}

	/// <summary>
	/// The branch order matters. Above 100, the first two of three digits show, so 254 shows 2 and
	/// 5. At 10 or less the round ends. From 11 to 100, 0 shows and then the first digit, so 57
	/// shows 0 and 5, and 100 shows 0 and 1.
	/// </summary>
	void Update(){
			if(TimerFlg){
					Timer--;

					if(Timer > 100){
							string Timer2 = Timer.ToString();
							int GetNo1 = int.Parse(Timer2.Substring(0, 1));
							GameTimeSprite[0].SetSprite("st19_game_no_" + GetNo1);

							int GetNo2 = int.Parse(Timer2.Substring(1, 1));
							GameTimeSprite[1].SetSprite("st19_game_no_" + GetNo2);
					}else if(Timer <= 10){
							TimerFlg = false;

							AudioController.Stop("st19_ゲーム中BGM_ループ");
							GameTimeSprite[0].SetSprite("st19_game_no_3");
							GameTimeSprite[1].SetSprite("st19_game_no_0");

							//ゲーム結果を表示
							GameResultSprite.gameObject.SetActive(true);
							GameResultSprite.SetSprite("st19_game_over");

							CM.CharaUpOff("Normal");

							CM.CharaUpOn("Trouble");
							Serifu.text = "・・・。\nなかなか難しいにゃん・・・。";

							Timer = 300;
							// Halts the repeating EnemyMove, as the clear does; GameStart begins it again.
							StopAllCoroutines();
					}else if(Timer <= 100){

							int GetNo = 0;
							GameTimeSprite[0].SetSprite("st19_game_no_" + GetNo);

							string Timer2 = Timer.ToString();
							int GetNo2 = int.Parse(Timer2.Substring(0, 1));
							GameTimeSprite[1].SetSprite("st19_game_no_" + GetNo2);
					}

			}
	}

	/// <summary>
	/// First call sets Up, the second sets Use, the third clears both; an unknown name changes
	/// nothing.
	/// </summary>
	void UseItem(string SpriteName){

			if(SpriteName == "st19_coin"){
					if(!CoinUseFlg && !CoinUpFlg){
							CoinUpFlg = true;

                    }else if(!CoinUseFlg && CoinUpFlg){
							CoinUseFlg = true;
                    }else if(CoinUseFlg && CoinUpFlg){
							CoinUseFlg = false;
							CoinUpFlg = false;
                    }
           }

			if(SpriteName == "key"){
					if(!KeyUseFlg && !KeyUpFlg){
							KeyUpFlg = true;

                    }else if(!KeyUseFlg && KeyUpFlg){
							KeyUseFlg = true;
                    }else if(KeyUseFlg && KeyUpFlg){
							KeyUseFlg = false;
							KeyUpFlg = false;
                    }
           }
	}

	void GimmicAction(string GimmicName){

            if(GimmicName == "JinanBase"){
					JinaRandomTalk(); 
            }

			if(GimmicName == "DoorOpen"){
					DoorOpenAction();
            }

			if(GimmicName == "Item1"){
					CoinSSObj.SetActive(false);
					BM.ItemUpScreen("st19_coin");
            }

			// The timeout and the clear both set TimerFlg to false and stop all coroutines, which
			// ends what this branch starts.
			if(GimmicName == "GameStart"){
					//ゲームスタート

					StartCoroutine(EnemyMove());
					AudioController.Play("st19_ゲーム中BGM_ループ");
					TimerFlg = true;
					GameStartObj.SetActive(false);
            }

			// Resets the dialogue and hides the result so the start button shows again for another
			// round.
			if(GimmicName == "GameResult"){
					CM.CharaUpOff("Trouble");
					CM.CharaUpOn("Normal");
					Serifu.text = "ゲームだにゃん！\nスタートを押して始めるにゃん！";


					GameResultSprite.gameObject.SetActive(false);
					GameStartObj.SetActive(true);
            }

			if(GimmicName == "Screw1"){
					StartCoroutine(ScrewAction(1));
            }	

			if(GimmicName == "Screw2"){
					StartCoroutine(ScrewAction(2));
            }	
			// Num1 to Num4 map to digit indexes 0 to 3.
			if(GimmicName == "Num1"){
					BtnChange(0);
            }
			if(GimmicName == "Num2"){
					BtnChange(1);
            }
			if(GimmicName == "Num3"){
					BtnChange(2);
            }
			if(GimmicName == "Num4"){
					BtnChange(3);
            }			

			if(GimmicName == "Bg6_Shelf"){
					ShelfOpenAction();
            }
			if(GimmicName == "Item2"){
					MyException.Disable(KeySSObj);	
					BM.ItemUpScreen("key");	
            }	

			if(GimmicName == "KeyHole"){
					KeyOpenAction();
			
            }	

			if(GimmicName == "Game"){
					CM.CharaUpOn("Normal");
					Serifu.text = "ゲームだにゃん！\nスタートを押して始めるにゃん！";
            }	

			// If the first cover is still active, the screws are still in place; once ScrewAction
			// removes the covers, the double-lock line shows instead.
			if(GimmicName == "ShelfTenkey"){
					if(!TenkeyCoverObj[0].activeSelf){
							CM.CharaUpOn("Trouble");
							Serifu.text = "２重ロックにゃん！\n手強いにゃん・・・。";
                    }else if(TenkeyCoverObj[0].activeSelf){
							CM.CharaUpOn("Suprise");
							Serifu.text = "なんだにゃんこれは！\n開かないにゃん・・・。";
                    }
 
            }	

	}

	/// <summary>
	/// Needs the key selected. The key is used up, the keyhole's collider goes off, and DoorObj is
	/// renamed DoorOpen so GimmicAction routes the next door tap to DoorOpenAction.
	/// </summary>
	void KeyOpenAction(){

			if(KeyUseFlg || KeyUpFlg){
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
	/// Each call swaps between the open shelf, which shows Item2, and the closed one, which shows
	/// the keypad.
	/// </summary>
	void ShelfOpenAction(){

			if(!ShelfFlg){
					Item2Obj.SetActive(true);
					ShelfTenkeyObj.SetActive(false);
					ShelfFlg = true;
			}else if(ShelfFlg){

					Item2Obj.SetActive(false);
					ShelfTenkeyObj.SetActive(true);
					ShelfFlg = false;
			}
	}

	/// <summary>
	/// Each press moves one digit up by one and wraps 9 to 0: pressing Num1 nine times from 0
	/// reaches 9, and the tenth press returns it to 0. After every press, all four digits are
	/// compared with 8, 8, 9, 6. On a match, the digit sprites' colliders and the keypad's collider
	/// go off and the shelf's collider comes on.
	/// </summary>
	void BtnChange(int Num){
			AudioController.Play("テンキー音");
			TenkeyNum[Num]++;

			if(TenkeyNum[Num] == 10){
					TenkeyNum[Num] = 0;
            }

			NumSprite[Num].SetSprite("tenkey_n_" + TenkeyNum[Num]);

			if(TenkeyNum[0] == 8 && TenkeyNum[1] == 8 && TenkeyNum[2] == 9 && TenkeyNum[3] == 6){
					for(int i = 0; i < NumSprite.Length; i++){
							NumSprite[i].collider.enabled = false;
                    }
					AudioController.Play("キーオープン");
					CM.CharaUpOff("Trouble");
					CM.CharaUpOn("Normal");
					Serifu.text = "やったにゃん！鍵が開いたにゃん！";
					ShelfTenkeyObj.collider.enabled = false;
					ShelfObj.collider.enabled = true;
            }
	}

	/// <summary>
	/// The coin flags are checked but not cleared, so one selected coin works for both screws. Each
	/// call hides ScrewObj and ScrewSSObj at Num - 1. On the second counted screw, after a 1 s
	/// wait, both keypad covers are removed.
	/// </summary>
	IEnumerator ScrewAction(int Num){
			if(CoinUseFlg || CoinUpFlg){
					ScrewCnt++;
					ScrewObj[Num - 1].SetActive(false);
					ScrewSSObj[Num - 1].SetActive(false);

					if(ScrewCnt == 2){

							yield return new WaitForSeconds(1.0f);
							TenkeyCoverObj[0].SetActive(false);
							TenkeyCoverObj[1].SetActive(false);
							CM.CharaUpOff("Suprise");
							CM.CharaUpOn("Trouble");
							Serifu.text = "２重ロックにゃん！\n手強いにゃん・・・。";

                    }
            }
	}

	/// <summary>
	/// Waits a random 0.5 to 1.0 s, then moves every enemy to a random whole x from -130 to 129,
	/// keeping y and z. It then starts a new copy of itself, so it repeats until StopAllCoroutines
	/// runs.
	/// </summary>
	IEnumerator EnemyMove(){
			float MoveTime = Random.Range(0.5f, 1.0f);
			yield return new WaitForSeconds(MoveTime);

			for(int i = 0; i < EnemySprite.Length; i++){
					float MovePosX = Random.Range(-130, 130);
					EnemySprite[i].transform.localPosition = new Vector3(MovePosX, EnemySprite[i].transform.localPosition.y, EnemySprite[i].transform.localPosition.z);
            }
			StartCoroutine(EnemyMove());
	}

	/// <summary>
	/// Num starts at 1, so the enemy at index Num - 1 is hit. It shows the defeat sprite for 0.2 s,
	/// then its renderer and collider go off and the hit is counted.
	/// </summary>
	IEnumerator EnemyDestroy(int Num){
			AudioController.Play("st19_攻撃が敵に当たる");
			EnemySprite[Num - 1].SetSprite("st19_game_jinan_die");
			yield return new WaitForSeconds(0.2f);
			DestroyCnt++;
			EnemySprite[Num - 1].renderer.enabled = false;
			EnemySprite[Num - 1].collider.enabled = false;

			// The count must equal exactly 5. Clearing TimerFlg stops Update's countdown, and
			// StopAllCoroutines ends the repeating EnemyMove.
			if(DestroyCnt == 5){
					AudioController.Play("st19ゲーム_クリア");
					//ゲーム結果を表示
					GameResultSprite.gameObject.SetActive(true);
					GameResultSprite.collider.enabled = false;
					PlayerObj.collider.enabled = false;
					GameResultSprite.SetSprite("st19_game_clear");
					GameResultSSSprite.SetSprite("st19_game_ss_clear");
					TimerFlg = false;

					CM.CharaUpOn("Normal");
					Serifu.text = "よっしゃにゃん！\nクリアしたにゃん！！\n楽勝だったにゃん。";

					StopAllCoroutines();
            }
	}

	/// <summary>
	/// Slides the door 165 local units toward +x over 1 s, and enables ClearObj's collider only
	/// when the tween completes.
	/// </summary>
	void DoorOpenAction(){

			DoorObj.collider.enabled = false;

			Go.to(DoorObj.transform, 1, new GoTweenConfig()
                                  .localPosition(new Vector3 ( DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z), false)
                                  .onComplete(c =>{
						this.ClearObj.collider.enabled = true;

                    })
            );
	}

	void JinaRandomTalk(){
			// Gives 1, 2 or 3, since the integer upper bound is left out; each value picks one
			// line.
			JinanTalkNum = Random.Range(1,4);
			BM.UpScreen("SerifuUp");

			if(JinanTalkNum == 1){
					CM.CharaUpOn("Normal");
					Serifu.text = "僕は探偵だにゃん。\nどんな謎も解いてみせるにゃん！";
			}else if(JinanTalkNum == 2){
					CM.CharaUpOn("Normal");
					Serifu.text = "名前はジナンだけど僕は長男にゃん。\n兄弟はいないにゃん。";
			}else if(JinanTalkNum == 3){
					CM.CharaUpOn("Normal");
					Serifu.text = "レア探偵メダルが欲しいにゃん〜。";
			}
	}

	//戻るボタンを押した時の動作
	public void BackBtnAction(){
    			SerifuCnt = 0;
				// Also stops the minigame's looping BGM.
				AudioController.Stop("st19_ゲーム中BGM_ループ");
    }

    public void ItemUseFlgOff(string SpriteName){

            if(SpriteName == "st19_coin"){
                    CoinUseFlg = false;
                    CoinUpFlg = false;
            }

            if(SpriteName == "key"){
                    KeyUseFlg = false;
                    KeyUpFlg = false;
            }
    }

    public void SerifuChange(){
	}
	/// <summary>
	/// Alpha is 1 - aTime/sec, so it falls from 1 to 0 for any sec. aTime grows by half of
	/// deltaTime, so the fade takes about 2 × sec seconds, for example 1 s for sec = 0.5.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite,float sec,System.Action cb)
	    {
	        var aTime = 0.0f;
	        while(aTime < sec)
	        {
	            aTime += Time.deltaTime/2.0f;
	            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f-aTime/sec);
	            yield return 0;
	        }
	        if(cb != null) cb();
	        yield return 0;
	}
	/// <summary>
	/// Alpha rises from 0 to 1 as aTime/sec. The callback runs after the loop's last frame, then
	/// the coroutine waits one more frame.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite,float sec,System.Action cb)
	    {
	        var aTime = 0.0f;
	        while(aTime < sec)
	        {
	            aTime += Time.deltaTime/2.0f;
	            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime/sec);
	            yield return 0;
	        }
	        if(cb != null) cb();
	        yield return 0;
	}	
}
