/*
 * Runs one escape-room stage. A pair of flags tracks each selected inventory item, and taps on
 * scene objects arrive as names in GimmicAction, which sends them to the stage's actions. Using
 * the key in the keyhole renames the door to the name GimmicAction routes to DoorOpenAction, which
 * slides the door aside and then enables the clear object. Five taps on the UpBtn buttons are
 * recorded in BtnCheckCnt and compared with 5,3,2,4,1 to reveal the drawer. The ball, used while
 * BM reports Bg3, plays an animation that opens a wall hole. BackBtnAction restarts the button
 * sequence, and ItemUseFlgOff clears an item's selection flags.
 */
using System.Collections;
using UnityEngine;

public class ManagerSt15 : MonoBehaviour {

    public BtnManager BM;
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject ClearObj;
    public GameObject UpScreenCloseBtn;
    public GameObject BtnTap;
    public UILabel Serifu;
    int SerifuCnt;
    /// <summary>
    /// Holds the last random pick, 1 to 3, that chooses the cat's line in JinaRandomTalk.
    /// </summary>
    int JinanTalkNum;

    /// <summary>
    /// Selection state of the door key, stepped by UseItem. KeyOpenAction accepts the key when
    /// either flag is set.
    /// </summary>
    bool KeyUseFlg;
    bool KeyUpFlg;
    public GameObject DoorObj;

    bool ShelfKeyUseFlg;
    bool ShelfKeyUpFlg;
    bool BallUseFlg;
    bool BallUpFlg;
    public GameObject ShelfKeyHoleObj;
    public GameObject ShelfObj;
    public GameObject Item2Obj;
    bool ShelfFlg;

    /// <summary>
    /// The five buttons. Button UpBtnN uses index N-1, so the array needs at least five entries.
    /// </summary>
    public tk2dSprite[] UpBtnSprite;
    /// <summary>
    /// Presses in the current attempt, from 0 to 5. After the increment in UpBtnAction, BtnCnt-1 is
    /// the slot the press is written to.
    /// </summary>
    int BtnCnt;
    public GameObject DrawerObj;

    public GameObject XylophoneSSObj;
    public Animation BallAnimation;
    public GameObject Bg3HoleObj;
    public GameObject PosterObj;

    public GameObject KeySSObj;
    public GameObject KeyHoleObj;

    /// <summary>
    /// Button numbers in press order. The answer 5,3,2,4,1 is checked in UpBtnAction and again when
    /// the xylophone close-up is tapped.
    /// </summary>
    int[] BtnCheckCnt = new int[5];


	void Start () {
        
    }


    //NGUI ConBox Call
    void UseItem(string SpriteName)
    {
        if (SpriteName == "key")
        {
            // Each call steps a cycle: the first tap sets Up, the second sets Use, the third
            // clears both. Use without Up cannot arise here, because Use is only set while Up is
            // already set.
            if (!KeyUseFlg && !KeyUpFlg) KeyUpFlg = true;
            else if (!KeyUseFlg && KeyUpFlg) KeyUseFlg = true;
            else if (KeyUseFlg && KeyUpFlg)
            {
                KeyUseFlg = false;
                KeyUpFlg = false;
            }
        }

        // Same three-step cycle for the shelf key, which ShelfKeyAction consumes.
        if (SpriteName == "st15_key_up")
        {
            if (!ShelfKeyUseFlg && !ShelfKeyUpFlg) ShelfKeyUpFlg = true;
            else if (!ShelfKeyUseFlg && ShelfKeyUpFlg) ShelfKeyUseFlg = true;
            else if (ShelfKeyUseFlg && ShelfKeyUpFlg)
            {
                ShelfKeyUseFlg = false;
                ShelfKeyUpFlg = false;
            }
        }

        // Same cycle for the ball, whose flags JinaRandomTalk checks.
        if (SpriteName == "st15_ball")
        {
            if (!BallUseFlg && !BallUpFlg) BallUpFlg = true;
            else if (!BallUseFlg && BallUpFlg) BallUseFlg = true;
            else if (BallUseFlg && BallUpFlg)
            {
                BallUseFlg = false;
                BallUpFlg = false;
            }
        }
    }

