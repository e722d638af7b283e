/*
 * Gift detail dialog. Open takes the gift's JSON, a lookup from gift grade to artwork and a uid,
 * then loads the prefab and pushes the dialog onto the UI name stack. OnShow fills the title,
 * price, last sender, count, source, intro and grade artwork from the JSON, loads the picture and
 * rebuilds the layout. The replay button checks with the server, asks for confirmation, then
 * requests the rebroadcast and hands the reply to DlgGiftPlayer. OnHide pops the stack entry
 * pushed in Open.
 */
using SimpleJSON;
using Selrevio;
using System;
using UnityEngine;
using UnityEngine.UI;
using Const = Selrevio.Const;
using static GiftWall;

public class DlgGiftData : DlgBase
{
    /// <summary>
    /// Body text of the replay confirmation box opened from OnPlayBtnClick.
    /// </summary>
    string playContent = "大礼物支持重播了，有效期7天，首次播放免费";
    private static DlgGiftData _ins;
    /// <summary>
    /// Created lazily as a single instance; every Open reuses it, so the per-gift fields are
    /// overwritten on each opening.
    /// </summary>
    public static DlgGiftData ins
    {
        get {
            if (_ins == null)
            {
                _ins = new DlgGiftData();
            }
            return _ins;
        }
    }
    private UIImage bgImg;
    private UIImage titleImg;
    private UIText titleText;
    private UIImage contentImg;
    private UIImage contentBg;
    private UIImage levelImg;

    private UIText diamondText;
    private UIText lightNewTimeText;
    private UIText lightNumText;
    private UIText sourceText;
    private UIText teQuanText;
    private RectTransform dataRectTrans;
    private RectTransform displayerRectTrans;
    private RectTransform teQuanRectTrans;
    private AspectRatioFitter contentAspect;
    private GameObject playBtnObj;

    private JSONNode jsonNode;
    private GiftData giftData;
    private Func<GiftType, GiftData> GetGiftDataFunc;
    private int diamond;
    private string unit;
    private int gift_user_id;
    private int lightNum;
    private string source;
    private int is_rebroadcast;
    private string title;
    private int uid;

