/*
 * Runs a room where spraying ink on a paper reveals a hint for a four-digit tenkey. Selecting the
 * spray through UseItem and tapping the paper base starts an ink fade. Once the fade ends, a
 * second tap removes the base, shows the hint and makes the paper tappable. Entering 9, 1, 3, 4
 * locks the wheels and renames DoorObj to "DoorOpen", so the next door tap reaches DoorOpenAction.
 * That slide ends by enabling ClearObj.
 */
using System;
using System.Collections;
using UnityEngine;

public class ManagerSt11 : MonoBehaviour
{
    public BtnManager BM;
    public UiManager UM;
    public ItemManager IM;
    public CharacterManager CM;
    public GameObject ClearObj;
    public GameObject UpScreenCloseBtn;
    public GameObject BtnTap;
    public UILabel Serifu;
    private int SerifuCnt;
    private int JinanTalkNum;
    public GameObject DoorObj;
    private bool SprayUseFlg;
    private bool SprayUpFlg;
    public tk2dSprite InkSprite;
    public tk2dSprite Paper1Sprite;
    private bool InkOnFlg;
    public GameObject PaperBaseObj;
    public GameObject HintObj;
    public GameObject PaperObj;
    public GameObject SpraySSObj;
    public tk2dSprite[] NumSprite;
    public GameObject TenkeySSObj;
    public tk2dSprite TenkeyOpenSprite;
    /// <summary>
    /// Digit 0 to 9 for each of four wheels, indexed like NumSprite; all start at 0.
    /// </summary>
    private int[] TenkeyNum = new int[4];

    private void Start()
    {
    }

    /// <summary>
    /// Cycles the spray: neither flag, then Up, then Use and Up, then neither. Other names are
    /// ignored.
    /// </summary>
    private void UseItem(string SpriteName)
    {
        if (SpriteName == "st11_spray")
        {
            if (!SprayUseFlg && !SprayUpFlg)
            {
                SprayUpFlg = true;
            }
            else if (!SprayUseFlg && SprayUpFlg)
            {
                SprayUseFlg = true;
            }
            else if (SprayUseFlg && SprayUpFlg)
            {
                SprayUseFlg = false;
                SprayUpFlg = false;
            }
        }
    }

    /// <summary>
    /// The literals are all distinct, so at most one branch runs per tap.
    /// </summary>
    private void GimmicAction(string GimmicName)
    {
        if (GimmicName == "JinanBase")
        {
            JinaRandomTalk();
        }
        if (GimmicName == "DoorOpen")
        {
            DoorOpenAction();
        }
        if (GimmicName == "TenkeySS")
        {
            CM.CharaUpOn("Trouble");
            Serifu.text = "コレはなんだにゃん・・・。\nちょっとだけ分からないにゃん・・・。";
        }
        if (GimmicName == "PaperBase")
        {
            InkAction();
        }
        if (GimmicName == "Paper")
        {
            BM.UpScreen("SerifuUp");
            CM.CharaUpOn("Trouble");
            Serifu.text = "にゃっ！！\n紙に穴があいてたにゃん！！\nやばいにゃん・・・！";
        }
        if (GimmicName == "Item1")
        {
            // Hides the spray's scene sprite once its item screen is opened.
            BM.ItemUpScreen("st11_spray");
            SpraySSObj.renderer.enabled = false;
        }
        if (GimmicName == "TenkeyNum1")
        {
            BtnChange(0);
        }
        if (GimmicName == "TenkeyNum2")
        {
            BtnChange(1);
        }
        if (GimmicName == "TenkeyNum3")
        {
            BtnChange(2);
        }
        if (GimmicName == "TenkeyNum4")
        {
            BtnChange(3);
        }
    }

