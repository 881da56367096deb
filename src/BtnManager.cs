/*
 * Turns each touch in a scene of six rooms (Bg1 to Bg6) into game actions. Update casts a ray from
 * where the first touch starts and dispatches on the hit object's name to room moves, close-up
 * views, the three use-item slots, the menu and per-room gimmicks, and passes many events on to
 * the Manager and ItemManager objects by SendMessage. Awake looks up every scene object by name
 * and records the rest positions of the children of "Gimmic" and "GimmicItem"; close-ups move
 * those children to the centre and the back buttons return them. The current room is kept in
 * StageStat.Stage and mirrored in StagetState, which every move method re-reads after changing it.
 * UpScreenNameString and ItemUpScreenNameString name the open close-ups, an empty string meaning
 * none, and an item close-up can open on top of a normal one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Needs every object that Awake looks up by name to exist in the scene; GameObject.Find returns
/// null for a missing one, and that null throws when it is first used.
/// </summary>
public class BtnManager : MonoBehaviour {

	public string email = "None";
	public string subject;
	private string StorURL;	//ストアURL
	
	public GameObject ReviewPopUpObj;						//レビューポップ
	private int ReviewDispNum;
	
	/// <summary>
	/// Awake fills slots 0 to 5 and then reads the position of every slot, so each slot up to
	/// MaxNum must hold a room.
	/// </summary>
	private GameObject[]	StageSet = new GameObject[StageStat.Stage.MaxNum];	//ステージオブジェクト
	private GameObject		Manager;						//マネージャ
	private GameObject		ItemManager;					//アイテムマネージャ
	private GameObject		Door;							//ドアオブジェクト
	private UICamera		UiCamera;						//NGUIカメラ

	//ステージ状態	0 = Bg1
	//				1 = Bg2
	//				2 = Bg3
	//				3 = Bg4
	//				4 = Bg5
	//				5 = Bg6
	//				
	public	int StagetState;
	/// <summary>
	/// The room shown before the last move; StageMove sends that room to the position of the newly
	/// shown one.
	/// </summary>
	public	int PrevStageState;
	/// <summary>
	/// Starts at 1. UseItemFrame sends values 1 to 3 to SingleItemSelect and any other value to
	/// MultipleItemSelect.
	/// </summary>
	private int ItemSelectMode;								//アイテム選択モード
	/// <summary>
	/// The on-screen spot, taken from Bg1's starting local position. StageMove places whichever
	/// room is current here.
	/// </summary>
	private Vector3 TempCenterPos;							//センターの位置を保存

	/// <summary>
	/// UpScreen opens only while this is empty, and BackBtnOnMouseDown empties it again.
	/// </summary>
	public	string			UpScreenNameString;				//アップの名前を格納
	public	string			ItemUpScreenNameString;			//アイテムアップの名前を格納
	/// <summary>
	/// Index i is slot i+1, found as UseItemBox1..3 and UseItem1..3; ItemUseFocus[i] is the frame
	/// and UseItemSprite[i] the item in the same slot.
	/// </summary>
	private tk2dSprite[]	ItemUseFocus	= new tk2dSprite[3];//背景のスプライト
	private tk2dSprite[]	UseItemSprite	= new tk2dSprite[3];//使用用アイテムのスプライト
	private tk2dSprite		BgNameSprite;					//ステージ名を格納
	/// <summary>
	/// While true, all four move methods play their sound but leave the room unchanged.
	/// </summary>
	private bool	ScaleUp;								// 拡大してるか
	private bool	NumberInput;							// 数字が入力状態かのbool
	private bool	GoBtnPush;								// 移動ボタンが押せるかチェック
	/// <summary>
	/// While true, StageMove leaves room positions alone.
	/// </summary>
	private bool	slide_on_flag;
	/// <summary>
	/// Per slot: ItemPush means the slot is selected, and ItemUp means its item close-up has been
	/// opened. SingleItemSelect moves each slot through these states.
	/// </summary>
	private bool[]	ItemPush	= new bool[3];				// 使用アイテムボタンを押してるかのチェック
	private bool[]	ItemUp		= new bool[3];				// アイテムの確認をしてるかのチェック
	
	private ItemManager IM;															//ItemManager script格納用
	public		string	BackBtnStr;													//戻り置くボタンのストリング。
	public		string	ItemBackBtnStr;												//戻り置くボタンのストリング。
	
	private GameObject	UpscreenCloseBtn;											// 閉じるボタン
	private GameObject	ItemUpscreenCloseBtn;										// アイテム閉じるボタン
	private CharacterManager CM;													// キャラクターマネージャ

	private GameObject 		stage_gimmic;											//開けられるオブジェクト格納オブジェクト
	private GameObject[]	stage_gimmic_obj;										//開けられるオブジェクト格納配列
	/// <summary>
	/// Local positions of the rooms at Awake. Close-ups reuse index 0's x and y as the world
	/// position for the object being shown.
	/// </summary>
	private Vector3[]		StagePos;
	/// <summary>
	/// World positions of the Gimmic children at Awake, index-aligned with stage_gimmic_obj, used
	/// to put a close-up object back.
	/// </summary>
	private Vector3[]		gimmic_pos;												//開けられるオブジェクトの座標格納配列
	private	int				child_num;												//開けられるオブジェクトの総数
	
	private GameObject 		stage_item_gimmic;										//開けられるアイテムオブジェクト格納オブジェクト
	private GameObject[]	stage_item_gimmic_obj;									//開けられるアイテムオブジェクト格納配列
	/// <summary>
	/// Index-aligned with stage_item_gimmic_obj; ItemUpScreen and ItemBackBtnOnMouseDown restore
	/// item objects from here.
	/// </summary>
	private Vector3[]		gimmic_item_pos;										//開けられるアイテムオブジェクトの座標格納配列
	private	int				item_child_num;											//開けられるオブジェクトの総数
	
	/// <summary>
	/// Parsed from the scene name in Awake; a scene named "st18" gives 18.
	/// </summary>
	private int StageNum;															// ステージ数格納用
	private AdManager AM;
	//メニューUI用変数
	private GameObject		Menu;													//メニューオブジェクト格納用
	private GameObject		MenuStage;												//メニューオブジェクト格納用
	private GameObject		BtnClose;												//閉じるボタン格納用
	private tk2dSprite StageNumSprite;												// スプライト数値
	private tk2dSprite StageNameSprite;												// ステージ名前用
	private UILabel SerifuLabel;													// セリフラベル
	private UILabel SerifuItemLabel;												// セリフラベルアイテム用
	public UISprite BtnTapObj;														// ボタン矢印持つ
	public UISprite SerifuCloseBtn;													// セリフ閉じるボタン格納変数
	private UISprite[] Btn	= new UISprite[3];										//ボタンオブジェクト格納用UISprite
	
	//ギミック変数
	//Bg1
	GameObject	GimmicUpObj;														//ギミック格納オブジェクト

	//Bg2
	GameObject	Bg2_ShelfObj;														//棚オブジェクト
	/// <summary>
	/// True after the shelf has slid 100 units to the right. Each tap flips it.
	/// </summary>
	bool		Bg2ShelfFlg;														//棚のフラグ

	//Bg3
	GameObject  KakejikuCloseObj;													//掛け軸システムのCloseオブジェクト
	GameObject  KakejikuOpenObj;													//掛け軸システムのOpenオブジェクト

	//Bg6
	tk2dSprite[]	Bg6ShelfSprite		= new tk2dSprite[2];							//棚のスプライト
	bool		Bg6ShelfFlg;														//棚のフラグ

	/// <summary>
	/// 1 while the player is in Bg1 to Bg4, 0 in Bg5 or Bg6. It starts at 1 because Awake sets Bg1
	/// as the current room; UpMove and DownMove switch it.
	/// </summary>
	private int FloorNum = 1;

	// Use this for initialization
	void Awake ()
	{
		AM = GameObject.Find("Ad").GetComponent<AdManager> ();
		// Drops the first two characters of the scene name and parses the rest, so "st18" gives
		// 18; a remainder that is not an integer throws FormatException.
		StageNum = int.Parse(Application.loadedLevelName.Substring(2));
		Manager = GameObject.Find("Manager");
		ItemManager = GameObject.Find("ItemManager");
		IM = GameObject.Find("ItemManager").GetComponent<ItemManager>();
		Door = GameObject.Find("Door");
		CM = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		
		StageSet[0] = GameObject.Find("Bg1");
		StageSet[1] = GameObject.Find("Bg2");
		StageSet[2] = GameObject.Find("Bg3");
		StageSet[3] = GameObject.Find("Bg4");
		StageSet[4] = GameObject.Find("Bg5");
		StageSet[5] = GameObject.Find("Bg6");
		
		UiCamera = GameObject.Find("Camera").GetComponent<UICamera>();
		stage_gimmic = GameObject.Find("Gimmic");
		stage_item_gimmic = GameObject.Find("GimmicItem");
		
		UpscreenCloseBtn = GameObject.Find ("UpscreenCloseBtn");
		ItemUpscreenCloseBtn = GameObject.Find ("ItemUpscreenCloseBtn");
		
		// The child counts are read once here, so children added to either parent later are not
		// tracked.
		child_num = stage_gimmic.transform.childCount;
		item_child_num = stage_item_gimmic.transform.childCount;
		
		stage_gimmic_obj  = new GameObject[child_num]; 
		stage_item_gimmic_obj  = new GameObject[item_child_num]; 
		
		gimmic_pos = new Vector3[child_num];
		
		// stage_gimmic_obj[i] and gimmic_pos[i] refer to the same child, and that pairing is what
		// lets a close-up object be put back where it started.
		for(int i = 0; i < child_num; i++)
		{
			stage_gimmic_obj[i] = stage_gimmic.transform.GetChild(i).gameObject;	
			gimmic_pos[i] = stage_gimmic_obj[i].transform.position;
		}
		gimmic_item_pos = new Vector3[item_child_num];
		
		for(int j = 0; j < item_child_num; j++)
		{
			stage_item_gimmic_obj[j] = stage_item_gimmic.transform.GetChild(j).gameObject;	
			gimmic_item_pos[j] = stage_item_gimmic_obj[j].transform.position;
		}
		
		StagePos = new Vector3[StageSet.Length];
		for(int i = 0; i < StageSet.Length; i++)
		{
			StagePos[i] = StageSet[i].transform.localPosition;
		}
		
		
		
		// Bg1 starts at the centre, which matches setting Bg1 as the current room just below.
		TempCenterPos = StageSet[0].transform.localPosition;
		ItemSelectMode = 1;
		StageStat.Stage.SetStageState (StageStat.Stage.Bg1);
		// The field mirrors StageStat.Stage, and every move method re-reads it in the same way
		// after changing the shared state.
		StagetState = StageStat.Stage.GetStageState();
		for(int i = 0; i < ItemUseFocus.Length; i++)
		{
			// Builds the names UseItemBox1..3 and UseItem1..3 from the loop index.
			ItemUseFocus[i] = GameObject.Find("UseItemBox" + (i + 1).ToString()).GetComponent<tk2dSprite>();
			UseItemSprite[i] = GameObject.Find("UseItem" + (i + 1).ToString()).GetComponent<tk2dSprite>();
		}
		
		Menu = GameObject.Find("Menu");
		MenuStage = GameObject.Find("MenuStage");
		BtnClose = GameObject.Find("btn_close");
		StageNameSprite = GameObject.Find("StageName").GetComponent<tk2dSprite>();
		StageNumSprite = GameObject.Find("MenuStNum").GetComponent<tk2dSprite>();
		// The sprite name comes from the stage number, e.g. "menu_st_number_18" for stage 18.
		StageNumSprite.SetSprite("menu_st_number_"+StageNum);
		
		SerifuLabel = GameObject.Find("Serifu").GetComponent<UILabel>();
		SerifuItemLabel = GameObject.Find("SerifuItem").GetComponent<UILabel>();
		BtnTapObj = GameObject.Find("BtnTap").GetComponent<UISprite>();
		SerifuCloseBtn = GameObject.Find("SerifuCloseBtn").GetComponent<UISprite>();
		Btn[0] = GameObject.Find("BtnLeft").GetComponent<UISprite>();	
		Btn[1] = GameObject.Find("BtnRight").GetComponent<UISprite>();	
		Btn[2] = GameObject.Find("BtnReturn").GetComponent<UISprite>();	
		
		//ドラック用空オブジェクトを探して格納
		GimmicUpObj = GameObject.Find("Gimmic");

		//Bg2
		Bg2_ShelfObj = GameObject.Find ("Bg2_Shelf");

		//Bg3
		KakejikuCloseObj = GameObject.Find ("KakejikuClose");
		KakejikuOpenObj  = GameObject.Find ("KakejikuOpen");
		
		//Bg6ドアのスプライトオブジェクト格納
		Bg6ShelfSprite[0] = GameObject.Find ("Bg6_Shelf_DoorLeft").GetComponent<tk2dSprite>();
		Bg6ShelfSprite[1] = GameObject.Find ("Bg6_Shelf_DoorRight").GetComponent<tk2dSprite>();	
	}
	
	void Start ()
	{
		// GameObject.Find only finds active objects, so ActiveFalse hides the menu and close-up
		// widgets a moment after load, once Awake has already found them.
		Invoke("ActiveFalse",0.002f);	
	}
	
	void Update ()
	{
		// Only the first touch counts, and only in the frame it begins, so a held or moving finger
		// triggers nothing more.
		if(Input.touchCount!=0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
        		Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
        		RaycastHit hit;
        		// The ray has no length limit and hits only 3D colliders; every check below reads
        		// the name of the nearest one hit.
        		if (Physics.Raycast(ray,out hit,Mathf.Infinity))
				{
					// The item check below reads what follows "Item" as a number, so the item
					// close button is handled first and ends the tap.
					if(hit.transform.name == "ItemUpscreenCloseBtn")
					{
						ItemBackBtnOnMouseDown(ItemBackBtnStr);
						Manager.SendMessage("ItemBackBtnAction",SendMessageOptions.DontRequireReceiver);
						return;
					}
					// A hit on a Gimmic child opens its close-up. The name checks do not stop
					// here, so the same name is still passed on to UpScreenSerifu and
					// GimmicAction.
					for(int ii=0;ii<child_num;ii++)
					{
						if(hit.transform.name == stage_gimmic_obj[ii].name)
						{
							UpScreen(hit.transform.name);
						}
					}
					
					// A name like "Item12" sends ItemGet with 12. The length test keeps
					// Substring(0,4) from throwing on short names, and "UseItem1" fails the prefix
					// test.
					if(hit.transform.name.Length >= 5)
					{
						if(hit.transform.name.Substring(0,4) == "Item")
						{
							int ItemNum = int.Parse(hit.transform.name.Substring(4)); 
							ItemManager.SendMessage("ItemGet",ItemNum);	
						}
					}

					if(hit.transform.name == "BtnRight")
					{
						RightMove();
					}
					if(hit.transform.name == "BtnLeft")
					{
						LeftMove();
					}
					if(hit.transform.name == "BtnReturn")
					{
						DownMove();
					}
					if(hit.transform.name == "UpscreenCloseBtn")
					{
						BackBtnOnMouseDown(BackBtnStr);
						// Unlike the item close button, this call has no DontRequireReceiver, so
						// Unity logs an error if Manager has no BackBtnAction.
						Manager.SendMessage("BackBtnAction");
					}
					if(hit.transform.name == "BtnTap")
					{
						Manager.SendMessage("SerifuChange");
					}
					// k runs from 1 to 3 to match the UseItem names. The slot's selection state is
					// updated first, and then Manager's UseItem gets the name of the item sprite
					// shown in that slot.
					for(int k = 1; k <= UseItemSprite.Length; k++)
					{
						if(hit.transform.name == "UseItem" + k.ToString())
						{
							UseItemFrame(k);
							Manager.SendMessage("UseItem",UseItemSprite[k - 1].GetCurrentSpriteDef().name);
						}
					}
					if(hit.transform.name == "BtnMenu")
					{
						MenuOn();	
					}
					if(hit.transform.name == "btn_close")
					{
						MenuOff();
					}
					if(hit.transform.name == "Bg2_Shelf")
					{
						ShelfAction();
					}
					if(hit.transform.name == "KakejikuClose")
					{
						KakejikuAction(0);
					}
					if(hit.transform.name == "KakejikuOpen")
					{
						KakejikuAction(1);
					}
					if(hit.transform.name == "Bg6_Shelf")
					{
						Bg6ShelfAction();
					}
					if(hit.transform.name == "Bg3_Hole")
					{
						UpMove();
					}

					// Every hit name, buttons included, goes to UpScreenSerifu, which always
					// forwards it to Manager's GimmicAction.
					UpScreenSerifu(hit.transform.name);
				}
			}
		}
	}

	//Bg6棚システムプログラム
	void Bg6ShelfAction()
	{
		// Both door sprites always switch together, open or closed, following Bg6ShelfFlg.
		if(Bg6ShelfFlg == false)
		{
			for(int i = 0; i < Bg6ShelfSprite.Length; i++)
			{
				Bg6ShelfSprite[i].SetSprite("bg6_shelf_open");
			}
			Bg6ShelfFlg = true;
		}
		else if(Bg6ShelfFlg == true)
		{
			for(int i = 0; i < Bg6ShelfSprite.Length; i++)
			{
				Bg6ShelfSprite[i].SetSprite("bg6_shelf_close");
			}
			Bg6ShelfFlg = false;
		}
	}

	//掛け軸システムプログラム
	void KakejikuAction(int Num)
	{
		AudioController.Play ("部屋１_掛け軸あけしめ");
		// 0 shows the open scroll and turns off the closed scroll's collider so later taps reach
		// the open one. 1 reverses both. Any other value only plays the sound.
		if(Num == 0)
		{
			KakejikuCloseObj.collider.enabled = false;
			KakejikuOpenObj.SetActive(true);
		}
		else if(Num == 1)
		{
			KakejikuOpenObj.SetActive(false);
			KakejikuCloseObj.collider.enabled = true;
		}
		
	
	}
	//棚システムプログラム
	void ShelfAction()
	{
		
		if(Bg2ShelfFlg == false)
		{
			AudioController.Play ("部屋２_棚あけしめ");
			// The collider stays off during the 1-second slide and comes back on in onComplete, so
			// taps during the tween are ignored. The new x is computed from the current x plus or
			// minus 100, and the flag flips at once.
			Bg2_ShelfObj.collider.enabled = false;
			Go.to(Bg2_ShelfObj.transform,1.0f,new GoTweenConfig().localPosition(new Vector3(Bg2_ShelfObj.transform.localPosition.x + 100,Bg2_ShelfObj.transform.localPosition.y,Bg2_ShelfObj.transform.localPosition.z),false).onComplete(c => {Bg2_ShelfObj.collider.enabled = true; }));	
			Bg2ShelfFlg = true;
		}
		else if(Bg2ShelfFlg == true)
		{
			AudioController.Play ("部屋２_棚あけしめ");
			Bg2_ShelfObj.collider.enabled = false;
			Go.to(Bg2_ShelfObj.transform,1.0f,new GoTweenConfig().localPosition(new Vector3(Bg2_ShelfObj.transform.localPosition.x - 100,Bg2_ShelfObj.transform.localPosition.y,Bg2_ShelfObj.transform.localPosition.z),false).onComplete(c => {Bg2_ShelfObj.collider.enabled = true; }));	
			Bg2ShelfFlg = false;
		}
	}


	/// <summary>
	/// A coroutine that fades a sprite out. With sec of 0 or less the loop never runs, so the alpha
	/// is left as it was and the callback fires at once.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0f;
		
		while (aTime < sec)
		{
			aTime += Time.deltaTime / 2;
			
			// Alpha runs from 1 to 0 for any sec. Time advances at half rate, so the fade lasts
			// 2 × sec seconds.
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f - aTime / sec);
			
			yield return 0;
		}
		
		// The callback runs after the last frame of the fade.
		if(cb != null)
			cb();
		
		yield return 0;
	}
	
	/// <summary>
	/// Fades a sprite in, the mirror of GoAlpha0, also over 2 × sec seconds. With sec 0.5 and 60
	/// fps, aTime grows by about 0.0083 per frame and reaches 0.5 after about 60 frames.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
	{
		float aTime = 0f;
		while (aTime < sec)
		{
			aTime += Time.deltaTime / 2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		
		if(cb != null)
			cb();
		
		yield return 0;
	}
	//拡大プログラム
	void ScaleUpStat (bool stat)
	{
	}
	//右移動プログラム
	public void RightMove ()
	{
		// The sound plays even when ScaleUp blocks the move.
		AudioController.Play ("UI_矢印");
		
		// On floor 0 the two rooms just swap, so right and left do the same thing there. Btn[2] is
		// hidden in Bg6 and shown in Bg5.
		if(FloorNum == 0)
		{
			if(ScaleUp == false)
			{
				PrevStageState = StageStat.Stage.GetStageState();
				
				if (StagetState == StageStat.Stage.Bg5) {
					Btn [2].gameObject.SetActive (false);
					StageStat.Stage.SetStageState (StageStat.Stage.Bg6);
					StageNameSprite.SetSprite ("UI_room_name_6");
				} else if (StagetState == StageStat.Stage.Bg6) {
					Btn [2].gameObject.SetActive (true);
					StageStat.Stage.SetStageState (StageStat.Stage.Bg5);
					StageNameSprite.SetSprite ("UI_room_name_5");
				}
				// StageMove reads StagetState as the room to show, so it must be refreshed before
				// the call.
				StagetState = StageStat.Stage.GetStageState ();
				StageMove (PrevStageState);
			}
		}
		else if(FloorNum == 1)
		{
			if(ScaleUp == false)
			{
				PrevStageState = StageStat.Stage.GetStageState();
				
				// On floor 1 a right move cycles Bg1→Bg4→Bg3→Bg2→Bg1; LeftMove goes the other way
				// round.
				if (StagetState == StageStat.Stage.Bg1) {
					StageStat.Stage.SetStageState (StageStat.Stage.Bg4);
					StageNameSprite.SetSprite ("UI_room_name_4");
				} else if (StagetState == StageStat.Stage.Bg2) {
					StageStat.Stage.SetStageState (StageStat.Stage.Bg1);
					StageNameSprite.SetSprite ("UI_room_name_1");
				} else if (StagetState == StageStat.Stage.Bg3) {
					StageStat.Stage.SetStageState (StageStat.Stage.Bg2);
					StageNameSprite.SetSprite ("UI_room_name_2");
				} else if (StagetState == StageStat.Stage.Bg4) {
					StageStat.Stage.SetStageState (StageStat.Stage.Bg3);
					StageNameSprite.SetSprite ("UI_room_name_3");
				}
				StagetState = StageStat.Stage.GetStageState ();
				StageMove (PrevStageState);	
			}
		
		}
	}
	//左移動プログラム
	public void LeftMove ()
	{
		AudioController.Play ("UI_矢印");
		if(FloorNum == 0)
		{
			if(ScaleUp == false)
			{
				PrevStageState = StageStat.Stage.GetStageState();
				
				if (StagetState == StageStat.Stage.Bg5) {
					Btn [2].gameObject.SetActive (false);
					StageStat.Stage.SetStageState (StageStat.Stage.Bg6);
					StageNameSprite.SetSprite ("UI_room_name_6");
				} else if (StagetState == StageStat.Stage.Bg6) {
					Btn [2].gameObject.SetActive (true);
					StageStat.Stage.SetStageState (StageStat.Stage.Bg5);
					StageNameSprite.SetSprite ("UI_room_name_5");
				}
				StagetState = StageStat.Stage.GetStageState ();
				StageMove (PrevStageState);	
			}
		}
		else if(FloorNum == 1)
		{
			if(ScaleUp == false)
			{
				PrevStageState = StageStat.Stage.GetStageState();
				
				// A left move on floor 1 cycles Bg1→Bg2→Bg3→Bg4→Bg1.
				if (StagetState == StageStat.Stage.Bg1) {
					StageStat.Stage.SetStageState (StageStat.Stage.Bg2);
					StageNameSprite.SetSprite ("UI_room_name_2");				
				} else if (StagetState == StageStat.Stage.Bg2) {
					StageStat.Stage.SetStageState (StageStat.Stage.Bg3);
					StageNameSprite.SetSprite ("UI_room_name_3");
				} else if (StagetState == StageStat.Stage.Bg3) {
					StageStat.Stage.SetStageState (StageStat.Stage.Bg4);
					StageNameSprite.SetSprite ("UI_room_name_4");
				} else if (StagetState == StageStat.Stage.Bg4) {
					StageStat.Stage.SetStageState (StageStat.Stage.Bg1);
					StageNameSprite.SetSprite ("UI_room_name_1");
				}
				StagetState = StageStat.Stage.GetStageState ();
				StageMove (PrevStageState);	
		
		}
		}
	}
	//下移動プログラム
	public void DownMove ()
	{
		AudioController.Play ("UI_矢印");
		if(ScaleUp == false)
		{
			PrevStageState = StageStat.Stage.GetStageState();
			
			// Only Bg5 leads down, to Bg3 on floor 1. In any other room the state is unchanged and
			// StageMove, called with the same room as before and after, leaves it at the centre.
			if(StagetState == StageStat.Stage.Bg5) {
				Btn[2].gameObject.SetActive(false);
				StageStat.Stage.SetStageState (StageStat.Stage.Bg3);
				StageNameSprite.SetSprite("UI_room_name_3");
				FloorNum = 1;
			}
			StagetState = StageStat.Stage.GetStageState();
			StageMove(PrevStageState);
		}
	}
	//上移動プログラム
	public void UpMove()
	{
		AudioController.Play ("UI_矢印");
		if(ScaleUp == false)
		{
			PrevStageState = StageStat.Stage.GetStageState();
			
			// Called from a tap on Bg3_Hole. Only Bg3 leads up, to Bg5 on floor 0, where the
			// return button is shown.
			if(StagetState == StageStat.Stage.Bg3) {
				Btn[2].gameObject.SetActive(true);
				StageStat.Stage.SetStageState (StageStat.Stage.Bg5);
				StageNameSprite.SetSprite("UI_room_name_5");
				FloorNum = 0;
			}
			StagetState = StageStat.Stage.GetStageState();
			StageMove(PrevStageState);
		}
	}
	//ステージチェンジプログラム
	void StageMove(int prevstage)
	{
		// Swaps two rooms: the old room takes the new room's position and the new room goes to the
		// centre. With Bg1 at the centre and Bg2 at P2, moving to Bg2 puts Bg1 at P2 and Bg2 at
		// the centre, so rooms trade places over time while StagePos keeps the Awake values.
		if(slide_on_flag == false)
		{
			StageSet[prevstage].transform.localPosition = StageSet[StagetState].transform.localPosition;
		
			
			StageSet[StagetState].transform.localPosition = TempCenterPos;
		}
	}
	//使用アイテム選択変更プログラム
	void SelectMode(int SelectMode)
	{
		ItemSelectMode = SelectMode;
		
	}
	//使用アイテムフレーム選択パターン変更プログラム
	void UseItemFrame(int ItemFrame)
	{
		// All three numbered modes choose single selection. Any other mode reaches
		// MultipleItemSelect, whose body is empty, so a tap then only reaches Manager's UseItem.
		switch(ItemSelectMode)
		{
		case 1: //状況に合わせて変更する1：単数アイテムセレクト
			SingleItemSelect(ItemFrame);
			break;
		case 2: //状況に合わせて変更する2：単数アイテムセレクト
			SingleItemSelect(ItemFrame);
			break;
		case 3: //状況に合わせて変更する3：単数アイテムセレクト
			SingleItemSelect(ItemFrame);
			break;
		default: //状況に合わせて変更する？：複数アイテムセレクト
			MultipleItemSelect(ItemFrame);
			break;
		}
	}
	//複数アイテムの選択プログラム
	void MultipleItemSelect(int ItemFrame)
	{
	}
	
	void SingleItemSelect(int ItemFrame)
	{
		// ItemFrame is 1 to 3. Tapping slot 2 three times sets ItemPush[1] on the first tap, opens
		// its item close-up and sets ItemUp[1] on the second, and clears both flags on the third.
		if(ItemPush[ItemFrame - 1] == false)
		{
			AudioController.Play ("アイテムユーズ_オン");
			// Any other slot showing the pushed frame is cleared and Manager gets ItemUseFlgOff
			// with that slot's item name, so only one slot stays selected.
			for(int i =0; i < ItemUseFocus.Length; i++)
			{
				if(ItemUseFocus[i].GetCurrentSpriteDef().name == "UI_item_box_push"
				   && i!= ItemFrame-1)
				{
					ItemUseFocus[i].SetSprite ("UI_item_box_normal");
					ItemPush[i] = false;
					ItemUp[i] = false;
					Manager.SendMessage("ItemUseFlgOff",UseItemSprite[i].GetCurrentSpriteDef().name);
				}
			}
			ItemUseFocus[ItemFrame -1].SetSprite ("UI_item_box_push");
			
			ItemPush[ItemFrame - 1] = true;
		}
		else if(ItemPush[0] == true && ItemUp[0] == false||
		   ItemPush[1] == true && ItemUp[1] == false||
		   ItemPush[2] == true && ItemUp[2] == false)
		{
			// The name of the slot's current item sprite is used both as the close-up name and, in
			// ItemUpScreen, as the dialogue key.
			string itemName = UseItemSprite[ItemFrame - 1].GetCurrentSpriteDef().name;
			ItemUpScreen(itemName);
			for(int i =0; i < ItemUseFocus.Length; i++)
			{
				if(ItemUseFocus[i].GetCurrentSpriteDef().name == "UI_item_box_push"
				   && i!= ItemFrame-1)
				{
					ItemUseFocus[i].SetSprite ("UI_item_box_normal");
					ItemPush[i] = false;
					ItemUp[i] = false;
					Manager.SendMessage("ItemUseFlgOff",UseItemSprite[i].GetCurrentSpriteDef().name);
				}
			}
			ItemUseFocus[ItemFrame - 1].SetSprite ("UI_item_box_push");
			ItemUp[ItemFrame - 1] = true;
			ItemPush[ItemFrame - 1] = true;
		
		}
		else if( ItemPush[0] == true &&ItemUp[0] == true||
		   ItemPush[1] == true &&ItemUp[1] == true||
		   ItemPush[2] == true &&ItemUp[2] == true)
		{
			AudioController.Play ("アイテムユーズ_オフ");
			ItemUseFocus[ItemFrame - 1].SetSprite ("UI_item_box_normal");
			ItemPush[ItemFrame - 1] = false;
			ItemUp[ItemFrame - 1] = false;
			// Every slot that shows the normal frame and has a visible item gets its collider back
			// and its flags cleared.
			for(int i =0; i < ItemUseFocus.Length; i++)
			{
				if(ItemUseFocus[i].GetCurrentSpriteDef().name == "UI_item_box_normal"  &&  UseItemSprite[i].renderer.enabled == true)
				{
					UseItemSprite[i].collider.enabled = true;
					ItemPush[i] = false;
					ItemUp[i] = false;
				}
			}
			
		}
	}
	//使用アイテム選択済み印変更プログラム
	void FrameChange(int ItemFrame)
	{
		// The slot is cleared and its collider turned off, but the loop below turns it back on if
		// the item renderer is still enabled. So the collider stays off only for a slot whose item
		// is hidden.
		if(ItemUseFocus[ItemFrame - 1].GetCurrentSpriteDef().name == "UI_item_box_push"){
			ItemUseFocus[ItemFrame - 1].SetSprite ("UI_item_box_normal");
			ItemPush[ItemFrame - 1] = false;
			ItemUp[ItemFrame - 1] = false;
			UseItemSprite[ItemFrame - 1].collider.enabled = false;
		}
		for(int i =0; i < ItemUseFocus.Length; i++)
		{
			if(ItemUseFocus[i].GetCurrentSpriteDef().name == "UI_item_box_normal"  &&  UseItemSprite[i].renderer.enabled == true)
			{
				UseItemSprite[i].collider.enabled = true;
				ItemPush[i] = false;
				ItemUp[i] = false;
			}
		}
		
		
	}
	
	//アイテムゲッット！！の処理をするプログラムヽ(・∀・)ノ
	void ItemGetCheck()
	{
		
		
		// While any visible slot is selected, the colliders of all other visible slots are turned
		// off so only the selected one can be tapped. SingleItemSelect and FrameChange turn them
		// back on.
		for(int i =0; i < ItemUseFocus.Length; i++)
		{
			if(ItemUseFocus[i].GetCurrentSpriteDef().name == "UI_item_box_push" &&
			   UseItemSprite[i].renderer.enabled == true)
			{
				for(int j =0; j < ItemUseFocus.Length; j++)
				{
					if(ItemUseFocus[j].GetCurrentSpriteDef().name == "UI_item_box_normal"  &&  UseItemSprite[j].renderer.enabled == true)
					{
						UseItemSprite[j].collider.enabled = false;
					}
				}
				
			}
		}
	}
	
	//アップ画面プログラム
	public void UpScreen(string UpScreenName)
	{
		// Only one normal close-up opens at a time, so a gimmick tap while one is open does
		// nothing here. Banner 1 is swapped for banner 2.
		if(UpScreenNameString == string.Empty)
		{
			AM.AdHideBanner();
			AM.AdShowBanner2();
			
			AudioController.Play ("アップ画面");
			UpscreenCloseBtn.SetActive(true);
			UpscreenCloseBtn.collider.enabled = true;
			UpScreenNameString = UpScreenName;
			BackBtnStr = UpScreenName;
			Btn[0].gameObject.SetActive(false);
			Btn[1].gameObject.SetActive(false);
			// Btn[2] is only shown in Bg5, so only there does it need hiding.
			if(StagetState == StageStat.Stage.Bg5) {
				Btn[2].gameObject.SetActive(false);
			}
			CM.SerifuFrameObj.SetActive(true);
			CM.SerifuLabel.enabled = true;
			CM.SerifuItemLabel.enabled = false;
			ScaleUpStat(false);
			// The matching Gimmic child moves to the centre's x and y but keeps its own z. If no
			// child has this name, nothing moves, but the state and buttons are still set.
			for(int i=0;i<stage_gimmic_obj.Length;i++)
			{
				if(UpScreenName==stage_gimmic_obj[i].name)
				{
					stage_gimmic_obj[i].transform.position = new Vector3(StagePos[0].x,StagePos[0].y,gimmic_pos[i].z);
					break;
				}
			}
			
		}
	}
	//アイテム利用のアップ画面プログラム
	public void ItemUpScreen(string UpScreenName)
	{
		// The first branch opens an item close-up on its own. The second opens one on top of an
		// open normal close-up.
		if(UpScreenNameString == string.Empty) { // BackBTNストリング判定します。
			AM.AdHideBanner();
			AM.AdShowBanner2();
			AudioController.Play ("アップ画面");
			// Any item object already shown is first returned to its rest position, so only one
			// item close-up is on screen.
			if(ItemUpScreenNameString != string.Empty)
			{
				for(int j=0;j<stage_item_gimmic_obj.Length;j++)
				{
					if(ItemUpScreenNameString==stage_item_gimmic_obj[j].name)
					{
						stage_item_gimmic_obj[j].transform.position = gimmic_item_pos[j];
						ItemUpScreenNameString = string.Empty;
						break;
					}
				}
			}
			ItemUpscreenCloseBtn.SetActive(true);
			ItemUpscreenCloseBtn.collider.enabled = true;
			ItemUpScreenNameString = UpScreenName;
			ItemBackBtnStr = UpScreenName;
			Btn[0].gameObject.SetActive(false);
			Btn[1].gameObject.SetActive(false);
			if(StagetState == StageStat.Stage.Bg5) {
				Btn[2].gameObject.SetActive(false);
			}
		    CM.SerifuFrameObj.SetActive(true);
			CM.SerifuChange(UpScreenName);
			CM.SerifuLabel.enabled = false;
			CM.SerifuItemLabel.enabled = true;
			ScaleUpStat(false);
			for(int j=0;j<stage_item_gimmic_obj.Length;j++)
			{
				if(ItemUpScreenNameString==stage_item_gimmic_obj[j].name)
				{
					stage_item_gimmic_obj[j].transform.position = new Vector3(StagePos[0].x,StagePos[0].y,gimmic_item_pos[j].z);
					break;
				}
			}
			
			
		} else if(UpScreenNameString != string.Empty) {
			AudioController.Play("アップ画面");
			if(ItemUpScreenNameString != string.Empty)
			{	
				for(int j=0;j<stage_item_gimmic_obj.Length;j++){
					if(ItemUpScreenNameString==stage_item_gimmic_obj[j].name)
					{
						stage_item_gimmic_obj[j].transform.position = gimmic_item_pos[j];
						ItemUpScreenNameString = string.Empty;
						
						break;
					}
				}
			}
			
			ItemUpscreenCloseBtn.SetActive(true);
			ItemUpscreenCloseBtn.collider.enabled = true;
			UpscreenCloseBtn.SetActive(false);
			ItemUpScreenNameString = UpScreenName;
			ItemBackBtnStr = UpScreenName;
			Btn[0].gameObject.SetActive(false);
			Btn[1].gameObject.SetActive(false);
			if(StagetState == StageStat.Stage.Bg5) {
				Btn[2].gameObject.SetActive(false);
			}
			CM.SerifuChange(UpScreenName);
			CM.SerifuLabel.enabled = false;
			CM.SerifuItemLabel.enabled = true;
			CM.ItemUpCharaChange();
			// The normal close-up's object, a Gimmic child found by name, is hidden so the item
			// view shows over it; ItemBackBtnOnMouseDown shows it again.
			GimmicUpObj.transform.FindChild(UpScreenNameString).gameObject.SetActive(false);
			// The tap arrow and the next-line marker are disabled rather than deactivated, so the
			// activeSelf test below still finds the arrow and can turn it back on.
			if(BtnTapObj.gameObject.activeSelf )
			{
				BtnTapObj.enabled = false;
				CM.SerifuNextObj.enabled = false;
			}
			ScaleUpStat(false);
			for(int j=0;j<stage_item_gimmic_obj.Length;j++)
			{
				if(ItemUpScreenNameString==stage_item_gimmic_obj[j].name)
				{
					stage_item_gimmic_obj[j].transform.position = new Vector3(StagePos[0].x,StagePos[0].y,gimmic_item_pos[j].z);
					break;
				}
			}	
		}
	}
	//戻るボタンのプログラム
	public void BackBtnOnMouseDown(string BackBtnName)
	{ 		
		// Reverses UpScreen: banner 2 is swapped back to banner 1, the dialogue is closed and the
		// room arrows return.
		AM.AdHideBanner2();
		AM.AdShowBanner();
		ScaleUpStat(true);
		AudioController.Play("タップ・閉じるbtn");
		CM.SerifuOff();
		Btn[0].gameObject.SetActive(true);
		Btn[1].gameObject.SetActive(true);
		if(StagetState == StageStat.Stage.Bg5) {
			Btn[2].gameObject.SetActive(true);
		}
		UpscreenCloseBtn.SetActive(false);
		CM.SerifuLabel.enabled = false;
		for(int i=0;i<stage_gimmic_obj.Length;i++){
			if(BackBtnName==stage_gimmic_obj[i].name){
				// The named child goes back to the world position recorded in Awake, and clearing
				// the name lets UpScreen open again.
				stage_gimmic_obj[i].transform.position= gimmic_pos[i];
				UpScreenNameString= string.Empty;
				break;
			}
		}
	}
	//アイテム使用アップ画面戻るボタンのプログラム
	public void ItemBackBtnOnMouseDown(string BackBtnName)
	{ 
		// The two branches match those of ItemUpScreen. Without a normal close-up the room view
		// comes back, banners included.
		if(UpScreenNameString == string.Empty){
			AM.AdHideBanner2();
			AM.AdShowBanner();
			ScaleUpStat(true);
			AudioController.Play("タップ・閉じるbtn");
			CM.SerifuOff();
			Btn[0].gameObject.SetActive(true);
			Btn[1].gameObject.SetActive(true);
			if(StagetState == StageStat.Stage.Bg5) {
				Btn[2].gameObject.SetActive(true);
			}
			ItemUpscreenCloseBtn.SetActive(false);
			
			for(int j=0;j<stage_item_gimmic_obj.Length;j++){
				if(BackBtnName==stage_item_gimmic_obj[j].name){
					stage_item_gimmic_obj[j].transform.position= gimmic_item_pos[j];
					ItemUpScreenNameString=string.Empty;
					CM.SerifuLabel.enabled = false;
					CM.SerifuItemLabel.enabled = false;
					break;
				}
			}
		} else if(UpScreenNameString != string.Empty){
			ScaleUpStat(true);
			AudioController.Play("タップ・閉じるbtn");
			ItemUpscreenCloseBtn.SetActive(false);
			UpscreenCloseBtn.SetActive(true);
			CM.SerifuItemLabel.enabled = false;
			CM.SerifuLabel.enabled = true;
			CM.ItemBackCharaChange();
			GimmicUpObj.transform.FindChild(UpScreenNameString).gameObject.SetActive(true);
			if(BtnTapObj.gameObject.activeSelf )
			{
				BtnTapObj.enabled = true;
				CM.SerifuNextObj.enabled = true;
			}
			for(int j=0;j<stage_item_gimmic_obj.Length;j++){
				if(BackBtnName==stage_item_gimmic_obj[j].name){
					stage_item_gimmic_obj[j].transform.position= gimmic_item_pos[j];
					ItemUpScreenNameString=string.Empty;
					break;
				}
			}
		}
	}

	//メニューボタンをオンにするプログラム
	void MenuOn()
	{
		AudioController.Play("btn_メニュー_開く");
		
		// Only the left and right arrows are hidden; all banners and the icon give way to the big
		// banner.
		Btn[0].gameObject.SetActive(false);
		Btn[1].gameObject.SetActive(false);
		AM.AdShowBigBanner();
		AM.AdHideBanner();
		AM.AdHideBanner2();
		AM.AdHideIcon();
		Menu.SetActive(true);
		MenuStage.SetActive(true);
		BtnClose.SetActive(true);
	}
	//メニューボタンをオフにするプログラム
	void MenuOff()
	{
		AudioController.Play("btn_メニュー_閉じる");
	
		// An open close-up keeps its arrows hidden and gets its own banner back.
		bool RoomView = UpScreenNameString == string.Empty && ItemUpScreenNameString == string.Empty;
		Btn[0].gameObject.SetActive(RoomView);
		Btn[1].gameObject.SetActive(RoomView);
		AM.AdHideBigBanner();
		if(RoomView){ AM.AdShowBanner(); }else{ AM.AdShowBanner2(); }
		AM.AdShowIcon();
		Menu.SetActive(false);
		MenuStage.SetActive(false);
		BtnClose.SetActive(false);
	}
	
	
	//UpScreenのキャラクターセリフのプログラム
	void UpScreenSerifu(string Name)
	{
		// Three names open a close-up named "SerifuUp" with a character pose and a line of
		// dialogue. Any other name only reaches GimmicAction below.
		switch(Name)
		{
				//Bg2
			case "Bg2_Shouji":
				UpScreen("SerifuUp");
				// The pose and the text change even when UpScreen did nothing because a close-up
				// was already open.
				CM.CharaUpOn("Normal");
				SerifuLabel.text = "こんな障子があるにゃんて\n結構いい部屋だにゃん。";
				break;
				
			case "Bg3_Door":
				UpScreen ("SerifuUp");
				CM.CharaUpOn("Trouble");
				SerifuLabel.text = "開かないにゃん・・・。";
				break;
			case "Bg4_Door":
				UpScreen ("SerifuUp");
				CM.CharaUpOn("Trouble");
			// The Bg4 door line depends on the scene: st18 and st22 have their own text, and every
			// other stage uses the default.
			if(Application.loadedLevelName == "st18")
			{
				SerifuLabel.text = "火があつくてドアは\n開けられないにゃん！\n見たら分かるにゃん！";
			}
			else if(Application.loadedLevelName == "st22")
			{
				SerifuLabel.text = "トゲトゲ風船が痛くて\n通れないにゃん！";
			}
			else
			{
				SerifuLabel.text = "ドアが開かないにゃん。";
			}
				break;
				
			default:
				break;
		}
		
		// Sent for every tapped name, matched or not, and without DontRequireReceiver, so Manager
		// needs a GimmicAction.
		Manager.SendMessage ("GimmicAction",Name);
	}
	//メニューやその他のオブジェクトを隠すプログラム
	void ActiveFalse ()
	{ 
		// These widgets start hidden. Btn[2] is hidden too because the starting room, Bg1, has no
		// way down.
		Menu.SetActive(false);
		MenuStage.SetActive(false);
		UpscreenCloseBtn.SetActive(false);
		ItemUpscreenCloseBtn.SetActive(false);
		BtnClose.SetActive(false);
		BtnTapObj.gameObject.SetActive(false);
		Btn[2].gameObject.SetActive(false);
		SerifuCloseBtn.gameObject.SetActive(false);
	}
}
