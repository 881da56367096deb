/*
 * Runs one escape-room stage: GimmicAction routes a tapped gimmick's name to its handler, and
 * UseItem cycles the key and screwdriver flags that KeyOpenAction and ScrewAction check. The
 * puzzles feed each other through shared objects. Three clock taps reveal the key. Using the key
 * on the key hole renames the door to "DoorOpen", and DoorOpenAction slides the door aside and
 * enables the clear object. The nine-button safe reveals the screwdriver, and removing all four
 * screws with it swaps the wall sprite. Dialogue is written to the Serifu label after CM sets the
 * character's pose.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt26: MonoBehaviour {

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

    //キー使用
    private bool KeyUseFlg;
    private bool KeyUpFlg;
    //後ろのドとその周り
    public GameObject DoorObj;
    //ドライバー
    public GameObject Item1Obj;
    public GameObject KeySSObj;
    public GameObject Item2Obj;
    public GameObject DriverSSObj;
    private bool DriverUseFlg;
    private bool DriverUpFlg;
    //金庫
    public tk2dSprite[] BtnSprite;
    /// <summary>
    /// One pressed or unpressed flag per safe button, indexed 0–8 for Btn1–Btn9.
    /// </summary>
    private bool[] BtnChngeFlg = new bool[9];
    public tk2dSprite BoxSSSprite;
    //ネジ
    public tk2dSprite[] ScrewSprite;
    /// <summary>
    /// Screws removed so far; reaching 4 opens the wall.
    /// </summary>
    private int ScrewCnt;
    public tk2dSprite WallSprite;
    //時計
    public GameObject ClockUpObj;
    public Animation StickLongAnime;
    public GameObject StickShortObj;
    public GameObject PanelSSObj;
    /// <summary>
    /// Clock taps taken, kept in 0–11 by ClockAction.
    /// </summary>
    private int ClockCnt;
    //カギ穴
    public GameObject KeyHoleObj;

    //初期化
    void Start () {
    }
    //アイテム使用
    private void UseItem(string SpriteName) {
        //カギ
        if(SpriteName == "key") {
            
            // Each call advances a three-step cycle: with neither flag set it sets Up, with only
            // Up set it adds Use, and with both set it clears both. ItemUseFlgOff can reset the
            // cycle at any step.
            if(KeyUseFlg == false && KeyUpFlg == false) {
                KeyUpFlg = true;
                
            }
            else if(KeyUseFlg == false && KeyUpFlg == true) {
                KeyUseFlg = true;

            }
            else if(KeyUseFlg == true && KeyUpFlg == true) {
                KeyUseFlg = false;
                KeyUpFlg = false;

            }
        }
        //ドライバー
        if(SpriteName == "st26_driver") {
            
            // The screwdriver uses the same cycle as the key, so ScrewAction treats either flag as
            // holding it.
            if(DriverUseFlg == false && DriverUpFlg == false) {
                DriverUpFlg = true;

            }
            else if(DriverUseFlg == false && DriverUpFlg == true) {
                DriverUseFlg = true;


            }
            else if(DriverUseFlg == true && DriverUpFlg == true) {
                DriverUseFlg = false;
                DriverUpFlg = false;

            }
        }
    }
    //ギミック【　毎回変更する　】
    private void GimmicAction(string GimmicName) {
        // Every check is a separate if, so only the handler whose name matches runs, and an
        // unknown name does nothing.
        if(GimmicName == "JinanBase") {
            JinaRandomTalk();
        }
        if(GimmicName == "DoorOpen") {
            DoorOpenAction();
        }
        //カギ
        if(GimmicName == "Item1") {
            KeySSObj.SetActive(false);
            BM.ItemUpScreen("key");
        }
        //ドライバー
        if(GimmicName == "Item2") {
            DriverSSObj.SetActive(false);
            BM.ItemUpScreen("st26_driver");
        }
        //金庫
        if(GimmicName == "Box") {
            CM.CharaUpOn("Trouble");
            Serifu.text = "ボタンがいっぱいあるにゃ。\nわけが分からないにゃ・・・。";
        }
        //ボタン
        if(GimmicName == "Btn1") {
            // Btn1–Btn9 map to indices 0–8 of BtnSprite and BtnChngeFlg.
            BtnChangeAction(0);
        }
        //ボタン
        if(GimmicName == "Btn2") {
            BtnChangeAction(1);
        }
        //ボタン
        if(GimmicName == "Btn3") {
            BtnChangeAction(2);
        }
        if(GimmicName == "Btn4") {
            BtnChangeAction(3);
        }
        if(GimmicName == "Btn5") {
            BtnChangeAction(4);
        }
        if(GimmicName == "Btn6") {
            BtnChangeAction(5);
        }
        if(GimmicName == "Btn7") {
            BtnChangeAction(6);
        }
        if(GimmicName == "Btn8") {
            BtnChangeAction(7);
        }
        if(GimmicName == "Btn9") {
            BtnChangeAction(8);
        }
        //ネジ
        if(GimmicName == "Screw1") {
            // Screw1–Screw4 map to ScrewSprite indices 0–3.
            ScrewAction(0);
        }
        //ネジ
        if(GimmicName == "Screw2") {
            ScrewAction(1);
        }
        //ネジ
        if(GimmicName == "Screw3") {
            ScrewAction(2);
        }
        //ネジ
        if(GimmicName == "Screw4") {
            ScrewAction(3);
        }
        //壁
        if(GimmicName == "Wall") {
            CM.CharaUpOn("Normal");
            Serifu.text = "時計だにゃん。\n時計の針が動かせるみたいにゃん。";
        }
        //時計
        if(GimmicName == "Clock") {
            // Runs as a coroutine so the hand animation and the one-second wait don't block this
            // call.
            StartCoroutine(ClockAction());
        }
        //カギ穴
        if(GimmicName == "KeyHole") {
            KeyOpenAction();
        }
    }
    //鍵
    private void KeyOpenAction() {
        // Either flag is enough, so the key opens the lock whether it was only raised or also
        // marked for use.
        if(KeyUseFlg || KeyUpFlg) {
            KeyUseFlg = false;
            KeyUpFlg = false;
            IM.UseItemViewDisable("key");
            KeyHoleObj.collider.enabled = false;
            BM.UpScreen("SerifuUp");
            CM.CharaUpOn("Normal");
            Serifu.text = "鍵が開いたにゃん！";
            // The new name matches the string GimmicAction checks before it calls DoorOpenAction.
            DoorObj.transform.name = "DoorOpen";
        }
    }
    //時計
    IEnumerator ClockAction() {
        // The collider stays off through the one-second animation, so extra taps in that window
        // can't stack extra moves.
        ClockUpObj.collider.enabled = false;
        StickLongAnime.Play();
        yield return new WaitForSeconds(1);
        ClockCnt++;
        AudioController.Play("st26_時計の針を動かす");
        // Wrapping at 12 keeps the count in 0–11, one value for each 30-degree step of a full
        // turn.
        if(ClockCnt == 12) {
            ClockCnt = 0;
        }
        // Example: the third tap makes ClockCnt 3 and shows the key. After twelve taps the count
        // is back at 0, so the fifteenth tap reaches 3 and activates the key again.
        if(ClockCnt == 3) {
            Item1Obj.SetActive(true);
        }
        //短い方
        StickShortObj.transform.eulerAngles = new Vector3(0,0,StickShortObj.transform.eulerAngles.z - 30);
        //パネル
        PanelSSObj.transform.eulerAngles = new Vector3(0,0,PanelSSObj.transform.eulerAngles.z - 30);
        // Both the short hand and the panel have just turned by -30 degrees about z, so three taps
        // give -90. The collider is re-enabled only after that turn.
        ClockUpObj.collider.enabled = true;
    }
    //ネジ
    private void ScrewAction(int Num) {
        // Taps made without the screwdriver raised or in use do nothing.
        if(DriverUseFlg || DriverUpFlg) {
            ScrewCnt++;
            // The removed screw is deactivated and can take no more taps, so the count reaches 4
            // only when all four screws are gone.
            ScrewSprite[Num].gameObject.SetActive(false);
            if(ScrewCnt == 4) {
                // Enabling the wall's collider here lets the opened wall be tapped.
                WallSprite.collider.enabled = true;
                WallSprite.SetSprite("st26_wall_open");
            }
        }
    }
    //ボタン変更
    private void BtnChangeAction(int Num) {
        AudioController.Play("テンキー音");
        // Each tap flips the button; the else-if covers only the opposite case, so the sprite and
        // the flag always stay in step.
        if(!BtnChngeFlg[Num]) {
            BtnSprite[Num].SetSprite("st16_btn_push");
            BtnChngeFlg[Num] = true;

        }
        else if(BtnChngeFlg[Num]) {
            BtnSprite[Num].SetSprite("st16_btn");
            BtnChngeFlg[Num] = false;

        }
        //クリア
        if(
            BtnChngeFlg[0]==true &&
            BtnChngeFlg[1]==false &&
            BtnChngeFlg[2]==true &&
            BtnChngeFlg[3]==true &&
            BtnChngeFlg[4]==true &&
            BtnChngeFlg[5]==true &&
            BtnChngeFlg[6]==true &&
            BtnChngeFlg[7]==false &&
            BtnChngeFlg[8]==true
            ) {
            
            // The safe opens when every button is pressed except Btn2 and Btn8 (indices 1 and 7).
            // The pattern is checked after every toggle, so the order of presses doesn't matter.
            AudioController.Play("キーオープン");
            for(int i = 0; i < BtnSprite.Length; i++) {
                // Turning off every button's collider keeps the solved pattern from changing.
                BtnSprite[i].collider.enabled = false;
            }
            CM.CharaUpOff("Trouble");
            CM.CharaUpOn("Normal");
            Serifu.text = "やったにゃ！正解だにゃ！\n金庫があいたにゃん！";
            
            BoxSSSprite.collider.enabled = false;
            BoxSSSprite.SetSprite("st26_box_open");
            
            // Opening the safe shows the screwdriver, which is picked up through the "Item2"
            // gimmick.
            Item2Obj.SetActive(true);
        }
    }
    //扉をひらく
    private void DoorOpenAction() {
        AudioController.Play("部屋４_ドアあける");
        // Disabling the door's collider first stops a second tap from starting another slide.
        DoorObj.collider.enabled = false;
        // The door slides 165 units right over one second, and the clear object becomes tappable
        // only when the tween ends.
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
            Serifu.text = "肉球まんじゅう柄のドアが良かったにゃん。";
        }
        //じーな２
        else if(JinanTalkNum == 2) {
            CM.CharaUpOn("Normal");
            Serifu.text = "早く謎を解くにゃん！\nお手伝いしてにゃん！";
        }
        //じーな3
        else if(JinanTalkNum == 3) {
            CM.CharaUpOn("Normal");
            Serifu.text = "君は僕のお友達にゃん。\n全部クリアしてもアプリを消さないで欲しいにゃん・・・。";
        }
    }
    //戻るボタンで呼び出し
    public void BackBtnAction() {
        // Resets the dialogue step counter to its start.
        SerifuCnt = 0;
    }
    //アイテムを戻した時の使う使うけないの処理
    public void ItemUseFlgOff(string SpriteName) {
        // Clears both flags at once, which puts the item back at the start of its UseItem cycle.
        if(SpriteName == "key") {
            KeyUseFlg = false;
            KeyUpFlg = false;
        }
        if(SpriteName == "st26_driver") {
            DriverUseFlg = false;
            DriverUpFlg = false;
        }
    }
    //アラートセリフ変更
    public void SerifuChange() {
        
    }
    //フェード
    public IEnumerator GoAlpha0(tk2dSprite sprite,float sec,System.Action cb) {
        // Elapsed time grows at half speed, so the loop runs for about twice sec. Alpha is set to
        // sec minus elapsed time, so with sec = 1 the sprite fades from opaque to clear.
        float aTime = 0f;
        while (aTime < sec) {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,sec - aTime);

            yield return 0;
        }
        // The callback runs once, after the loop ends, and then one more frame is yielded.
        if(cb != null) {
            cb();
        }
        yield return 0;
    }
    //フェード
    public IEnumerator GoAlpha255(tk2dSprite sprite,float sec,System.Action cb) {
        // Alpha rises as elapsed time over sec, reaching about 1 after roughly twice sec seconds.
        float aTime = 0;
        while (aTime < sec) {
            aTime += Time.deltaTime / 2;
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);

            yield return 0;
        }
        if(cb != null) {
            cb();
        }
        yield return 0;
    }
}
