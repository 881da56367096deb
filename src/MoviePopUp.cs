using UnityEngine;

public class MoviePopUp : MonoBehaviour {
	public GameObject	PopUpObj;				//ポップアップ
	public GameObject[]	PictureUpObj;			//絵の拡大 1～3

	public void MoviePopUpOn()
	{
		PopUpObj.SetActive(true);
	}

	public void MoviePopUpOff()
	{
		PictureUpOff();
		PopUpObj.SetActive(false);
	}

	public void PictureUp1On() { PictureUp(0); }
	public void PictureUp2On() { PictureUp(1); }
	public void PictureUp3On() { PictureUp(2); }

	void PictureUp(int Num)
	{
		PictureUpOff();
		PictureUpObj[Num].SetActive(true);
	}

	public void PictureUpOff()
	{
		for(int i = 0; i < PictureUpObj.Length; i++)
		{
			PictureUpObj[i].SetActive(false);
		}
	}
}