    //NGUI ConBox Call
    void GimmicAction(string GimmicName)
    {
        if (GimmicName == "JinanBase") JinaRandomTalk();

        if (GimmicName == "DoorOpen") DoorOpenAction();

        if (GimmicName == "ShelfKeyHole") ShelfKeyAction();

        if (GimmicName == "st15_xylophone_ss")
        {
            // Tapping the xylophone close-up only reports whether the recorded sequence matches.
            // After a correct attempt BtnCheckCnt still holds 5,3,2,4,1, so the success line shows
            // again.
            if (BtnCheckCnt[0] == 5 && BtnCheckCnt[1] == 3 && BtnCheckCnt[2] == 2 &&
                BtnCheckCnt[3] == 4 && BtnCheckCnt[4] == 1)
            {
                CM.CharaUpOn("Normal");
                Serifu.text = "やったにゃん！\n" + "正解にゃん！";
            }
            else
            {
                CM.CharaUpOn("Normal");
                Serifu.text = "わかるかにゃ？\n" + "僕は音楽が結構得意だにゃん！";
            }
        }

        // Each tap starts its own coroutine. The colliders that UpBtnAction turns off for half a
        // second keep taps from starting overlapping runs.
        if (GimmicName == "UpBtn1") StartCoroutine(UpBtnAction(1));
        if (GimmicName == "UpBtn2") StartCoroutine(UpBtnAction(2));
        if (GimmicName == "UpBtn3") StartCoroutine(UpBtnAction(3));
        if (GimmicName == "UpBtn4") StartCoroutine(UpBtnAction(4));
        if (GimmicName == "UpBtn5") StartCoroutine(UpBtnAction(5));

        if (GimmicName == "Bg2_Shelf") ShelfAction();

        if (GimmicName == "Item1")
        {
            BM.BackBtnOnMouseDown("st15_xylophone_ss");
            BM.ItemUpScreen("st15_key_up");
        }   

        if (GimmicName == "Item2")
        {
            BM.ItemUpScreen("st15_ball");
        }

        if (GimmicName == "Item3")
        {
            // The key's scene object is hidden before the close-up is shown, so it cannot be
            // tapped again.
            KeySSObj.SetActive(false);
            BM.ItemUpScreen("key");
        }   
        if (GimmicName == "KeyHole") KeyOpenAction();
    }

    void KeyOpenAction()
    {
        // Either flag counts as holding the key, so selecting it once is enough.
        if (KeyUseFlg || KeyUpFlg)
        {
            KeyUseFlg = false;
            KeyUpFlg = false;
            IM.UseItemViewDisable("key");

            // The keyhole stops taking taps, so the key cannot be used a second time.
            KeyHoleObj.collider.enabled = false;
            BM.UpScreen("SerifuUp");
            CM.CharaUpOn("Normal");
            Serifu.text = "鍵が開いたにゃん！";

            // The new name is the one GimmicAction matches to call DoorOpenAction, so the door
            // only slides open after the key is used.
            DoorObj.transform.name = "DoorOpen";
        }
    }

    void ShelfAction()
    {
        // Toggles Item2 on each tap: the first tap shows it, the next hides it, and so on.
        // ShelfFlg mirrors whether it is shown.
        if (!ShelfFlg)
        {
            Item2Obj.SetActive(true);
            ShelfFlg = true;
        }
        else if (ShelfFlg)
        {
            Item2Obj.SetActive(false);
            ShelfFlg = false;
        }
    }

