/*
 * Drives the shared UI for menu and stage scenes. Awake caches scene objects by name, and which
 * objects it caches depends on the scene; some of them are hidden shortly afterwards. Update
 * raycasts the first new touch and dispatches on the name of the hit object. Each case plays a
 * sound and then opens popups, toggles hints and ads, saves a clear through StageManager, moves
 * between scenes, or opens tweet, share, store and mail links. Objects tagged review are also
 * routed to Review, and the fade coroutines let other code fade tk2d sprites.
 */
using UnityEngine;
using System.Collections;

public class UiManager : MonoBehaviour {
    int StageNo;
    GameObject TweetPopUp;
    GameObject TweetCloseBtn;
    GameObject AdEscapeIcon;
    AdWebViewMenu HintObj; 
    AdManager AM;
    Rectangle AdRectangle;
    GameObject JointObj;
    GameObject JointStageObj;
    tk2dSprite StageNumSprite;

    GameObject NewFadein;
    GameObject HintBtnObj;
    GameObject HintCloseBtnObj;
    public string subject;
    string StorURL;
    public GameObject ReviewPopUpObj;
    private int ReviewDispNum;
    ResultManager RM;
    TitleManager TM;
    public MoviePopUp MPU;
    public StageManager SM;
    public string email = "None";

    void Awake(){
        // AM stays null in scenes without an object named Ad, so calls on it such as in GoOpening
        // need that object present.
        if(GameObject.Find("Ad")){AM = GameObject.Find("Ad").GetComponent<AdManager>();}
        ReviewDispNum = PlayerPrefs.GetInt("reviewdisp",0);
		StorURL = PlayerPrefs.GetString("reviewurl", "http://review.example/app");
		email = "support@game-support.example";
		subject = "ジナンより";
		// EscapeURL encodes spaces as '+'; the Replace turns them into %20 so the mailto subject
		// shows them as spaces.
		subject = WWW.EscapeURL(subject).Replace("+", "%20");
		subject+="ver101";   //andoird用メール
		switch(Application.loadedLevelName){
            case "Title":
                TM = GameObject.Find("TitleManager").GetComponent<TitleManager>();
                Invoke ("ActiveFalse", 0.0001f);
                break;
            case "Result":
                Invoke ("ActiveFalse", 0.0001f);
                break;
            case "StageSelect":
                Invoke ("ActiveFalse", 0.0001f);
                break;
            case "Opening":
                break;
            case "Ending":
                break;
            default:
                // Any scene not listed above is treated as a stage named two characters plus a
                // number, e.g. "st7" shows hint 7 and the sprite joint_n_7.
                StageNo = int.Parse(Application.loadedLevelName.Substring(2));
                HintObj = GameObject.Find("HintCloseBtn").GetComponent<AdWebViewMenu>();
                HintObj.HintShow(StageNo);
                TweetPopUp=GameObject.Find("TweetpopUp");
                TweetCloseBtn=GameObject.Find("tweet_close_btn");
                JointObj=GameObject.Find("Joint");
                JointStageObj=GameObject.Find("JointStage");
                StageNumSprite=GameObject.Find("JointNum").GetComponent<tk2dSprite>();
                StageNumSprite.SetSprite("joint_n_"+StageNo);
                NewFadein=GameObject.Find("NewFadeinAnime");
                HintBtnObj=GameObject.Find("btn_hint");
                HintCloseBtnObj=GameObject.Find("HintCloseBtn");
                // Find only returns active objects, so the popup and joint objects are found here
                // while still visible and are hidden a moment later by ActiveFalse.
                Invoke ("ActiveFalse", 0.0001f);
                break;
        }
    }
    
    void Start () {
	    if(PlayerPrefs.GetString("adEnable")=="adoff" && GameObject.Find("MoreApp")!= null){GameObject.Find("MoreApp").SetActive(false);}
    }


