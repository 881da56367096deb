/*
 * Runs stage five: three tap-to-advance digit dials whose combination unlocks the door.
 * GimmicAction maps TenkeyNum1–3 to BtnChange with indices 0–2. BtnChange bumps that dial, updates
 * its sprite and checks the code after every press. On the right code the dials and hint panel
 * lock and DoorObj is renamed "DoorOpen". The next door tap then slides the door away and enables
 * ClearObj's collider.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt5 : MonoBehaviour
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
	//ステージ５用の固有変数.
	public GameObject DoorObj;//ドアオブジェクトの格納.
	public tk2dSprite[] NumSprite;//番号部分スプライトの格納.
	public GameObject TenkeySSObj;//テンキーのスクショオブジェクトの格納.
	public tk2dSprite TenkeyOpenSprite;//テンキーオープンスプライトの格納.
	/// <summary>
	/// Current digit of each dial; all start at 0.
	/// </summary>
	private int[] TenkeyNum = new int[3];

	void Start()
	{
	}

	private void UseItem(string SpriteName)//渡ってきたスプライト名に切り分け.
	{
		
	}
	
	private void GimmicAction(string GimmicName)//渡ってきたギミック名に切り分け.
	{

		if(GimmicName == "JinanBase")
		{
			/****ジナン自由発言を表示****/
			JinaRandomTalk();
		}

		if(GimmicName == "DoorOpen")
		{
			DoorOpenAction();
		}

		if(GimmicName == "TenkeySS")
		{
			CM.CharaUpOn("Trouble");
			Serifu.text = "コレはなんだにゃん・・・。\nちょっとだけ分からないにゃん・・・。";
		}

		if(GimmicName == "TenkeyNum1")
		{
			BtnChange (0);
		}

		if(GimmicName == "TenkeyNum2")
		{
			BtnChange (1);
		}

		if(GimmicName == "TenkeyNum3")
		{
			BtnChange (2);
		}
	}

	private void DoorOpenAction()
	{
		AudioController.Play("部屋４_ドアあける");
		// The collider goes off before the one-second slide so the door can't be retriggered, and
		// the exit collider becomes active only when the tween completes.
		DoorObj.collider.enabled = false;
		Go.to(DoorObj.transform,1,new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x+165,DoorObj.transform.localPosition.y,DoorObj.transform.localPosition.z),false).onComplete(C=>
		{
			ClearObj.collider.enabled=true;																									 
		}));
	}
	
	private void BtnChange(int Num)
	{
		AudioController.Play("テンキー音");
		// Digits run 0 to 9 and wrap at 10. From a fresh start, dial one needs five taps, dial two
		// four and dial three three to reach 5, 4, 3.
		TenkeyNum[Num]++;

		if(TenkeyNum[Num] == 10)
		{
			TenkeyNum[Num] = 0;
		}

		NumSprite[Num].SetSprite("tenkey_n_"+TenkeyNum[Num]);

		if(TenkeyNum[0] == 5 && TenkeyNum[1] == 4 && TenkeyNum[2] == 3)
		{
			// Disabling every dial collider stops further changes, so the success branch runs only
			// once.
			for(int a=0; a < NumSprite.Length; a++)
			{
				NumSprite[a].collider.enabled = false;
			}
			AudioController.Play("キーオープン");
			// Clears the troubled pose that the hint panel may have raised before showing the
			// normal one.
			CM.CharaUpOff("Trouble");
			CM.CharaUpOn("Normal");
			Serifu.text = "正解だにゃん！\nやっぱりあの色はなんだか\n怪しいと思ったにゃん！";
			TenkeySSObj.collider.enabled = false;
			TenkeyOpenSprite.SetSprite("tenkey_open_on");
			DoorObj.transform.name = "DoorOpen";
		}
	}

	private void JinaRandomTalk()
	{
		// The int overload excludes 4, so one of the three lines is chosen.
		JinanTalkNum = Random.Range(1,4);
		BM.UpScreen("SerifuUp");
		if(JinanTalkNum == 1)
		{
			CM.CharaUpOn("Normal");
			Serifu.text = "障子に誰か\n色を塗ってるにゃん・・・。";
		}
		else if(JinanTalkNum == 2)
		{
			CM.CharaUpOn("Normal");
			Serifu.text = "今度は鍵じゃ\n開かなそうだにゃん。";
		}
		else if(JinanTalkNum == 3)
		{
			CM.CharaUpOn("Normal");
			Serifu.text = "僕は探偵だにゃん！\nなんでも解決できるにゃん！";
		}
	}
	
	public void BackBtnAction()
	{
		//****自由発言を連続で見れないように****
		SerifuCnt = 0;
	}
	
	public void ItemUseFlgOff(string SpriteName)
	{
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
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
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
