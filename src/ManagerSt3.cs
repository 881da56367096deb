/*
 * Runs the stage-three puzzle chain by routing gimmick and item names to handlers that change
 * shared flags and scene objects. Item1 gives the umabou, and feeding the armed umabou to Jinan
 * activates Item2Obj. Item2 gives the key, and using the armed key on the key hole renames DoorObj
 * to "DoorOpen". A door tap with that name then slides the door away and enables ClearObj's
 * collider. The scroll gimmick counts KakejikuNum down to reveal Item1Obj.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt3 : MonoBehaviour
{
	public BtnManager BM;//BtnManagerスクリプトの取得.
	public UiManager UM;//UIManagerスクリプトの取得.
	public ItemManager IM;//ItemManagerスクリプトの取得.
	public CharacterManager CM;//CharacterManagerスクリプトの取得.
	public GameObject ClearObj;//障子コライダーオブジェクトの格納.
	public GameObject UpScreenCloseBtn;//閉じるボタンの格納.
	public GameObject BtnTap;//タップ用のボタンの格納.
	public UILabel Serifu;//セリフの格納.
	private int SerifuCnt=0;//セリフのカウント.
	//以下はジナンの固有変数.
	private int JinanTalkNum;//ジナントークの配列格納用.
	//ステージ３用の固有変数.
	private bool KeyUseFlg=false;
	private bool KeyUpFlg=false;
	public GameObject DoorObj;//ドアオブジェクトの格納.
	public GameObject Item1Obj;//アイテム1オブジェクトの格納.
	public GameObject KeySSObj;//鍵のスクショオブジェクトの格納.
	private bool KeyGetFlg=false;
	/******赤祭ジナンのオブジェクトの格納******/
	public GameObject KeyHoleObj;
	/******鮎ジナンのオブジェクトの格納******/
	private bool UmabouUseFlg = false;
	private bool UmabouUpFlg = false;
	public GameObject Item2Obj;
	public GameObject UmabouSS1Obj;
	public GameObject UmabouSS2Obj;
	public tk2dSprite JinaFaceBaseSprite;
	/******掛軸ギミックのオブジェクトの格納******/
	public tk2dSprite KakejikuNumSprite;
	/// <summary>
	/// Counts down once per scroll opening; at 0 Item1Obj appears, and later openings leave the
	/// count at 0.
	/// </summary>
	private int KakejikuNum = 5;//押せる回数を５に設定.

	void Start()
	{

	}

	/// <summary>
	/// Each click on a selected item advances a cycle: neither flag, then Up, then Up and Use, then
	/// neither again. The consumers test either flag, so one click arms the item and the third
	/// click disarms it. Use alone is never produced here.
	/// </summary>
	private void UseItem(string SpriteName)//渡ってきたスプライト名に切り分け.
	{
		if(SpriteName == "key") 
		{
			//クリックだけでの使用に.
			if(KeyUseFlg == false && KeyUpFlg == false)
			{
				KeyUpFlg=true;
			}
			else if(KeyUseFlg == false && KeyUpFlg == true)
			{
				KeyUseFlg=true;
			}
			else if(KeyUseFlg == true && KeyUpFlg == true)
			{
				KeyUseFlg=false;
				KeyUpFlg=false;
			}
		}
		
		if(SpriteName == "st3_umabou") 
		{
			//クリックだけでの使用に.
			if(UmabouUseFlg == false && UmabouUpFlg == false)
			{
				UmabouUpFlg=true;
			}
			else if(UmabouUseFlg == false && UmabouUpFlg == true)
			{
				UmabouUseFlg=true;
			}
			else if(UmabouUseFlg == true && UmabouUpFlg == true)
			{
				UmabouUseFlg=false;
				UmabouUpFlg=false;
			}
		}
	}
	
	private void GimmicAction(string GimmicName)//渡ってきたギミック名に切り分け.
	{
		if(GimmicName == "DoorOpen")
		{
			DoorOpenAction();
		}

		if(GimmicName == "Item1")
		{
			/****馬坊お取得****/
			BM.ItemUpScreen("st3_umabou");
			MyException.Disable(UmabouSS1Obj);
		}

		if(GimmicName == "Item2")
		{
			/****鍵のスクショパネルを表示****/
			BM.ItemUpScreen("key");
			MyException.Disable(KeySSObj);
		}

		if(GimmicName == "JinanBase")
		{
			/****ジナン自由発言を表示****/
			JinaRandomTalk();
		}

		if(GimmicName == "KeyHole")
		{
			KeyOpenAction();
		}

		if(GimmicName == "KakejikuClose")
		{
			KakejikuAction("Open");
		}

		if(GimmicName == "KakejikuOpen")
		{
			KakejikuAction("Close");
		}
	}


	private void KakejikuAction(string Action)
	{
		if(Action == "Open")
		{
			KakejikuNumSprite.renderer.enabled = true;

			if(KakejikuNum > 0)
			{
				KakejikuNum--;

				// The sprite name follows the remaining count, e.g. the first opening goes from 5
				// to 4 and shows "st3_kakejiku_4".
				KakejikuNumSprite.SetSprite("st3_kakejiku_"+ KakejikuNum);
				if(KakejikuNum == 0)
				{
					Item1Obj.SetActive(true);//押せる回数を終えたらアイテムオブジェクトをアクティブに.
				}
			}
		}
		
		else if(Action == "Close")
		{
			KakejikuNumSprite.renderer.enabled = false;
		}
	}	
	
	
	private void KeyOpenAction()
	{
		// Runs only while the key is armed; otherwise tapping does nothing. Clearing both flags
		// spends the key, disabling the hole collider makes this run once, and the rename gives
		// the door the name GimmicAction routes to DoorOpenAction.
		if(KeyUseFlg || KeyUpFlg)
		{
			AudioController.Play("キーオープン");
			KeyUseFlg=false;
			KeyUpFlg=false;
			IM.UseItemViewDisable("key");
			KeyHoleObj.collider.enabled=false;
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Normal");
			Serifu.text = "鍵が開いたにゃん！";
			DoorObj.transform.name = "DoorOpen";
		}
	}
	
	private void JinaRandomTalk()
	{
		if(UmabouUseFlg || UmabouUpFlg)
		{
			UmabouUseFlg = false;
			UmabouUpFlg = false;
			IM.UseItemViewDisable("st3_umabou");
			CM.CharaUpOn("Normal");
			BM.UpScreen("SerifuUp");
			UmabouSS2Obj.renderer.enabled = true;
			JinaFaceBaseSprite.SetSprite("st3_jinan_face");
			Serifu.text = "うまいにゃー♪";
			Item2Obj.SetActive(true);
		}
		else
		{
			JinanTalkNum = Random.Range(1,4);
			BM.UpScreen("SerifuUp");
			if(JinanTalkNum == 1)
			{
				CM.CharaUpOn("Normal");
				Serifu.text = "困ったにゃん。\nドアが開かないと\n温泉に入れないにゃん・・・。";
			}
			else if(JinanTalkNum == 2)
			{
				CM.CharaUpOn("Normal");
				Serifu.text = "これは事件だにゃん！\nドアを開けるのを\n手伝ってほしいにゃん。";
			}
			else if(JinanTalkNum == 3)
			{
				CM.CharaUpOn("Normal");
				Serifu.text = "部屋の中を色々調べてみるんだにゃん！\n早くするにゃん！";
			}
		}
	}
	
	private void DoorOpenAction()
	{
		AudioController.Play("部屋４_ドアあける");
		// The collider goes off before the one-second tween so the door can't be triggered again
		// while it slides. ClearObj becomes tappable only on completion, and the target is the
		// current local position shifted 165 units along x.
		DoorObj.collider.enabled = false;
		Go.to(DoorObj.transform,1,new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x+165,DoorObj.transform.localPosition.y,DoorObj.transform.localPosition.z),false).onComplete(C=>
		{
		ClearObj.collider.enabled=true;																									 
		}));
	}

	public void BackBtnAction()
	{
		//****自由発言を連続で見れないように****
		SerifuCnt = 0;
	}
	
	public void ItemUseFlgOff(string SpriteName)
	{
		//不正使用防止
		if(SpriteName == "key") 
		{
			KeyUseFlg = false;
			KeyUpFlg = false;
		}
		if(SpriteName == "st3_umabou") 
		{
			UmabouUseFlg = false;
			UmabouUpFlg = false;
		}
	}

	public void SerifuChange()//セリフの切り替え用.セリフの数に応じて増やして下さい。ボタンのイベントにセットする関数
	{

	}
	/******アルファ値をゼロにして消す関数******/
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
	{
		// Because aTime grows by half of deltaTime, the fade lasts about 2 × sec seconds. Alpha is
		// sec minus elapsed time, so it starts at sec, and the last frame may dip slightly below
		// zero before cb runs.
		float aTime = 0;
		while (aTime < sec) {
			aTime += Time.deltaTime/2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
			yield return 0;
		}
		
		if (cb != null) cb();
		yield return 0;
	}
	/******アルファ値を１にして出す関数******/
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
	{
		// Alpha rises as aTime/sec from 0 to about 1 over roughly 2 × sec seconds; cb runs once
		// after the loop.
		float aTime = 0;
		while (aTime < sec) {
			aTime += Time.deltaTime/2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime/sec);
			yield return 0;
		}
		
		if (cb != null) cb();
		yield return 0;
	}
}
