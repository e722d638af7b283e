/*
 * Recipient picker for gifting an item. OnShow subscribes to two events and requests the
 * recommended user list. HTTP callbacks rebroadcast raw responses as events, and their handlers
 * store the parsed list and size a wrapping list view, which then calls OnItemUpdate for each
 * visible row. Typing in the input field runs a name search that fills a second list in a small
 * panel. Choosing a row in either list closes this dialog and opens DlgAvatarGive with that user
 * and the stored item.
 */
using Common;
using Common.Config;
using GameCode.Scripts.Manager;
using System;
using System.Collections.Generic;
using Selrevio;
using UnityEngine;

/// <summary>
/// 选择赠送对象
/// </summary>
public class DlgAvatarGiveSelect : DlgBase
{
    private AvatarGiveSelectUI UI;

    public static DlgAvatarGiveSelect _ins = new DlgAvatarGiveSelect();

    /// <summary>
    /// Last recommended list and last search result. Row indices from the list views index directly
    /// into them, so each must stay in step with the count its view was given.
    /// </summary>
    List<RecommendUserList.RecommendUserInfo> list;
    List<RecommendUserList.RecommendUserInfo> searchList;


    ItemData itemData;


    /// <summary>
    /// Requests the recommended users; a null endpoint becomes an empty URL string. The reply
    /// reaches GetRecommendUserList through the event manager.
    /// </summary>
    private void GetList()
    {
        string strLink = LE_COMMON_API.getRecommendUserList ?? "";
        Debugger.Log("推荐列表 cs\r\n" + strLink);

        HttpRequestUtil.AsyncGet(strLink, (str) =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetRecommendUserList", str);
        });
    }

    private void GetRecommendUserList(object o)
    {
        string str = (string)o;
        Debugger.Log("推荐列表 sc\r\n" + str);
        RecommendUserListSC sc = DressDataBase<RecommendUserListSC>.FromJson(str);
        if (sc == null)
        {
            Debugger.LogError("getRecommendUserList ==null");
            return;
        }

        // Only code 0 updates the list, so other codes leave the previous list and view as they
        // were. The empty marker shows for a null or zero-length list, and the view is sized to
        // the count, which is 0 when the list is null.
        if (sc.code == 0)
        {
            list = sc.data.recommendUserInfoList;
            UI.bigListEmpty.SetActive(list == null || list.Count < 1);
            UI.bigList.SetDataNum(list?.Count ?? 0, 0, true, true);
        }
    }
    
    /// <summary>
    /// Handles the search reply after DlgAvatar filters network errors. The result is stored even
    /// while the search panel is hidden, but the panel's view and empty marker change only while
    /// the panel is active in the hierarchy.
    /// </summary>
    private void SearchUserListByName(object o)
    {
        string str = (string)o;

        Debugger.LogWarning(str, LogChannel.CS);

        if(DlgAvatar.CheckNetError(str))
        {
            return;
        }
        RecommendUserListSC sc = DressDataBase<RecommendUserListSC>.FromJson(str);
        if (sc == null)
        {
            Debugger.LogError("searchUserListByName ==null");
            return;
        }

        if (sc.code == 0)
        {
            searchList = sc.data.recommendUserInfoList;

            if (UI.smallList.gameObject.activeInHierarchy)
            {
                UI.smallListEmpty.SetActive(searchList == null || searchList.Count < 1);
                UI.smallList.SetDataNum(searchList?.Count ?? 0, 0, true, true);
            }
        }
    }

    void OnBtnSearchClick(int a, object b)
    {
        // The button value is converted to an int only for the log line; the click just opens the
        // search panel.
        int index = Convert.ToInt32(b);
        Debugger.LogError($"查找 {index}");
        UI.smallObj.SetActive(true);
    }

    void OnBtnCloseSearchClick(int a, object b)
    {
        UI.smallObj.SetActive(false);
    }

    /// <summary>
    /// b is the row index stored in btn.value by OnItemUpdate and is used against list.
    /// OnBtnSearchSelectClick does the same against searchList.
    /// </summary>
    void OnBtnSelectClick(int a, object b)
    {
        int index = Convert.ToInt32(b);
        OpenAvatarGive(list[index]);
    }

    void OnBtnSearchSelectClick(int a, object b)
    {
        int index = Convert.ToInt32(b);
        OpenAvatarGive(searchList[index]);
    }

    /// <summary>
    /// Pops this dialog's stack entry before Close, so DlgAvatarGive, which pushes its own entry in
    /// Open, ends up on top. The callback passed to DlgAvatarGive as closeF turns color mode off.
    /// </summary>
    public void OpenAvatarGive(RecommendUserList.RecommendUserInfo data)
    {
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
        Close();
        DlgAvatarGive._ins.Open(() =>
        {
            DlgAvatar._ins.SetColorMode(false);
        }, null, new object[] { data, itemData });
    }


    /// <summary>
    /// List view callback: b carries the row index at [0] and the row's Transform at [1].
    /// </summary>
    public void OnItemUpdate(int a, object b)
    {
        object[] os = b as object[];
        int row = (int)os[0];
        Transform obj = (Transform)os[1];
        OnItemUpdate(obj, row, false);
    }

    public void OnSearchItemUpdate(int a, object b)
    {
        object[] os = b as object[];
        int row = (int)os[0];
        Transform obj = (Transform)os[1];
        OnItemUpdate(obj, row, true);
    }


    /// <summary>
    /// Binds one row. The index goes into the button value so the click handlers can find the user,
    /// then the avatar image and name come from the search list or the recommended list.
    /// </summary>
    public void OnItemUpdate(Transform tr ,int  index, bool isSearch)
    {
        GiveSelectItem item = tr.GetComponent<GiveSelectItem>();
        item.btn.value = index;

        var info = isSearch ? searchList[index] : list[index];

        HttpLoad.inst.LoadGif(info.avatar, item.icon);
        item.playerName.text = info.name;
    }


    private void OninputFieldValueChanged(string str)
    {
        // Runs on every change. Empty or whitespace-only input hides the search panel and sends
        // nothing. Otherwise the trimmed text is appended to the search endpoint, one request per
        // change; for example, input "  abc " sends searchUserListByName + "abc".
        str = str.Trim();
        bool isNull = string.IsNullOrEmpty(str);

        SetSmallObj(!isNull);
        if(isNull)
        {
            return;
        }

        string strLink = LE_COMMON_API.searchUserListByName + str;

        Debugger.LogWarning(strLink, LogChannel.CS);
        HttpRequestUtil.AsyncGet(strLink, string.Empty, (result) =>
        {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SearchUserListByName", result);
        },null,true,false);
    }

    private void SetSmallObj(bool enable)
    {
        UI.smallObj.SetActive(enable);
        UI.smallObjBG.SetActive(enable);
    }

    //关闭界面
    private void OnCloseButtonClick(int a, object b)
    {
        // Same stack handling as OpenAvatarGive, but this path also turns color mode off right
        // away instead of handing that to a follow-up dialog.
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
            {
                TopUIName = UINameStack.Peek();
            }
        }
        Close();
        DlgAvatar._ins.SetColorMode(false);
    }

    public override void NativeBackBtnEvent(object b)
    {
        if (TopUIName != mz_Name)
        {
            return;
        }
        OnCloseButtonClick(0, null);
    }

    //打开界面
    public override void Open(Action closeF, Transform trs, object param)
    {
        // param is the ItemData being given; it is kept until OpenAvatarGive passes it on.
        itemData = (ItemData)param;

        LoadPrefab("DlgAvatarGiveSelect", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void OnInit(GameObject Go)
    {
        UI = Go.GetComponent<AvatarGiveSelectUI>();
        SetEvent(10, -1, OnCloseButtonClick); //关闭界面
        SetEvent(53, 1, OnItemUpdate);//列表选择
        SetEvent(53, 2, OnSearchItemUpdate);//搜索列表选择
        SetEvent(10, 100, OnBtnSearchClick); 
        SetEvent(10, 101, OnBtnSelectClick);
        SetEvent(10, 102, OnBtnCloseSearchClick);
        SetEvent(10, 103, OnBtnSearchSelectClick);

        // Added in OnInit, once per instantiated prefab, rather than in OnShow, so repeated shows
        // do not stack listeners.
        UI.inputField.onValueChanged.AddListener(OninputFieldValueChanged);

    }

    //打开界面
    public override void OnShow()
    {
        // Both subscriptions come before GetList so the reply event has a handler; OnHide removes
        // both.
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GetRecommendUserList", GetRecommendUserList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SearchUserListByName", SearchUserListByName);
        GetList();
    }


    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GetRecommendUserList", GetRecommendUserList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SearchUserListByName", SearchUserListByName);
    }
}
