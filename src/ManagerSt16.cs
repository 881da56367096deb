/*
 * Runs a stage in which a bag opens when a light pattern is repeated on a nine-button keypad.
 * Tapping the closed bag lights five sprites in turn through BtnLightAction, which then enables
 * the keypad. BtnChangeAction records presses in TenkeyNum; five that match 5,1,9,4,2 rename the
 * bag object to BagSSOpen, and a miss replays the lights. Each item is selected through a two-flag
 * cycle: the cat hand reaches the key, and the key lets DoorOpenAction slide the door aside and
 * enable the clear object. BackBtnAction stops and resets a playback that was started.
 */
using System.Collections;
using UnityEngine;

public class ManagerSt16 : MonoBehaviour {

    public BtnManager BM;
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject ClearObj;
    public GameObject UpScreenCloseBtn;
    public GameObject BtnTap;
    public UILabel Serifu;
    int SerifuCnt;
    int JinanTalkNum;

    /// <summary>
    /// Set when a bag tap starts playback. BackBtnAction resets the keypad only while it is true.
    /// </summary>
    bool LightActionFlg;
    /// <summary>
    /// The nine keypad buttons; button N uses index N-1. Each button is disabled once pressed, so a
    /// number can be entered only once per attempt.
    /// </summary>
    public tk2dSprite[] NumSprite;
    /// <summary>
    /// Sprites lit one after another by BtnLightAction, at indices 0 to 4.
    /// </summary>
    public tk2dSprite[] LightNumSprite;
    /// <summary>
    /// The light currently showing: 1 to 5 during playback, 0 when idle. The bag tap requires 0, so
    /// a second playback cannot start over a running one.
    /// </summary>
    int NumberLightCnt;

    /// <summary>
    /// Keypad presses in this attempt, from 0 to 5.
    /// </summary>
    int BtnCnt;
    public GameObject BagSSObj;

    bool NumOkFlg;

    /// <summary>
    /// Pressed numbers in order. Only the first five slots are written or compared.
    /// </summary>
    int[] TenkeyNum = new int[9];

    bool KeyUseFlg;
    bool KeyUpFlg;
    bool CatHandUseFlg;
    bool CatHandUpFlg;

    public GameObject[] BagUpObj;
    public GameObject DoorObj;

    public GameObject KeySSObj;
    public GameObject KeyHoleObj;

    void Start () {
    }

    //NGUI ConBox Call
    void UseItem(string SpriteName)
    {
        if (SpriteName == "key")
        {
            // Tap cycle: the first tap sets Up, the second sets Use, the third clears both.
            // KeyOpenAction accepts either flag.
            if (!KeyUseFlg && !KeyUpFlg) KeyUpFlg = true;
            else if (!KeyUseFlg && KeyUpFlg) KeyUseFlg = true;
            else if (KeyUseFlg && KeyUpFlg)
            {
                KeyUseFlg = false;
                KeyUpFlg = false;
            }
        }

        if (SpriteName == "st16_cat_hand")
        {
            // Same cycle for the cat hand, which KeySSACtion consumes.
            if (!CatHandUseFlg && !CatHandUpFlg) CatHandUpFlg = true;
            else if (!CatHandUseFlg && CatHandUpFlg) CatHandUseFlg = true;
            else if (CatHandUseFlg && CatHandUpFlg)
            {
                CatHandUseFlg = false;
                CatHandUpFlg = false;
            }
        }
    }

    //NGUI ConBox Call
    void GimmicAction(string GimmicName)
    {
        // Handles the bag under the name it gets after a correct code, so tapping it now only
        // shows a line.
        if (GimmicName == "BagSSOpen")
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "やったにゃん！" + "\n" + "鍵が開いたにゃん！";
        }

        if (GimmicName == "JinanBase")
        {
            JinaRandomTalk();
        }

        if (GimmicName == "BagCloseUp")
        {
            BagChange(0);
        }

        if (GimmicName == "BagOpenUp")
        {
            BagChange(1);
        }

        if (GimmicName == "DoorOpen")
        {
            DoorOpenAction();
        }

        if (GimmicName == "Item1")
        {
            // Points BM's back action at the opened bag before showing the cat hand close-up.
            BM.BackBtnOnMouseDown("BagSSOpen");
            BM.ItemUpScreen("st16_cat_hand");
        }   