    /// <summary>
    /// Adds one and wraps 10 to 0 before choosing the sprite, so the name always ends in a single
    /// digit, e.g. 9 becomes "st7-11-20_f_0". All four wheels are rechecked after every press.
    /// </summary>
    private void BtnChange(int Num)
    {
        TenkeyNum[Num]++;
        AudioController.Play("テンキー音");
        if (TenkeyNum[Num] == 10)
        {
            TenkeyNum[Num] = 0;
        }
        NumSprite[Num].SetSprite("st7-11-20_f_" + TenkeyNum[Num]);
        // On the match every digit collider is disabled so the code cannot change, and PaperObj is
        // made untappable as well.
        if (TenkeyNum[0] == 9 && TenkeyNum[1] == 1 && TenkeyNum[2] == 3 && TenkeyNum[3] == 4)
        {
            for (int i = 0; i < NumSprite.Length; i++)
            {
                NumSprite[i].collider.enabled = false;
            }
            AudioController.Play("キーオープン");
            CM.CharaUpOff("Trouble");
            CM.CharaUpOn("Normal");
            Serifu.text = "正解だにゃん！\nよくやったにゃん！";
            TenkeySSObj.collider.enabled = false;
            TenkeyOpenSprite.SetSprite("tenkey_open_on");
            DoorObj.transform.name = "DoorOpen";
            PaperObj.collider.enabled = false;
        }
    }

    /// <summary>
    /// Has two stages. While InkOnFlg is false it needs the spray selected (either flag) and
    /// otherwise does nothing. Once InkOnFlg is true it reveals the hint regardless of item state.
    /// </summary>
    private void InkAction()
    {
        if (!InkOnFlg)
        {
            if (SprayUseFlg || SprayUpFlg)
            {
                AudioController.Play("st11_スプレー");
                // The base's collider stays off for the roughly two-second fade, so repeated taps
                // cannot consume the spray again or restart the fade. The callback re-enables it
                // and sets InkOnFlg for the second stage.
                PaperBaseObj.collider.enabled = false;
                SprayUseFlg = false;
                SprayUpFlg = false;
                IM.UseItemViewDisable("st11_spray");
                StartCoroutine(GoAlpha255(InkSprite, 1f, () =>
                {
                    InkOnFlg = true;
                    PaperBaseObj.collider.enabled = true;
                    Paper1Sprite.SetSprite("st11_paper_2");
                }));
            }
        }
        else if (InkOnFlg)
        {
            PaperBaseObj.SetActive(false);
            HintObj.renderer.enabled = true;
            PaperObj.collider.enabled = true;
        }
    }

    /// <summary>
    /// Disables the door collider so it cannot retrigger, slides the door 165 units along local x
    /// in one second, then enables ClearObj.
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

    private void JinaRandomTalk()
    {
        // Integer Random.Range excludes 4, so one of the three lines always shows.
        JinanTalkNum = UnityEngine.Random.Range(1, 4);
        BM.UpScreen("SerifuUp");
        if (JinanTalkNum == 1)
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "僕は探偵だにゃん。\nどんな謎も解いてみせるにゃん！";
        }
        else if (JinanTalkNum == 2)
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "今日の謎はびみょうに分からないにゃん。\n協力してにゃん。";
        }
        else if (JinanTalkNum == 3)
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "君は僕のお友達にゃん。\n全部クリアしてもアプリを\n消さないで欲しいにゃん・・・。";
        }
    }

    /// <summary>
    /// Resets the dialogue counter so the next dialogue starts from its first tap.
    /// </summary>
    public void BackBtnAction()
    {
        SerifuCnt = 0;
    }

    public void ItemBackBtnAction()
    {
    }

    /// <summary>
    /// Returns the spray to the first state of UseItem's cycle.
    /// </summary>
    public void ItemUseFlgOff(string SpriteName)
    {
        if (SpriteName == "st11_spray")
        {
            SprayUseFlg = false;
            SprayUpFlg = false;
        }
    }

    public void SerifuChange()
    {
    }

    /// <summary>
    /// Alpha is sec - aTime, with aTime growing by half the frame time, so sec = 1 fades out over
    /// about two seconds before cb runs.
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
    /// With sec = 1 alpha climbs from 0 to 1 over about two seconds because deltaTime is halved;
    /// InkAction relies on the callback firing only after this loop ends.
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
