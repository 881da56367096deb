/*
 * Locks a stage door behind four sliders. Each slider tap steps its button through four heights.
 * When the positions read 1, 0, 3, 2, the sliders and panel lock and DoorObj is renamed
 * "DoorOpen", so the next door tap in GimmicAction slides the door away and enables ClearObj.
 * Other taps give an item, a comment on the panel, or a random line.
 */
using System.Collections;
using UnityEngine;

public class ManagerSt25 : MonoBehaviour {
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
	
	public GameObject DoorObj;

	public GameObject TenkeySSObj;
	public GameObject[] SliderObj;
	public GameObject[] BtnObj;
	/// <summary>
	/// Position index 0–3 of each slider, matched to SliderObj and BtnObj by index.
	/// </summary>
	int[] BtnCnt = new int[4];
	
	// Use this for initialization
	void Start () {
	}
	
	void UseItem ( string SpriteName ) {
	}
	
	void GimmicAction ( string GimmicName ) {
		if ( GimmicName == "JinanBase" ) {
			JinaRandomTalk();
		}
		if ( GimmicName == "DoorOpen" ) {
			DoorOpenAction();
		}
		if ( GimmicName == "Item1" ) {
			// The bag view is opened before the item's close-up is shown.
			BM.BackBtnOnMouseDown("BagSSOpen");
			BM.ItemUpScreen("st1_manjyu_front");
		}
		if ( GimmicName == "Slider1" ) {
			BtnAction(0);
		}
		if ( GimmicName == "Slider2" ) {
			BtnAction(1);
		}
		if ( GimmicName == "Slider3" ) {
			BtnAction(2);
		}
		if ( GimmicName == "Slider4" ) {
			BtnAction(3);
		}
		if ( GimmicName == "TenkeySS" ) {
			CM.CharaUpOn("Trouble");
			Serifu.text = "ちょっと難しそうだにゃん・・・。";
		}
	}

	/// <summary>
	/// Increments and wraps at 4, then sets only the button's y: 0 is -95, 1 is -32, 2 is 28, 3 is
	/// 90. Example: a slider at 3 goes to 4, wraps to 0 and drops to -95. The solution is checked
	/// after every tap.
	/// </summary>
	void BtnAction ( int Num ) {
		BtnCnt[Num]++;
		AudioController.Play("テンキー音");
		if ( BtnCnt[Num] == 4 ) BtnCnt[Num] = 0;

		if ( BtnCnt[Num] == 0) BtnObj[Num].transform.localPosition = new Vector3(BtnObj[Num].transform.localPosition.x,-95,BtnObj[Num].transform.localPosition.z);
		if ( BtnCnt[Num] == 1) BtnObj[Num].transform.localPosition = new Vector3(BtnObj[Num].transform.localPosition.x,-32,BtnObj[Num].transform.localPosition.z);
		if ( BtnCnt[Num] == 2) BtnObj[Num].transform.localPosition = new Vector3(BtnObj[Num].transform.localPosition.x,28,BtnObj[Num].transform.localPosition.z);
		if ( BtnCnt[Num] == 3) BtnObj[Num].transform.localPosition = new Vector3(BtnObj[Num].transform.localPosition.x,90,BtnObj[Num].transform.localPosition.z);

		if ( BtnCnt[0] == 1 && BtnCnt[1] == 0 && BtnCnt[2] == 3 && BtnCnt[3] == 2 ) {
			for ( int i = 0 ; i < SliderObj.Length ; i++ ) {
				SliderObj[i].collider.enabled = false;
			}
			AudioController.Play("キーオープン");
			// Swaps the troubled face shown by the TenkeySS tap for the normal one.
			CM.CharaUpOff("Trouble");
			CM.CharaUpOn("Normal");
			Serifu.text = "やったにゃん！\nせいかいにゃー！";
			TenkeySSObj.collider.enabled = false;
			DoorObj.transform.name = "DoorOpen";
		}
	}
	
	void DoorOpenAction () { 
		AudioController.Play("部屋４_ドアあける");
		// Disabling the collider first keeps the door from starting a second tween while it moves.
		DoorObj.collider.enabled = false;
		Go.to(DoorObj.transform, 1f, new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z),false).onComplete( c => { ClearObj.collider.enabled = true; } ));
	}
	
	void JinaRandomTalk () { 
		// Integer Random.Range excludes its maximum, so the pick is 1, 2 or 3.
		JinanTalkNum = Random.Range(1,4);
		BM.UpScreen("SerifuUp");
		if ( JinanTalkNum == 1 ) {
			CM.CharaUpOn("Normal");
			Serifu.text = "スカイツリー見たことがないから\n見てみたいにゃん。";
		}
		else if ( JinanTalkNum == 2) {
			CM.CharaUpOn("Normal");
			Serifu.text = "右から２番目の置物は猫かにゃ？\n猫は少し苦手にゃ・・・。";
		}
		else if ( JinanTalkNum == 3) {
			CM.CharaUpOn("Normal");
			Serifu.text = "レア探偵メダルが欲しいにゃん〜。";
		}
	}
	
	public void BackBtnAction ( ) {
		SerifuCnt = 0;
	}
	
	public void ItemUseFlgOff(string SpriteName){
	}
	
	public void SerifuChange () {
	}
	
	/// <summary>
	/// The alpha math assumes sec is 1, and deltaTime is halved.
	/// </summary>
	public IEnumerator GoAlpha0 (tk2dSprite sprite, float sec,System.Action cb) {
		float aTime = 0f;
		while(aTime < sec){
			aTime += Time.deltaTime / 2;
			sprite.color = new UnityEngine.Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
			yield return 0;
		}
		if( cb != null) cb();
		
		yield return 0;
	}
	
	
	public IEnumerator GoAlpha255 (tk2dSprite sprite, float sec ,System.Action cb) {
		float aTime = 0f;
		while(aTime < sec){
			aTime += Time.deltaTime / 2;
			// Unlike GoAlpha0, this uses aTime / sec, so it scales with any sec.
			sprite.color = new UnityEngine.Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if( cb != null) cb();
		
		yield return 0;
	}
}
