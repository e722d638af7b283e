/*
 * Three UI pieces share this file: a tabbed game-type dialog, a room-list hall dialog, and two
 * helpers that bind room responses to list rows. The tabbed dialog fetches a list of type entries
 * through a module callback and builds one toggle and one page per entry in the same order, so a
 * single index addresses the data, the toggle and the page. It keeps that index, the page view,
 * the tab scroll animation, a timed loading overlay and the analytics report in step. The hall
 * dialog fetches rooms by id into a recycled wrap list and binds each row with HallRoomItem. The
 * home-page row binder sets the tag style, host display and a click handler that requests room
 * info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameCode.Scripts.Manager;
using IxsaRa;
using Selrevio.Const;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

[UISystemFlag(uiType = UIType.New)]
public class DlgGangUpPage_New : DlgBase
{
    /// <summary>
    /// Single shared instance; the other dialogs in this file are also reached through their own
    /// _ins fields.
    /// </summary>
    public static DlgGangUpPage_New _ins = new DlgGangUpPage_New();
    /// <summary>
    /// Pending timer that hides the loading overlay. Showloading removes any old one before
    /// creating a new one, and OnHide removes it.
    /// </summary>
    public GmTimer m_ApplayTimer;
    /// <summary>
    /// Analytics name. DaDian compares DaDianMap.currentName with it to choose between recording an
    /// action and entering the page.
    /// </summary>
    protected override string daDianName => "kaihei";
    protected override bool autoEnterDaDianPos => false;
    private GameObject _midTypeContent;
    private GameObject _midPageContent;
    private MidPageController _midPageController;
    /// <summary>
    /// Type entries from the last fetch. Index i here matches tg_list[i] and pages[i], because
    /// InitTypeList adds one of each per entry in order.
    /// </summary>
    private List<GangUpTypeData> _detailData;
    private List<UIToggle> tg_list = new List<UIToggle>();
    private List<GangUpPage> pages = new List<GangUpPage>();
    private PageMgr _pageView;
    /// <summary>
    /// Index of the shown type. It is set from the entry's selected flag on fetch and updated by
    /// PageToByData. OnPageChange reads it before that update to size the animation.
    /// </summary>
    private int _currentToggleIndex = 0;
    private KaiHeiTabScrollViewAnimation kaiHeiAni;
    /// <summary>
    /// Sets the chat room's hide marker and loads the prefab. It then resets the UI name stack so
    /// this dialog is the only and top entry.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        DlgChatRoom._ins.RoomHidePage = RoomCurrentHidePage.GangUp;
        LoadPrefab("DlgGangUpPage_New", closeF, trs);
        UINameStack.Clear();
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// The prefab's relatedGameObject slots are read by fixed position (0 row template through 8
    /// animation), so reordering them in the prefab breaks these lookups. Handlers are registered
    /// before InitUI starts the fetch.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        var game_objs = m_Dlg.relatedGameObject;
        m_Cmp["MidPageTypeItem"] = game_objs[0];
        _midPageController = game_objs[1].GetComponent<MidPageController>();
        _midTypeContent = game_objs[2];
        _pageView = game_objs[3].GetComponent<PageMgr>();
        _midPageContent = game_objs[4];
        m_Cmp["Loading"] = game_objs[5];
        m_Cmp["GangUpPage"] = game_objs[6];
        m_Cmp["ReLoading"] = game_objs[7];
        kaiHeiAni = game_objs[8].GetComponent<KaiHeiTabScrollViewAnimation>();
        _midPageController.SetNavId(10000);
        SetEvent(160, 101, OnPageChange);
        SetEvent(22, 4000, OnToggleTypeClick);
        SetEvent(ControlID.UI_BUTTON, EventID.TOP_SEARCH_CLICK, OnSearchClick);
        SetEvent(ControlID.UI_BUTTON, -100, OnReloadButtonClick);
        SetEvent(15, (int) GameDefine.DlgGangUpButtonActionType.OpenActivityButtonAction, OnOpenActivityButtonClick);
        InitUI();
    }

    /// <summary>
    /// Converts the event payload to a string and opens it in a web view.
    /// </summary>
    private void OnOpenActivityButtonClick(int a, object b)
    {
        UIHallUtils.OpenWebView(b.ToString());
    }

    /// <summary>
    /// Subscribes the loading and user-info events; OnHide removes both, so each show/hide pair
    /// leaves no extra subscription.
    /// </summary>
    public override void OnShow()
    {
        StatusBarController.Inst.Show();
        TextureLoader.Inst.CleanLoadList();
        base.OnShow();
        DlgBottom._ins.Open(null, null, null);
        DlgBottom._ins.SetCurrentType(1);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("MidPageShowLoading", Showloading);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshUserInfo", this.RefreshUserInfo);
    }

    /// <summary>
    /// Clears registered pages, toggles and created tab children before refetching, so a rebuild
    /// does not duplicate tabs.
    /// </summary>
    private void InitUI()
    {
        _pageView.pageLst.Clear();
        tg_list.Clear();
        Utils.ClearChild(_midTypeContent.transform);
        GetGangUpData();
    }

    private void GetGangUpData()
    {
        DlgHomePage._ins.CanClickNavigation = true;
        UIRoot.instance.ResetSplash();
        // On success it hides the reload button and applies the data only while the dialog is
        // open. On failure it shows the reload button, whose click calls this method again.
        TW_MidPageMod.Inst.GetGangUpData(data =>
        {
            (m_Cmp["ReLoading"] as GameObject).SetActive(false);
            if (m_OnOpen)
            {
                _detailData = data;
                _currentToggleIndex = 0;
                if (_detailData != null && _detailData.Count > 0)
                {
                    // The first entry with selected == 1 becomes the start tab, otherwise 0. For
                    // example, flags [0,1,1] give index 1.
                    for (int i = 0; i < _detailData.Count; i++)
                    {
                        if (_detailData[i].selected == 1)
                        {
                            _currentToggleIndex = i;
                            break;
                        }
                    }
                }

                InitTypeList();
            }
        }, () => { (m_Cmp["ReLoading"] as GameObject).SetActive(true); });
    }
    
    /// <summary>
    /// For each entry, creates a tab from the template whose value is its index i with controlID
    /// 4000, so a click reaches OnToggleTypeClick with i. It also creates a page registered under
    /// the same i. It ends by jumping to the chosen index.
    /// </summary>
    private void InitTypeList()
    {
        ToggleGroup toggleGroup = _midTypeContent.GetComponent<ToggleGroup>();
        for (int i = 0; i < _detailData.Count; i++)
        {
            var itemData = _detailData[i];
            GameObject uiMap = GameObject.Instantiate(m_Cmp["MidPageTypeItem"] as GameObject, _midTypeContent.transform);
            var temp = uiMap.GetComponent<UIItem>().relatedGameObject;
            UIToggle tg = temp[0].GetComponent<UIToggle>();
            tg.controlID = 4000;
            tg.value = i;
            temp[0].GetComponent<UIText>().text = itemData.name;
            temp[1].GetComponent<UIText>().text = itemData.name;
            temp[2].GetComponent<UIText>().text = itemData.name;
            tg.group = toggleGroup;
            uiMap.transform.localScale = Vector3.one;
            tg.SetMode();
            // Only the first tab starts on; the final OnToggleTypeClick call moves the view to the
            // chosen index.
            tg.isOn = i == 0;
            tg_list.Add(tg);
            GameObject pageMap = GameObject.Instantiate(m_Cmp["GangUpPage"] as GameObject, _midPageContent.transform);
            pageMap.transform.localScale = Vector3.one;
            _pageView.AddChild(i, pageMap.transform);
            GangUpPage page = pageMap.GetComponent<GangUpPage>();
            page.Init(itemData);
            pages.Add(page);
        }
        OnToggleTypeClick(4000, _currentToggleIndex);
    }
    /// <summary>
    /// Converts the payload to an int and moves only the page view. Toggle state, page opening and
    /// analytics happen in OnPageChange.
    /// </summary>
    private void OnToggleTypeClick(int a, object b)
    {
        int value = Convert.ToInt32(b);
         _pageView.Page2Index(value);
    }

    public override void Clear()
    {
        base.Clear();
        ClearUI();
    }

    private void OnReloadButtonClick(int a, object b)
    {
        GetGangUpData();
        _midPageController.SetNavId(10000);
    }

    private void OnSearchClick(int a, object b)
    {
        DlgSearch._ins.Open(null, null, 4);
    }

    /// <summary>
    /// The payload is an object array with the page index first. The duration is 12 × the distance
    /// from the previous index: 0 to 3 gives 36, and the same index gives 60. The scroll target is
    /// index × 1.2 / count, so index 2 of 5 gives 0.48.
    /// </summary>
    private void OnPageChange(int a, object b)
    {
        var pageIndex = ((object[]) b)[0];
        var mduo = 12 * Mathf.Abs(_currentToggleIndex - (int) pageIndex);
        if (mduo == 0)
        {
            mduo = 60;
        }
        kaiHeiAni.PlayScrollAnimation(((int) pageIndex) * 1.2f / _detailData.Count, mduo);
        // The tab and page are only switched for an index within the built tabs; the animation
        // plays either way.
        if (tg_list.Count > (int)pageIndex)
        {
            tg_list[(int) pageIndex].isOn = true;
            PageToByData((int) pageIndex);
        }
    }

    /// <summary>
    /// Dispatches 0 to hide the loading overlay. It updates the index before DaDian so the report
    /// carries the new type, then opens the page.
    /// </summary>
    private void PageToByData(int index)
    {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MidPageShowLoading", 0);
        _currentToggleIndex = index;
        DaDian("switch");
        pages[index].Open();
    }

    /// <summary>
    /// A payload of 1 shows the overlay and starts a timer whose callback hides it. Any other
    /// value, including null (Convert gives 0), hides it. The old timer is always removed first, so
    /// at most one is pending.
    /// </summary>
    private void Showloading(object b = null)
    {
        var show = Convert.ToInt32(b);
        (m_Cmp["Loading"] as GameObject).SetActive(show == 1);
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        m_ApplayTimer = null;
        if (show == 1)
        {
            m_ApplayTimer = TimerManager.Instance.CreateTimer(TimerType.OneMinute, false, 3, () =>
            {
                (m_Cmp["Loading"] as GameObject).SetActive(false);
                m_ApplayTimer = null;
            });
        }
    }


    /// <summary>
    /// Undoes OnShow's subscriptions, closes the bottom bar and removes the overlay timer. Remote
    /// audio is unmuted only if the float dialog is open; effects are stopped in every case.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshUserInfo", this.RefreshUserInfo);
        DlgBottom._ins.Close();
        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("MidPageShowLoading", Showloading);
        if (DlgFloat._ins.m_OnOpen)
        {
            AgoraManager.inst.MuteAllRemoteAudioStreams(false);
        }
        AgoraManager.inst.StopAllEffects();
    }

    /// <summary>
    /// Re-reports the current type with an empty action when user info refreshes.
    /// </summary>
    private void RefreshUserInfo(object b = null)
    {
        DaDian("");
    }

    /// <summary>
    /// Runs after base.Clear. It drops page and toggle references, and empties the type data only
    /// if it exists.
    /// </summary>
    private void ClearUI()
    {
        _pageView.Clear();
        pages.Clear();
        tg_list.Clear();
        _midPageController = null;
        _detailData?.Clear();
        _pageView = null;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
    }
    /// <summary>
    /// Reports nothing when uid is 0, or when the index is outside the type data. Type ids map to
    /// short tags, and unlisted ids report an empty tag. If analytics is already on this page it
    /// records the action; otherwise it enters the page with an empty action.
    /// </summary>
    private void DaDian(string action)
    {
        if(Store.userData.uid==0) return;
        if(_detailData==null || _currentToggleIndex>=_detailData.Count) return;
        var typeId = _detailData[_currentToggleIndex].id;
        string pageType = "";
        switch (typeId)
        {
            case 1://热门分类
                pageType = "hot";
                break;
            case 9://王者分类
                pageType = "wz";
                break;
            case 10://和平精英分类
                pageType = "hpjy";
                break;
            case 11:
                pageType = "lolm";
                break;
            case 15:
                pageType = "jcc";
                break;
            case 7:
                pageType = "lol";
                break;
        }

        if (DaDianMap.currentName == daDianName)
        {
            DaDianMap.DaDian(new PageActionEvent<string,string>(action,pageType));
        }else
            DaDianMap.EnterPoint(daDianName,new PageActionEvent<string,string>("",pageType));
    }
    
}

/// <summary>
/// Builds and fills plain-list room rows. Make reads relatedGameObject slots 0 to 4 into named
/// entries, and SetItem writes a room response into them.
/// </summary>
public class HallRoomItem
{
    public static Dictionary<string, object> Make(Transform tr)
    {
        return new Dictionary<string, object>()
        {
            {"trs", tr},
            {"Name", tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>()},
            {"Type", tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>()},
            {"Desc", tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIText>()},
            {"Head", tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIImage>()},
            {"Btn", tr.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIButton>()},
        };
    }

    public static void SetItem(Dictionary<string, object> aItem, RoomItemResponse item)
    {
        Tp<UIText>.Get(aItem["Name"]).SetText(item.title_ext);
        Tp<UIText>.Get(aItem["Type"]).SetText(item.tags);
        // An empty host shows a fixed no-host label; otherwise the host name is prefixed.
        Tp<UIText>.Get(aItem["Desc"]).SetText(string.IsNullOrEmpty(item.host) ? "【暂无主持】" : "【主持】" + item.host);
        HttpLoad.inst.LoadImage(item.img_cover, Tp<UIImage>.Get(aItem["Head"]));
        // Stores the room cid as the button's value.
        Tp<UIButton>.Get(aItem["Btn"]).value = item.cid;
    }
}

/// <summary>
/// Shows a banner and a recycled list of rooms fetched by id. Row clicks request room info, and two
/// hall types switch to other dialogs.
/// </summary>
public class DlgHall : DlgBase
{
    public static DlgHall _ins = new DlgHall();
    private UIWrapContent u_RoomContent;
    private List<RoomItemResponse> m_RoomList = new List<RoomItemResponse>();
    public RoomItemResponse m_CurrentRoomItem;
    /// <summary>
    /// Last hall type handled; a repeated click of the same type is ignored. CloseHall resets it to
    /// 0.
    /// </summary>
    private int _curHallType;
    public override void Open(Action closeF, Transform trs, object param)
    {
        LoadPrefab(mz_Name, closeF, trs);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        var game_objs = m_Dlg.relatedGameObject;
        m_Cmp["Banner"] = game_objs[0].GetComponent<UIImage>();
        u_RoomContent = game_objs[1].GetComponent<UIWrapContent>();
        SetEvent(22, 100, OnRoomTypeClick);
        SetEvent(53, 200, OnItemUpdate);
        SetEvent(ControlID.UI_BUTTON, 300, OnRoomItemClick);
        SetEvent(ControlID.UI_BUTTON, EventID.TOP_SEARCH_CLICK, OnSearchClick);
        SetEvent(22, 400, OnHallTypeClick);
    }
    /// <summary>
    /// The payload is [dataIndex, row transform]. A shared row cache is created once under
    /// "bagTrs", and each recycled row's dictionary is built by Make only the first time. An index
    /// beyond the room list leaves the row unchanged.
    /// </summary>
    public void OnItemUpdate(int a, object b)
    {
        var ll = b as object[];
        int dataIndex = (int) ll[0];
        Transform itemRoot = (Transform) ll[1];
        if (!m_Cmp.ContainsKey("bagTrs"))
        {
            m_Cmp["bagTrs"] = MakeWrapContent.CreateList();
        }

        Dictionary<string, object> item =
            MakeWrapContent.FindItemTrs((object) m_Cmp["bagTrs"], itemRoot);
        if (item == null)
        {
            item = HallRoomItem.Make(itemRoot);
            MakeWrapContent.AddNewItem((object) m_Cmp["bagTrs"], item);
        }

        RoomItemResponse itemData = null;
        List<RoomItemResponse> lists = m_RoomList;
        if (lists != null && dataIndex < lists.Count)
        {
            itemData = lists[dataIndex];
        }

        if (itemData != null)
        {
            HallRoomItem.SetItem(item, itemData);
        }
    }

    /// <summary>
    /// Replaces the room list, then resizes the wrap content to its count.
    /// </summary>
    private void GetRoomListById(int id)
    {
        TW_HallMod.Inst.GetChatRoomListById(id, (list) =>
        {
            m_RoomList = list;
            u_RoomContent.SetDataNum(m_RoomList.Count);
        });
    }

    /// <summary>
    /// Type 4 and type 3 close the hall and open another dialog; any other type is only recorded.
    /// </summary>
    private void OnHallTypeClick(int a, object b)
    {
        int type = Convert.ToInt32(b);
        if (_curHallType == type)
        {
            return;
        }

        _curHallType = type;
        if (type == 4) //跳转到交友的情况
        {
            CloseHall();
            DlgAvatar._ins.Open(null,null, ConstDefine.AvatarOpenFrom.Hall);
            return;
        }
        if (type == 3) //跳转到消息
        {
            CloseHall();
            DlgMessageUserList._ins.Open(null, null, null);
            return;
        }
    }

    /// <summary>
    /// Leaves the room, clears the selected room and hall type, closes the chat room, then closes
    /// this dialog.
    /// </summary>
    private void CloseHall()
    {
        TW_RoomMod.Inst.LeaveRoom();
        m_CurrentRoomItem = null;
        _curHallType = 0;
        DlgChatRoom._ins.Close();
        base.Close();
    }

    private void OnRoomTypeClick(int a, object b)
    {
        GetRoomListById(Convert.ToInt32(b));
    }

    /// <summary>
    /// Uses a fixed cid and closes the chat room only when it differs from the current room. The
    /// matching listed room, or null, becomes current, the float dialog closes, and room info is
    /// requested with the Search entry type.
    /// </summary>
    private void OnSearchClick(int a, object b)
    {
        int searchCid = 157;
        if (searchCid != TW_RoomMod.Inst.Cid)
        {
            DlgChatRoom._ins.Close();
        }
        m_CurrentRoomItem = m_RoomList.Where(c => c.cid == searchCid).FirstOrDefault();
        DlgFloat._ins.Close();
        TW_RoomMod.Inst.GetRoomInfo(searchCid, true, null, false, 0, EnterRoomType.Search);
    }

    /// <summary>
    /// Same flow as search for the clicked cid, with entry type None; a cid not in the list sets
    /// the current room to null.
    /// </summary>
    private void OnRoomItemClick(int a, object b)
    {
        int cid = Convert.ToInt32(b);
        if (cid != TW_RoomMod.Inst.Cid)
        {
            DlgChatRoom._ins.Close();
        }

        m_CurrentRoomItem = m_RoomList.Where(c => c.cid == cid).FirstOrDefault();
        TW_RoomMod.Inst.GetRoomInfo(cid, true, null, false, 0, EnterRoomType.None);
    }

    private void InitUiInfo()
    {
        HttpLoad.inst.LoadImage(
            "https://img6.cdn.example/uploads/play2/banner/1867351713402925.jpg",
            Tp<UIImage>.Get(m_Cmp["Banner"])
        );
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
    }

    /// <summary>
    /// Loads the banner, then fetches the room list with id 0.
    /// </summary>
    public override void OnShow()
    {
        InitUiInfo();
        ShowFloat();
        GetRoomListById(0);
    }

    private void ShowFloat()
    {
    }

    public override void SetShowDefault()
    {
        base.SetShowDefault();
    }
}

/// <summary>
/// Binds home-page room rows. Make maps relatedGameObject slots 0 to 9 plus the child named "Mask
/// (1)", which the prefab must contain.
/// </summary>
public class HomePageHallRoomItem
{
    public static Dictionary<int, List<Dictionary<GameObject, string>>> IndexImageToUrlList =
        new Dictionary<int, List<Dictionary<GameObject, string>>>();
    public static List<Dictionary<GameObject, string>> ImageToUrlList = new List<Dictionary<GameObject, string>>();

    public static Dictionary<string, object> Make(Transform tr)
    {
        return new Dictionary<string, object>()
        {
            {"trs", tr},
            {
                "Name",
                tr.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIText>()
            }, /*房间名称*/
            {
                "LabelOne",
                tr.GetComponent<UIItem>().relatedGameObject[1].GetComponent<UIText>()
            }, /*1标签*/
            {
                "LabelBg",
                tr.GetComponent<UIItem>().relatedGameObject[2].GetComponent<UIImage>()
            }, /*标签底色*/
            {"Head", tr.GetComponent<UIItem>().relatedGameObject[3].GetComponent<UIImage>()},
            {"Btn", tr.GetComponent<UIItem>().relatedGameObject[4].GetComponent<UIButton>()},
            {
                "PlayerNum",
                tr.GetComponent<UIItem>().relatedGameObject[5].GetComponent<UIText>()
            }, /*玩家数量*/
            {
                "NoHoster",
                tr.GetComponent<UIItem>().relatedGameObject[6]
            }, /*没有多余主持：文字*/
            {
                "PlayerIcon",
                tr.GetComponent<UIItem>().relatedGameObject[7]
            }, /*玩家图标*/
            {
                "PlayerIconImage",
                tr.GetComponent<UIItem>().relatedGameObject[8].GetComponent<UIImage>()
            }, /*玩家图标-Image*/
            {
                "HosterName",
                tr.GetComponent<UIItem>().relatedGameObject[9].GetComponent<UIText>()
            }, /*主持名字*/
            {"DefaultHead", tr.Find("Mask (1)").gameObject}
        };
    }

    public static void SetItem(Dictionary<string, object> aItem, RoomItemResponse item, int index,
        bool changeColor = false, EnterRoomType enterRoomType = EnterRoomType.None)
    {
        // With changeColor, the tag colour is picked by index % 3, so index 4 takes the second
        // colour. The value is written into the response object itself.
        String[] colors = new string[] {"#7A7DFC", "#DFBC74", "#EA5C7B"};
        Tp<UIText>.Get(aItem["Name"]).SetText(item.title_ext);
        if (changeColor)
        {
            item.tags_color = colors[index % 3];
        }

        // Each known colour picks a sprite and a text tint; any other value falls back to the
        // purple style.
        switch (item.tags_color)
        {
            case "#7A7DFC":
                Tp<UIImage>.Get(aItem["LabelBg"]).SetSprite("icon_kaihei_tag_bg_purple");
                Tp<UIText>.Get(aItem["LabelOne"]).SetText("<color=#A2A4F6>" + item.tags + "</color>");

                break;
            case "#DFBC74":
                Tp<UIImage>.Get(aItem["LabelBg"]).SetSprite("icon_kaihei_tag_bg_yellow");
                Tp<UIText>.Get(aItem["LabelOne"]).SetText("<color=#DFBC74>" + item.tags + "</color>");
                break;
            case "#EA5C7B":
                Tp<UIImage>.Get(aItem["LabelBg"]).SetSprite("icon_kaihei_tag_bg_pink");
                Tp<UIText>.Get(aItem["LabelOne"]).SetText("<color=#E59EAD>" + item.tags + "</color>");

                break;
            default:
                Tp<UIImage>.Get(aItem["LabelBg"]).SetSprite("icon_kaihei_tag_bg_purple");
                Tp<UIText>.Get(aItem["LabelOne"]).SetText("<color=#A2A4F6>" + item.tags + "</color>");

                break;
        }

        Tp<UIText>.Get(aItem["PlayerNum"]).SetText(item.num.ToString() ?? "");
        (aItem["DefaultHead"] as GameObject).SetActive(true);
        HttpLoad.inst.LoadGif(item.img_cover, Tp<UIImage>.Get(aItem["Head"]), () =>
        {
            (aItem["DefaultHead"] as GameObject).SetActive(false);
        });
        Tp<UIButton>.Get(aItem["Btn"]).value = item.cid;
        UIButton button = Tp<UIButton>.Get(aItem["Btn"]);
        // Existing listeners are removed first, so a recycled row does not keep handlers from
        // earlier rooms.
        button.RemoveListener();
        button.AddListener(values =>
        {
            // Closes the chat room only when switching rooms. Title, cover and cid are stored as
            // float data before the float dialog closes, then room info is requested with the
            // given entry type.
            if (item.cid != TW_RoomMod.Inst.Cid)
            {
                DlgChatRoom._ins.Close();
            }

            DlgFloatData data = new DlgFloatData();
            data.m_Desc = item.title;
            data.m_LoadUrl = item.img_cover;
            data.m_Cid = item.cid;
            DlgFloat._ins.floatdata = data;
            DlgFloat._ins.Close();
            TW_RoomMod.Inst.GetRoomInfo(item.cid, true, null, false, 0, enterRoomType);
        });
        // The no-host text and the player icon are opposites, chosen by whether host is empty. The
        // avatar and host name are only written when present.
        Utils.SafeActive(aItem["NoHoster"] as GameObject, string.IsNullOrEmpty(item.host));
        Utils.SafeActive(aItem["PlayerIcon"] as GameObject, !string.IsNullOrEmpty(item.host));
        if (!string.IsNullOrEmpty(item.host_avatar))
        {
            HttpLoad.inst.LoadGifForAvatar(
                item.host_avatar,
                Tp<UIImage>.Get(aItem["PlayerIconImage"])
            );
        }

        if (!string.IsNullOrEmpty(item.host))
        {
            Tp<UIText>.Get(aItem["HosterName"]).SetText("主持:" + item.host);
        }
    }
}
