/*
 * Runs stage four: Jinan's talk plays a scripted dialogue through SerifuChange, and two buttons
 * record a four-press sequence. BtnAction stores each press in BtnCheckNum and on the fourth press
 * starts BtnCheckAction. That coroutine either renames DoorObj to "DoorOpen" or shows an error and
 * clears the entries. A door tap with that name then slides the door and enables the exit
 * collider.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt4 : MonoBehaviour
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
	//ステージ４用の固有変数.
	public GameObject DoorObj;//ドアオブジェクトの格納.
	public tk2dSprite[] BtnSprite;//ボタン用のスプライトの格納.
	private int BtnCnt=0;
	public GameObject TenkeySSObj;//テンキーのスクショオブジェクトの格納.
	/// <summary>
	/// Holds one entry per press: 1 for Left, 2 for Right, and 0 after a failed attempt.
	/// </summary>
	private int[] BtnCheckNum = new int[4];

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
			/********ジナン自由発言を表示****/
			JinaRandomTalk();
		}

		if(GimmicName == "DoorOpen")
		{
			DoorOpenAction();
		}

		if(GimmicName == "TenkeyBtnLeft")
		{
			BtnAction("Left");
		}

		if(GimmicName == "TenkeyBtnRight")
		{
			BtnAction("Right");
		}

		if(GimmicName == "TenkeySS")
		{
			CM.CharaUpOn("Trouble");
			Serifu.text = "コレなんだにゃん。\nわからないにゃん・・。";
		}
	}

	private void BtnAction(string BtnName)
	{
		// BtnCnt is incremented first, so presses fill indices 0 to 3. BtnCheckAction zeroes
		// BtnCnt before its first yield, and that part runs inside StartCoroutine, so the next
		// press starts again at index 0.
		BtnCnt++;
		AudioController.Play("テンキー音");

		if(BtnName == "Left")
		{
			BtnCheckNum[BtnCnt-1] = 1;
		}

		else if(BtnName == "Right")
		{
			BtnCheckNum[BtnCnt-1] = 2;
		}

		if(BtnCnt == 4)
		{
			StartCoroutine(BtnCheckAction());
		}
	}
	private IEnumerator BtnCheckAction()
	{
		BtnCnt = 0;//カウントをゼロに戻す.

		// The accepted order is Right, Left, Left, Right.
		if(BtnCheckNum[0] == 2 && BtnCheckNum[1] == 1 && BtnCheckNum[2] == 1 && BtnCheckNum[3] == 2)
		{
			//正解したとき.
			AudioController.Play("キーオープン");
			TenkeySSObj.collider.enabled = false;
			DoorObj.transform.name = "DoorOpen";
			Serifu.text = "やったにゃん！\n鍵があいたにゃん！";
			CM.CharaUpOn("Normal");
			MyException.Disable(BtnSprite[0]);
			MyException.Disable(BtnSprite[1]);
		}
		else
		{
			//間違えたとき.
			AudioController.Play("キーエラー");
			MyException.Disable(BtnSprite[0]);
			MyException.Disable(BtnSprite[1]);
			Serifu.text = "違うにゃん！\nそうじゃないにゃん！！";
			// The error line stays for one second before the hint line returns and the entries are
			// zeroed.
			yield return new WaitForSeconds(1);
			Serifu.text = "コレなんだにゃん。\nわからないにゃん・・。";
			for(int a = 0;a < BtnCheckNum.Length; ++a)
			{
				BtnCheckNum[a] = 0;	
			}
			MyException.Enable(BtnSprite[0]);
			MyException.Enable(BtnSprite[1]);
		}
	}
	
	private void DoorOpenAction()
	{
		AudioController.Play("部屋４_ドアあける");
		DoorObj.collider.enabled = false;
		Go.to(DoorObj.transform,1,new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x+165,DoorObj.transform.localPosition.y,DoorObj.transform.localPosition.z),false).onComplete(C=>
		{
			ClearObj.collider.enabled=true;																									 
		}));
	}
	private void JinaRandomTalk()
	{
		// Not random: it shows a fixed line, hides the close button and shows the tap button and
		// the next marker, so the player must step through SerifuChange.
		BM.UpScreen("SerifuUp");
		CM.CharaUpOn("Normal");
		Serifu.text = "僕の蝶ネクタイは\nボイスレコーダーになっているにゃん！";
		CM.SerifuNextObj.gameObject.SetActive(true);
		UpScreenCloseBtn.SetActive(false);
		BtnTap.SetActive(true);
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
		AudioController.Play("タップ・閉じるbtn");
		// Each tap advances one line, and the fourth line resets SerifuCnt to 0 and restores the
		// close button, so the dialogue can be replayed. BackBtnAction also zeroes the count, so
		// closing early restarts from the first line.
		SerifuCnt++;
		if(SerifuCnt == 1)
		{
			Serifu.text = "昨日のニャニャクロのラジオを録ってるから\nさっそく聞いてみるにゃん！";
		}
		if(SerifuCnt == 2)
		{
			Serifu.text = "・・・・ーーみ”ぎーひだり\n”ーひだり”ーみ”ぎーー・・・";
		}
		if(SerifuCnt == 3)
		{
			CM.CharaUpOn("Trouble");
			Serifu.text = "なっなんだにゃん！！\nこんなの録った覚えないにゃん！";
		}
		if(SerifuCnt == 4)
		{
			Serifu.text = "ニャニャクロのラジオが\n聞けないにゃん！！！";
			SerifuCnt = 0;
			CM.SerifuNextObj.gameObject.SetActive(false);
			UpScreenCloseBtn.SetActive(true);
			BtnTap.SetActive(false);
		}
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
