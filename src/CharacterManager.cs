using UnityEngine;

public class CharacterManager : MonoBehaviour {
	public GameObject	SerifuFrameObj;				//セリフ枠
	public UILabel		SerifuLabel;				//セリフラベル
	public UILabel		SerifuItemLabel;			//セリフラベルアイテム用
	public UISprite		SerifuNextObj;				//次へ矢印
	public UISprite		SerifuJinanNormalObj;		//ジナンの顔 Normal
	public UISprite		SerifuJinanTroubleObj;		//ジナンの顔 Trouble
	public UISprite		SerifuJinanSupriseObj;		//ジナンの顔 Suprise
	public string[]		ItemSpriteName;				//アイテムのスプライト名
	public string[]		ItemSerifu;					//アイテムのセリフ
	private UISprite	ItemUpFace;					//アイテムアップ中に隠した顔

	UISprite Face(string FaceName)
	{
		switch(FaceName)
		{
			case "Trouble":
				return SerifuJinanTroubleObj;
			case "Suprise":
				return SerifuJinanSupriseObj;
			default:
				return SerifuJinanNormalObj;
		}
	}

	//顔を一つだけ出す
	public void CharaUpOn(string FaceName)
	{
		SerifuJinanNormalObj.enabled = false;
		SerifuJinanTroubleObj.enabled = false;
		SerifuJinanSupriseObj.enabled = false;
		Face(FaceName).enabled = true;
	}

	public void CharaUpOff(string FaceName)
	{
		Face(FaceName).enabled = false;
	}

	//アイテムアップのセリフ
	public void SerifuChange(string SpriteName)
	{
		SerifuItemLabel.text = "";
		for(int i = 0; i < ItemSpriteName.Length; i++)
		{
			if(ItemSpriteName[i] == SpriteName)
			{
				SerifuItemLabel.text = ItemSerifu[i];
			}
		}
	}

	public void SerifuOff()
	{
		SerifuFrameObj.SetActive(false);
		SerifuJinanNormalObj.enabled = false;
		SerifuJinanTroubleObj.enabled = false;
		SerifuJinanSupriseObj.enabled = false;
		SerifuLabel.enabled = false;
		SerifuItemLabel.enabled = false;
	}

	//アイテムアップ中は顔を隠し、戻るときに出す
	public void ItemUpCharaChange()
	{
		ItemUpFace = null;
		foreach(UISprite FaceSprite in new UISprite[] { SerifuJinanNormalObj, SerifuJinanTroubleObj, SerifuJinanSupriseObj })
		{
			if(FaceSprite.enabled)
			{
				ItemUpFace = FaceSprite;
				FaceSprite.enabled = false;
			}
		}
	}

	public void ItemBackCharaChange()
	{
		if(ItemUpFace != null)
		{
			ItemUpFace.enabled = true;
		}
	}
}