    public override void Open(Action closeF, Transform trs, object param)
    {
        // param must be an object[] in this order: JSONNode, Func<GiftType, GiftData>, boxed int.
        // Any other boxed type at index 2 makes the unboxing cast throw.
        var collection = param as object[];
        jsonNode = collection[0] as JSONNode;
        GetGiftDataFunc = collection[1] as Func<GiftType, GiftData>;
        uid = (int)collection[2];
        LoadPrefab("DlgGiftData", closeF, trs);
        // TopUIName records this dialog as the top entry, and NativeBackBtnEvent compares against
        // it.
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void OnInit(GameObject Go)
    {
        base.OnInit(Go);
        // Indices follow the prefab's relatedGameObject order. Slots 4 to 8 are rows whose value
        // text sits in a child named Value.
        bgImg = m_Dlg.relatedGameObject[0].GetComponent<UIImage>();
        titleImg = m_Dlg.relatedGameObject[1].GetComponent<UIImage>();
        titleText = m_Dlg.relatedGameObject[2].GetComponent<UIText>();
        contentImg = m_Dlg.relatedGameObject[3].GetComponent<UIImage>();
        contentAspect = contentImg.GetComponent<AspectRatioFitter>();
        diamondText = m_Dlg.relatedGameObject[4].transform.Find("Value").GetComponent<UIText>();
        lightNewTimeText = m_Dlg.relatedGameObject[5].transform.Find("Value").GetComponent<UIText>();
        lightNumText = m_Dlg.relatedGameObject[6].transform.Find("Value").GetComponent<UIText>();
        sourceText = m_Dlg.relatedGameObject[7].transform.Find("Value").GetComponent<UIText>();
        teQuanText = m_Dlg.relatedGameObject[8].transform.Find("Value").GetComponent<UIText>();
        dataRectTrans = m_Dlg.relatedGameObject[9].GetComponent<RectTransform>();
        displayerRectTrans = m_Dlg.relatedGameObject[10].GetComponent<RectTransform>();
        teQuanRectTrans = m_Dlg.relatedGameObject[11].GetComponent<RectTransform>();
        contentBg = m_Dlg.relatedGameObject[12].GetComponent<UIImage>();
        levelImg = m_Dlg.relatedGameObject[13].GetComponent<UIImage>();
        playBtnObj = m_Dlg.relatedGameObject[14];
        // Control id -1 closes the dialog; id 100 is the replay button.
        SetEvent((int)DlgEventType.CLICK, -1, OnCloseBtnClick);
        SetEvent((int)DlgEventType.CLICK, 100, OnPlayBtnClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        // gift_grade selects the GiftType, and the delegate passed to Open supplies the matching
        // title, level, content and background sprites.
        var giftType = (GiftType)(int)jsonNode["gift_grade"];
        giftData = GetGiftDataFunc(giftType);
        titleImg.sprite = giftData.titleBg;
        levelImg.sprite = giftData.levelIcon;
        contentBg.sprite = giftData.giftBg;
        // Set to sliced so the background stretches with the rebuilt content height.
        bgImg.type = Image.Type.Sliced;
        bgImg.sprite = giftData.bigBg;
        title = jsonNode["title"];
        diamond = jsonNode["diamond"];
        unit = jsonNode["unit"];
        // Price and unit are joined with no separator; for example, diamond 520 with unit "pts"
        // shows "520pts".
        diamondText.SetText($"{diamond}{unit}");
        var last_user = jsonNode["last_user"];
        // A missing last_user and an empty nickname both fall back to the placeholder text.
        var nickname = last_user == null ? null : last_user["nickname"].Value;
        if (string.IsNullOrEmpty(nickname))
            nickname = "无";
        titleText.SetText(title);
        lightNewTimeText.SetText(nickname);
        lightNum = jsonNode["num"];
        lightNumText.SetText(lightNum.ToString());
        source = jsonNode["source"];
        // A missing source also gets a placeholder instead of an empty label.
        if (string.IsNullOrEmpty(source))
            source = "未知";
        sourceText.SetText(source);
        teQuanText.SetText(jsonNode["intro"]);
        is_rebroadcast = jsonNode["is_rebroadcast"];
        gift_user_id = jsonNode["gift_user_id"];

        // The replay button is shown only when the gift's rebroadcast flag is set.
        Utils.SafeActive(playBtnObj, is_rebroadcast != 0);
        // The picture arrives asynchronously. The fitter's ratio comes from the sprite (a 300×150
        // sprite gives 2), so the image keeps its proportions.
        HotUtils.LoadSprite(jsonNode["pic"], new Action<Sprite>(a =>
        {
            float w = a.rect.width;
            float h = a.rect.height;
            contentAspect.aspectRatio = w / h;
            contentImg.sprite = a;
        }));
        // Runs straight after the texts change and before the picture has loaded, so heights
        // follow the new intro text.
        ForceRebuildLayout();
    }

    private void ForceRebuildLayout()
    {
        // Rebuilds these rects in sequence, starting with the intro text whose content just
        // changed and ending with the background.
        LayoutRebuilder.ForceRebuildLayoutImmediate(teQuanText.transform as RectTransform);
        LayoutRebuilder.ForceRebuildLayoutImmediate(teQuanRectTrans);
        LayoutRebuilder.ForceRebuildLayoutImmediate(dataRectTrans);
        LayoutRebuilder.ForceRebuildLayoutImmediate(displayerRectTrans);
        LayoutRebuilder.ForceRebuildLayoutImmediate(bgImg.transform as RectTransform);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        // Balances the push made in Open.
        UINameStackPop();
    }

    protected virtual void OnCloseBtnClick(int a, object b)
    {
        Close();
    }

    protected virtual void OnPlayBtnClick(int a, object b)
    {
        // Only checks whether replay is allowed. An empty reply does nothing. Error 0 opens the
        // confirmation, whose confirm button runs OnPlayGift. Any other error shows error_msg.
        HttpRequestUtil.AsyncGet($"{Const.LE_API_Hall.GetGiftRebrodNum}&gift_user_id={gift_user_id}", json =>
        {
            if (string.IsNullOrEmpty(json))
                return;
            var jn = JSONNode.Parse(json);
            if ((int)jn["error"] == 0)
                UIHallUtils.ShowDynamicMessageBox(title, playContent, OnPlayGift, "播放", null, "取消");
            else
                UIHallUtils.ShowToast((string)jn["error_msg"]);
        });
    }

    protected virtual void OnPlayGift()
    {
        // The whole reply goes to DlgGiftPlayer; GiftPlayerBase then reads data.svga_app,
        // data.video_app_url and data.attr from the node it receives.
        HttpRequestUtil.AsyncGet($"{Const.LE_API_Hall.GiftRebrodCast}&gift_user_id={gift_user_id}", json =>
        {
            Debugger.Log("播放礼物："+json);
            if (string.IsNullOrEmpty(json))
                return;
            var jn = JSONNode.Parse(json);
            // A non-zero error shows the server message; otherwise the parsed reply opens the
            // player dialog.
            if ((int)jn["error"] != 0)
                UIHallUtils.ShowToast((string)jn["error_msg"]);
            else
                DlgGiftPlayer.ins.Open(null, null, jn);
        });
    }

    public override void NativeBackBtnEvent(object b)
    {
        // The native back button closes the dialog only when it is the current top entry.
        if (TopUIName == mz_Name)
            OnCloseBtnClick(0, null);
    }
}