        if (GimmicName == "Item2")
        {
            BM.ItemUpScreen("key");
        }

        // Tapping the unsolved bag starts the five-light playback. The keypad stays disabled until
        // that playback ends. A tap while the lights play, or once five are pressed, starts none.
        if (GimmicName == "BagSSClose" && !NumOkFlg && NumberLightCnt == 0 && BtnCnt < 5)
        {
            CM.CharaUpOn("Trouble");
            Serifu.text = "なんだにゃんこれ・・・。\n" + "ちょっとだけ分からないにゃん。";
            StartCoroutine(BtnLightAction());
            LightActionFlg = true;
        }
        if (GimmicName == "KeySS") KeySSACtion();
        if (GimmicName == "KeyHole") KeyOpenAction();

        // Each keypad tap starts its own coroutine. A pressed button's collider is off, so the
        // same number cannot start a second one.
        if (GimmicName == "LightBtn1") StartCoroutine(BtnChangeAction(1));
        if (GimmicName == "LightBtn2") StartCoroutine(BtnChangeAction(2));
        if (GimmicName == "LightBtn3") StartCoroutine(BtnChangeAction(3));
        if (GimmicName == "LightBtn4") StartCoroutine(BtnChangeAction(4));
        if (GimmicName == "LightBtn5") StartCoroutine(BtnChangeAction(5));
        if (GimmicName == "LightBtn6") StartCoroutine(BtnChangeAction(6));
        if (GimmicName == "LightBtn7") StartCoroutine(BtnChangeAction(7));
        if (GimmicName == "LightBtn8") StartCoroutine(BtnChangeAction(8));
        if (GimmicName == "LightBtn9") StartCoroutine(BtnChangeAction(9));
    }

    void KeyOpenAction()
    {
        if (KeyUseFlg || KeyUpFlg)
        {
            AudioController.Play("キーオープン");
            KeyUseFlg = false;
            KeyUpFlg = false;
            IM.UseItemViewDisable("key");

            KeyHoleObj.collider.enabled = false;
            BM.UpScreen("SerifuUp");
            CM.CharaUpOn("Normal");
            Serifu.text = "鍵が開いたにゃん！";

            DoorObj.transform.name = "DoorOpen";
        }
    }

    void KeySSACtion()
    {
        if (CatHandUseFlg || CatHandUpFlg)
        {
            CatHandUseFlg = false;
            CatHandUpFlg = false;
            IM.UseItemViewDisable("st16_cat_hand");
            // Adds item 2 through IM and hides the key's scene object, so the key can be taken
            // only once.
            IM.ItemGet(2);
            KeySSObj.SetActive(false);
            BM.ItemUpScreen("key");
        }
        else
        {
            CM.CharaUpOn("Trouble");
            BM.UpScreen("SerifuUp");
            Serifu.text = "高くて届かないにゃー！";
        }
    }

    /// <summary>
    /// Example: presses 5,1,9,4,2 fill TenkeyNum[0..4], and on the fifth the keypad locks and the
    /// bag is renamed. A fifth press ending 5,1,9,4,3 unlights and locks all nine buttons, shows an
    /// error line for 1 second, sets BtnCnt to 0 and replays the lights.
    /// </summary>
    IEnumerator BtnChangeAction(int Num)
    {
        BtnCnt++;
        AudioController.Play("テンキー音");

        TenkeyNum[BtnCnt - 1] = Num;
        // The pressed button shows as lit and stops taking taps until the keypad is reset.
        NumSprite[Num - 1].SetSprite("st16_light_btn_2");
        NumSprite[Num - 1].collider.enabled = false;

        if (BtnCnt == 5)
        {
            if (TenkeyNum[0] == 5 && TenkeyNum[1] == 1 && TenkeyNum[2] == 9 &&
                TenkeyNum[3] == 4 && TenkeyNum[4] == 2)
            {
                for (int a = 0; a < NumSprite.Length; a++) NumSprite[a].collider.enabled = false;
                AudioController.Play("キーオープン");
                CM.CharaUpOff("Trouble");
                CM.CharaUpOn("Normal");
                Serifu.text = "正解だにゃん！";

                // Changing the name moves later bag taps from the BagSSClose branch, which starts
                // playback, to the BagSSOpen branch.
                BagSSObj.transform.name = "BagSSOpen";
            }
            else
            {
                AudioController.Play("キーエラー");
                for (int a = 0; a < NumSprite.Length; a++)
                {
                    NumSprite[a].SetSprite("st16_light_btn_1");
                    NumSprite[a].collider.enabled = false;
                }

                Serifu.text = "違うにゃん！一生懸命するにゃん！";
                // The keypad stays locked during this second, so no press can land before the
                // reset.
                yield return new WaitForSeconds(1);
                Serifu.text = "なんだにゃんこれ・・・。\n" + "ちょっとだけ分からないにゃん。";
                // Reset only after the wait. While BtnCnt is still 5, a bag tap cannot start
                // another playback.
                BtnCnt = 0;

                StartCoroutine(BtnLightAction());
            }
        }
    }

    /// <summary>
    /// Each call lights one sprite for 0.5 seconds, then starts the next call, until the fifth, so
    /// playback takes about 2.5 seconds. Only then are all keypad colliders enabled and the counter
    /// set back to 0.
    /// </summary>
    IEnumerator BtnLightAction()
    {
        NumberLightCnt++;

        LightNumSprite[NumberLightCnt - 1].SetSprite("st16_light_btn_2");
        yield return new WaitForSeconds(0.5f);
        LightNumSprite[NumberLightCnt - 1].SetSprite("st16_light_btn_1");

        if (NumberLightCnt == 5)
        {
            for (int a = 0; a < NumSprite.Length; a++) NumSprite[a].collider.enabled = true;
            NumberLightCnt = 0;
        }
        else
        {
            // Chained as a new coroutine rather than a loop, so StopAllCoroutines in BackBtnAction
            // halts whichever step is running.
            StartCoroutine(BtnLightAction());
        }
    }

    void DoorOpenAction()
    {
        // Slides the door 165 units right over 1 second. The clear object takes taps only after
        // the tween completes.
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
        // The integer form of Random.Range excludes the upper bound, so one of the three lines
        // below is picked.
        JinanTalkNum = Random.Range(1, 4);
        BM.UpScreen("SerifuUp");

        if (JinanTalkNum == 1)
        {
            CM.CharaUpOn("Trouble");
            Serifu.text = "僕は探偵だにゃん。\n" + "どんな謎も解いてみせるにゃん！";
        }
        else if (JinanTalkNum == 2)
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "名前はジナンだけど僕は長男にゃん。\n" + "兄弟はいないにゃん。";
        }
        else if (JinanTalkNum == 3)
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "君は僕のお友達にゃん。\n" + "全部クリアしてもアプリを\n消さないで欲しいにゃん・・・。";
        }
    }

    /// <summary>
    /// Num 0 hides BagUpObj[0] and shows BagUpObj[1]; Num 1 does the reverse; any other value does
    /// nothing.
    /// </summary>
    void BagChange(int Num)
    {
        if (Num == 0)
        {
            BagUpObj[0].SetActive(false);
            BagUpObj[1].SetActive(true);
        }
        else if (Num == 1)
        {
            BagUpObj[0].SetActive(true);
            BagUpObj[1].SetActive(false);
        }
    }

    public void BackBtnAction()
    {
        SerifuCnt = 0;

        // The keypad is reset and locked, and the playback stopped, only if playback was started,
        // so the next bag tap begins from a clean state.
        if (LightActionFlg)
        {
            // Also stops a pending error wait, so a replay cannot re-enable the keypad after the
            // close-up is left.
            StopAllCoroutines();
            BtnCnt = 0;
            NumberLightCnt = 0;
            for (int a = 0; a < NumSprite.Length; a++)
            {
                NumSprite[a].SetSprite("st16_light_btn_1");
                NumSprite[a].collider.enabled = false;
            }
            LightActionFlg = false;
        }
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
        if (SpriteName == "st16_cat_hand")
        {
            CatHandUseFlg = false;
            CatHandUpFlg = false;
        }
    }

    public void SerifuChange()
    {
    }

    /// <summary>
    /// Alpha falls from 1 toward 0 while aTime grows by half the frame time, so the fade lasts
    /// about 2×sec seconds. cb runs once, after the loop.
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
    /// Reverse of GoAlpha0: alpha rises toward 1 over about 2×sec seconds, then cb runs once.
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