    /// <summary>
    /// Example: presses 5,3,2,4,1 bring BtnCnt to 5, the match plays a sound and shows the drawer.
    /// Presses 1,2,3,4,5 instead play an error sound, lock the close button for 1 second, reset
    /// BtnCnt and restore the normal line.
    /// </summary>
    IEnumerator UpBtnAction(int Num)
    {
        BtnCnt++;
        // BtnCnt rises before the write, so press k lands in slot k-1. For example, a third press
        // of button 2 stores 2 at BtnCheckCnt[2].
        BtnCheckCnt[BtnCnt - 1] = Num;

        if (BtnCnt == 5)
        {
            if (BtnCheckCnt[0] == 5 && BtnCheckCnt[1] == 3 && BtnCheckCnt[2] == 2 &&
                BtnCheckCnt[3] == 4 && BtnCheckCnt[4] == 1)
            {
                AudioController.Play("キーオープン");
                DrawerObj.SetActive(true);
                CM.CharaUpOff("Trouble");
                CM.CharaUpOn("Normal");
                Serifu.text = "やったにゃん！\n" + "正解にゃん！";
            }
            else
            {
                AudioController.Play("キーエラー");
                CM.CharaUpOff("Normal");
                CM.CharaUpOn("Trouble");
                Serifu.text = "ちがうにゃん！\nもっと気持ちを込めて叩くにゃん！";

                // The close button is blocked during the 1-second error line, so the close-up
                // cannot be left mid-message.
                UpScreenCloseBtn.collider.enabled = false;
                MyException.Disable(UpBtnSprite[Num - 1]);
                // Reset before the wait, so the next attempt starts writing at slot 0.
                BtnCnt = 0;

                yield return new WaitForSeconds(1);
                UpScreenCloseBtn.collider.enabled = true;
                CM.CharaUpOff("Trouble");
                CM.CharaUpOn("Normal");
                Serifu.text = "わかるかにゃ？\n" + "僕は音楽が結構得意だにゃん！";
                MyException.Enable(UpBtnSprite[Num - 1]);
            }
        }
        else MyException.Disable(UpBtnSprite[Num - 1]);

        // All buttons ignore taps for 0.5 seconds after every press, which spaces presses apart.
        for (int a = 0; a < UpBtnSprite.Length; a++) UpBtnSprite[a].collider.enabled = false;

        yield return new WaitForSeconds(0.5f);

        for (int a = 0; a < UpBtnSprite.Length; a++) UpBtnSprite[a].collider.enabled = true;

        // BtnCnt is read again after the wait. After a wrong fifth press it is already 0, so the
        // else branch re-enables the pressed sprite. After a correct one it is still 5, and every
        // button stays locked.
        if (BtnCnt == 5)
        {
            if (BtnCheckCnt[0] == 5 && BtnCheckCnt[1] == 3 && BtnCheckCnt[2] == 2 &&
                BtnCheckCnt[3] == 4 && BtnCheckCnt[4] == 1)
            {
                MyException.Enable(UpBtnSprite[Num - 1]);
                for (int a = 0; a < UpBtnSprite.Length; a++) UpBtnSprite[a].collider.enabled = false;
            }
        }
        else MyException.Enable(UpBtnSprite[Num - 1]);
    }

    void ShelfKeyAction()
    {
        if (ShelfKeyUseFlg || ShelfKeyUpFlg)
        {
            // Using the key turns the keyhole's collider off and the shelf's collider on, which is
            // how the shelf becomes tappable.
            AudioController.Play("キーオープン");
            ShelfKeyUseFlg = false;
            ShelfKeyUpFlg = false;
            IM.UseItemViewDisable("st15_key_up");

            ShelfKeyHoleObj.collider.enabled = false;
            ShelfObj.collider.enabled = true;
            BM.UpScreen("SerifuUp");
            CM.CharaUpOn("Normal");
            Serifu.text = "鍵が開いたにゃん！";
        }
        else
        {
            BM.UpScreen("SerifuUp");
            CM.CharaUpOn("Trouble");
            Serifu.text = "鍵がかかってるにゃん。";
        }
    }

