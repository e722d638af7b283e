/*
 * DlgSquarePostExpression is a dialog singleton for the expression panel of a square post. While
 * shown, it listens for "UI_GetEmotion". The emoji icon button both toggles the panel and asks
 * TW_SquareMod for emotions. The first reply builds pages of up to 24 GIF items plus one indicator
 * toggle per page. Clicking an item dispatches "UI_SendEmojiExpression" with its mark. The image
 * and camera buttons dispatch events for picking a picture or video. Helpers for emoji text,
 * TW_NimMod text and image messages to a set uid, and emoji data from EmojiHelper.EMOJI_STRS are
 * also present.
 */
using System;
using System.Collections.Generic;
using ChatExpressionMenuResponse = Selrevio.ChatExpressionMenuResponse;
using GameCode.Scripts.Manager;
using IxsaRa;
using UnityEngine;
using Object = UnityEngine.Object;


[UISystemFlag(uiType = UIType.UIType_RefreshGame)]
public class DlgSquarePostExpression : DlgBase
{
    public static DlgSquarePostExpression _ins = new DlgSquarePostExpression();

    Transform Center;
    private int m_TableId;
    private bool _isTextInputMode = false; //是否是输入框文字输入模式

    //对方用户uid
    string _toUid;

    /// <summary>
    /// Reset to -1 in Clear.
    /// </summary>
    int m_SelectExpressionId = -1;
    List<ChatExpressionMenuResponse> _menuInfoData;

    //聊天界面暂存的的表情对象数据
    private Dictionary<int, List<Selrevio.GeneralExpressionData>> _curExpressionDataListDict = new Dictionary<int, List<Selrevio.GeneralExpressionData>>();
    //每个表情列表组的每页容纳个数
    private const int _EXPRESSION_GROUP_COUNT = 7;
    //Emoji 表情列表
    private List<Selrevio.GeneralExpressionData> _emojiExpressionDataList;

    //当前表情排列的滚动视图
    UIWrapContent _curWrapContent;

    //语音按钮的长按状态下移动tweener 
    bool _isAudioCaptureLongPress;
    DG.Tweening.Tweener _audioCaptureBtnTweener;
    Vector2 _audioCaptureBtnOriginalScale;
    //按住语音按钮后移动手指的距离
    float _distanceFromAudioBtnCenter = 0;
    //是否已进入过语音按钮外部（仅按住时有效）
    bool _enterIntoAudioBtnOutSide = false;
    GmTimer _gmTimer;


    #region 组件变量

    GameObject _emojiContent;
    List<ILCode.Hall.Msg.Http.Square.GetEmotionData> _emotionDataList;
    PageMgr _pageView;
    GameObject _pageItemPrefab;
    GameObject _expressItemPrefab;
    GameObject _toggleGroup;
    GameObject _uiToggle;


    #endregion

    #region 生命周期

    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgSquarePostExpression", closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();

