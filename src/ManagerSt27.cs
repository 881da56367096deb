/*
 * Runs another stage through swipes and taps. Update reads a horizontal swipe on the "Arrow"
 * object and passes its direction to ArrowAction, which opens a shelf once the right five-swipe
 * sequence is entered. GimmicAction routes taps to their handlers: four keypad digits set to 7580
 * hide the keypad and show Panel2. Tapping Panel2 plays a white flash that swaps in Panel3,
 * renames the door to "DoorOpen" and starts a one-step dialogue that SerifuChange finishes.
 * DoorOpenAction then slides the door and enables the clear object.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt27: MonoBehaviour {

    //外部スクリプト
    public BtnManager BM;
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;

    //オブジェクト
    public GameObject ClearObj; //クリア
    public GameObject UpScreenCloseBtn;
    public GameObject BtnTap;
    public UILabel Serifu;
    private int SerifuCnt = 0;
    private int JinanTalkNum; //じーなランダムトーク
    //タッチ関係
    private float TouchPos;
    private float EndPos;
    private float Pos;

    //キー使用
    private bool KeyUseFlg;
    private bool KeyUpFlg;
    //後ろのドとその周り
    public GameObject DoorObj;

    //手前の扉
    //テンキー開ける
    public GameObject TenkeySSObj;
    /// <summary>
    /// Current digit, 0–9, on each of the four keypad wheels.
    /// </summary>
    private int[] TenkeyNum = new int[4];
    public tk2dSprite[] NumSprite;
    public GameObject TenkeyBaseObj;
    //リモコン開ける
    public GameObject Panel2Obj;
    public tk2dSprite WhiteFlashSprite;
    //リモコン操作
    public GameObject Panel3Obj;
    /// <summary>
    /// Set by the flash so that SerifuChange shows its follow-up line once.
    /// </summary>
    private bool PanelUpFlg;
    //アロー
    public tk2dSprite ArrowSprite;
    /// <summary>
    /// Correct swipes so far, 0–5.
    /// </summary>
    private int ArrowCnt;
    /// <summary>
    /// Swipe directions entered so far, in order: 1 for left, 2 for right.
    /// </summary>
    private int[] ArrowCheckCnt = new int[5];
    //棚
    public GameObject ShelfObj;
    public GameObject Item1Obj;


    //初期化
    void Start () {
    }
    void Update() {
        // Only the first touch is read.
        if(Input.touchCount > 0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Began) //タッチ開始時の位置
            {
                // A touch that begins off the arrow has no start (NaN), so its end moves nothing.
                TouchPos = float.NaN;
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if(Physics.Raycast(ray,out hit,Mathf.Infinity)) {
                    if(hit.transform.name == "Arrow") {
                        TouchPos = Input.GetTouch(0).position.x;
                    }
                }
            }
            // A swipe counts only when it also ends on the arrow.
            if(Input.GetTouch(0).phase == TouchPhase.Ended) // タッチ終了時の位置
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if(Physics.Raycast(ray,out hit,Mathf.Infinity)) {
                    if(hit.transform.name == "Arrow") {
                        EndPos = Input.GetTouch(0).position.x;
                        // Example: a touch that starts at x = 300 and ends at x = 220 gives -80, a
                        // left swipe. Moves within 50 pixels either way are ignored, and a NaN
                        // start makes both checks false.
                        Pos = EndPos - TouchPos;
                        if(Pos < - 50f) {
                            ArrowAction(1);
                            Debug.Log("Left");
                        }
                        else if(Pos > 50f) {
                            ArrowAction(2);

                            Debug.Log("Right");
                        }
                    }
                }
            }
        }
    }
    //アロー
    private void ArrowAction(int Num) {
        // Each branch checks the newest swipe against the next expected step: right, left, left,
        // right, right. Earlier steps need no recheck, because a wrong one would already have
        // reset the sequence.
        ArrowCnt++;
        ArrowCheckCnt[ArrowCnt - 1] = Num;
        if(ArrowCheckCnt[0] == 2 && ArrowCnt == 1) {
            ArrowSprite.SetSprite("st27_arrow_2");
        }
        else if(ArrowCheckCnt[1] == 1 && ArrowCnt == 2) {
            ArrowSprite.SetSprite("st27_arrow_3");
        }
        else if(ArrowCheckCnt[2] == 1 && ArrowCnt == 3) {
            ArrowSprite.SetSprite("st27_arrow_4");
        }
        else if(ArrowCheckCnt[3] == 2 && ArrowCnt == 4) {
            ArrowSprite.SetSprite("st27_arrow_5");
        }
        else if(ArrowCheckCnt[4] == 2 && ArrowCnt == 5) {
            //棚開く
            AudioController.Play("部屋２_棚あけしめ");
            // With the arrow's collider off, the raycasts in Update can no longer hit it, so no
            // further swipes are counted.
            ArrowSprite.collider.enabled = false;
            Item1Obj.SetActive(true);
            // Item1 becomes tappable only once the shelf has slid to local x 50.
            Go.to(ShelfObj.transform,1,new GoTweenConfig()
                .localPosition(new Vector3(50,ShelfObj.transform.localPosition.y,ShelfObj.transform.localPosition.z))
                .onComplete(c => {
                    Item1Obj.collider.enabled = true;
                }));
        }
        else {
            // A wrong swipe clears everything, itself included, so entry restarts from the first
            // right swipe. For example, right, left, right resets the count to 0.
            for(int i = 0; i < ArrowCheckCnt.Length; i++) {
                ArrowCheckCnt[i] = 0;
            }
            ArrowCnt = 0;
            ArrowSprite.SetSprite("st27_arrow_1");
        }
    }
    //アイテム使用
    private void UseItem(string SpriteName) {
    }
    //ギミック【　毎回変更する　】
    private void GimmicAction(string GimmicName) {
        if(GimmicName == "JinanBase") {
            JinaRandomTalk();
        }
        if(GimmicName == "DoorOpen") {
            DoorOpenAction();
        }
        //メダル
        if(GimmicName == "Medal") {
            BM.BackBtnOnMouseDown("BagSSOpen");
            BM.ItemUpScreen("st1_manjyu_front");
        }
        //テンキー
        if(GimmicName == "Num1") {
            BtnChange(0);
        }
        //テンキー
        if(GimmicName == "Num2") {
            BtnChange(1);
        }
        //テンキー
        if(GimmicName == "Num3") {
            BtnChange(2);
        }
        if(GimmicName == "Num4") {
            BtnChange(3);
        }
        //リモコン
        if(GimmicName == "Panel2") {
            FlashAction();
        }
        //リモコンの文言
        if(GimmicName == "Panel") {
            CM.CharaUpOn("Trouble");
            Serifu.text = "何だかハイテクなパネルだにゃん。\nパスワードは何だにゃん・・・。";
        }
        if(GimmicName == "Item1") {
            BM.ItemUpScreen("st8_memo_ss");
        }
    }
    //フラッシュ
    private void FlashAction() {
        WhiteFlashSprite.gameObject.SetActive(true);
        CM.CharaUpOn("Suprise");
        Serifu.text = "にゃっ！！！！！";
        CM.SerifuNextObj.gameObject.SetActive(true);
        // Setting PanelUpFlg and swapping the close button for the tap button makes the next tap
        // advance the dialogue through SerifuChange.
        PanelUpFlg = true;
        UpScreenCloseBtn.SetActive(false);
        BtnTap.SetActive(true);
        // Each fade takes about 0.1 s. The panels swap at full white, and only after the fade-out
        // are the keypad close-up's collider disabled and the door renamed.
        StartCoroutine(GoAlpha255(WhiteFlashSprite,0.05f,() => {
            Panel2Obj.SetActive(false);
            Panel3Obj.SetActive(true);
            StartCoroutine(GoAlpha0(WhiteFlashSprite,0.05f,() => {
                WhiteFlashSprite.gameObject.SetActive(false);
                TenkeySSObj.collider.enabled = false;
                DoorObj.transform.name = "DoorOpen";
            }));
        }));
    }
    //ボタン変更
    private void BtnChange(int Num) {
        AudioController.Play("テンキー音");

        // Each tap steps the digit forward and wraps 9 back to 0. For example, reaching 7 from 0
        // takes seven taps.
        TenkeyNum[Num]++;
        if(TenkeyNum[Num] == 10) {
            TenkeyNum[Num] = 0;
        }
        NumSprite[Num].SetSprite("tenkey_n_" + TenkeyNum[Num]);

        // The code is checked after every tap, so the lock opens as soon as the wheels read 7, 5,
        // 8, 0, in whatever order they were set.
        if(TenkeyNum[0] == 7 && TenkeyNum[1] == 5 && TenkeyNum[2] == 8 && TenkeyNum[3] == 0) {
            AudioController.Play("キーオープン");
            // Turning off every digit's collider keeps the solved code from changing.
            for(int i = 0; i < NumSprite.Length; i++) {
                NumSprite[i].collider.enabled = false;
            }
            CM.CharaUpOn("Normal");
            Serifu.text = "ロックがあいたにゃん！\nやったにゃんー！";
            TenkeyBaseObj.SetActive(false);
            Panel2Obj.SetActive(true);
        }
    }
    //扉をひらく
    private void DoorOpenAction() {
        AudioController.Play("部屋４_ドアあける");
        // Disabling the door's collider first stops a second tap from starting another slide.
        DoorObj.collider.enabled = false;
        Go.to(DoorObj.transform,1,new GoTweenConfig()
            .localPosition(new Vector3(DoorObj.transform.localPosition.x + 165,DoorObj.transform.localPosition.y,DoorObj.transform.localPosition.z))
                .onComplete(c => {
                    ClearObj.collider.enabled = true;
                }));
    }
    //Jinaボタンでのランダムトーク
    private void JinaRandomTalk() {
        // The int overload of Random.Range excludes the upper bound, so the result is 1, 2 or 3
        // and one branch always runs.
        JinanTalkNum = Random.Range(1,4);
        BM.UpScreen("SerifuUp");
        //じーな１
        if(JinanTalkNum == 1) {
            CM.CharaUpOn("Normal");
            Serifu.text = "色んな謎を解きすぎて疲れちゃったにゃん。";
        }
        //じーな２
        else if(JinanTalkNum == 2) {
            CM.CharaUpOn("Normal");
            Serifu.text = "にゃにゃクロのライブにでも行きたいにゃんー。";
        }
        //じーな3
        else if(JinanTalkNum == 3) {
            CM.CharaUpOn("Normal");
            Serifu.text = "レア探偵メダルが欲しいにゃん〜。";
        }
    }
    //戻るボタンで呼び出し
    public void BackBtnAction() {
        // Resetting lets the flash dialogue count from its start again.
        SerifuCnt = 0;
    }
    //アイテムを戻した時の使う使うけないの処理
    public void ItemUseFlgOff(string SpriteName) {
        // Only the key has flags to clear here; any other name does nothing.
        if(SpriteName == "key") {
            KeyUseFlg = false;
            KeyUpFlg = false;
        }
    }
    public void SerifuChange() {
        // Taps are ignored unless the flash has set PanelUpFlg.
        if(PanelUpFlg) {
            AudioController.Play("タップ・閉じるbtn");
            SerifuCnt++;
            if(SerifuCnt == 1) {
                CM.SerifuNextObj.gameObject.SetActive(false);
                BtnTap.SetActive(false);
                UpScreenCloseBtn.SetActive(true);
                Serifu.text = "目がああ！やられたにゃん！！\n・・・びっくりしたにゃん・・・。";
                // Clearing the flag ends the sequence, so further taps play nothing.
                PanelUpFlg = false;
            }
        }
    }
    //フェード
    public IEnumerator GoAlpha0(tk2dSprite sprite,float sec,System.Action cb) {
        // The fade lasts twice sec, and alpha goes from 1 down to about 0.
        float aTime = 0f;
        while (aTime < sec) {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,1f - aTime / sec);

            yield return 0;
        }
        if(cb != null) {
            cb();
        }
        yield return 0;
    }
    //フェード
    public IEnumerator GoAlpha255(tk2dSprite sprite,float sec,System.Action cb) {
        // Alpha rises as elapsed time over sec, reaching about 1 after roughly twice sec seconds;
        // with sec = 0.05 that is about 0.1 s.
        float aTime = 0;
        while (aTime < sec) {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);

            yield return 0;
        }
        // The callback runs once, after the loop, and then one last frame is yielded.
        if(cb != null) {
            cb();
        }
        yield return 0;
    }
}
