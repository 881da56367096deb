/*
 * Runs a short key-and-door room. Tapping Item1 shows the key and sets KeyGetFlg, UseItem steps
 * the key's selection flags, and GimmicAction sends a keyhole tap to KeyOpenAction. With the key
 * selected, the key is used up and DoorObj is renamed DoorOpen, the name GimmicAction routes to
 * DoorOpenAction. That slides the door and then enables ClearObj's collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt2 : MonoBehaviour {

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

	private bool KeyUseFlg;
	private bool KeyUpFlg;

	public GameObject DoorObj;

	public GameObject KeySSObj;
	/// <summary>
	/// Set once the key is picked up; it decides which line JinaRandomTalk shows.
	/// </summary>
	bool KeyGetFlg;
	public GameObject KeyHoleObj;

	void Start () {

	}

	
	/// <summary>
	/// First call sets KeyUpFlg, the second sets KeyUseFlg, the third clears both.
	/// </summary>
	void UseItem(string SpriteName){

			if(SpriteName == "key"){
					if(!KeyUseFlg && !KeyUpFlg){
							KeyUpFlg = true;

                    }else if(!KeyUseFlg && KeyUpFlg){
							KeyUseFlg = true;
                    }else if(KeyUseFlg && KeyUpFlg){
							KeyUseFlg = false;
							KeyUpFlg = false;
                    }
           }
	}

	void GimmicAction(string GimmicName){

			if(GimmicName == "DoorOpen"){
					DoorOpenAction();
            }

			if(GimmicName == "Item1"){
					BM.ItemUpScreen("key");
					MyException.Disable(KeySSObj);
					KeyGetFlg = true;
            }


			if(GimmicName == "JinanBase"){
					JinaRandomTalk(); 
            }

			if(GimmicName == "KeyHole"){
					KeyOpenAction();
            }
	}


	/// <summary>
	/// Without either key flag the tap does nothing; with one, the key is used up and the keyhole's
	/// collider goes off.
	/// </summary>
	void KeyOpenAction(){

			if(KeyUseFlg || KeyUpFlg){
					AudioController.Play("キーオープン");
					KeyUseFlg = false;
					KeyUpFlg = false;
					IM.UseItemViewDisable("key");
					KeyHoleObj.collider.enabled = false;

					BM.UpScreen("SerifuUp");
					CM.CharaUpOn("Normal");
					Serifu.text = "鍵が開いたにゃん！";
					DoorObj.transform.name = "DoorOpen";
			}

	}

	void JinaRandomTalk(){
			BM.UpScreen("SerifuUp");

			if(!KeyGetFlg){
					CM.CharaUpOn("Suprise");
					Serifu.text = "寝ている間に\n鍵がなくなっちゃったにゃん・・・\n事件だにゃん！";

			}else if(KeyGetFlg){
					CM.CharaUpOn("Normal");
					Serifu.text = "髪に鍵がからみ付いてたにゃん！\nどうりで頭に違和感があったにゃん。";
			}
	}

	/// <summary>
	/// ClearObj's collider comes on only when the 1-second, 165-unit slide toward +x completes.
	/// </summary>
	void DoorOpenAction(){

			DoorObj.collider.enabled = false;

			Go.to(DoorObj.transform, 1, new GoTweenConfig()
                                  .localPosition(new Vector3 ( DoorObj.transform.localPosition.x + 165, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z), false)
                                  .onComplete(c =>{
						this.ClearObj.collider.enabled = true;

                    })
            );
	}

	//戻るボタンを押した時の動作
	public void BackBtnAction(){
    			SerifuCnt = 0;
    }

    public void ItemUseFlgOff(string SpriteName){

            if(SpriteName == "key"){
                    KeyUseFlg = false;
                    KeyUpFlg = false;
            }
    }

    public void SerifuChange(){
	}
	/// <summary>
	/// Alpha is sec minus aTime, and aTime grows by half of deltaTime, so with sec = 1 alpha falls
	/// from 1 toward 0 over about 2 s before the callback runs.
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
