/*
 * Lists players to invite into a room, in either leader-invite or friend-invite mode. OnShow
 * registers handlers for the two list events and OnHide removes them, so lists only arrive while
 * the dialog is shown. Each handler records the mode, stores the user list, sets the title, layout
 * and empty image, and then sizes the UIWrapContent. The wrap list's item callback builds or
 * reuses a row and fills it. Clicking a row's invite button hides that button through
 * playerItemDic and sends the invite through RoomMod according to the current mode.
 */
using GameCode.Scripts.Manager;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgWkRoomInvite : DlgBase
{
    /// <summary>
    /// Single shared instance through which the dialog is opened.
    /// </summary>
    public static DlgWkRoomInvite _ins = new DlgWkRoomInvite();

    private UIText txtTitle;
    private RectTransform scrollViewRect;
    private UIWrapContent playerList;
    private GameObject bottomBtns, imgEmpty;
    private UIButton btnInvite_WX, btnInvite_DT;
    private UIText textDT;

    private Color32 colorNormal = new Color32(117, 97, 43, 255);
    private Color32 colorGray = new Color32(186, 186, 186, 255);

    /// <summary>
    /// Mode values are compared against curInviteType to choose the send call in OnClickInvite.
    /// </summary>
    public int RoomInviteType_Leader = 1;
    public int RoomInviteType_Friend = 2;
    /// <summary>
    /// Maps a user uid to the invite button object of the row that last showed that user, so a
    /// click can hide it.
    /// </summary>
    public Dictionary<int, GameObject> playerItemDic = new Dictionary<int, GameObject>();

    private Dictionary<int, bool> clickBtnsDic = new Dictionary<int, bool>();
    private int curInviteType;
    private bool isInvite_DT;
    private List<InviteUserInfo> inviteUserList = new List<InviteUserInfo>();
    private WKRoomInviteData inviteData;

    public override void Open(System.Action closeF, Transform trs, object param)
    {
        LoadPrefab("DlgWkRoomInvite", closeF, trs);
    }

    public override void OnInit(GameObject Go)
    {
        InitUIEvent();

        GameObject[] m_Lists = m_Dlg.relatedGameObject;
        txtTitle = m_Lists[0].GetComponent<UIText>();
        scrollViewRect = m_Lists[1].GetComponent<RectTransform>();
        playerList = m_Lists[2].GetComponent<UIWrapContent>();
        bottomBtns = m_Lists[3];
        imgEmpty = m_Lists[4];
        btnInvite_WX = m_Lists[5].GetComponent<UIButton>();
        btnInvite_DT = m_Lists[6].GetComponent<UIButton>();
        // The text recolored with the chat-invite button is that button's first child.
        textDT = m_Lists[6].transform.GetChild(0).GetComponent<UIText>();
    }

    private void InitUIEvent()
    {
        // Handlers are bound by control ID. 100 serves the row invite buttons, 200 and 300 the two
        // bottom buttons, and 2000 routes wrap-list item updates to OnItemUpdate.
        SetEvent(10, -1, OnClickClose);
        SetEvent(10, 100, OnClickInvite);
        SetEvent(10, 200, OnClickBtnInvite_WX);
        SetEvent(10, 300, OnClickBtnInvite_DT);
        SetEvent(53, 2000, OnItemUpdate);
    }

    public override void OnShow()
    {
        base.OnShow();
        InitEventListener();
    }

    private void InitEventListener()
    {
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GetNormalFriendList", RefreshNormalFriendList);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GetLeaderFriendList", RefreshLeaderFriendList);
    }

    private void RefreshNormalFriendList(object obj)
    {
        curInviteType = RoomInviteType_Friend;
        // Friend mode receives a WKRoomInviteData wrapper and keeps it for its chat-invite flag.
        // Leader mode receives the bare user list.
        inviteData = obj as WKRoomInviteData;
        inviteUserList = inviteData.userList;
        SetNormalInfo();
    }

    private void RefreshLeaderFriendList(object obj)
    {
        curInviteType = RoomInviteType_Leader;
        inviteUserList = obj as List<InviteUserInfo>;
        SetLeaderInfo();
    }

    private void SetLeaderInfo()
    {
        txtTitle.SetText("邀请新用户");
        // Leader mode hides the bottom buttons, so the scroll view's bottom offset drops to 10
        // instead of the 200 used in friend mode.
        scrollViewRect.offsetMin = new Vector2(scrollViewRect.offsetMin.x, 10);
        bottomBtns.SetActive(false);
        bool aFlag = inviteUserList.Count < 1;
        imgEmpty.SetActive(aFlag);
        playerList.SetDataNum(inviteUserList.Count);
    }

    private void SetNormalInfo()
    {
        txtTitle.SetText("邀请好友");
        scrollViewRect.offsetMin = new Vector2(scrollViewRect.offsetMin.x, 200);
        bottomBtns.SetActive(true);
        // A flag value of 1 starts the chat-invite button grayed, and its click is then ignored.
        isInvite_DT = inviteData.is_invite_chat == 1;
        btnInvite_DT.IsGray = isInvite_DT;
        textDT.color = isInvite_DT ? colorGray : colorNormal;
        bool aFlag = inviteUserList.Count < 1;
        imgEmpty.SetActive(aFlag);
        playerList.SetDataNum(inviteUserList.Count);
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GetNormalFriendList", RefreshNormalFriendList);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GetLeaderFriendList", RefreshLeaderFriendList);
    }

    public override void Clear()
    {
        base.Clear();
        // Empties cached row lookups and the current user list together.
        clickBtnsDic.Clear();
        playerItemDic.Clear();
        inviteUserList.Clear();
    }

    /// <summary>
    /// Item-update callback from the wrap list. b carries the virtual index, the row transform and
    /// the real index, and only the virtual index picks the data.
    /// </summary>
    public void OnItemUpdate(int a, object b)
    {
        object[] parm = b as object[];
        int vIndex = (int)parm[0];
        Transform trans = (Transform)parm[1];
        int rIndex = (int)parm[2];

        // The row is hidden first and shown again only by RefreshInviteItem when the index has
        // data, so rows past the list end stay hidden.
        trans.gameObject.SetActive(false);
        Transform itemCell = trans.transform;

        // Row dictionaries are cached in m_Cmp under playerContent, so each pooled transform is
        // bound by InvitePlayerItem.Make once and reused on scroll.
        if (!m_Cmp.ContainsKey("playerContent"))
        {
            m_Cmp["playerContent"] = MakeWrapContent.CreateList();
        }

        Dictionary<string, object> aItem = MakeWrapContent.FindItemTrs(m_Cmp["playerContent"], itemCell);
        if (aItem == null)
        {
            aItem = InvitePlayerItem.Make(itemCell, vIndex);
            MakeWrapContent.AddNewItem(m_Cmp["playerContent"], aItem);
        }
        RefreshInviteItem(aItem, trans, vIndex);
    }

    private void RefreshInviteItem(Dictionary<string, object> aItem, Transform itemCell, int itemIdx)
    {
        InviteUserInfo userInfo = null;
        List<InviteUserInfo> preDatas = this.inviteUserList;
        if (preDatas != null && itemIdx < preDatas.Count)
        {
            itemCell.gameObject.SetActive(true);
            userInfo = preDatas[itemIdx];
            if (userInfo != null)
            {
                InvitePlayerItem.SetPlayerData(aItem, userInfo, itemIdx);
                GameObject aBtnObj = aItem["BtnInviteObj"] as GameObject;
                // Recycled rows overwrite this mapping, so each uid points at the row that showed
                // it most recently.
                playerItemDic[userInfo.uid] = aBtnObj;
            }
        }
    }

    private void OnClickClose(int a, object b)
    {
        Close();
    }

    private void OnClickInvite(int a, object b)
    {
        // The button value is the user's uid, set by InvitePlayerItem.SetPlayerData.
        int roleID = Convert.ToInt32(b);

        GameObject aBtnObj;
        if (playerItemDic.TryGetValue(roleID, out aBtnObj))
        {
            // Hiding the button at once stops a second click on the same row.
            aBtnObj.SetActive(false);
        }

        if (curInviteType == RoomInviteType_Leader)
        {
            Debugger.LogError("===============OnClickInvite======队长邀请========" + roleID);
            IxsaRa.Singleton<WolfKill.RoomMod>.Inst.LeaderSendInvite(roleID);
        }
        else
        {
            IxsaRa.Singleton<WolfKill.RoomMod>.Inst.SendInviteIM(roleID);
            Debugger.LogError("===============OnClickInvite======普通邀请========" + roleID);
        }
    }

    private void OnClickBtnInvite_WX(int a, object b)
    {
        IxsaRa.Singleton<WolfKill.RoomMod>.Inst.SendInviteWX();
    }

    private void OnClickBtnInvite_DT(int a, object b)
    {
        // The chat invite goes out once per list. The flag is set and the button grayed before
        // sending, and only a new friend list resets them.
        if (isInvite_DT) return;
        isInvite_DT = true;
        btnInvite_DT.IsGray = true;
        textDT.color = colorGray;
        IxsaRa.Singleton<WolfKill.RoomMod>.Inst.SendInviteChat();
    }
}
