/*
 * Tracks the current stage across scene loads. Awake reads the stage number from the scene name.
 * StageSave writes that number to PlayerPrefs with a cleared flag and a best score that only
 * grows, then posts the score to a server when an id is stored. SceneMove loads the same stage,
 * the next stage or the ending.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {
    public int StageNo;
    public bool TitleSetFlg;
    public bool SelectStageSetFlg;
    GameObject AdIcon1;
    GameObject AdIcon2;
    GameObject AdEscapeIcon;
    AdWebViewMenu HintObj;
    AdManager AM;
    void Awake(){
        DontDestroyOnLoad(this);
        // The scene name must be two characters followed by digits, e.g. "st12" gives 12; any
        // other scene name makes int.Parse throw.
        StageNo=int.Parse(Application.loadedLevelName.Substring(2));
        Debug.Log("StageNo==="+StageNo);
        AM = GameObject.Find("Ad").GetComponent<AdManager>();
        
    }
    void Start(){
        
    }
    //次のシーンに入る直前にここを通過し現在のステージバリューが保存。ジョイントミニゲーム中は実行されない
    void StageSave(){
        PlayerPrefs.SetInt("StageNo",StageNo);
        PlayerPrefs.SetInt("StageNo"+StageNo,StageNo);
        // With MyScore at 5, clearing stage 3 keeps 5 and clearing stage 7 stores 7.
        if(PlayerPrefs.HasKey("MyScore")==false||StageNo>PlayerPrefs.GetInt("MyScore"))
        {PlayerPrefs.SetInt("MyScore",StageNo);}
        Debug.Log("StageNo"+StageNo);
            PlayerPrefs.SetString("ClearStage"+StageNo,"Clear");
            Debug.Log("StageNo"+StageNo+"ClearStage"+PlayerPrefs.GetString("ClearStage"+StageNo));            
    if(PlayerPrefs.HasKey("myHash")){
       StartCoroutine("logToServer");
    }
        
    }
    void SceneMove(int ClearNum){
        if(ClearNum==1){Application.LoadLevel("st"+StageNo);}
        if(ClearNum==2){Application.LoadLevel("st"+(StageNo+1));}
        if(ClearNum==3){Application.LoadLevel("Ending");}
    }
    void TitleSet(){
        this.TitleSetFlg=true;
    }
        void StageSelectSet(){
        this.SelectStageSetFlg=true;
    }
        void StageMove(string which){
            Destroy(this);

        
    }
       System.Collections.IEnumerator logToServer()
    {
        int uniqid=PlayerPrefs.GetInt("myHash");
        int myscore=PlayerPrefs.GetInt("MyScore");
        int os=PlayerPrefs.GetInt("os");
        WWWForm form = new WWWForm();
            form.AddField("myHash",uniqid);
            form.AddField("MyScore", myscore);
            form.AddField("os", os);
            form.AddField("clearstage", StageNo);
            WWW www = new WWW("http://game-server.example/jinan/clear_update.php", form); 
        // The response is never read; the yield only waits for the upload to finish.
        yield return www;    
    }
}
