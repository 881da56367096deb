/*
 * Shows the player's medals: a clear medal for each of 30 stages saved in PlayerPrefs as "StageNo"
 * plus the number, and six larger medals for every fifth stage. Tapping a larger medal opens a
 * detail view, which UpClose hides again. RightMove and LeftMove page between three medal pages,
 * keeping one page and the matching arrow buttons active.
 */
using UnityEngine;

public class Collection : MonoBehaviour {
	public GameObject[] SelectObj;
	public GameObject[]	DirBtnObj;
	private int			StageCnt = 0;
	public GameObject[] ClearMedalObj;
	public GameObject[] TanteiMedalObj;
	public GameObject MedalUpObj;
	public tk2dSprite MedalUpFontSprite;
	public tk2dSprite GetMedalUpSprite;
	public tk2dSprite JinanUpSprite;
	public tk2dSprite MedalUpTitleSprite;
	public tk2dSprite JinanSerifuSprite;
	
	void Start () {
		
		// Stage i+1 maps to ClearMedalObj[i], so stage 1 lights element 0 and stage 30 lights
		// element 29.
		for(int i=0; i<30; i++){
			if(PlayerPrefs.HasKey("StageNo"+(i+1))){
				ClearMedalObj[i].renderer.enabled	= true;
			}
		}
		// TanteiMedalObj[k] appears once stage 5·(k+1) is cleared; e.g. clearing stage 15 shows
		// element 2.
		if(PlayerPrefs.HasKey("StageNo5"))	{ TanteiMedalObj[0].SetActive(true); }
		if(PlayerPrefs.HasKey("StageNo10"))	{ TanteiMedalObj[1].SetActive(true); }
		if(PlayerPrefs.HasKey("StageNo15"))	{ TanteiMedalObj[2].SetActive(true); }
		if(PlayerPrefs.HasKey("StageNo20"))	{ TanteiMedalObj[3].SetActive(true); }
		if(PlayerPrefs.HasKey("StageNo25"))	{ TanteiMedalObj[4].SetActive(true); }
		if(PlayerPrefs.HasKey("StageNo30"))	{ TanteiMedalObj[5].SetActive(true); }
	}
	
	void Update ()
	{
		if(Input.touchCount != 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray		= Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
					// Objects named TenteiMedal1 to TenteiMedal6 open the detail view for the same
					// number.
					if(hit.transform.name == "TenteiMedal1"){
						MedalUpAction(1);
					}
					if(hit.transform.name == "TenteiMedal2"){
						MedalUpAction(2);
					}
					if(hit.transform.name == "TenteiMedal3"){
						MedalUpAction(3);
					}
					if(hit.transform.name == "TenteiMedal4"){
						MedalUpAction(4);
					}
					if(hit.transform.name == "TenteiMedal5"){
						MedalUpAction(5);
					}
					if(hit.transform.name == "TenteiMedal6"){
						MedalUpAction(6);
					}
				}
			}
		}
	}
	
	void MedalUpAction(int Num)
	{
		MedalUpObj.SetActive(true);
		// Every sprite name ends in Num, so medal 3 uses medal2_font_3, medal2_3 and so on; those
		// sprites must exist in the sprite collection.
		MedalUpFontSprite.SetSprite("medal2_font_"+Num);
		GetMedalUpSprite.SetSprite("medal2_"+Num);
		JinanUpSprite.SetSprite("medal2_jinan_"+Num);
		MedalUpTitleSprite.SetSprite("medal2_title_"+Num);
		JinanSerifuSprite.SetSprite("medal2_serifu_"+Num);
	}

	void UpClose()
	{
		MedalUpObj.SetActive(false);
	}
	
	void HomeMove()
	{
		Application.LoadLevel("Title");
	}

	void RightMove()
	{
		// StageCnt is the current page, 0 to 2. The left arrow (DirBtnObj[0]) is hidden on page 0
		// and the right one (DirBtnObj[1]) on page 2, so moving right from page 0 shows page 1
		// with both arrows.
		StageCnt++;
		if(StageCnt == 0){
			SelectObj[0].SetActive(true);
			SelectObj[1].SetActive(false);
			DirBtnObj[0].SetActive(false);
			DirBtnObj[1].SetActive(true);
		}else if(StageCnt == 1){
			SelectObj[0].SetActive(false);
			SelectObj[1].SetActive(true);
			SelectObj[2].SetActive(false);
			DirBtnObj[0].SetActive(true);
			DirBtnObj[1].SetActive(true);
		}else if(StageCnt == 2){
			SelectObj[1].SetActive(false);
			SelectObj[2].SetActive(true);
			DirBtnObj[0].SetActive(true);
			DirBtnObj[1].SetActive(false);
		}
	}

	void LeftMove()
	{
		// Mirrors RightMove with the page counter going down, and the same branches set the page
		// and arrows.
		StageCnt--;
		if(StageCnt == 0){
			SelectObj[0].SetActive(true);
			SelectObj[1].SetActive(false);
			DirBtnObj[0].SetActive(false);
			DirBtnObj[1].SetActive(true);
		}else if(StageCnt == 1){
			SelectObj[0].SetActive(false);
			SelectObj[1].SetActive(true);
			SelectObj[2].SetActive(false);
			DirBtnObj[0].SetActive(true);
			DirBtnObj[1].SetActive(true);
		}else if(StageCnt == 2){
			SelectObj[1].SetActive(false);
			SelectObj[2].SetActive(true);
			DirBtnObj[0].SetActive(true);
			DirBtnObj[1].SetActive(false);
		}
	}
}
