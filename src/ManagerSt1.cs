/*
 * Runs the puzzle logic for one room. GimmicAction receives a tapped object's name and sends it to
 * handlers that change sprites, colliders, the Serifu dialogue text and the character pose through
 * CM. Two chains lead to the exit. The four-digit tenkey opens the bag by renaming BagSSObj. Using
 * the selected manjyu item on the paw sensor renames DoorObj to "DoorOpen", so the next door tap
 * slides the door aside and enables ClearObj. Paired private flags track item selection, and
 * SerifuCnt with NikukyuusenserFlg or TVUpFlg drives two-step dialogues that SerifuChange advances
 * and BackBtnAction resets.
 */
using System;
using System.Collections;
using UnityEngine;

public class ManagerSt1 : MonoBehaviour
{
    public BtnManager BM;
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject ClearObj;
    public GameObject UpScreenCloseBtn;
    public GameObject BtnTap;
    public UILabel Serifu;
    /// <summary>
    /// Counts SerifuChange taps in the current dialogue; a follow-up line appears only when it
    /// reaches exactly 1, and BackBtnAction sets it back to zero.
    /// </summary>
    private int SerifuCnt;
    private int JinanTalkNum;
    public GameObject KeyHoleObj;
    public tk2dSprite[] NumSprite;
    public GameObject BagSSObj;
    public GameObject NikukyuuSenserSSObj;
    public tk2dSprite NikukyuuOpenSprite;
    public tk2dSprite NikukyuuErrorSprite;
    public GameObject ManjyuOnObj;
    /// <summary>
    /// Set when the paw sensor is examined, so the next SerifuChange shows that dialogue's second
    /// line.
    /// </summary>
    private bool NikukyuusenserFlg;
    public tk2dSprite TVSprite;
    public GameObject TVNumObj;
    private bool TVFlg;
    private bool TVUpFlg;
    public GameObject[] BagUpObj;
    /// <summary>
    /// Together with NikumanUpFlg this forms the manjyu item's selection state, cycled by UseItem
    /// and cleared by ItemUseFlgOff or NikumanOnAction.
    /// </summary>
    private bool NikuManUseFlg;
    private bool NikumanUpFlg;
    public GameObject DoorObj;
    /// <summary>
    /// Current digit (0 to 9) of each of the four tenkey wheels, indexed like NumSprite; all start
    /// at 0.
    /// </summary>
    private int[] TenkeyNum = new int[4];

    private void Start()
    {
    }

    /// <summary>
    /// Cycles the manjyu item on repeated calls: neither flag, then Up only, then Use and Up, then
    /// neither again. Any other sprite name is ignored.
    /// </summary>
    private void UseItem(string SpriteName)
    {
        if (SpriteName == "st1_manjyu_front")
        {
            if (!NikuManUseFlg && !NikumanUpFlg)
            {
                NikumanUpFlg = true;
            }
            else if (!NikuManUseFlg && NikumanUpFlg)
            {
                NikuManUseFlg = true;
            }
            else if (NikuManUseFlg && NikumanUpFlg)
            {
                NikuManUseFlg = false;
                NikumanUpFlg = false;
            }
        }
    }

