/*
 * Runs one room where a typed word opens the door. Tapping the tatami reveals a memo item, and
 * tapping the tenkey shows a text input. OnChange stores the trimmed input, and Answer checks it
 * in the AnswerCheck coroutine. A correct answer renames DoorObj to "DoorOpen", so the next door
 * tap routes through GimmicAction to DoorOpenAction, which slides the door and enables ClearObj.
 * TenkeyUpFlg records that the input is open, so BackBtnAction, ItemBackBtnAction and UseItem can
 * hide or restore it around item viewing.
 */
using System;
using System.Collections;
using UnityEngine;

public class ManagerSt10 : MonoBehaviour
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
    private string WordsInputText;
    public GameObject TenkeySSObj;
    public UISprite TenkeyOpenSprite;
    public UISprite TenkeyErrorSprite;
    public UISprite TenkeyOkBtnSprite;
    public GameObject TenkeyInputObj;
    /// <summary>
    /// True while the text input is shown; other handlers use it to decide whether to hide or
    /// re-show TenkeyInputObj.
    /// </summary>
    private bool TenkeyUpFlg;
    private bool MemoUseFlg;
    private bool MemoUpFlg;
    public tk2dSprite TatamiSprite;
    public GameObject Item1Obj;

    private void Start()
    {
    }

    /// <summary>
    /// Cycles the memo item: neither flag, then Up, then Use and Up, then neither. On the step into
    /// Use, an open text input is hidden.
    /// </summary>
    private void UseItem(string SpriteName)
    {
        if (SpriteName == "st8_memo_ss")
        {
            if (!MemoUseFlg && !MemoUpFlg)
            {
                MemoUpFlg = true;
            }
            else if (!MemoUseFlg && MemoUpFlg)
            {
                MemoUseFlg = true;
                if (TenkeyUpFlg)
                {
                    TenkeyInputObj.SetActive(false);
                }
            }
            else if (MemoUseFlg && MemoUpFlg)
            {
                MemoUseFlg = false;
                MemoUpFlg = false;
            }
        }
    }

    /// <summary>
    /// Each literal is distinct, so at most one branch runs per tap; unknown names do nothing.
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
            TenkeyInputObj.SetActive(true);
            TenkeyUpFlg = true;
        }
        if (GimmicName == "Item1")
        {
            BM.ItemUpScreen("st8_memo_ss");
        }
        if (GimmicName == "Tatami")
        {
            TatamiAction();
        }
    }

    /// <summary>
    /// One-shot: the tatami's collider is disabled after the sprite swap, so Item1Obj is revealed
    /// only once.
    /// </summary>
    private void TatamiAction()
    {
        TatamiSprite.SetSprite("st10_tatami_2");
        TatamiSprite.collider.enabled = false;
        Item1Obj.SetActive(true);
    }

    /// <summary>
    /// Disables the door collider so it cannot retrigger, slides the door 165 units along local x
    /// over one second, then enables ClearObj's collider.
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
    /// Random.Range(1, 4) on ints yields 1 to 3, so one of the three lines is always shown.
    /// </summary>
    private void JinaRandomTalk()
    {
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
            Serifu.text = "名前はジナンだけど僕は長男にゃん。\n兄弟はいないにゃん。";
        }
        else if (JinanTalkNum == 3)
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "今日の晩御飯は何にしようかにゃん。";
        }
    }

    /// <summary>
    /// Removes trailing newlines, ASCII spaces and ideographic spaces (U+3000), so a word typed
    /// with a trailing full-width space still matches. Leading whitespace is kept.
    /// </summary>
    public void OnChange(string text)
    {
        WordsInputText = text.TrimEnd(new char[] { '\n', ' ', '\u3000' });
    }

    public void Answer()
    {
        StartCoroutine(AnswerCheck());
    }

    /// <summary>
    /// Accepts either of two exact strings. If OnChange was never called, WordsInputText is null,
    /// matches neither, and takes the wrong-answer path.
    /// </summary>
    public IEnumerator AnswerCheck()
    {
        if (WordsInputText == "白" || WordsInputText == "白色")
        {
            AudioController.Play("キーオープン");
            // Disabling the OK button, tenkey and input colliders locks the solved puzzle against
            // further taps.
            TenkeyOkBtnSprite.collider.enabled = false;
            Serifu.text = "正解だにゃん！\nよくやったにゃん！";
            TenkeyOpenSprite.spriteName = "tenkey_open_on";
            TenkeySSObj.collider.enabled = false;
            DoorObj.transform.name = "DoorOpen";
            TenkeyInputObj.collider.enabled = false;
            CM.CharaUpOff("Trouble");
            CM.CharaUpOn("Normal");
        }
        else
        {
            // On a wrong answer the OK button is disabled for two seconds while the error sprite
            // shows, which also blocks repeated submissions. Then the text, button and sprite are
            // restored.
            AudioController.Play("キーエラー");
            MyException.Disable(TenkeyOkBtnSprite);
            Serifu.text = "全然違うにゃん！\nしっかりするにゃん！";
            TenkeyErrorSprite.spriteName = "tenkey_error_on";
            yield return new WaitForSeconds(2f);
            Serifu.text = "コレはなんだにゃん・・・。\nちょっとだけ分からないにゃん・・・。";
            MyException.Enable(TenkeyOkBtnSprite);
            TenkeyErrorSprite.spriteName = "tenkey_error_off";
        }
    }

    /// <summary>
    /// Also closes an open text input and clears TenkeyUpFlg, so ItemBackBtnAction will not reopen
    /// it.
    /// </summary>
    public void BackBtnAction()
    {
        SerifuCnt = 0;
        if (TenkeyUpFlg)
        {
            TenkeyInputObj.SetActive(false);
            TenkeyUpFlg = false;
        }
    }

    /// <summary>
    /// Re-shows the input after an item screen closes, but only if the tenkey view is still open.
    /// </summary>
    public void ItemBackBtnAction()
    {
        if (TenkeyUpFlg)
        {
            TenkeyInputObj.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the memo item to the first state of UseItem's cycle.
    /// </summary>
    public void ItemUseFlgOff(string SpriteName)
    {
        if (SpriteName == "st8_memo_ss")
        {
            MemoUseFlg = false;
            MemoUpFlg = false;
        }
    }

    public void SerifuChange()
    {
    }

    /// <summary>
    /// Alpha is sec - aTime, with aTime rising by half of each frame's time, so sec = 1 fades from
    /// 1 to 0 over about two seconds before cb runs.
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
    /// Alpha rises as aTime / sec; with the halved frame time, sec = 1 takes about two seconds, and
    /// then cb runs if it is not null.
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
