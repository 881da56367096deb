/*
 * Shows a per-stage hint page in a web view. For players with ads on, a three-panel popup asking
 * for a review comes first. HintShow records the hidden and shown positions and starts HintView,
 * which reports the view to the server and creates the web view with the stage and review status
 * in its URL. SetVisibilityOn and SetVisibilityOff then move it in and out. Update routes taps on
 * the popup buttons, and the choice is stored in PlayerPrefs under "AnswerReview" as "ReviewOK" or
 * "NoReviw", which later SetVisibilityOn calls and resumes read.
 */
using UnityEngine;
using System.Collections;

public class AdWebViewMenu : MonoBehaviour {
	AdManager AM;
	string UrlMenu;
	WebViewObject webViewObjectMenu;
	Vector3 BasePos;
	Vector3 BtnPos;
	GameObject SerifFrame;
	string AnswerViewStatus;	//答え記載があるかどうか
	string AnswerReviewStatus;	//レビュー投稿したかどうか
	int StageNum;
	
	private GameObject hint_review_pop_base;
	private GameObject hint_review_pop_1;
	private GameObject hint_review_pop_2;
	private GameObject hint_review_pop_3;
	private Vector3 hint_review_pop_BasePos;
	/// <summary>
	/// True while the review popup is on screen. SetVisibilityOn reads it to show the web view
	/// instead of reopening the popup, and SetVisibilityOff reads it to hold back the big banner.
	/// </summary>
	private bool hint_review_pop_view_flg = false;
	