    void Update () {
	// Only the first touch is handled, and only in the frame it begins; the raycast hits 3D
	// colliders only.
	if(Input.touchCount!=0){
		if(Input.GetTouch(0).phase == TouchPhase.Began){
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit raycastHit;
			if(Physics.Raycast(ray, out raycastHit, Mathf.Infinity)){
				switch (raycastHit.transform.name) {
					case "btn_home":
         				AudioController.Play("UI_btn系");
						GoHome();
						break;
					case "tweet_btn":     
         				AudioController.Play("UI_btn系");       
                        StartCoroutine("Tweet");
						break;
                    case "btn_twitter":
         				AudioController.Play("UI_btn系");
                        // Menu scenes tweet at once; stage scenes show TweetPopUp first, which is
                        // only looked up in stage scenes.
                        if(Application.loadedLevelName == "Title" || Application.loadedLevelName == "Result" || Application.loadedLevelName == "StageSelect"){
                            StartCoroutine("Tweet");
                        }else{
                            TweetPopUp.SetActive(true);
                        }
						break;
					case "tweet_close_btn":
         				AudioController.Stop("タップ・閉じるbtn");
						// The collider stays off until PopUpClose runs 0.27 s later, so repeat
						// taps during the close cannot fire again.
						TweetCloseBtn.collider.enabled = false;
                        Invoke("PopUpClose",0.27f);
						break;
					case "btn_hint":
         				AudioController.Play("UI_btn系");
						HintView(true);//ヒント開く
						AdHide("BigBanner");//　ついでに広告消す
						break;
					case "HintCloseBtn":
         				AudioController.Stop("タップ・閉じるbtn");
						HintView(false);//ヒント閉じる
						// The banner comes back only when none of pop1, pop2 or pop3 is active
						// (Find returns only active objects).
						if(GameObject.Find("pop1") || GameObject.Find("pop2") || GameObject.Find("pop3")){return;}
						// The return above also skips the review-tag check for this tap.
						AdShow("BigBanner");//広告表示する
						break;
						
                    case "btn_medal":
         				AudioController.Play("UI_btn系");
                        Application.LoadLevel("Collection");
                        break;
                         case "btn_picture":
         				AudioController.Play("UI_btn系");            
                        MPU.MoviePopUpOn();
                        break;
                    case "MoviePopUpCloseBtn":
         				AudioController.Play("UI_btn系");
                        MPU.MoviePopUpOff();
                        break;
                    case "Card1":
         				AudioController.Play("UI_btn系");        
                        MPU.PictureUp1On();
                        break;
                    case "Card2":
         				AudioController.Play("UI_btn系");        
                        MPU.PictureUp2On();
                        break;
                    case "Card3":
         				AudioController.Play("UI_btn系");        
                        MPU.PictureUp3On();
                        break;
                    case "PictureBack":
         				AudioController.Play("UI_btn系");        
                        MPU.PictureUpOff();
                        break;
                               
                        
					case "btn_start":
         				AudioController.Play("UI_btn系");
						GoOpening();
						break;
					case "Clear":
         				AudioController.Play("UI_btn系");
						// The clear is saved through StageManager before the joint screen is
						// shown.
						SM.SendMessage("StageSave");
						JointObj.SetActive(true);
						JointStageObj.SetActive(true);
						break;
					case "btn_next":
         				AudioController.Play("UI_btn系");
						SceneMove("next");                		
						break;
					case "btn_retry":
         				AudioController.Play("UI_btn系");
						SceneMove("retry");
						break;
					case "btn_select":
         				AudioController.Play("UI_btn系");
						SceneMove("select");
						break;
                        case "BtnClose":
                        AudioController.Stop("タップ・閉じるbtn");
                        break;                               
					case "btn_line":
         				AudioController.Play("UI_btn系");
						string url="http://line.me/R/msg/text/?"+WWW.EscapeURL("『脱出ゲーム\u3000迷探偵ジナン～頑張って脱出するにゃん～』→こんにちはジナンだにゃん！"+PlayerPrefs.GetString("lineurl", "http://share.example/app"));
						Application.OpenURL(url);
						break;
                    default :
                        break;
				}
				// This runs after the name switch for every hit, so a tagged object also triggers
				// any case that matches its name.
				if(raycastHit.transform.tag=="review"){Review(raycastHit.transform.name);}
			}

		
	}
	}
    }//end Update


    /// <summary>
    /// Notifies AdManager unless the scene is Result, then fades out with a code. Retry sends 1,
    /// next after stage 30 sends 3, and any other next sends 2. Select loads StageSelect without a
    /// fade.
    /// </summary>
    void SceneMove(string where){
	if (Application.loadedLevelName != "Result") { AM.SceanMove(); }
    switch (where){
		case "retry":
			NewFadein.SendMessage("Fadeout",1);
            break;
		case "select":
			GoStageSelect();
            break;
		case "next":
			if(StageNo==30){
				NewFadein.SendMessage("Fadeout",3);
			}else{
				NewFadein.SendMessage("Fadeout",2);
			}
			break;		
		default :
                        break;
		}
	}
	/// <summary>
	/// Ads change only while adEnable is "adon", and names other than the four cases are ignored;
	/// AdHide below follows the same rule.
	/// </summary>
	void AdShow(string AdName){
        if(PlayerPrefs.GetString("adEnable")=="adon"){
		switch (AdName) {
		case "Banner":
		AM.AdShowBanner();	
			break;
		case "Icon":
		AM.AdShowIcon();	
			break;
		case "Rectangle":
			AdRectangle.CollOn();
			break;
		case "BigBanner":
		AM.AdShowBigBanner();	
			break;
		default:
			break;
		}
        }
	}
	void AdHide(string AdName){
        if(PlayerPrefs.GetString("adEnable")=="adon"){
		switch (AdName) {
		case "Banner":
		AM.AdHideBanner();	
			break;
		case "Icon":
		AM.AdHideIcon();	
			break;
		case "Rectangle":
			AdRectangle.CollOff();
			break;
		case "BigBanner":
		AM.AdHideBigBanner();	
			break;
		default:
			break;
		}
    }
    }

