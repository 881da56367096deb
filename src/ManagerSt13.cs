/*
 * Runs the taps of one room. Named gimmicks lead to dialogue, a shelf toggle, memo pickups, a
 * sliding door, and a text panel whose typed answer unlocks that door. GimmicAction dispatches on
 * a name string, UseItem steps each memo's selection flags, and OnChange stores the trimmed text
 * that AnswerCheck later compares. The door opens in two stages: a correct answer renames DoorObj
 * to "DoorOpen", and a later dispatch of that name runs DoorOpenAction, whose tween ends by
 * enabling ClearObj's collider.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt13 : MonoBehaviour
{
	// マネージャー
	public BtnManager BM;
	public UiManager UM;
	public ItemManager IM;
	public CharacterManager CM;
	
	
	
	//メモネコオブジェ
	public GameObject ClearObj;
	
	//アップボタン
	public GameObject UpScreenCloseBtn;
	
	//Tap
	public GameObject BtnTap;
	
	//セリフのラベル
	public UILabel Serifu;
	private int SerifuCnt;
	
	//ジナンランダムしゃべり
	private int JinanTalkNum;
	
	public GameObject DoorObj;
	
	
	
	//tenkey
	private string WordsInputText;
	public GameObject TenkeySSObj;
	public UISprite TenkeyOpenSprite;
	public UISprite TenkeyErrorSprite;
	public UISprite TenkeyOkBtnSprite;
	public GameObject TenkeyInputObj;
	/// <summary>
	/// Set when the TenkeySS gimmick shows the input panel and cleared by BackBtnAction.
	/// ItemBackBtnAction checks it to decide whether to show the panel again.
	/// </summary>
	private bool TenkeyUpFlg;
	
	
	
	
	
	private bool Memo1UseFlg;
	private bool Memo1UpFlg;
	
	private bool Memo2UseFlg;
	private bool Memo2UpFlg;
	
	private bool Memo3UseFlg;
	private bool Memo3UpFlg;
	
	public GameObject Item1Obj;
	public GameObject[] MemoSSObj;
	
	private bool ShelfFlg;
	
	void Start ()
	{
		
	}
	
	
	
	/// <summary>
	/// Steps one memo's two flags through a three-call cycle: Use/Up go from false/false to
	/// false/true, then true/true, then back to false/false. Names other than the three memo
	/// sprites change nothing.
	/// </summary>
	private void UseItem (string SpriteName)
	{
		if (SpriteName == "st13_memo_1_ss") {
			if (!Memo1UseFlg && !Memo1UpFlg) {
				// 使用可アップロード
				Memo1UpFlg = true;
			} else if (!Memo1UseFlg && Memo1UpFlg) {
				// 使用可
				Memo1UseFlg = true;
			} else if (Memo1UseFlg && Memo1UpFlg) {
				//アップロードと使用アイテム解除
				Memo1UseFlg = false;
				Memo1UpFlg = false;
			}
		}
		
		if (SpriteName == "st13_memo_2_ss") {
			if (!Memo2UseFlg && !Memo2UpFlg) {
				// 使用可アップロード
				Memo2UpFlg = true;
			} else if (!Memo2UseFlg && Memo2UpFlg) {
				// 使用可
				Memo2UseFlg = true;
			} else if (Memo2UseFlg && Memo2UpFlg) {
				//アップロードと使用アイテム解除
				Memo2UseFlg = false;
				Memo2UpFlg = false;
			}
		}
		
		if (SpriteName == "st13_memo_3_ss") {
			if (!Memo3UseFlg && !Memo3UpFlg) {
				// 使用可アップロード
				Memo3UpFlg = true;
			} else if (!Memo3UseFlg && Memo3UpFlg) {
				// 使用可
				Memo3UseFlg = true;
			} else if (Memo3UseFlg && Memo3UpFlg) {
				//アップロードと使用アイテム解除
				Memo3UseFlg = false;
				Memo3UpFlg = false;
			}
		}
	}
	
	
	/// <summary>
	/// Runs every branch whose name equals GimmicName, so at most one acts. Item1 to Item3 show the
	/// matching memo and disable MemoSSObj at index 0 to 2, so the array needs at least three
	/// entries.
	/// </summary>
	private void GimmicAction (string GimmicName)
	{
		if (GimmicName == "JinanBase") {
			JinaRandomTalk ();
		}
		
		if (GimmicName == "DoorOpen") {
			DoorOpenAction ();
		}
		
		if (GimmicName == "TenkeySS") {
			CM.CharaUpOn ("Trouble");
			Serifu.text = "コレはなんだにゃん・・・。\nちょっとだけ分からないにゃん・・・。";
			TenkeyInputObj.SetActive (true);
			TenkeyUpFlg = true;
		}
		
		if (GimmicName == "CoilSS") {
			CM.CharaUpOn ("Normal");
			Serifu.text = "蚊取り線香だにゃ！";
		}
		
		if (GimmicName == "Bg2_Shelf") {
			ShelfOpenAction ();
		}
		
		if (GimmicName == "Item1") {
			BM.ItemUpScreen ("st13_memo_1_ss");
			MyException.Disable (MemoSSObj [0]);
		}

		if (GimmicName == "Item2") {
			BM.ItemUpScreen ("st13_memo_2_ss");
			MyException.Disable (MemoSSObj [1]);			
		}

		if (GimmicName == "Item3") {
			BM.ItemUpScreen ("st13_memo_3_ss");
			MyException.Disable (MemoSSObj [2]);			
		}
	}
	
	private void ShelfOpenAction ()
	{
		if (!ShelfFlg) {
			Item1Obj.SetActive (true);
			ShelfFlg = true;
		} else if (ShelfFlg) {
			Item1Obj.SetActive (false);
			ShelfFlg = false;
		}
	}
	
	
	
	
	
	
	private void DoorOpenAction ()
	{
		AudioController.Play ("部屋４_ドアあける");
		DoorObj.collider.enabled = false;
		// The target is absolute: 165 units right of the current local x, reached in 1 second. The
		// door's collider is already off, so it cannot be tapped again mid-slide, and ClearObj
		// becomes tappable only when the tween completes.
		Go.to (DoorObj.transform, 1f, new GoTweenConfig ().localPosition (new Vector3 (DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z), false).onComplete ((c) => {
			ClearObj.collider.enabled = true;
		}));
	}
	
	private void JinaRandomTalk ()
	{
		
		// Random.Range with int arguments excludes the upper bound, so this yields 1, 2 or 3 and
		// one of the three lines below always runs.
		JinanTalkNum = Random.Range (1, 4);
		BM.UpScreen ("SerifuUp");
		
		
		if (JinanTalkNum == 1) {
			CM.CharaUpOn ("Normal");
			Serifu.text = "僕は探偵だにゃん。\nどんな謎も解いてみせるにゃん！";
		} else if (JinanTalkNum == 2) {
			CM.CharaUpOn ("Normal");
			Serifu.text = "今日の謎は微妙にわからないにゃん。\n協力してにゃん。";
		} else if (JinanTalkNum == 3) {
			CM.CharaUpOn ("Normal");
			Serifu.text = "レア探偵メダルが欲しいにゃん〜。";
		}
	}
	
	
	
	
	
	public void OnChange (string text)
	{
		// Strips only trailing newlines, ASCII spaces and full-width spaces, so "red \n" becomes
		// "red". Leading spaces stay, and the comparison in AnswerCheck is exact, so "Red" fails.
		WordsInputText = text.TrimEnd (new char[]{'\n', ' ', '　'});
	}
	
	public void Answer ()
	{
		StartCoroutine (AnswerCheck ());
	}
	
	
	public IEnumerator AnswerCheck ()
	{
		// Accepts seven exact spellings. On success the OK button, the panel and the input lose
		// their colliders so the answer cannot be sent again, and the door is renamed so its next
		// tap reaches DoorOpenAction.
		if (WordsInputText == "赤" || WordsInputText == "あか" || WordsInputText == "アカ" ||
			WordsInputText == "レッド" || WordsInputText == "れっど" || 
			WordsInputText == "RED" || WordsInputText == "red") {
			AudioController.Play ("キーオープン");
			
			TenkeyOkBtnSprite.collider.enabled = false;
			Serifu.text = "正解だにゃん！\nよくやったにゃん！";
			TenkeyOpenSprite.spriteName = "tenkey_open_on";
			TenkeySSObj.collider.enabled = false;
			DoorObj.transform.name = "DoorOpen";
			TenkeyInputObj.collider.enabled = false;
			CM.CharaUpOff ("Trouble");
			CM.CharaUpOn ("Normal");
		} else {
			AudioController.Play ("キーエラー");
			
			// The OK button stays disabled for the two seconds the error sprite shows, and then
			// both are restored. This wait is why the check runs as a coroutine.
			MyException.Disable (TenkeyOkBtnSprite);
			Serifu.text = "全然違うにゃん！\n一生懸命するにゃん！";
			TenkeyErrorSprite.spriteName = "tenkey_error_on";
			yield return new WaitForSeconds (2f);
			Serifu.text = "コレはなんだにゃん・・・。\nちょっとだけ分からないにゃん・・・。";
			MyException.Enable (TenkeyOkBtnSprite);
			TenkeyErrorSprite.spriteName = "tenkey_error_off";
		}
	}
	
	
	public void BackBtnAction ()
	{
		SerifuCnt = 0;
		
		if (TenkeyUpFlg) {
			TenkeyInputObj.SetActive (false);
			TenkeyUpFlg = false;
		}
	}
	
	/// <summary>
	/// Reopens the input panel after an item view closes, if the tenkey close-up was still open.
	/// </summary>
	public void ItemBackBtnAction ()
	{
		if (TenkeyUpFlg) {
			TenkeyInputObj.SetActive (true);
		}
	}
	
	public void ItemUseFlgOff (string SpriteName)
	{
		if (SpriteName == "st13_memo_1_ss") {
			Memo1UseFlg = false;
			Memo1UpFlg = false;
		}
		if (SpriteName == "st13_memo_2_ss") {
			Memo2UseFlg = false;
			Memo2UpFlg = false;
		}
		if (SpriteName == "st13_memo_3_ss") {
			Memo3UseFlg = false;
			Memo3UpFlg = false;
		}
	}
	
	public void SerifuChange ()
	{

	}
	
	/// <summary>
	/// Time.deltaTime is halved, so the fade lasts about twice sec: sec = 1 fades over roughly two
	/// seconds. Alpha runs from 1 toward 0, and cb runs once afterward if it is not null.
	/// </summary>
	public IEnumerator GoAlpha0 (tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0;
		while (aTime < sec) {
			aTime += Time.deltaTime / 2.0f;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, 1f - aTime / sec);
			yield return 0;
		}
		if (cb != null) cb ();
		yield return 0;
	}
	
	public IEnumerator GoAlpha255 (tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0;
		while (aTime < sec) {
			aTime += Time.deltaTime / 2.0f;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if (cb != null) cb ();
		yield return 0;
	}
}
