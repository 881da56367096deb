/*
 * Lists 30 stages over three pages. Stages are unlocked from saved clears, and a tap on an object
 * named "stage" plus a number loads the scene "st" plus that number.
 */
using UnityEngine;

public class StageSelect : MonoBehaviour {
	
	public tk2dSprite[]	StageSprite;
	public GameObject[]	StageClear;
	private int			TagetStageNum;
	public GameObject[]	DirBtn;
	public GameObject[]	Stage;
	private int			StageCnt = 0;

	void Start () {
		// Every stage except the first starts locked; each cleared stage then unlocks itself and
		// the next one.
		for(int i=1; i<30; i++){
			MyException.Disable(StageSprite[i]);
		}
		for(int i=0; i<30; i++){
			if(PlayerPrefs.HasKey("StageNo"+(i+1))){
				StageClear[i].SetActive(true);
				MyException.Enable(StageSprite[i]);
				// i = 29 is stage 30, which has no next stage.
				if(i!=(28+1)){ MyException.Enable(StageSprite[i+1]);}
			}
		}
	}
	
	void Update ()
	{
		if(Input.touchCount != 0){
			// Only single-finger touches are handled.
			if(Input.touchCount <= 1){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					Ray ray		= Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
						if(hit.transform.name == "btn_home"){
							AudioController.Play("UI_btn系");
							Application.LoadLevel("Title");
						}
						if(hit.transform.name == "btn_right"){
							AudioController.Play("UI_btn系");
							StageCnt++;
							StageChange();
						}
						if(hit.transform.name == "btn_left"){
							AudioController.Play("UI_btn系");
							StageCnt--;
							StageChange();
						}
						if(hit.transform.name.Length >= 5){
							if(hit.transform.name.Substring(0,5) == "stage"){
								AudioController.Play("UI_btn系");
								// The digits after "stage" name the scene, e.g. "stage12" loads
								// "st12".
								TagetStageNum = int.Parse(hit.transform.name.Substring(5));
								Application.LoadLevel("st"+TagetStageNum);
							}
						}
					}
				}
			}
		}
	}
	
	void StageChange()
	{
		// One arrow is hidden on page 0 and the other on page 2; only the pages next to the
		// current one are switched off.
		if(StageCnt == 0){
			DirBtn[0].SetActive(true);
			DirBtn[1].SetActive(false);
			Stage[0].SetActive(true);
			Stage[1].SetActive(false);
		}else if(StageCnt == 1){
			DirBtn[0].SetActive(true);
			DirBtn[1].SetActive(true);
			Stage[0].SetActive(false);
			Stage[1].SetActive(true);
			Stage[2].SetActive(false);
		}else if(StageCnt == 2){
			DirBtn[0].SetActive(false);
			DirBtn[1].SetActive(true);
			Stage[1].SetActive(false);
			Stage[2].SetActive(true);
		}
	}
}
