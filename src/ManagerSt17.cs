/*
 * Runs a stage with four pickable keys. Item1 and Item2 both show the st17_key_fake close-up,
 * while Item3 and Item4 give the keys used here. The Engawa key, selected through a two-flag cycle
 * in UseItem, lets EngawaKeyHoleAction enable both door panels. A tap on either panel slides them
 * apart and makes Item4 tappable. Item4 gives the door key, which KeyOpenAction uses to rename the
 * door, so the next tap slides it open and enables the clear object.
 */
using System.Collections;
using UnityEngine;

public class ManagerSt17 : MonoBehaviour {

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
    /// Selection flags for the two keys, stepped by UseItem. The actions that use a key accept
    /// either flag.
    /// </summary>
    bool KeyUseFlg;
    bool KeyUpFlg;
    bool EngawaKeyUseFlg;
    bool EngawaKeyUpFlg;
    public GameObject DoorObj;

    /// <summary>
    /// Scene objects of the four keys; Item1 to Item4 hide index 0 to 3.
    /// </summary>
    public GameObject[] KeyObj;
    /// <summary>
    /// Left and right door panels at indices 0 and 1, which EngawaDoorOpenAction moves in opposite
    /// directions.
    /// </summary>
    public GameObject[] EngawaDoorObj;
    public GameObject EngawaKeyHoleObj;

    public GameObject Item4Obj;
    public GameObject Item3Obj;
    /// <summary>
    /// Mirrors whether Item3 is currently shown.
    /// </summary>
    bool ShelfFlg;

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
            if (!KeyUseFlg && !KeyUpFlg) KeyUpFlg = true;
            else if (!KeyUseFlg && KeyUpFlg) KeyUseFlg = true;
            else if (KeyUseFlg && KeyUpFlg)
            {
                KeyUseFlg = false;
                KeyUpFlg = false;
            }
        }

        if (SpriteName == "st17_key_engawa")
        {
            // Same cycle for the Engawa key, which EngawaKeyHoleAction consumes.
            if (!EngawaKeyUseFlg && !EngawaKeyUpFlg) EngawaKeyUpFlg = true;
            else if (!EngawaKeyUseFlg && EngawaKeyUpFlg) EngawaKeyUseFlg = true;
            else if (EngawaKeyUseFlg && EngawaKeyUpFlg)
            {
                EngawaKeyUseFlg = false;
                EngawaKeyUpFlg = false;
            }
        }
    }

    //NGUI ConBox Call
    void GimmicAction(string GimmicName)
    {
        if (GimmicName == "JinanBase") JinaRandomTalk();

        if (GimmicName == "DoorOpen") DoorOpenAction();

        if (GimmicName == "Item1")
        {
            BM.ItemUpScreen("st17_key_fake");
            KeyObj[0].SetActive(false);
        } 
        
        if (GimmicName == "Item2")
        {
            BM.ItemUpScreen("st17_key_fake");
            KeyObj[1].SetActive(false);
        } 
        
        if (GimmicName == "Item3")
        {
            BM.ItemUpScreen("st17_key_engawa");
            KeyObj[2].SetActive(false);
        } 
        
        // Item4 takes taps only after the left panel's tween completes in EngawaDoorOpenAction.
        if (GimmicName == "Item4")
        {
            BM.ItemUpScreen("key");
            KeyObj[3].SetActive(false);
        }

        if (GimmicName == "EngawaKeyHole") EngawaKeyHoleAction();

        // Either panel triggers the same action, which moves both of them.
        if (GimmicName == "Bg5_DoorLeft") EngawaDoorOpenAction();
        if (GimmicName == "Bg5_DoorRight") EngawaDoorOpenAction();

        if (GimmicName == "Bg6_Shelf") ShelfOpenAction();

        if (GimmicName == "KeyHole") KeyOpenAction();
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

            // The new name is the one GimmicAction matches to call DoorOpenAction.
            DoorObj.transform.name = "DoorOpen";
        }
    }

    void ShelfOpenAction()
    {
        // Each tap flips Item3 between shown and hidden.
        if (!ShelfFlg)
        {
            Item3Obj.SetActive(true);
            ShelfFlg = true;
        }
        else if (ShelfFlg)
        {
            Item3Obj.SetActive(false);
            ShelfFlg = false;
        }
    }

    /// <summary>
    /// Both colliders go off first, so a second tap cannot start a second pair of tweens. The
    /// panels move 200 units apart over 1 second, left to -x and right to +x, and only the left
    /// tween's completion enables Item4.
    /// </summary>
    void EngawaDoorOpenAction()
    {
        AudioController.Play("部屋４_ドアあける");
        EngawaDoorObj[0].collider.enabled = false;
        EngawaDoorObj[1].collider.enabled = false;
        Go.to(EngawaDoorObj[0].transform, 1f, new GoTweenConfig().localPosition(
            new Vector3(EngawaDoorObj[0].transform.localPosition.x - 200f,
                        EngawaDoorObj[0].transform.localPosition.y,
                        EngawaDoorObj[0].transform.localPosition.z))
            .onComplete(c => { Item4Obj.collider.enabled = true; }));
        Go.to(EngawaDoorObj[1].transform, 1f, new GoTweenConfig().localPosition(
            new Vector3(EngawaDoorObj[1].transform.localPosition.x + 200f,
                        EngawaDoorObj[1].transform.localPosition.y,
                        EngawaDoorObj[1].transform.localPosition.z))
            .onComplete(c => { })); ;
    }

    /// <summary>
    /// On success, both panel colliders are turned on, which is how the doors become tappable. The
    /// keyhole then stops taking taps.
    /// </summary>
    void EngawaKeyHoleAction()
    {
        if (EngawaKeyUseFlg || EngawaKeyUpFlg)
        {
            EngawaKeyUseFlg = false;
            EngawaKeyUpFlg = false;
            IM.UseItemViewDisable("st17_key_engawa");
            BM.UpScreen("SerifuUp");
            CM.CharaUpOn("Normal");
            Serifu.text = "鍵が開いたにゃん！";
            EngawaDoorObj[0].collider.enabled = true;
            EngawaDoorObj[1].collider.enabled = true;
            EngawaKeyHoleObj.collider.enabled = false;
        }
        else
        {
            BM.UpScreen("SerifuUp");
            CM.CharaUpOn("Trouble");
            Serifu.text = "開かないにゃん・・・。";
        }
    }

    void DoorOpenAction()
    {
        AudioController.Play("部屋４_ドアあける");
        DoorObj.collider.enabled = false;
        // Slides the door 165 units right over 1 second. The clear object takes taps only once the
        // tween completes.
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

    /// <summary>
    /// Only resets SerifuCnt; this stage keeps no entry sequence to discard.
    /// </summary>
    public void BackBtnAction()
    {
        SerifuCnt = 0;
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
        if (SpriteName == "st17_key_engawa")
        {
            EngawaKeyUseFlg = false;
            EngawaKeyUpFlg = false;
        }
    }

    public void SerifuChange()
    {
    }

    /// <summary>
    /// Loops while aTime, which grows by half the frame time, stays below sec, then runs cb once.
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
    {
        float aTime = 0;

        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2;

            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
            yield return 0;
        }
        if (cb != null) cb();
        yield return 0;
    }

    /// <summary>
    /// Alpha rises from 0 to 1 over about 2×sec seconds; for example, sec 0.5 gives roughly a
    /// one-second fade.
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