	void Start () {
		AM = GameObject.Find("Ad").GetComponent<AdManager>();
		AnswerViewStatus = PlayerPrefs.GetString("AnswerView", "NO");
		AnswerReviewStatus = PlayerPrefs.GetString("AnswerReview", "Nothing");

		hint_review_pop_base = GameObject.Find("hint_review_pop");
		hint_review_pop_1 = GameObject.Find("pop1");
		hint_review_pop_2 = GameObject.Find("pop2");
		hint_review_pop_3 = GameObject.Find("pop3");
		hint_review_pop_BasePos = new Vector3(hint_review_pop_base.transform.position.x, hint_review_pop_base.transform.position.y, hint_review_pop_base.transform.position.z);

		// Only panel 1 is switched on when the popup opens; panels 2 and 3 are reached from its
		// buttons.
		hint_review_pop_1.SetActive(false);
		hint_review_pop_2.SetActive(false);
		hint_review_pop_3.SetActive(false);
	}

	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray ray		= Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
				string HitObjName = hit.transform.name;
				if(HitObjName == "pop1_btn_1"){ 
					// The flag is still true here, so SetVisibilityOn takes its web-view branch
					// rather than reopening the popup; the flag is cleared only after that.
					SetVisibilityOn();
					// The hint is shown: the popup goes back off-screen, as on its other closes.
					hint_review_pop_base.transform.position = new Vector3(hint_review_pop_BasePos.x, hint_review_pop_BasePos.y, hint_review_pop_BasePos.z);
					hint_review_pop_1.SetActive(false);
					hint_review_pop_view_flg = false;
				}
				if(HitObjName == "pop1_btn_2"){
					hint_review_pop_1.SetActive(false);
					hint_review_pop_2.SetActive(true);
				}
				if(HitObjName == "pop2_btn_1"){ 
					Review();
					hint_review_pop_view_flg = false;
				}
				if(HitObjName == "pop2_btn_2"){ 
					hint_review_pop_2.SetActive(false);
					hint_review_pop_1.SetActive(true);
				}
				if(HitObjName == "pop2_btn_3"){ 
					hint_review_pop_2.SetActive(false);
					hint_review_pop_3.SetActive(true);
				}
				if(HitObjName == "pop3_btn_1"){ 
					hint_review_pop_3.SetActive(false);
					hint_review_pop_1.SetActive(true);
					hint_review_pop_base.transform.position = new Vector3(hint_review_pop_BasePos.x, hint_review_pop_BasePos.y, hint_review_pop_BasePos.z);
					AM.AdShowBigBanner();
					// The refusal is stored so later SetVisibilityOn calls show the hint directly,
					// and panel 1 is made active again for the next opening.
					PlayerPrefs.SetString("AnswerReview", "NoReviw");
					GameObject.Find("BtnManager").SendMessage("MenuOff");
				}
				if(HitObjName == "pop3_btn_2"){ Review(); hint_review_pop_view_flg = false; }
				if(HitObjName == "pop3_btn_3"){
					hint_review_pop_3.SetActive(false);
					hint_review_pop_1.SetActive(true);
				}
				if(HitObjName == "btn_hrp_close"){ 
					hint_review_pop_base.transform.position = new Vector3(hint_review_pop_BasePos.x, hint_review_pop_BasePos.y, hint_review_pop_BasePos.z);
					hint_review_pop_1.SetActive(false);
					hint_review_pop_view_flg = false;
					AM.AdShowBigBanner();
				}
			}
		}
	}
	
	/****************************
	 **  おまじないを開く処理  **
	 ****************************/
	public void HintShow(int StNo) {
		StageNum = StNo;
		BasePos = this.transform.position;
		// World position of the screen's top-right pixel; SetVisibilityOn moves this object there,
		// and HintView uses its y for the web view's top margin.
		BtnPos  = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0.0f));
		StartCoroutine("HintView",StNo);
	}
	
	/*********************
     *  HintView コルーチン  *
     *********************/
	public IEnumerator HintView(int StageNo){
		StartCoroutine(logToServer());
		// Once a review is recorded, AnswerView becomes "OK", which stops OnApplicationPause from
		// reloading again. Both branches build the same URL, carrying the stage number and the
		// current review status.
		if(PlayerPrefs.GetString("AnswerReview") == "ReviewOK"){
			PlayerPrefs.SetString("AnswerView", "OK");
			UrlMenu = "http://game-backend.example/jinan/hint_android.php?os=1&aid=YOUR_APP_ID&stage="+StageNo+"&review="+PlayerPrefs.GetString("AnswerReview");
		}else{
			UrlMenu = "http://game-backend.example/jinan/hint_android.php?os=1&aid=YOUR_APP_ID&stage="+StageNo+"&review="+PlayerPrefs.GetString("AnswerReview");
		}

		webViewObjectMenu = new GameObject("webViewObjectMenu").AddComponent<WebViewObject>();
		webViewObjectMenu.Init((msg) => { Debug.Log(string.Format("CallFromJS[{0}]", msg)); });
		webViewObjectMenu.LoadURLWithData(UrlMenu);
		// The top margin is 12% of that world y value after the int cast, e.g. y = 5 gives 0 and y
		// = 10 gives 1.
		webViewObjectMenu.SetMargins(0, (int)(BtnPos.y*0.12f), 0, 0);
		yield return 0;
	}
	
	/***************************
	 **  Webのチラ見せをする  **
	 ***************************/
	public void SetVisibilityOn() {
		// With ads off, the hint is always shown at once. With ads on, it is shown only after a
		// review, after a refusal, or while the popup is open; otherwise panel 1 opens at (320,
		// 480).
		if(PlayerPrefs.GetString("adEnable") == "adon"){	
			AM.AdHideIcon();	//呼び出し元でIconを最前面で見せたいため
			AM.AdHideBanner();
			if(PlayerPrefs.GetString("AnswerReview") == "ReviewOK" || PlayerPrefs.GetString("AnswerReview") == "NoReviw" || hint_review_pop_view_flg){
				AM.AdHideBigBanner();
				this.transform.position = new Vector3(BtnPos.x, BtnPos.y, this.transform.position.z);
				webViewObjectMenu.SetVisibility(true);
			}else{
				hint_review_pop_1.SetActive(true);
				hint_review_pop_view_flg = true;
				hint_review_pop_base.transform.position = new Vector3(320, 480, hint_review_pop_BasePos.z);
			}
		}else{
			this.transform.position = new Vector3(BtnPos.x, BtnPos.y, this.transform.position.z);
			webViewObjectMenu.SetVisibility(true);
		}
	}
	
	
	/***************************
	 **  チラ見せを非表示の位置にする  **
	 ***************************/
	public void SetVisibilityOff() {
		this.transform.position = new Vector3(BasePos.x, BasePos.y, this.transform.position.z);
		webViewObjectMenu.SetVisibility(false);
		// The big banner returns only when ads are on and the popup is not being shown.
		if(PlayerPrefs.GetString("adEnable") == "adon" && !hint_review_pop_view_flg){
			AM.AdShowBigBanner();
		}
	}

	/***************************
	 **  ヒント閲覧をサーバーに送信  **
	 ***************************/
	IEnumerator logToServer()
	{
		WWWForm form = new WWWForm();
		form.AddField("myHash", PlayerPrefs.GetInt("myHash"));
		form.AddField("os", PlayerPrefs.GetInt("os"));
		
		// The request is started but its result is not read, and HintView does not wait for it.
		WWW www = new WWW("http://game-backend.example/jinan/hint_update.php", form);
		yield return www;
	}
	
	//レビュー投稿完了
	private void Review()
	{
		// Marked as done before the review URL opens; later SetVisibilityOn calls and resumes read
		// this value.
		PlayerPrefs.SetString("AnswerReview", "ReviewOK");
		GameObject.Find("BtnManager").SendMessage("MenuOff");
		hint_review_pop_base.transform.position = new Vector3(hint_review_pop_BasePos.x, hint_review_pop_BasePos.y, hint_review_pop_BasePos.z);
		Application.OpenURL(PlayerPrefs.GetString("reviewurl"));
	}

	/*************************
	 **  Pause対応   リロード(任意のところで)  **
	 *************************/
	void OnApplicationPause(bool Pause)         //ポーズ中はバックグラウンドに行き、解除されたらフォアグラウンドへ行く
	{
		// On resume after a review, the web view is rebuilt so its URL carries review=ReviewOK.
		// HintView then sets AnswerView to "OK", so this reload happens only once.
		if(!Pause && webViewObjectMenu != null && PlayerPrefs.GetString("AnswerView") !="OK" && PlayerPrefs.GetString("AnswerReview") == "ReviewOK"){
			Destroy(webViewObjectMenu.gameObject);
			StartCoroutine("HintView", StageNum);
		}
	}
}
