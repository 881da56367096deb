/*
 * Runs a room whose goal is to unlock a key hole and open the door. A four-digit bag lock cycles
 * each digit on tap; at the right combination it renames the bag so its opened dialogue plays. The
 * step, cushion and key each have Up and Use flags that UseItem steps. Tapping the step base
 * places whichever of step and cushion is flagged, and KeyHoleAction picks a dialogue from what is
 * placed and whether the key is held. Once the key hole accepts, the climb waits until
 * BackBtnAction closes the dialogue, and JinanJumpAction then renames the door so its next tap
 * runs DoorOpenAction.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt14 : MonoBehaviour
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
	
	//テンキー
	private int[] TenkeyNum = new int[4];
	/// <summary>
	/// Parallel to TenkeyNum: index i shows digit i. Each entry's collider is disabled once the
	/// lock opens.
	/// </summary>
	public tk2dSprite[] NumSprite;
	
	//カバン
	public GameObject BagSSObj;
	public GameObject[] BagUpObj;
	
	//ドア用
	public GameObject DoorObj;
	
	//アイテム操作関連
	//Key
	private bool KeyUseFlg;
	private bool KeyUpFlg;
	
	//Step
	private bool StepUseFlg;
	private bool StepUpFlg;
	
	//Cushion
	private bool CushionUseFlg;
	private bool CushionUpFlg;
	
	private bool StepSetFlg;
	private bool CushionSetFlg;
	
	private bool KeyGetFlg;
	
	public GameObject KeySSObj;
	
	/// <summary>
	/// Set while the step-only dialogue waits for its second line. SerifuChange consumes it.
	/// </summary>
	private bool NoStepUpFlg;
	
	//置物
	public GameObject StepObj;
	public GameObject CushionObj;
	//ジナンベース
	public GameObject JinanBaseObj;
	
	//ジナン座りベース
	public GameObject JinanSuneruBaseObj;
	/// <summary>
	/// True while the sitting base replaces JinanBaseObj. KeyHoleAction swaps the two objects and
	/// keeps this flag matching.
	/// </summary>
	private bool JinanSuneruFlg;
	
	//ユーアイルートオブジェ
	public GameObject UIRootObj;
	
	//ジナンアニメーション
	public Animation JinanBaseAnimation;
	
	//ジナンのシャドウ（動く）
	public GameObject JinanBaseShadowObj;
	
	//全てタップしてはいけないときに使うコライダー
	public GameObject DispAllCollider;
	
	//鍵穴オブジェクトコライダー
	public GameObject KeyHoleObj;
	/// <summary>
	/// Set when the key hole accepts the key. BackBtnAction starts the jump only once the dialogue
	/// is closed.
	/// </summary>
	private bool JinanJumpFlg;
	
	void Start ()
	{
		
	}
	
	
	
	/// <summary>
	/// Same three-call cycle for each item: first Up, then Use, then both cleared. Other names are
	/// ignored.
	/// </summary>
	private void UseItem (string SpriteName)
	{
		if (SpriteName == "key") {
			if (!KeyUseFlg && !KeyUpFlg) {
				// 使用可アップロード
				KeyUpFlg = true;
			} else if (!KeyUseFlg && KeyUpFlg) {
				// 使用可
				KeyUseFlg = true;
			} else if (KeyUseFlg && KeyUpFlg) {
				//アップロードと使用アイテム解除
				KeyUseFlg = false;
				KeyUpFlg = false;
			}
		}
		
		if (SpriteName == "st14_cushion_1") {
			if (!CushionUseFlg && !CushionUpFlg) {
				// 使用可アップロード
				CushionUpFlg = true;
			} else if (!CushionUseFlg && CushionUpFlg) {
				// 使用可
				CushionUseFlg = true;
			} else if (CushionUseFlg && CushionUpFlg) {
				//アップロードと使用アイテム解除
				CushionUseFlg = false;
				CushionUpFlg = false;
			}
		}
		
		if (SpriteName == "st14_step") {
			if (!StepUseFlg && !StepUpFlg) {
				// 使用可アップロード
				StepUpFlg = true;
			} else if (!StepUseFlg && StepUpFlg) {
				// 使用可
				StepUseFlg = true;
			} else if (StepUseFlg && StepUpFlg) {
				//アップロードと使用アイテム解除
				StepUseFlg = false;
				StepUpFlg = false;
			}
		}
	}
	
	/// <summary>
	/// TenkeySS hides the close button and shows BtnTap and the next-line marker, so that dialogue
	/// is advanced before it can be dismissed.
	/// </summary>
	private void GimmicAction (string GimmicName)
	{
		
		
		if (GimmicName == "TenkeySS") {
			CM.CharaUpOn ("Trouble");
			CM.SerifuNextObj.gameObject.SetActive (true);
			UpScreenCloseBtn.SetActive (false);
			BtnTap.SetActive (true);
			Serifu.text = "肉球センサー・・・。\n怪しいにゃん。";
		}
		
		
		if (GimmicName == "BagSSClose") {
			CM.CharaUpOn ("Normal");
			Serifu.text = "家からもってきたバックにゃん。\n鍵の番号は忘れたにゃん。";
		}
		
		if (GimmicName == "BagSSOpen") {
			CM.CharaUpOn ("Normal");
			Serifu.text = "あいたにゃん！\nお母にゃんありがとうにゃん！";
		}

		// Num1 to Num4 map to digit indexes 0 to 3.
		if (GimmicName == "Num1") {
			BtnChange (0);
		}
		
		if (GimmicName == "Num2") {
			BtnChange (1);
		}
		
		if (GimmicName == "Num3") {
			BtnChange (2);
		}
		
		if (GimmicName == "Num4") {
			BtnChange (3);
		}

		if (GimmicName == "JinanBase") {
			
			JinaRandomTalk ();
		}
		
		if (GimmicName == "JinanSuneruBase") {
			
			JinaRandomTalk ();
		}
		
		if (GimmicName == "BagCloseUp") {
			BagChange (0);
		}
		
		if (GimmicName == "BagOpenUp") {
			BagChange (1);
		}
		
		if (GimmicName == "DoorOpen") {
			
			DoorOpenAction ();
		}
		
		if (GimmicName == "Item2") {
			BM.ItemUpScreen ("st14_step");
		}
		
		if (GimmicName == "Item3") {
			BM.BackBtnOnMouseDown ("BagSSOpen");			
			BM.ItemUpScreen ("st14_cushion_1");
		}
		
		if (GimmicName == "KeyHole") {
			KeyHoleAction ();
		}

		if (GimmicName == "Item1") {
			MyException.Disable (KeySSObj);
			BM.ItemUpScreen ("key");
			// Stays true from here on, which lets KeyHoleAction tell a player holding the key from
			// one who has not found it.
			KeyGetFlg = true;
		}
		
		if (GimmicName == "Bg4_StepBase") {
			StepSetAction ();
		}
	}
	
	/// <summary>
	/// DispAllCollider is enabled and the UI root hidden for the 4-second wait, so no tap lands
	/// while the animation plays. Afterwards the key's flags are cleared, input returns, the key
	/// hole's collider is switched off, and the door is renamed "DoorOpen" for GimmicAction.
	/// </summary>
	IEnumerator JinanJumpAction ()
	{
		JinanBaseAnimation.Play ();
		
		DispAllCollider.collider.enabled = true;
		UIRootObj.SetActive (false);
		yield return new WaitForSeconds (4f);
		KeyUseFlg = false;
		KeyUpFlg = false;
		//返却分岐
		IM.UseItemViewDisable ("key");
		DispAllCollider.collider.enabled = false;
		UIRootObj.SetActive (true);
		
		
		
		
		
		
		
		
		
		
		BM.UpScreen ("SerifuUp");
		
		CM.CharaUpOn ("Normal");
		Serifu.text = "鍵を開けたにゃん！";
		KeyHoleObj.collider.enabled = false;
		DoorObj.transform.name = "DoorOpen";
	}
	
	/// <summary>
	/// Places each item whose Up or Use flag is set, so one tap can place both. Each placed item's
	/// flags are cleared and its name is handed to IM.UseItemViewDisable.
	/// </summary>
	private void StepSetAction ()
	{
		if ((StepUseFlg) || (StepUpFlg)) {
			StepUseFlg = false;
			StepUpFlg = false;
			StepSetFlg = true;
			IM.UseItemViewDisable ("st14_step");
			StepObj.SetActive (true);
		}
		
		if ((CushionUseFlg) || (CushionUpFlg)) {
			CushionUseFlg = false;
			CushionUpFlg = false;
			CushionSetFlg = true;
			IM.UseItemViewDisable ("st14_cushion_1");
			CushionObj.SetActive (true);
		}
	}
	
	/// <summary>
	/// With step and cushion both placed, a selected key (Up or Use) sets JinanJumpFlg and restores
	/// the standing base; without the key a different line shows. With the key held but only some
	/// items placed, a placed step triggers the two-line frightened dialogue and the sitting base.
	/// Otherwise the out-of-reach line shows, which is also the only result before the key is
	/// found.
	/// </summary>
	private void KeyHoleAction ()
	{
		if (StepSetFlg && CushionSetFlg) {
			if (KeyUseFlg || KeyUpFlg) {
				
				BM.UpScreen ("SerifuUp");
			
				CM.CharaUpOn ("Normal");
				Serifu.text = "これならさっきよりマシだにゃん。\nのぼるから支えててにゃん。";
				JinanJumpFlg = true;
				if (JinanSuneruFlg) {
					JinanBaseObj.SetActive (true);
					JinanSuneruBaseObj.SetActive (false);
					JinanSuneruFlg = false;
				}
			} else {
				
				BM.UpScreen ("SerifuUp");
			
				CM.CharaUpOn ("Normal");
				Serifu.text = "鍵を見つけてくるにゃん！";
			}
		} else if (KeyGetFlg) {
			if(StepSetFlg){
				// Makes SerifuChange show a second line on the next advance.
				NoStepUpFlg = true;
				BM.UpScreen ("SerifuUp");
			
				CM.CharaUpOn ("Trouble");
				CM.SerifuNextObj.gameObject.SetActive (true);
				UpScreenCloseBtn.SetActive (false);
				BtnTap.SetActive (true);
				Serifu.text = "怖くてのぼれないにゃん・・・！";
				if (!JinanSuneruFlg) {
					JinanBaseObj.SetActive (false);
					JinanSuneruBaseObj.SetActive (true);
					JinanSuneruFlg = true;
				}
			}else if(!StepSetFlg) {
				BM.UpScreen ("SerifuUp");
			
				CM.CharaUpOn ("Normal");
				Serifu.text = "高くて届かないにゃん！\n絶対届かないにゃん・・・。";
			}
		} else {
			BM.UpScreen ("SerifuUp");
			
			CM.CharaUpOn ("Normal");
			Serifu.text = "高くて届かないにゃん！\n絶対届かないにゃん・・・。";
		}
	}
	
	private void DoorOpenAction ()
	{
		AudioController.Play ("部屋４_ドアあける");
		DoorObj.collider.enabled = false;
		// Absolute target 165 units right of the current local x, reached over 1 second. ClearObj
		// becomes tappable only when the slide ends.
		Go.to (DoorObj.transform, 1f, new GoTweenConfig ().localPosition (new Vector3 (DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z), false).onComplete ((c) => {
			ClearObj.collider.enabled = true;
		}));
	}
	
	private void JinaRandomTalk ()
	{
		
		// Integer Random.Range excludes 4, so one of the three lines always shows.
		JinanTalkNum = Random.Range (1, 4);
		BM.UpScreen ("SerifuUp");
		
		
		if (JinanTalkNum == 1) {
			
			CM.CharaUpOn ("Trouble");
			Serifu.text = "高いところは嫌いにゃんー\n怖いにゃんー！";
		} else if (JinanTalkNum == 2) {
			
			CM.CharaUpOn ("Trouble");
			Serifu.text = "もうだめにゃんー！！";
		} else if (JinanTalkNum == 3) {
			CM.CharaUpOn ("Trouble");
			Serifu.text = "何とかしてにゃんー！";
		}
	}
	
	private void BagChange (int Num)
	{
		if (Num == 0) {
			BagUpObj [0].SetActive (false);
			BagUpObj [1].SetActive (true);
		} else if (Num == 1) {
			BagUpObj [0].SetActive (true);
			BagUpObj [1].SetActive (false);
		}
	}
	
	
	
	/// <summary>
	/// Advances one wheel and wraps 9 to 0: 9 becomes 10, then 0. After each press the four digits
	/// are checked against 4-2-0-1. On a match every digit collider is turned off and the bag is
	/// renamed BagSSOpen.
	/// </summary>
	private void BtnChange (int Num)
	{
		AudioController.Play ("テンキー音");
		TenkeyNum [Num]++;
		if (TenkeyNum [Num] == 10) {
			TenkeyNum [Num] = 0;
		}
		NumSprite [Num].SetSprite ("tenkey_n_" + TenkeyNum [Num]);
		
		if (TenkeyNum [0] == 4 && TenkeyNum [1] == 2 && TenkeyNum [2] == 0 && TenkeyNum [3] == 1) {
			for (int i = 0; i < NumSprite.Length; i++) {
				NumSprite [i].collider.enabled = false;
			}
			AudioController.Play ("部屋４_ドアあける");
			Serifu.text = "あいたにゃん！\nお母さんありがとうにゃん！";
			BagSSObj.transform.name = "BagSSOpen";
		}
	}
	
	/// <summary>
	/// JinanJumpFlg is cleared right after the coroutine starts, so a second back press does not
	/// start another jump.
	/// </summary>
	public void BackBtnAction ()
	{
		SerifuCnt = 0;
		if (JinanJumpFlg) {
			AudioController.Play ("キーオープン");
			StartCoroutine (JinanJumpAction ());
			JinanJumpFlg = false;
		}
	}
	
	/// <summary>
	/// Resets both flags of the named item, sending its UseItem cycle back to the first state.
	/// </summary>
	public void ItemUseFlgOff (string SpriteName)
	{
		if (SpriteName == "key") {
			KeyUseFlg = false;
			KeyUpFlg = false;
		}
		if (SpriteName == "st14_cushion_1") {
			CushionUseFlg = false;
			CushionUpFlg = false;
		}
		
		if (SpriteName == "st14_step") {
			StepUseFlg = false;
			StepUpFlg = false;
		}
	}
	
	/// <summary>
	/// Only the step-only dialogue has a second line. Its first advance shows that line, restores
	/// the close button and ends the sequence. The sensor's advance only restores the close button.
	/// </summary>
	public void SerifuChange ()
	{
		if (NoStepUpFlg) {
			SerifuCnt++;
			if (SerifuCnt == 1) {
				NoStepUpFlg = false;
				CM.SerifuNextObj.gameObject.SetActive (false);
				UpScreenCloseBtn.SetActive (true);
				BtnTap.SetActive (false);
				Serifu.text = "嫌にゃん！\nグラグラしてるにゃん！！\nうえーん";
			}
		} else {
			CM.SerifuNextObj.gameObject.SetActive (false);
			UpScreenCloseBtn.SetActive (true);
			BtnTap.SetActive (false);
		}
		
	}
	
	/// <summary>
	/// Deltas are halved, so the fade lasts about twice sec. Alpha runs from 1 toward 0 here and
	/// from 0 toward 1 in GoAlpha255, and cb runs once at the end if it is not null.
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