        m_SelectExpressionId = -1;
    }

    public override void OnInit(GameObject Go)
    {
        // Slot order is fixed by the prefab; slots 1 and 2 are also stored in m_Cmp by name for Tp
        // lookups.
        var relatedGameObject = m_Dlg.relatedGameObject;
        _emojiContent = relatedGameObject[0];
        m_Cmp["EmojiContent"] = relatedGameObject[1];
        m_Cmp["root_bg"] = relatedGameObject[2];
        _pageView = relatedGameObject[3].GetComponent<PageMgr>();
        _pageItemPrefab = relatedGameObject[4];
        _expressItemPrefab = relatedGameObject[5];
        _toggleGroup = relatedGameObject[6];
        _uiToggle = relatedGameObject[7];

        // The background and the emoji panel start hidden; OnEmojiIconClick toggles the panel.
        Tp<GameObject>.Get(m_Cmp["root_bg"]).SetActive(false);

        relatedGameObject[1].SetActive(false);

        // ID 1000 matches the item buttons built in RefreshEmojiUI; 200 is the PageMgr page-change
        // ID.
        SetEvent(10, 322, OnEmojiIconClick);
        SetEvent(10, 320, OnClickBtnImage);
        SetEvent(10, 321, OnClickBtnCamera);
        SetEvent(160, 200, OnPageChange);
        SetEvent(10, 1000, OnExpressionItemClick);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);

        // Subscribed in OnShow and removed here, so emotion data arriving while hidden is ignored.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetEmotion", RefreshEmojiUI);
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetEmotion", RefreshEmojiUI);

        DlgBottom._ins.Close();
    }

    void RefreshEmojiUI(object b = null)
    {
        // A payload that is not an emotion list is ignored.
        _emotionDataList = b as List<ILCode.Hall.Msg.Http.Square.GetEmotionData>;
        if (_emotionDataList == null)
            return;

        // Built only once: later replies change _emotionDataList but do not rebuild existing
        // items.
        if (_emojiContent.transform.childCount > 0)
            return;

        // Ceiling division: 50 items give 2 full pages plus a remainder of 2, so 3 pages, with
        // items 48 and 49 on the last.
        int page = _emotionDataList.Count / 24;
        if ((_emotionDataList.Count % 24) != 0)
            page++;


        for (int j = 0; j < page; j++)
        {
            GameObject pageGo = UnityEngine.Object.Instantiate(_pageItemPrefab, _emojiContent.transform, false);
            pageGo.SetActive(true);
            _pageView.AddChild(j, pageGo.transform);

            // The upper bound is the smaller of j*24+24 and the list count, so the last page holds
            // only the remainder.
            for (int i = j * 24; i < (j * 24 + 24 > _emotionDataList.Count ? _emotionDataList.Count : j * 24 + 24); i++)
            {
                GameObject exObj = UnityEngine.Object.Instantiate(_expressItemPrefab, pageGo.transform, false);
                exObj.SetActive(true);
                UnityEngine.GameObject[] relateEx = exObj.GetComponent<UIItem>().relatedGameObject;

                relateEx[0].GetComponent<UIButton>().controlID = 1000;
                // Value i is the global index into _emotionDataList that OnExpressionItemClick
                // receives.
                relateEx[0].GetComponent<UIButton>().value = i;
                HttpLoad.inst.LoadGif(_emotionDataList[i].img, relateEx[1].GetComponent<UIImage>());
            }

            GameObject toggle = UnityEngine.Object.Instantiate(_uiToggle, _toggleGroup.transform, false);
            toggle.SetActive(true);
            toggle.GetComponent<UIToggle>().isOn = false;
        }

        // A single page hides the indicator. Indicators are read at child index+1 (see
        // OnPageChange), so child 1 is the first page's.
        if (page <= 1)
        {
            _toggleGroup.SetActive(false);
        }
        else
        {
            _toggleGroup.SetActive(true);
            _toggleGroup.transform.GetChild(1).GetComponent<UIToggle>().isOn = true;
        }
    }

    void OnPageChange(int a, object b)
    {
        var param = b as object[];
        if (param == null)
            return;

        int index = (int)param[0];
        Debugger.Log("OnPageChange:" + index);

        // Offset by one to match the indicator layout set up in RefreshEmojiUI.
        var child = _toggleGroup.transform.GetChild(index + 1);
        child.GetComponent<UIToggle>().isOn = true;
    }
    #endregion

    /// <summary>
    /// b is the item id; negative ids are ignored. Emoji ids append text to the input and move the
    /// caret to the end. Other ids send the matching image as 240x240 only when _toUid is set.
    /// </summary>
    public void OnItemClick(int a, object b)
    {
        int id = Convert.ToInt32(b);
        if (id < 0)
            return;

        int emojiType = _menuInfoData[m_TableId].type_id;
        if (emojiType == DlgPrivateMsgExpression.ExpressionType.Emoji.GetHashCode())
        {
            // EMOJI_STRS holds pairs: even index is the text, odd index the image.
            string emojiValue = EmojiHelper.EMOJI_STRS[id * 2];
            UIInputField emojiInputFiled = Tp<UIInputField>.Get(m_Cmp["EmojiInputFiled"]);
            emojiInputFiled.text = emojiInputFiled.text + emojiValue;
            emojiInputFiled.caretPosition = emojiInputFiled.text.Length;
        }
        else
        {
            string aVal = GetCurExpressionImgUrl(id);

            if (!string.IsNullOrEmpty(_toUid))
            {
                Singleton<TW_NimMod>.Inst.SendImageMsg(aVal, 240, 240, _toUid, false);
            }
        }
    }

    private void OnInputFieldEndEdit(int a, object b)
    {
        SendInputFieldTxt();
    }

    void SendInputFieldTxt()
    {
        // The input is cleared after a non-empty send attempt, even when no uid is set.
        UIInputField emojiInputFiled = Tp<UIInputField>.Get(m_Cmp["EmojiInputFiled"]);
        string text = emojiInputFiled.text;
        if (string.IsNullOrEmpty(text))
            return;

        if (string.IsNullOrEmpty(text)) return;
        if (!string.IsNullOrEmpty(_toUid))
        {
            Singleton<TW_NimMod>.Inst.SendTextMsg(text, _toUid);
        }

        emojiInputFiled.text = string.Empty;
    }

    private void OnEmojiIconClick(int a, object b)
    {
        // Requests data on every click, whether the panel is being opened or closed.
        RequestExpressionData();

        GameObject go = Tp<GameObject>.Get(m_Cmp["EmojiContent"]);
        if (go.activeSelf)
        {
            go.SetActive(false);
        }
        else
        {
            go.SetActive(true);
        }
    }

    void OnClickBtnImage(int a, object b)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_NotifyChoosePicToSquarePost");
    }

    void OnClickBtnCamera(int a, object b)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_NotifyChooseVideoToSquarePost");
    }

    public void OnExpressionItemClick(int a, object b)
    {
        int id = Convert.ToInt32(b);
        // Ids past the current list are ignored.
        if (id < _emotionDataList.Count)
        {
            ILCode.Hall.Msg.Http.Square.GetEmotionData data = _emotionDataList[id];
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SendEmojiExpression", data.mark);
            Debugger.Log("OnExpressionItemClick:" + data.mark);
        }
    }

    void RequestExpressionData()
    {
        Singleton<TW_SquareMod>.Inst.SquareGetEmotion();
    }



    #region 获取数据的方法（本地和服务器）
    List<Selrevio.GeneralExpressionData> GetEmojiExpressionDataList()
    {
        // One entry per string pair: 10 strings give 5 entries; fewer than 2 strings return null.
        int count = EmojiHelper.EMOJI_STRS.Length / 2;
        if (count < 1)
            return null;

        if (_emojiExpressionDataList == null)
        {
            _emojiExpressionDataList = new List<Selrevio.GeneralExpressionData>();
        }

        // The cached list is rebuilt only when its size differs from the pair count.
        if (_emojiExpressionDataList.Count != count)
        {
            _emojiExpressionDataList.Clear();
            for (int i = 0; i < count; i++)
            {
                Selrevio.GeneralExpressionData data = new Selrevio.GeneralExpressionData();
                data.id = i;
                data.img = EmojiHelper.EMOJI_STRS[i * 2 + 1];
                data.expresson_type_id = DlgPrivateMsgExpression.ExpressionType.Emoji.GetHashCode();
                data.desc = EmojiHelper.EMOJI_STRS[i * 2];
                _emojiExpressionDataList.Add(data);
            }
        }

        return _emojiExpressionDataList;
    }

    string GetCurExpressionImgUrl(int id)
    {


        // m_TableId must have an entry, or the indexer throws KeyNotFoundException; an unmatched
        // id returns null.
        foreach (var item in _curExpressionDataListDict[m_TableId])
        {
            if (item.id == id)
            {
                return item.img;
            }
        }

        return null;
    }

    #endregion

}
