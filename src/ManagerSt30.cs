/*
 * Drives the final stage: a four-limb figure puzzle, then a shelf that reveals a match, then a
 * match that lights a bomb opening the way out. GimmicAction dispatches tap names to handlers.
 * Each limb handler swaps its pose renderers and then calls Check, which on the right combination
 * freezes the limbs and enables the shelf collider. BombAction, given an armed match, blows a
 * hole, plays the door animation and renames DoorObj to "GakuDoor", so the next door tap runs
 * GakuDoorAction and finally enables ClearObj's collider. Item selection uses paired Use/Up flags
 * cycled by UseItem.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt30 : MonoBehaviour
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
	//ステージ30用の固有変数.
	public GameObject DoorObj;//ドアオブジェクトの格納.
	public GameObject Item2Obj;//アイテム２オブジェクトの格納.
	public GameObject MatchSSObj;//マッチのスクショオブジェクトの格納.
	private bool ShelfFlg=false;
	/*棚のギミック用の固有変数格納*/
	public GameObject LeftArmBaseObj;
	/// <summary>
	/// Two poses: index 0 is shown while LeftArmFlg is false, index 1 while it is true.
	/// </summary>
	public GameObject[] LeftArmObj;
	private bool LeftArmFlg=false;
	public GameObject RightArmBaseObj;
	public GameObject[] RightArmObj;
	private bool RightArmFlg=false;
	public GameObject LeftLegBaseObj;
	/// <summary>
	/// Three poses indexed by LeftLegCnt (0–2), so the array needs at least three entries.
	/// </summary>
	public GameObject[] LeftLegObj;
	private int LeftLegCnt=0;
	public GameObject RightLegBaseObj;
	public GameObject[] RightLegObj;
	private int RightLegCnt=0;
	public GameObject HaniwaObj;
	public GameObject ShelfObj;
	private bool ShelfFLg=false;
	private bool MatchUseFlg=false;
	private bool MatchUpFlg=false;
	private bool MemoUseFlg=false;
	private bool MemoUpFlg=false;
	public tk2dSprite BombSprite;
	public GameObject HoleObj;
	public Animation DoorAnime;//ドアアニメーションの格納.
	public GameObject DoorDownObj;

	void Start()
	{

	}
	
	/// <summary>
	/// Each click moves from neither flag to Up, then to Up and Use, then back to neither.
	/// BombAction accepts either flag, so one click arms the match.
	/// </summary>
	private void UseItem(string SpriteName)//渡ってきたスプライト名に切り分け.
	{
		if(SpriteName == "st30_match") 
		{
			//クリックだけでの使用に.
			if(MatchUseFlg == false && MatchUpFlg == false)
			{
				MatchUpFlg=true;
			}
			else if(MatchUseFlg == false && MatchUpFlg == true)
			{
				MatchUseFlg=true;
			}
			else if(MatchUseFlg == true && MatchUpFlg == true)
			{
				MatchUseFlg=false;
				MatchUpFlg=false;
			}
		}
		
		else if(SpriteName == "st8_memo_ss") 
		{
			//クリックだけでの使用に.
			if(MemoUseFlg == false && MemoUpFlg == false)
			{
				MemoUpFlg=true;
			}
			else if(MemoUseFlg == false && MemoUpFlg == true)
			{
				MemoUseFlg=true;
			}
			else if(MemoUseFlg == true && MemoUpFlg == true)
			{
				MemoUseFlg=false;
				MemoUpFlg=false;
			}
		}
	}
	
	private void GimmicAction(string GimmicName)//渡ってきたギミック名に切り分け.
	{
		if(GimmicName == "JinanBase")
		{
			/****ジナン自由発言を表示****/
			JinaRandomTalk();
		}

		//取得系.
		if(GimmicName == "Item1")
		{
			/****メモのスクショパネルを表示****/
			BM.ItemUpScreen("st8_memo_ss");
		}

		else if(GimmicName == "Item2")
		{
			BM.ItemUpScreen("st30_match");
			MatchSSObj.SetActive(false);
		}

		//棚ギミック
		else if(GimmicName == "LeftArm")
		{
			LeftArmAction();
		}

		else if(GimmicName == "RightArm")
		{
			RightArmAction();
		}

		else if(GimmicName == "LeftLeg")
		{
			LeftLegAction();
		}

		else if(GimmicName == "RightLeg")
		{
			RightLegAction();
		}

		else if(GimmicName == "Haniwa")
		{
			//はにわを押したらリアクション.
			CM.CharaUpOn("Normal");
			Serifu.text = "キモいにゃん。";
		}

		else if(GimmicName == "Bg6_Shelf")
		{
			//棚を押したらリアクション.
			ShelfAction();
		}

		else if(GimmicName == "Bomb")
		{
			//マッチを使ったらボム表示.
			StartCoroutine(BombAction());
		}
		else if(GimmicName == "GakuDoor")
		{

			StartCoroutine(GakuDoorAction());//ドアアニメのコルーチンを呼ぶ.
		}

		else if(GimmicName == "Hole")
		{
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Trouble");
			Serifu.text = "やばいにゃん・・・。\n床に穴があいちゃったにゃん・・・。";
		}
	}

	private IEnumerator GakuDoorAction()
	{
		// Swaps the standing door for the fallen one and turns off the hole's collider, then waits
		// a second before the exit collider becomes tappable.
		DoorObj.SetActive(false);
		DoorDownObj.SetActive(true);
		HoleObj.collider.enabled = false;
		yield return new WaitForSeconds(1);
		ClearObj.collider.enabled = true;

	}

	/// <summary>
	/// Without an armed match the coroutine ends at once and nothing changes. Otherwise the match
	/// is consumed and the bomb collider goes off so it fires only once. After a one-second pause
	/// the hole and the door animation appear.
	/// </summary>
	private IEnumerator BombAction()
	{
		if(MatchUseFlg == true || MatchUpFlg == true)
		{
			IM.UseItemViewDisable("st30_match");
			AudioController.Play("st30_マッチで火をつける");
			MatchUseFlg = false;
			MatchUpFlg = false;
			BombSprite.collider.enabled=false;
			AudioController.Play("st30_爆発する");
			BombSprite.SetSprite("st30_bomb_effect");

			yield return new WaitForSeconds(1);

			HoleObj.SetActive(true);
			
			DoorAnime.Play();

			// This name makes the next door tap reach GakuDoorAction through GimmicAction.
			DoorObj.transform.name = "GakuDoor";

			// This fades the bomb sprite over about 4 seconds, because the fade halves deltaTime,
			// then hides it.
			StartCoroutine(GoAlpha0(BombSprite, 2f, ()=>
			               {
				BombSprite.renderer.enabled=false;
			})
			               );
		}
	}

	/// <summary>
	/// Alternates on each tap between showing the match item with the haniwa hidden and showing the
	/// haniwa with the item hidden.
	/// </summary>
	private void ShelfAction()
	{
		if(ShelfFlg == false)
		{
			Item2Obj.SetActive(true);
			HaniwaObj.SetActive(false);
			ShelfFlg = true;
		}
		else if(ShelfFlg == true)
		{
			Item2Obj.SetActive(false);
			HaniwaObj.SetActive(true);
			ShelfFlg = false;
		}
	}

	private void RightLegAction()
	{
		AudioController.Play("テンキー音");
		// Cycles 0, 1, 2, 0: reaching 3 wraps to 0, and each step hides only the previous pose and
		// shows the next, e.g. going from 2 to 0 hides [2] and shows [0].
		RightLegCnt++;

		if(RightLegCnt == 3)
		{
			RightLegCnt = 0;
		}

		if(RightLegCnt == 0)
		{
			RightLegObj[0].renderer.enabled = true;
			RightLegObj[2].renderer.enabled = false;
		}
		
		if(RightLegCnt == 1)
		{
			RightLegObj[0].renderer.enabled = false;
			RightLegObj[1].renderer.enabled = true;
		}

		if(RightLegCnt == 2)
		{
			RightLegObj[1].renderer.enabled = false;
			RightLegObj[2].renderer.enabled = true;
		}

		Check();
	}

	private void LeftLegAction()
	{
		AudioController.Play("テンキー音");
		// Same three-step cycle as RightLegAction, driving LeftLegObj.
		LeftLegCnt++;
		
		if(LeftLegCnt == 3)
		{
			LeftLegCnt = 0;
		}
		
		if(LeftLegCnt == 0)
		{
			LeftLegObj[0].renderer.enabled = true;
			LeftLegObj[2].renderer.enabled = false;
		}
		
		if(LeftLegCnt == 1)
		{
			LeftLegObj[0].renderer.enabled = false;
			LeftLegObj[1].renderer.enabled = true;
		}
		
		if(LeftLegCnt == 2)
		{
			LeftLegObj[1].renderer.enabled = false;
			LeftLegObj[2].renderer.enabled = true;
		}
		
		Check();
	}
	
	private void RightArmAction()
	{
		AudioController.Play("テンキー音");
		// Flips between the two arm poses; Check runs after every change.
		if(RightArmFlg == false)
		{
			RightArmObj[0].renderer.enabled = false;
			RightArmObj[1].renderer.enabled = true;
			RightArmFlg = true;
		}
		else if(RightArmFlg == true)
		{
			RightArmObj[0].renderer.enabled = true;
			RightArmObj[1].renderer.enabled = false;
			RightArmFlg = false;
		}
		
		Check();
	}
	
	private void LeftArmAction()
	{
		AudioController.Play("テンキー音");
		if(LeftArmFlg == false)
		{
			LeftArmObj[0].renderer.enabled = false;
			LeftArmObj[1].renderer.enabled = true;
			LeftArmFlg = true;
		}
		else if(LeftArmFlg == true)
		{
			LeftArmObj[0].renderer.enabled = true;
			LeftArmObj[1].renderer.enabled = false;
			LeftArmFlg = false;
		}

		Check();
	}

	/// <summary>
	/// From the initial state, with both arms false and both legs at 0, the answer is one tap on
	/// the right arm and one on the left leg. On success every limb collider goes off, freezing the
	/// figure, the haniwa becomes untappable and the shelf collider is enabled. A wrong combination
	/// does nothing.
	/// </summary>
	private void Check()
	{
		//以下は正解の組み合わせ.
		if(LeftArmFlg == false && RightArmFlg == true && LeftLegCnt == 1 && RightLegCnt == 0)
		{
			AudioController.Play("キーオープン");
			LeftArmBaseObj.collider.enabled = false;
			RightArmBaseObj.collider.enabled = false;
			LeftLegBaseObj.collider.enabled = false;
			RightLegBaseObj.collider.enabled = false;
			Serifu.text = "正解にゃん！\n棚の鍵が開いたにゃん。";
			HaniwaObj.collider.enabled = false;
			ShelfObj.collider.enabled = true;
		}
	}

	private void JinaRandomTalk()
	{
		// Random.Range with ints excludes the upper bound, so JinanTalkNum is 1, 2 or 3.
		JinanTalkNum = Random.Range(1,4);
		BM.UpScreen("SerifuUp");
		if(JinanTalkNum == 1)
		{
			CM.CharaUpOn("Normal");
			Serifu.text = "ここは最後のステージだにゃん。\n君は僕のお友達にゃん。\n全部クリアしてもアプリを消さないで欲しいにゃん・・・";
		}
		else if(JinanTalkNum == 2)
		{
			CM.CharaUpOn("Normal");
			Serifu.text = "廊下に事件現場みたいなのがあるにゃん・・。";
		}
		else if(JinanTalkNum == 3)
		{
			CM.CharaUpOn("Normal");
			Serifu.text = "レア探偵メダルが欲しいにゃん〜。";
		}
	}
	
	
	public void BackBtnAction()
	{
		//****自由発言を連続で見れないように****
		SerifuCnt = 0;
	}
	
	public void ItemUseFlgOff(string SpriteName)
	{
		//不正使用防止
		if(SpriteName == "st30_match") 
		{
			MatchUseFlg = false;
			MatchUpFlg = false;
		}
		
		else if(SpriteName == "st8_memo_ss") 
		{
			MemoUseFlg = false;
			MemoUpFlg = false;
		}
	}
	
	public void SerifuChange()//セリフの切り替え用.セリフの数に応じて増やして下さい。ボタンのイベントにセットする関数
	{

	}
	/******アルファ値をゼロにして消す関数******/
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0;
		while (aTime < sec) {
			aTime += Time.deltaTime/2;
			// Alpha runs from 1 toward 0 as 1 − aTime/sec and may dip slightly below 0 on the last
			// frame before cb runs.
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f - aTime / sec);
			yield return 0;
		}
		
		if (cb != null) cb();
		yield return 0;
	}
	/******アルファ値を１にして出す関数******/
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
	{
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