    void DoorOpenAction()
    {
        // Slides the door 165 units right over 1 second. The door's collider goes off first so no
        // second tween starts, and the clear object takes taps only once the tween completes.
        AudioController.Play("部屋４_ドアあける");
        DoorObj.collider.enabled = false;
        Go.to(DoorObj.transform, 1f, new GoTweenConfig().localPosition(
            new Vector3(DoorObj.transform.localPosition.x + 165f,
                        DoorObj.transform.localPosition.y,
                        DoorObj.transform.localPosition.z))
            .onComplete(c => { ClearObj.collider.enabled = true; }));
    }

    void JinaRandomTalk()
    {
        // The ball is used up only when BM.StagetState is Bg3. Otherwise tapping the cat just gives
        // a random line, even while the ball is selected.
        if ((BallUseFlg && BM.StagetState == StageStat.Stage.Bg3) || (BallUpFlg && BM.StagetState == StageStat.Stage.Bg3))
        {
            BallUseFlg = false;
            BallUpFlg = false;
            IM.UseItemViewDisable("st15_ball");
            StartCoroutine(HoleOnAction());
        }
        else
        {
            // The integer form of Random.Range excludes the upper bound, so it picks 1, 2 or 3,
            // one for each line below.
            JinanTalkNum = Random.Range(1, 4);
            BM.UpScreen("SerifuUp");

            if (JinanTalkNum == 1)
            {
                CM.CharaUpOn("Normal");
                Serifu.text = "困ったにゃん。\n" + "ドアが開かないと\n温泉に入れないにゃん・・・。";
            }
            else if (JinanTalkNum == 2)
            {
                CM.CharaUpOn("Normal");
                Serifu.text = "これは事件だにゃん！\n" + "ドアを開けるのを\n手伝ってほしいにゃん。";
            }
            else if (JinanTalkNum == 3)
            {
                CM.CharaUpOn("Normal");
                Serifu.text = "部屋の中を色々調べてみるんだにゃん！\n" + "早くするにゃん！";
            }
        }
    }

    /// <summary>
    /// Timed sequence: the ball appears at once, its animation plays after 1 second, and one second
    /// later the hole appears and the poster is hidden.
    /// </summary>
    IEnumerator HoleOnAction()
    {
        AudioController.Play("st15_ボール蹴る");
        BallAnimation.gameObject.SetActive(true);

        yield return new WaitForSeconds(1);
        BallAnimation.Play();

        yield return new WaitForSeconds(1);
        AudioController.Play("st15_壁に穴があく");
        Bg3HoleObj.SetActive(true);
        PosterObj.SetActive(false);
    }

    /// <summary>
    /// Leaving a close-up discards a partly entered button sequence. BtnCheckCnt keeps its old
    /// values, but the next attempt overwrites them from slot 0.
    /// </summary>
    public void BackBtnAction()
    {
        SerifuCnt = 0;
        BtnCnt = 0;
    }

    /// <summary>
    /// Clears both flags of the named item. Any other name is ignored.
    /// </summary>
    public void ItemUseFlgOff(string SpriteName)
    {
        if (SpriteName == "key")
        {
            KeyUseFlg = false;
            KeyUpFlg = false;
        }
        if (SpriteName == "st15_key_up")
        {
            ShelfKeyUseFlg = false;
            ShelfKeyUpFlg = false;
        }
        if (SpriteName == "st15_ball")
        {
            BallUseFlg = false;
            BallUpFlg = false;
        }
    }

    public void SerifuChange()
    {
    }

    /// <summary>
    /// aTime grows by half the frame time, so the fade lasts about 2×sec seconds. Alpha goes
    /// from 1 to 0 over that time. cb runs once, after the loop.
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;

        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;

            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f - aTime / sec);
            yield return 0;
        }
        if (cb != null) cb();
        yield return 0;
    }

    /// <summary>
    /// Mirror of GoAlpha0: alpha rises from 0 toward 1 over about 2×sec seconds. With sec 1 at 60
    /// fps that is roughly 120 frames, and cb runs once after the loop.
    /// </summary>
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;

        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;

            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }
        if (cb != null) cb();
        yield return 0;
    }

}
