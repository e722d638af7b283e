/*
 * Drives the hall search page, which shows three things: the locally stored search history, a
 * recommended-room list requested when the page shows, and the rooms matching a submitted keyword.
 * A submitted keyword is saved into an "&"-joined PlayerPrefs string and then sent through
 * TW_HallMod. That reply, like the recommendation event, refills the shared _searchRoomInfos list,
 * which OnItemUpdate reads whenever the recycled list asks for a row. Clicking a row requests that
 * room through TW_RoomMod. Open pushes the page name onto DlgBase.UINameStack, and Close pops it
 * only while it is still on top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using GameCode.Scripts.Manager;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Hall;


/// <summary>
/// 大厅-搜索页面
/// </summary>
public class DlgSearch : DlgBase
{
    private GameObject  _searchHistoryItemPrefab;//搜索历史记录子项
    private  GameObject _searchHistoryView;  //搜索历史记录界面
    private GameObject _noSearchResultView;//无搜索结果界面
    private GameObject _flowLayout;  //子项预制体父物体
    private UIWrapContent _searchRoomContent;//搜索房间列表
    public static DlgSearch _ins = new DlgSearch();
    private GameObject _searchContentView;//搜索成功展示的视图
    /// <summary>
    /// Set to true by OnRoomItemClick once a room has been requested from a search row; nothing in
    /// this class sets it back.
    /// </summary>
    public bool JumpRoomFromSearch;//从搜索中跳转至聊天室
    protected override string daDianName
    {
        get { return "search"; }
    }
    /// <summary>
    /// When param is given, it becomes OpenFrom, which DaDian later maps to a position label. The
    /// page name is pushed right after the prefab load call, so TopUIName then names this page.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
      
        if (param != null)
        {
            OpenFrom = Convert.ToInt32(param);

        }
        StatusBarController.Inst.Show();
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.Search;

        base.LoadPrefab("DlgSearch", closeF, trs);
        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }



    public override void OnInit(GameObject Go)
    {
        // The prefab's relatedGameObject slots are read by fixed index, from 0 (input field) to 7
        // (result view), so reordering them in the prefab breaks every reference below.
        var g = m_Dlg.relatedGameObject;
        m_Cmp["SearchInputFiled"] = g[0].GetComponent<UIInputField>();
        _noSearchResultView = g[1];
        _searchRectTransform = g[2].GetComponent<RectTransform>();
        _flowLayout = g[3];
        _searchHistoryItemPrefab = g[4];
        _searchHistoryView = g[5];
        _searchRoomContent = g[6].GetComponent<UIWrapContent>();
        _searchContentView = g[7];
        SetEvent(10, 0, SearchCancel);
        SetEvent(10, 1, CleanSearchHistory);
        SetEvent(15, 100, SearchHistory);
        SetEvent(53, 200, OnItemUpdate);
        SetEvent(10, 300, OnRoomItemClick);
        //创建聊天搜索最近记录show
        SetEvent(61, 500, OnInputFieldEndEdit);

        AddInputNameClickEvent();
        // Records the result view's size before any resize. The shrink on show is measured from
        // this size, and a search result restores it.
        _searchContentViewOriginalSizeDelta = _searchContentView.GetComponent<RectTransform>().sizeDelta;

    }



    /// <summary>
    /// Runs when editing ends, and an empty field does nothing. A keyword is appended to the stored
    /// history only if it is not already there and fewer than 10 entries are stored, so the history
    /// holds at most 10 distinct keywords and later ones are not saved. The search runs either way.
    /// </summary>
    private void OnInputFieldEndEdit(int a, object b)
    {
        Debugger.Log("OnInputFieldEndEdit");
        string text = Tp<UIInputField>.Get(m_Cmp["SearchInputFiled"]).text;
        if (string.IsNullOrEmpty(text) == false)
        {
            string prefsText = PlayerPrefs.GetString("SearchHistory","");
            if (string.IsNullOrEmpty(prefsText))
            {

                PlayerPrefs.SetString("SearchHistory",text);

            }
            else
            {
                bool hasSameText = false;
                // Example: stored "cat&dog" with text "dog" splits into two entries, finds a match
                // and leaves the string unchanged; text "fox" instead gives "cat&dog&fox".
                string[] strs = prefsText.Split("&") ;
                foreach (var VARIABLE in strs)
                {
                    if (VARIABLE == text&&!hasSameText)
                    {
                        hasSameText = true;
                        break;
                    }
                }
                if (!hasSameText&&strs.Length < 10)
                {
                    prefsText = prefsText + "&" + text;
                    PlayerPrefs.SetString("SearchHistory",prefsText);
                }
               
            }
            SearchHistory(0,text);
        }
    }

    /// <summary>
    /// b is converted to a room id; SetItem stores cid as each row button's value. The open chat
    /// room is closed only when the id differs from TW_RoomMod's current room, so tapping the room
    /// already joined does not close it.
    /// </summary>
    void OnRoomItemClick(int a, object b)
    {
        var cid = Convert.ToInt32(b);
    
        if (cid != TW_RoomMod.Inst.Cid)
        {
            DlgChatRoom._ins.Close();
        }
        var item = _searchRoomInfos.Where(c => c.cid == cid).FirstOrDefault();
        DlgFloat._ins.Close();

        DaDian(cid.ToString());

        TW_RoomMod.Inst.GetRoomInfo(cid,true, null, false, 0, EnterRoomType.Search);
        JumpRoomFromSearch = true;
    }
    /// <summary>
    /// Called by the recycled list with b as {index, row Transform}. Widget lookups are cached per
    /// Transform under m_Cmp["bagTrs"], so a reused row skips SearchRecommendItem.Make. An index
    /// past the end of _searchRoomInfos leaves the row's earlier content in place.
    /// </summary>
    public void OnItemUpdate(int a, object b)
    {
        object[] data = b as object[];
        int index = (int)data[0];
        Transform t = (Transform)data[1];
        if (!m_Cmp.ContainsKey(("bagTrs")))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }


        Dictionary<string, object> aItem;
        aItem = MakeWrapContent.FindItemTrs(m_Cmp["bagTrs"], t); //在列表中找子集
        if (aItem == null)
        {
            aItem = SearchRecommendItem.Make(t);                  //批量生成item
            MakeWrapContent.AddNewItem(m_Cmp["bagTrs"], aItem); //缓存
        }

        SearchRoomInfo item = null;
        var _searchHots = _searchRoomInfos;
        if (_searchHots!=null&&index < _searchHots.Count)

        {
            item = _searchHots[index];
        }
        if (item != null)
            SearchRecommendItem.SetItem(aItem, item, index);
    }
    
    /// <summary>
    /// Runs 0.1 s after OnShow through a one-shot timer. It measures how far the view's top edge
    /// lies below -30 and shrinks the height by that amount. For example, offsetMax.y = -130 gives
    /// -30 - (-130) = 100, so an original height of 800 becomes 700. CleanSearchHistory adds the
    /// same amount back, and a search result restores the original size.
    /// </summary>
    private void GetChangedSearchContentViewOffsetMaxOnShow()
    {
        //原始距离
        _changedSearchContentViewWidthY = -30 - _searchContentView.GetComponent<RectTransform>().offsetMax.y;
        _searchContentView.GetComponent<RectTransform>().sizeDelta = new Vector2(_searchContentViewOriginalSizeDelta.x,
            _searchContentViewOriginalSizeDelta.y - _changedSearchContentViewWidthY);
    }

    /// <summary>
    /// The recommendation event is subscribed before the request is sent. OnHide removes both this
    /// subscription and the resize timer.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        TextureLoader.Inst.CleanLoadList();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_GetSearchRecommendInfo", RefreshSearchRecommendInfo);
        m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.OneShort, false, .1f, GetChangedSearchContentViewOffsetMaxOnShow);

        TW_HallMod.Inst.GetSearchRecommendInfo();
       ShowSearchHistory();
    }

    /// <summary>
    /// Handles "UI_GetSearchRecommendInfo" by replacing _searchRoomInfos with copies of the
    /// recommended rooms, taking the cover from img_cover (search results use img). The list count
    /// is set only when at least one room arrives, so an empty reply clears the data but leaves the
    /// count unchanged.
    /// </summary>
    private void RefreshSearchRecommendInfo(object b =null)
    {
        if (b == null) return;
        SearchRecommendInfo searchRecommendData = b as SearchRecommendInfo;
        _searchRoomInfos.Clear();
        foreach (var item in searchRecommendData.data.rooms)
        {
            SearchRoomInfo tempInfo = new SearchRoomInfo
            {
                title_ext = item.title_ext,
                tags_color = item.tags_color,
                tags = item.tags,
                num = item.num,
                host = item.host,
                img_cover = item.img_cover,
                cid =  item.cid
            };
            _searchRoomInfos.Add(tempInfo);
        }
        if (_searchRoomContent != null && _searchRoomInfos.Count > 0)
        {
            _searchRoomContent.SetDataNum(_searchRoomInfos.Count);
        }
    }

    public override void OnHide(int code)
    {
        base.OnHide(code);
        Debugger.Log("DlgSearch OnHide");
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_GetSearchRecommendInfo", RefreshSearchRecommendInfo);
    }

    /// <summary>
    /// Adds a PointerClick entry to the input field's EventTrigger, adding the component when it is
    /// absent; the handler only logs.
    /// </summary>
    private void AddInputNameClickEvent()
    {
        
        UIInputField inputField = Tp<UIInputField>.Get(m_Cmp["SearchInputFiled"]);
        var eventTrigger = inputField.gameObject.GetOrAddComponent<EventTrigger>();
        UnityEngine.Events.UnityAction<BaseEventData> mydelegate = OnInputFieldClicked;
        EventTrigger.Entry entry = new EventTrigger.Entry
        {
            eventID = EventTriggerType.PointerClick
        };
        entry.callback.AddListener(mydelegate);
        eventTrigger.triggers.Add(entry);
    }
    
    private void OnInputFieldClicked(BaseEventData data)
    {
        var inputField = Tp<UIInputField>.Get(m_Cmp["SearchInputFiled"]);
        Debugger.Log("OnInputFieldClicked");
    }

    

    /// <summary>
    /// 展示搜索的记录
    /// </summary>
    private void ShowSearchHistory()
    {
       
        // Destroys history items built by an earlier call, keeping child 0.
        for (int i = _flowLayout.transform.childCount-1; i >= 0; i--)
        {
            if(i!=0) GameObject.Destroy(_flowLayout.transform.GetChild(i).gameObject);
        }
        string val = PlayerPrefs.GetString("SearchHistory", "");
        
        if (string.IsNullOrEmpty(val))
        {
            this._searchHistoryView.SetActive(false);
        }
        else
        {
            this._searchHistoryView.SetActive(true);
            string[] strList = val.Split("&");
            // Walks the stored list backwards so the newest keyword is instantiated first. Each
            // button's url holds the full keyword. A label longer than 42 places, as measured by
            // StringUtil.CalculatePlaces, is cut to 42 places and ends with "...".
            for (int i = strList.Length-1; i >=0 ; i--)
            {
                string str = strList[i];
                var go = GameObject.Instantiate(_searchHistoryItemPrefab,_flowLayout.transform,false);
                go.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIButton>().url = strList[i];
                if (StringUtil.CalculatePlaces(str) > 42)
                {
                    var replaceStr = StringUtil.InterceptPlaces(str, 42) + "...";
                    go.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>().SetText(replaceStr);
                }
                else
                {
                    go.GetComponent<UIItem>().relatedGameObject[1].GetComponent<Text>().text = str;
                }
                go.SetActive(true);
            }
        }
        // Forces the layout to rebuild now so sizes match the new children within this frame.
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(Tp<RectTransform>.Get(_searchRectTransform));
    }

    public override void Close()
    {
        base.Close();
        // Pops the name only when this page is on top, so closing it while another page sits above
        // leaves the stack untouched.
        if (DlgBase.UINameStack.Count > 0 && DlgBase.UINameStack.Peek() == mz_Name)
        {
            DlgBase.UINameStack.Pop();
            if (DlgBase.UINameStack.Count > 0)
            {
                DlgBase.TopUIName = DlgBase.UINameStack.Peek();
            }

        }
    }

    /// <summary>
    /// 取消搜索
    /// </summary>
    private void SearchCancel(int a,object b)
    {
        Close();
    }
  
    
    /// <summary>
    /// 清除搜索记录
    /// </summary>
    private void CleanSearchHistory(int a,object b)
    {
        // Emptying the stored string makes ShowSearchHistory hide the history view. The result
        // view then grows back by the amount the on-show resize took away.
        PlayerPrefs.SetString("SearchHistory",string.Empty);
        ShowSearchHistory();
        _searchContentView.GetComponent<RectTransform>().sizeDelta = new Vector2(_searchContentView.GetComponent<RectTransform>().sizeDelta.x, _searchContentView.GetComponent<RectTransform>().sizeDelta.y + _changedSearchContentViewWidthY);
    }
    
    /// <summary>
    /// 搜索
    /// </summary>
    private void SearchHistory(int a,object b)
    {
        // b is the keyword string, as OnInputFieldEndEdit passes it. The reply hides the history
        // and shows either the no-result view or the results. Results replace _searchRoomInfos and
        // restore the view's original size before the list count is set.
        Debugger.Log("SearchHistory：" + b);
        DaDian(b as string);
        TW_HallMod.Inst.GetSearchInfoByKey(b as string, (data) =>
        {
            _searchHistoryView.SetActive(false);
            if (data.data.rooms.Count == 0)
            {
                _searchContentView.SetActive(false);
                _noSearchResultView.SetActive(true);
            }
            else
            {
                _searchContentView.SetActive(true);
                _noSearchResultView.SetActive(false);
                (_searchContentView.transform.Find("UIText")).GetComponent<UIText>().SetText("聊天室");
                _searchRoomInfos.Clear();
                foreach (var item in data.data.rooms)
                {
                    SearchRoomInfo tempInfo = new SearchRoomInfo
                    {
                        title_ext = item.title_ext,
                        tags_color = item.tags_color,
                        tags = item.tags,
                        num = item.num,
                        host = item.host,
                        img_cover = item.img,
                        cid = item.cid
                    };
                    _searchRoomInfos.Add(tempInfo);
                }

                _searchContentView.GetComponent<RectTransform>().sizeDelta = _searchContentViewOriginalSizeDelta;
                _searchRoomContent.SetDataNum(_searchRoomInfos.Count);
            }
        });
    }
    /// <summary>
    /// Shared by recommendations and search results; whichever filled it last is what rows display.
    /// </summary>
    private List<SearchRoomInfo> _searchRoomInfos = new List<SearchRoomInfo>();

    protected override void OnEsc()
    {
        Debugger.Log("DlgSearch OnEsc");
        Close();
    }

    /// <summary>
    /// 穿透埋点
    /// </summary>
    /// <param name="searchContext"></param>
    private void DaDian(string searchContext)
    {
        // Sends a "search" event with the given content and a position taken from OpenFrom. Only 5
        // gives "square"; every other value, including the default 1, gives "universal".
        string position = "";

        switch (OpenFrom)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                position = "universal";
                break;
            case 5:

                position = "square";
                break;

            default:
                position = "universal";
                break;

        }
        DaDianMap.DaDian(new SearchEvent<string, string, string>("search",searchContext,position));
    }

    /// <summary>
    /// 打开页面的位置
    /// </summary>
    private int OpenFrom = 1;//打开搜索的位置
    private float _changedSearchContentViewWidthY; //弹出键盘后列表变化的距离
    private RectTransform _searchRectTransform;
    private Vector2 _searchContentViewOriginalSizeDelta;//初始化的时候
    public GmTimer m_ApplayTimer;

}
