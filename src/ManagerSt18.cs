/*
 * Runs one room's puzzle. UseItem gets an item sprite name and steps that item's selection flags,
 * and GimmicAction gets a tapped object's name and sends it to the matching handler. Handlers
 * check the selection flags, use up the item through ItemManager, and update dialogue, sprites and
 * colliders. The sliding doors let the lake be tapped, the lake turns the tab into the water tab,
 * and the water tab puts out the fire. Putting out the fire renames the door so it slides open,
 * and the end of that slide enables ClearObj's collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt18 : MonoBehaviour {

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

	/// <summary>
	/// Each item has an Up and a Use flag that UseItem steps through; handlers treat either flag as
	/// meaning the item is selected.
	/// </summary>
	private bool ArrowUseFlg;
	private bool ArrowUpFlg;

	private bool TabUseFlg;
	private bool TabUpFlg;

	private bool WaterTabUseFlg;
	private bool WaterTabUpFlg;

	public GameObject FireObj;
	public tk2dSprite WoodSprite;
	public GameObject DoorObj;

	private bool ShelfFlg;
	public GameObject Item1Obj;

	public GameObject[] EngawaDoorObj;
	public GameObject LakeObj;

	public GameObject HazureObj;
	public GameObject AtariObj;
	public Animation Item2Anime;
	public Animation TargetAnime;


	void Start () {

	}

	
	/// <summary>
	/// Steps the named item through three states: none, Up only, then Up and Use, then back to
	/// none. Example: three calls with "st18_tab" go from (false,false) to Up set, then both set,
	/// then both cleared. Use without Up is never produced here, and unknown names change nothing.
	/// </summary>
	void UseItem(string SpriteName){

			if(SpriteName == "st18_arrow_1"){
					if(!ArrowUseFlg && !ArrowUpFlg){
							ArrowUpFlg = true;

                    }else if(!ArrowUseFlg && ArrowUpFlg){
							ArrowUseFlg = true;
                    }else if(ArrowUseFlg && ArrowUpFlg){
							ArrowUseFlg = false;
							ArrowUpFlg = false;
                    }
           }

			if(SpriteName == "st18_tab"){
					if(!TabUseFlg && !TabUpFlg){
							TabUpFlg = true;

                    }else if(!TabUseFlg && TabUpFlg){
							TabUseFlg = true;
                    }else if(TabUseFlg && TabUpFlg){
							TabUseFlg = false;
							TabUpFlg = false;
                    }
           }

			if(SpriteName == "st18_tab_water"){
					if(!WaterTabUseFlg && !WaterTabUpFlg){
						   WaterTabUpFlg = true;

                    }else if(!WaterTabUseFlg && WaterTabUpFlg){
						   WaterTabUseFlg = true;
                    }else if(WaterTabUseFlg && WaterTabUpFlg){
						   WaterTabUseFlg = false;
						   WaterTabUpFlg = false;
                    }
            }
	}

	/// <summary>
	/// Every name is compared in turn, but the names differ, so at most one handler runs; an
	/// unmatched name does nothing.
	/// </summary>
	void GimmicAction(string GimmicName){

            if(GimmicName == "JinanBase"){
					JinaRandomTalk(); 
            }

			if(GimmicName == "DoorOpen"){
					DoorOpenAction();
            }

			if(GimmicName == "Bg2_Shelf"){
					ShelfOpenAction();
            }

            // Either sliding door panel opens both panels.
            if(GimmicName == "Bg5_DoorLeft"){
					EngawaDoorOpenAction();
            }	

            if(GimmicName == "Bg5_DoorRight"){
					EngawaDoorOpenAction();
            }	

			if(GimmicName == "Target"){
					StartCoroutine(TargetAction());
            }

			if(GimmicName == "Hazure"){
					IM.ItemGet(3);
					HazureObj.SetActive(false);
					TargetAnime.Play();
					BM.ItemUpScreen("st18_arrow_1");
            }

			if(GimmicName == "Item1"){
					BM.ItemUpScreen("st18_arrow_1");
            }	

			if(GimmicName == "Item2"){
					BM.ItemUpScreen("st18_tab");
            }

			if(GimmicName == "Item4"){
					BM.ItemUpScreen("st18_tab_water");
            }

            if(GimmicName == "Lake"){
                WaterGet();
            }

            if(GimmicName == "Fire"){
					FireAction();
            }
	}

	/// <summary>
	/// Puts out the fire only if the water tab is selected in either state. That clears both flags
	/// and the tab's view, then renames DoorObj to DoorOpen, the name GimmicAction routes to
	/// DoorOpenAction. Without the water tab only the alarmed line shows and the fire stays.
	/// </summary>
	void FireAction(){

			if(WaterTabUseFlg||WaterTabUpFlg){
					WaterTabUseFlg = false;
					WaterTabUpFlg = false;
					IM.UseItemViewDisable("st18_tab_water");
					FireObj.SetActive(false);
					BM.UpScreen("SerifuUp");
					CM.CharaUpOn("Normal");
					DoorObj.transform.name = "DoorOpen";
					WoodSprite.renderer.enabled = true;
					Serifu.text = "消えて良かったにゃん。\nダーツで遊んでて\n火のことを忘れてたにゃん・・・。";
            }else{
					BM.UpScreen("SerifuUp");
					CM.CharaUpOn("Trouble");
					Serifu.text = "燃えてるにゃん！！\n大変だにゃん！\n畳が焦げたら弁償しないといけないかもしれないにゃん！";
            }
	}

	/// <summary>
	/// Needs the tab selected. The tab is used up, item 4 is granted and the water tab is shown,
	/// which FireAction then needs. Tapping the lake without the tab does nothing.
	/// </summary>
	void WaterGet(){

            if(TabUseFlg||TabUpFlg){
					TabUseFlg = false;
					TabUpFlg = false;
					IM.UseItemViewDisable("st18_tab");
					IM.ItemGet(4);
					BM.ItemUpScreen("st18_tab_water");
            }

	}

	/// <summary>
	/// Runs as a coroutine so the hit sequence can pause. With the arrow selected, the arrow is
	/// used up, the target animation stops and the hit marker shows. Item2Anime plays 0.5 s later,
	/// and the sound follows 1 s after that.
	/// </summary>
	IEnumerator TargetAction(){
			if(ArrowUseFlg || ArrowUpFlg){
					ArrowUseFlg = false;
					ArrowUpFlg = false;
					IM.UseItemViewDisable("st18_arrow_1");

					int RandomNum = Random.Range(1, 2);
					TargetAnime.Stop();

					if(RandomNum == 1){
							AtariObj.SetActive(true);
							yield return new WaitForSeconds(0.5f);
							Item2Anime.Play();
							yield return new WaitForSeconds(1.0f);
							AudioController.Play("st18_金だらい");
                    }else if(RandomNum == 2){
							HazureObj.SetActive(true);
                    }
            }
	}

	/// <summary>
	/// The two panels move apart by 200 local units each, measured from where they are when called:
	/// a left panel at x = 50 ends at -150 and a right one at 50 ends at 250. The lake's collider
	/// comes on only when the left panel's 1-second tween completes.
	/// </summary>
	void EngawaDoorOpenAction(){
			AudioController.Play("部屋４_ドアあける");

			EngawaDoorObj[0].collider.enabled = false;
			EngawaDoorObj[1].collider.enabled = false;

			Go.to(EngawaDoorObj[0].transform, 1, new GoTweenConfig()
                                  .localPosition(new Vector3 ( EngawaDoorObj[0].transform.localPosition.x - 200, EngawaDoorObj[0].transform.localPosition.y, EngawaDoorObj[0].transform.localPosition.z), false)
                                  .onComplete(c =>{
						LakeObj.collider.enabled = true;

                    })
            );

			Go.to(EngawaDoorObj[1].transform, 1, new GoTweenConfig()
                                  .localPosition(new Vector3 ( EngawaDoorObj[1].transform.localPosition.x + 200, EngawaDoorObj[1].transform.localPosition.y, EngawaDoorObj[1].transform.localPosition.z), false)
                                  .onComplete(c =>{

                    })
            );
	}

	/// <summary>
	/// Each shelf tap toggles whether Item1 is showing; ShelfFlg records the current state.
	/// </summary>
	void ShelfOpenAction(){

			if(!ShelfFlg){
					Item1Obj.SetActive(true);
					ShelfFlg = true;
			}else if(ShelfFlg){

					Item1Obj.SetActive(false);
					ShelfFlg = false;
			}
	}


	/// <summary>
	/// Slides the door 165 local units toward +x over 1 s. ClearObj's collider is enabled only when
	/// the tween completes, so clearing waits for the animation.
	/// </summary>
	void DoorOpenAction(){
			AudioController.Play("部屋４_ドアあける");

			DoorObj.collider.enabled = false;

			Go.to(DoorObj.transform, 1, new GoTweenConfig()
                                  .localPosition(new Vector3 ( DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z), false)
                                  .onComplete(c =>{
						this.ClearObj.collider.enabled = true;

                    })
            );
	}

	void JinaRandomTalk(){
			// Integer Random.Range leaves out its upper bound, so this gives 1, 2 or 3, one for
			// each line below.
			JinanTalkNum = Random.Range(1,4);
			BM.UpScreen("SerifuUp");

			if(JinanTalkNum == 1){
					CM.CharaUpOn("Normal");
					Serifu.text = "温泉旅行に来たはずなのに\n温泉にはいれないにゃん！";
			}else if(JinanTalkNum == 2){
					CM.CharaUpOn("Normal");
					Serifu.text = "部屋が焦げ臭いにゃん。";
			}else if(JinanTalkNum == 3){
					CM.CharaUpOn("Normal");
					Serifu.text = "僕は探偵だから何でもできるにゃん。";
			}
	}

	//戻るボタンを押した時の動作
	public void BackBtnAction(){
    			SerifuCnt = 0;
    }

    /// <summary>
    /// Clears both flags of the named item, which puts it back at the start of UseItem's cycle.
    /// </summary>
    public void ItemUseFlgOff(string SpriteName){

            if(SpriteName == "st18_arrow_1"){
                    ArrowUseFlg = false;
                    ArrowUpFlg = false;
            }

            if(SpriteName == "st18_tab"){
                    TabUseFlg = false;
                    TabUpFlg = false;
            }

            if(SpriteName == "st18_tab_water"){
                    WaterTabUseFlg = false;
                    WaterTabUpFlg = false;
            }
    }

    public void SerifuChange(){
	}
	/// <summary>
	/// aTime grows by half of each frame's deltaTime, so the fade lasts about 2 × sec seconds
	/// (about 120 frames at 60 fps for sec = 1). Alpha is sec minus aTime, so with sec = 1 it falls
	/// from 1 toward 0. The callback runs once the loop ends, and the coroutine then waits one more
	/// frame.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite,float sec,System.Action cb)
	    {
	        var aTime = 0.0f;
	        while(aTime < sec)
	        {
	            aTime += Time.deltaTime/2.0f;
	            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec-aTime);
	            yield return 0;
	        }
	        if(cb != null) cb();
	        yield return 0;
	}
	/// <summary>
	/// Alpha is aTime/sec, so it rises from 0 to 1 over about 2 × sec seconds. For example, with
	/// sec = 0.5, aTime is 0.25 after 0.5 s, so alpha is 0.5.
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
