using UnityEngine;

public class ItemManager : MonoBehaviour {
	private tk2dSprite[]	UseItemSprite	= new tk2dSprite[3];	//使用用アイテムのスプライト
	private GameObject		BtnManager;								//ボタンマネージャ

	void Awake ()
	{
		for(int i = 0; i < UseItemSprite.Length; i++)
		{
			UseItemSprite[i] = GameObject.Find("UseItem" + (i + 1).ToString()).GetComponent<tk2dSprite>();
		}
		BtnManager = GameObject.Find("BtnManager");
	}

	//アイテムを部屋から取り、空いている枠に入れる
	public void ItemGet(int ItemNum)
	{
		GameObject ItemObj = GameObject.Find("Item" + ItemNum.ToString());
		MyException.Disable(ItemObj);
		for(int i = 0; i < UseItemSprite.Length; i++)
		{
			if(UseItemSprite[i].renderer.enabled == false)
			{
				UseItemSprite[i].SetSprite(ItemObj.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
				MyException.Enable(UseItemSprite[i]);
				break;
			}
		}
		BtnManager.SendMessage("ItemGetCheck");
	}

	//使ったアイテムを枠から消す
	public void UseItemViewDisable(string SpriteName)
	{
		for(int i = 0; i < UseItemSprite.Length; i++)
		{
			if(UseItemSprite[i].renderer.enabled && UseItemSprite[i].GetCurrentSpriteDef().name == SpriteName)
			{
				MyException.Disable(UseItemSprite[i]);
				BtnManager.SendMessage("FrameChange", i + 1);
				break;
			}
		}
	}
}