    /// <summary>
    /// Waits 0.95 s, then re-enables the hint close button's collider and shows the banner.
    /// </summary>
    IEnumerator HintAdShow(){
	yield return new WaitForSeconds(0.95f);
	HintCloseBtnObj.collider.enabled=true;
	AM.AdShowBanner();

    }
      void PopUpClose()
    {            
        TweetCloseBtn.collider.enabled = true;                
        TweetPopUp.SetActive(false);
    }

    void GoHome(){
	// AdManager is told of the scene change except when leaving Result.
	if (Application.loadedLevelName != "Result"){AM.SceanMove();}

		Application.LoadLevel("Title");
    }
    void GoStageSelect(){        
        Application.LoadLevel("StageSelect");
    }
    void GoOpening(){
            AM.SceanMove();
            Application.LoadLevel("Opening");
	}
    IEnumerator Tweet()
    {
        string getMessageUrl = "http://game-server.example/jinan/twitter/str_a.php";               
                WWWForm form = new WWWForm();
                // Sends com 1 where TwitterBtn sends 0; the reply becomes the tweet text, changed
                // only by URL escaping.
                form.AddField("com",1);
                form.AddField("point",PlayerPrefs.GetInt("MyScore"));
                WWW www = new WWW(getMessageUrl,form);   
                yield return www;        
                Debug.Log(www.text);
                    string myFormat = "https://twitter.com/intent/tweet?&text={0}";
                    string url = string.Format (myFormat, WWW.EscapeURL(www.text));           
                    Application.OpenURL(url);    
    }

    void HintView(bool IconView){
	if(IconView){
		
		HintObj.SetVisibilityOn();
	}else{
		
		HintObj.SetVisibilityOff();
	}	    
    }
    /// <summary>
    /// Hides the joint screens and the tweet popup in stage scenes; for Title, Result and
    /// StageSelect it does nothing.
    /// </summary>
    void ActiveFalse(){
        switch (Application.loadedLevelName) {
            case "Title":
                break;
            case "Result":
                break;
            case "StageSelect":
                break;
            default:
                JointObj.SetActive(false);
                JointStageObj.SetActive(false);
                TweetPopUp.SetActive(false);
                break;
        }
		    }
    void Review(string menu){
		switch (menu) {
			case "PopUpReview":
						// The first PopUpReview tap sets ReviewFin to 1 and hides the popup; later
						// taps only open the store page.
						if(PlayerPrefs.GetInt("ReviewFin") != 1){
							PlayerPrefs.SetInt("ReviewFin",1);
							ReviewPopUpObj.SetActive(false);
							Application.OpenURL(StorURL);	
						}else if(PlayerPrefs.GetInt("ReviewFin") == 1){
							Application.OpenURL(StorURL);
						}
						break;
			case "Review":
         				AudioController.Play("UI_btn系");
						if(PlayerPrefs.GetInt("ReviewFin") != 1){
							PlayerPrefs.SetInt("ReviewFin",1);
							Application.OpenURL(StorURL);	
						}else if(PlayerPrefs.GetInt("ReviewFin") == 1){
							Application.OpenURL(StorURL);
						}
						break;
			case "Report":
				// The subject was already escaped in Awake, so it is appended without further
				// encoding.
				Application.OpenURL("mailto:"+email+"?subject="+subject);
						break;
			case "Close":
         				AudioController.Stop("タップ・閉じるbtn");
						ReviewPopUpObj.SetActive(false);
						break;
			default:
                        break;	
		}
	}
    /// <summary>
    /// Time advances at half speed, so the fade lasts about twice sec: with sec 1, alpha is 0.5
    /// after one second. With sec 0 or less the loop is skipped and cb runs at once, leaving the
    /// colour unchanged.
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb = null)
    {
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += Time.deltaTime/2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1 - aTime / sec);
            yield return 0;
        }
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }
    /// <summary>
    /// Mirror of GoAlpha0 that raises alpha from 0 toward 1, with the same doubled duration and the
    /// callback after the loop.
    /// </summary>
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb = null)
    {
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += Time.deltaTime/2;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }

}