    /// <summary>
    /// The branches are separate ifs, but each compares against a distinct literal, so at most one
    /// runs per call and unknown names do nothing.
    /// </summary>
    private void GimmicAction(string GimmicName)
    {
        if (GimmicName == "TenkeySS")
        {
            // Sets the flag SerifuChange checks and swaps the close button for the tap button, so
            // the dialogue must be advanced before the screen can close.
            NikukyuusenserFlg = true;
            CM.CharaUpOn("Trouble");
            CM.SerifuNextObj.gameObject.SetActive(true);
            UpScreenCloseBtn.SetActive(false);
            BtnTap.SetActive(true);
            Serifu.text = "肉球センサー・・・。\n怪しいにゃん。";
        }
        if (GimmicName == "BagSSClose")
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "家からもってきたバックにゃん。\n鍵の番号は忘れたにゃん。";
        }
        if (GimmicName == "BagSSOpen")
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "やったにゃん！\n鍵が開いたにゃん！";
        }
        if (GimmicName == "Bg3_TV")
        {
            TVAction();
        }
        if (GimmicName == "Num1")
        {
            BtnChange(0);
        }
        if (GimmicName == "Num2")
        {
            BtnChange(1);
        }
        if (GimmicName == "Num3")
        {
            BtnChange(2);
        }
        if (GimmicName == "Num4")
        {
            BtnChange(3);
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
        if (GimmicName == "ManjyuTenkeyHand")
        {
            NikumanOnAction();
        }
        if (GimmicName == "DoorOpen")
        {
            DoorOpenAction();
        }
        if (GimmicName == "Item1")
        {
            BM.BackBtnOnMouseDown("BagSSOpen");
            BM.ItemUpScreen("st1_manjyu_front");
        }
    }

    /// <summary>
    /// The collider is turned off first so the door cannot be tapped again mid-tween. The door then
    /// slides 165 units along local x over one second, and only when the tween completes is
    /// ClearObj made tappable.
    /// </summary>
    private void DoorOpenAction()
    {
        AudioController.Play("部屋４_ドアあける");
        DoorObj.collider.enabled = false;
        Go.to(DoorObj.transform, 1f, new GoTweenConfig().localPosition(new Vector3(DoorObj.transform.localPosition.x + 165f, DoorObj.transform.localPosition.y, DoorObj.transform.localPosition.z), false).onComplete(c =>
        {
            ClearObj.collider.enabled = true;
        }));
    }

    /// <summary>
    /// Does nothing unless the manjyu item is selected (either flag set). On success it consumes
    /// the item, renames DoorObj to "DoorOpen" so the door's next tap reaches DoorOpenAction, and
    /// locks the sensor by disabling its collider.
    /// </summary>
    private void NikumanOnAction()
    {
        if (NikuManUseFlg || NikumanUpFlg)
        {
            NikuManUseFlg = false;
            NikumanUpFlg = false;
            IM.UseItemViewDisable("st1_manjyu_front");
            DoorObj.transform.name = "DoorOpen";
            CM.CharaUpOff("Trouble");
            CM.CharaUpOn("Normal");
            NikukyuuOpenSprite.SetSprite("tenkey_open_on");
            NikukyuuErrorSprite.SetSprite("tenkey_error_off");
            NikukyuuSenserSSObj.collider.enabled = false;
            ManjyuOnObj.renderer.enabled = true;
            // BtnTap still being active means the sensor's first dialogue line is waiting to be
            // advanced; this restores the close button so the screen does not stay in tap mode.
            if (BtnTap.activeSelf)
            {
                BtnTap.SetActive(false);
                UpScreenCloseBtn.SetActive(true);
                CM.SerifuNextObj.gameObject.SetActive(false);
            }
            Serifu.text = "やったにゃん\nドアが開いたにゃん！";
        }
    }

    private void JinaRandomTalk()
    {
        // Random.Range with int arguments excludes the upper bound, so the result is 1, 2 or 3 and
        // one branch always runs.
        JinanTalkNum = UnityEngine.Random.Range(1, 4);
        BM.UpScreen("SerifuUp");
        if (JinanTalkNum == 1)
        {
            CM.CharaUpOn("Trouble");
            Serifu.text = "困ったにゃん。\nドアが開かないと\n温泉に入れないにゃん・・・。";
        }
        else if (JinanTalkNum == 2)
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "これは事件だにゃん！\nドアを開けるのを\n手伝ってほしいにゃん。";
        }
        else if (JinanTalkNum == 3)
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "部屋の中を色々調べてみるんだにゃん！\n早くするにゃん！";
        }
    }

    /// <summary>
    /// Num 0 hides BagUpObj[0] and shows BagUpObj[1]; Num 1 does the reverse; any other value
    /// changes nothing.
    /// </summary>
    private void BagChange(int Num)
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

    /// <summary>
    /// Each press advances one wheel by one and wraps 9 to 0: a wheel at 9 becomes 10, then 0, and
    /// shows "tenkey_n_0". The unlock test then checks all four wheels after every press.
    /// </summary>
    private void BtnChange(int Num)
    {
        AudioController.Play("テンキー音");
        TenkeyNum[Num]++;
        if (TenkeyNum[Num] == 10)
        {
            TenkeyNum[Num] = 0;
        }
        NumSprite[Num].SetSprite("tenkey_n_" + TenkeyNum[Num]);
        // On 2, 9, 9, 1 every digit collider is disabled so the solved value cannot change, and
        // BagSSObj is renamed to the "BagSSOpen" string that GimmicAction handles.
        if (TenkeyNum[0] == 2 && TenkeyNum[1] == 9 && TenkeyNum[2] == 9 && TenkeyNum[3] == 1)
        {
            for (int i = 0; i < NumSprite.Length; i++)
            {
                NumSprite[i].collider.enabled = false;
            }
            AudioController.Play("キーオープン");
            Serifu.text = "やったにゃん！鍵が開いたにゃん！";
            BagSSObj.transform.name = "BagSSOpen";
        }
    }

    /// <summary>
    /// Toggles on TVFlg. Turning the TV on also opens the dialogue in tap mode and sets TVUpFlg so
    /// SerifuChange shows a second line. Turning it off only restores the off sprite and hides the
    /// number object.
    /// </summary>
    private void TVAction()
    {
        if (!TVFlg)
        {
            AudioController.Play("st1_デレビをつける");
            TVSprite.SetSprite("st1_tv_on");
            MyException.Enable(TVNumObj);
            BM.UpScreen("SerifuUp");
            CM.CharaUpOn("Normal");
            CM.SerifuNextObj.gameObject.SetActive(true);
            UpScreenCloseBtn.SetActive(false);
            BtnTap.SetActive(true);
            Serifu.text = "テレビでも見るにゃん。\n・・・・・・。";
            TVFlg = true;
            TVUpFlg = true;
        }
        else if (TVFlg)
        {
            TVSprite.SetSprite("st1_tv_off");
            MyException.Disable(TVNumObj);
            TVFlg = false;
        }
    }

    /// <summary>
    /// Resets the counter so the next two-step dialogue starts again from its first tap.
    /// </summary>
    public void BackBtnAction()
    {
        SerifuCnt = 0;
    }

    /// <summary>
    /// Clears both manjyu flags, which returns UseItem's cycle to its first state.
    /// </summary>
    public void ItemUseFlgOff(string SpriteName)
    {
        if (SpriteName == "st1_manjyu_front")
        {
            NikuManUseFlg = false;
            NikumanUpFlg = false;
        }
    }

    /// <summary>
    /// The tap sound always plays, but the text changes only while NikukyuusenserFlg or TVUpFlg is
    /// set and SerifuCnt has just reached 1. The flag is then cleared, so later taps leave the text
    /// alone.
    /// </summary>
    public void SerifuChange()
    {
        AudioController.Play("タップ・閉じるbtn");
        if (NikukyuusenserFlg)
        {
            SerifuCnt++;
            if (SerifuCnt == 1)
            {
                CM.SerifuNextObj.gameObject.SetActive(false);
                BtnTap.SetActive(false);
                UpScreenCloseBtn.SetActive(true);
                Serifu.text = "僕の肉球は怖いから\nいれたくないにゃん！\n替わりのものを探すにゃん！";
                NikukyuusenserFlg = false;
            }
        }
        if (TVUpFlg)
        {
            SerifuCnt++;
            if (SerifuCnt == 1)
            {
                CM.SerifuNextObj.gameObject.SetActive(false);
                BtnTap.SetActive(false);
                UpScreenCloseBtn.SetActive(true);
                Serifu.text = "数字しかうつってないにゃん！\n最悪にゃん！";
                TVUpFlg = false;
            }
        }
    }

    /// <summary>
    /// Alpha is sec - aTime, and aTime grows by half of each frame's time, so sec = 1 fades from 1
    /// to 0 over about two seconds; cb runs once after the loop.
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, Action cb)
    {
        float aTime = 0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
            yield return 0;
        }
        if (cb != null)
        {
            cb();
        }
        yield return 0;
    }

    /// <summary>
    /// Alpha rises as aTime / sec. Halving deltaTime makes the fade take about 2 × sec seconds, so
    /// sec = 1 takes about two. The callback, if any, runs after the last frame.
    /// </summary>
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, Action cb)
    {
        float aTime = 0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2f;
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
