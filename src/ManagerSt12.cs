/*
 * Runs a room whose door opens by typing a word. Tapping the tenkey shows TenkeyInputObj, OnChange
 * keeps the trimmed text, and Answer starts AnswerCheck. A match renames DoorObj to "DoorOpen", so
 * the next door tap routes through GimmicAction to DoorOpenAction, which slides the door and then
 * enables ClearObj. TenkeyUpFlg tracks the open input for BackBtnAction and ItemBackBtnAction.
 */
using System;
using System.Collections;
using UnityEngine;

public class ManagerSt12 : MonoBehaviour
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
    private bool TenkeyUpFlg;

    private void Start()
    {
    }

    private void UseItem(string SpriteName)
    {
    }

    /// <summary>
    /// The literals differ, so at most one branch runs per tap; unmatched names are ignored.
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
        if (GimmicName == "CoilSS")
        {
            CM.CharaUpOn("Normal");
            Serifu.text = "蚊取り線香だにゃ！";
        }
    }

    /// <summary>
    /// Disables the door collider so it cannot retrigger, tweens the door 165 units along local x
    /// over one second, then makes ClearObj tappable.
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
        // Integer Random.Range(1, 4) returns 1 to 3, so one line always shows.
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
            Serifu.text = "レア探偵メダルが欲しいにゃん〜。";
        }
    }

    /// <summary>
    /// Removes trailing newlines, ASCII spaces and ideographic spaces (U+3000) so a trailing space
    /// does not break the exact comparison; leading whitespace is kept.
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
    /// Compares against one exact string after the trim. A null (OnChange never called) or
    /// differently spelled input goes to the error path.
    /// </summary>
    public IEnumerator AnswerCheck()
    {
        if (WordsInputText == "いっしょうけんめい")
        {
            AudioController.Play("キーオープン");
            // Disabling the OK button, tenkey and input colliders locks the solved puzzle.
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
            // shows, which blocks repeated submissions. Then the text, button and sprite are
            // restored.
            AudioController.Play("キーエラー");
            MyException.Disable(TenkeyOkBtnSprite);
            Serifu.text = "全然違うにゃん！\n一生懸命するにゃん！";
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
    /// Restores the input after an item screen closes, but only while the tenkey view is still
    /// open.
    /// </summary>
    public void ItemBackBtnAction()
    {
        if (TenkeyUpFlg)
        {
            TenkeyInputObj.SetActive(true);
        }
    }

    public void ItemUseFlgOff(string SpriteName)
    {
    }

    public void SerifuChange()
    {
    }

    /// <summary>
    /// Alpha is sec - aTime, with aTime rising by half of each frame's time, so sec = 1 goes from 1
    /// to 0 over about two seconds; then cb runs if it is not null.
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
    /// Alpha rises as aTime / sec; halving deltaTime stretches sec = 1 to about two seconds before
    /// cb runs.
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
