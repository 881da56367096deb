/*
 * Runs a room with a bag, three balloons and a watch item. In Update, a two-finger touch whose
 * first finger hits either hand object hides both hands and renames BagSSObj to "BagSSOpen". When
 * that name is tapped, GimmicAction shows the bag-open line. With the watch selected, each balloon
 * tap pops that balloon and records its number. After three pops the order is compared with 2, 1,
 * 3. A match hides the balloons and renames DoorObj to "DoorOpen" for the door slide that enables
 * ClearObj; any other order restores all three balloons.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagerSt22 : MonoBehaviour {

	//Other.
	public BtnManager	BM;
	public UiManager	UM;
	public ItemManager	IM;
	public CharacterManager CM;

	public GameObject ClearObj;

	//UI.
	public GameObject UpScreenCloseBtn;
	public GameObject BtnTap;

	//Serifu.
	public UILabel Serifu;
	private int SerifuCnt;
	private int JinanTalkNum;

	public GameObject KeyHoleObj;
	public GameObject BagSSObj;
	public GameObject[] BagUpObj;
	public GameObject DoorObj;
	private bool WatchUseFlg;
	private bool WatchUpFlg;

	public tk2dSprite[] BalloonSprite;
	/// <summary>
	/// Counts pops in the current attempt, 0 to 3, and indexes BalloonNum.
	/// </summary>
	private int BalloonCnt;
	public tk2dSprite[] HandSprite;
	/// <summary>
	/// Balloon numbers 1 to 3 in the order they were popped.
	/// </summary>
	private int[] BalloonNum = new int[3];

	void Start() {

	}

	void Update() {
		if(Input.touchCount != 0) {
			// Runs only when exactly two touches are down, and only on the frame the first one
			// begins; the ray is cast from that first touch.
			if(Input.touchCount == 2) {
				if(Input.GetTouch(0).phase == TouchPhase.Began) {
					Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
					RaycastHit hit;
					if(Physics.Raycast(ray, out hit, float.PositiveInfinity)) {
						// The two hand branches are identical, so hitting either hand works.
						if(hit.transform.name == "HandLeft") {
							MyException.Disable(HandSprite[0]);
							MyException.Disable(HandSprite[1]);

							Serifu.text = "やったにゃん！\n鍵が開いたにゃん！";
							// Matches GimmicAction's "BagSSOpen" branch, so later taps on the bag
							// give the opened response.
							BagSSObj.transform.name = "BagSSOpen";
						}
						if(hit.transform.name == "HandRight") {
							MyException.Disable(HandSprite[0]);
							MyException.Disable(HandSprite[1]);

							Serifu.text = "やったにゃん！\n鍵が開いたにゃん！";
							BagSSObj.transform.name = "BagSSOpen";
						}
					}
				}
			}
		}
	}

	/***** UseItem Action *****/
	private void UseItem(string SpriteName) {
		// Repeated selection steps the flags: up, then up and use, then both cleared.
		if(SpriteName == "st22_watch") {
			if(!WatchUseFlg && !WatchUpFlg) {
				WatchUpFlg = true;
			} else if(!WatchUseFlg && WatchUpFlg) {
				WatchUseFlg = true;
			} else if(WatchUseFlg && WatchUpFlg) {
				WatchUseFlg = false;
				WatchUpFlg = false;
			}
		}
	}

	/***** Gimmic Action *****/
	private void GimmicAction(string GimmicName) {
		if(GimmicName == "BagSSClose") {
			CM.CharaUpOn("Normal");
			Serifu.text = "バッグに何かついてるにゃ。";
		}
		if(GimmicName == "BagSSOpen") {
			CM.CharaUpOn("Normal");
			Serifu.text = "やったにゃん！\n鍵が開いたにゃん！";
		}
		if(GimmicName == "JinanBase") {
			JinaRandomTalk();
		}
		// BagCloseUp shows BagUpObj[1] and hides [0]; BagOpenUp does the reverse.
		if(GimmicName == "BagCloseUp") {
			BagChange(0);
		}
		if(GimmicName == "BagOpenUp") {
			BagChange(1);
		}
		if(GimmicName == "DoorOpen") {
			DoorOpenAction();
		}
		if(GimmicName == "Item1") {
			BM.BackBtnOnMouseDown("BagSSOpen");
			BM.ItemUpScreen("st22_watch");
		}
		// Each balloon runs as a coroutine because a pop waits half a second.
		if(GimmicName == "Balloon1") {
			StartCoroutine(BalloonBreak(1));
		}
		if(GimmicName == "Balloon2") {
			StartCoroutine(BalloonBreak(2));
		}
		if(GimmicName == "Balloon3") {
			StartCoroutine(BalloonBreak(3));
		}
	}

	/***** Balloon Break *****/
	private IEnumerator BalloonBreak(int Num) {
		// Either watch flag counts as holding it; without it, only dialogue is shown and nothing
		// is recorded.
		if(WatchUseFlg || WatchUpFlg) {
			// Records the balloon number before the count increments, so the first pop fills
			// BalloonNum[0].
			BalloonNum[BalloonCnt] = Num;
			BalloonCnt++;
			AudioController.Play("st22_風船が割れる");
			BalloonSprite[Num - 1].SetSprite("st22_break");
			// All balloon colliders go off for the 0.5 s wait so pops cannot overlap. They are
			// then re-enabled on all three, and only the popped one's renderer is hidden.
			for(int i = 0; i < BalloonSprite.Length; i++) {
				BalloonSprite[i].collider.enabled = false;
			}
			yield return new WaitForSeconds(0.5f);
			for(int i = 0; i < BalloonSprite.Length; i++) {
				BalloonSprite[i].collider.enabled = true;
			}

			BalloonSprite[Num - 1].renderer.enabled = false;

			// On the third pop the count resets before the check. Popping 2, 1, 3 gives BalloonNum
			// {2, 1, 3} and succeeds; 1, 2, 3 fails.
			if(BalloonCnt == 3) {
				BalloonCnt = 0;
				if(BalloonNum[0] == 2 && BalloonNum[1] == 1 && BalloonNum[2] == 3) {
					AudioController.Play("キーオープン");
					BM.UpScreen("SerifuUp");
					CM.CharaUpOff("Trouble");
					CM.CharaUpOn("Normal");
					Serifu.text = "やったにゃ！\nうまく打てたにゃ！";
					for(int i = 0; i < BalloonSprite.Length; i++) {
						BalloonSprite[i].gameObject.SetActive(false);
					}
					DoorObj.transform.name = "DoorOpen";
				} else {
					// Restores each balloon's sprite, clears the record and re-enables the
					// objects, so a fresh attempt starts.
					BalloonSprite[0].SetSprite("st22_balloon_orange");
					BalloonSprite[1].SetSprite("st22_balloon_red");
					BalloonSprite[2].SetSprite("st22_balloon_yellow");
					for(int i = 0; i < BalloonSprite.Length; i++) {
						BalloonNum[i] = 0;
						MyException.Enable(BalloonSprite[i].gameObject);
					}
					BM.UpScreen("SerifuUp");
					CM.CharaUpOn("Trouble");
					Serifu.text = "にゃ！間違いみたいにゃ！\nまたトゲトゲ風船が出てきたにゃー。";
				}
			}
		} else {
			BM.UpScreen("SerifuUp");
			CM.CharaUpOn("Trouble");
			Serifu.text = "トゲトゲ風船が痛いにゃ！";
		}
	}

	/***** DoorObj Action *****/
	private void DoorOpenAction() {
		AudioController.Play("部屋４_ドアあける");
		DoorObj.collider.enabled = false;
		Go.to(DoorObj.transform, 1.0f, 
		      new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z))
		      .onComplete(c => {
			ClearObj.collider.enabled = true;
		}));
	}

	/***** Jina RandomTalk *****/
	private void JinaRandomTalk() {
		// Gives 1, 2 or 3, since the upper bound is excluded.
		JinanTalkNum = UnityEngine.Random.Range(1, 4);
		BM.UpScreen("SerifuUp");
		if(JinanTalkNum == 1) {
			CM.CharaUpOn("Normal");
			Serifu.text = "あの風船一体なんなんだにゃ！";
		} else if(JinanTalkNum == 2) {
			CM.CharaUpOn("Normal");
			Serifu.text = "あんな風船見たことないにゃん。";
		} else if(JinanTalkNum == 3) {
			CM.CharaUpOn("Normal");
			Serifu.text =  "レア探偵メダルが欲しいにゃん〜。";
		}
	}

	/***** Bag Change *****/
	private void BagChange(int Num) {
		// Any value other than 0 or 1 changes nothing.
		if(Num == 0) {
			BagUpObj[0].SetActive(false);
			BagUpObj[1].SetActive(true);
		} else if(Num == 1) {
			BagUpObj[0].SetActive(true);
			BagUpObj[1].SetActive(false);
		}
	}

	/***** BackBtnAction *****/
	public void BackBtnAction() {
		SerifuCnt = 0;
	}

	/***** ItemUseFlg Off*****/
	public void ItemUseFlgOff(string SpriteName) {
		// Clears both watch flags, which stops BalloonBreak from popping.
		if(SpriteName == "st22_watch") {
			WatchUseFlg = false;
			WatchUpFlg = false;
		}
	}

	/***** SerifuChange *****/
	public void SerifuChange() {

	}

	/***** GoTween Alpha 0f *****/
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, Action cb) {
		float aTime = 0;
		while(aTime < sec) {
			aTime += Time.deltaTime / 2;
			// Alpha is sec - aTime, starting at sec rather than 1, e.g. sec = 2 starts at 2.
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
			yield return 0;
		}
		if(cb != null) {
			cb();
		}
		yield return 0;
	}

	/***** GoTween Alpha 255f *****/
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, Action cb) {
		float aTime = 0;
		while(aTime < sec) {
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		if(cb != null) {
			cb();
		}
		yield return 0;
	}
}
