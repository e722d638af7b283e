/*
 * Shows the profile of a deluxe room: avatar, name, owner, number, topic, its three management
 * slots, and the status, player count and coin cost of the game being played. Open takes an object
 * array holding a power-rank flag and the room's BaseInfo. OnInit wires the buttons and binds the
 * widgets. Each OnShow subscribes to red-dot refreshes, sets the bottom buttons and rebuilds the
 * panel from BaseInfo. OnHide unsubscribes and empties the shared lists. Buttons open the member
 * list, the member ranking or a jump into the room, each keyed by the room id.
 */
using System;
using System.Collections.Generic;
using WolfKill;
using UnityEngine;

public class DlgWKDeluxeRoomInfo : DlgBase
{
    public static DlgWKDeluxeRoomInfo _ins = new DlgWKDeluxeRoomInfo();
    private UIImage imageHead;
    //房间名字
    private UIText textRoomName;
    //群主名
    private UIText textOwner;
    //房间号
    private UIText textRoomNum;
    //房间内容
    private UIText textRoomTing;
    //房主
    private DeluxeRoom_Manager roomOwner;
    private DeluxeRoom_Manager roomManagerOne;
    private DeluxeRoom_Manager roomManagerTwo;
    private DeluxeRoom_Manager roomManagerThree;
    private GameObject memberRedDot;
    //内部游戏名字
    private UIText textBanName;
    //游戏状态图标
    private UIImage imageState;
    //当前人数    
    private UIText textPlayerNum;
    //需要金币的图标
    private GameObject imageCoin;
    //需要金币的数量
    private UIText textCoinNum;

    private GameObject botPanel;
    private GameObject btnMemberRank;
    private GameObject btnEnterRoom;
    private bool isPowerRank;
    /// <summary>
    /// Supplies everything the panel shows and the room id used by every button action.
    /// </summary>
    private BaseInfo baseInfo;

    /// <summary>
    /// Holds the three management slots in display order; it is filled in InitUIObjs and emptied in
    /// OnHide.
    /// </summary>
    private List<DeluxeRoom_Manager> managerList = new List<DeluxeRoom_Manager>();
    /// <summary>
    /// Maps the user id of each person shown to their name, so RequestPlayerInfo can pass a
    /// nickname along with the id.
    /// </summary>
    private Dictionary<int, string> playerNameDic = new Dictionary<int, string>();

    public override void Open(Action closeF, Transform trs, object param)
    {
        if(param == null)
        {
            return;
        }

        // The param must be an object array with the power-rank flag at index 0 and BaseInfo at
        // index 1; a shorter array returns without loading the prefab.
        object[] p = param as object[];
        if(p.Length < 2)
        {
            return;
        }

        isPowerRank = (bool)p[0];
        baseInfo = (BaseInfo)p[1];
        this.LoadPrefab("DlgWKDeluxeRoomInfo", closeF, trs);
    }

    public override void OnInit(GameObject go)
    {
        base.OnInit(go);
        InitUIEvent();
        InitUIObjs();
    }

    private void InitUIObjs()
    {
        GameObject[] obj = this.m_Dlg.relatedGameObject;
        imageHead = obj[0].GetComponent<UIImage>();
        textRoomName = obj[1].GetComponent<UIText>();
        textOwner = obj[2].GetComponent<UIText>();
        textRoomNum = obj[3].GetComponent<UIText>();
        textRoomTing = obj[4].GetComponent<UIText>();
        roomOwner = obj[5].GetComponent<DeluxeRoom_Manager>();
        roomManagerOne = obj[6].GetComponent<DeluxeRoom_Manager>();
        roomManagerTwo = obj[7].GetComponent<DeluxeRoom_Manager>();
        roomManagerThree = obj[8].GetComponent<DeluxeRoom_Manager>();

        memberRedDot = obj[9];

        textBanName = obj[10].GetComponent<UIText>();
        imageState = obj[11].GetComponent<UIImage>();
        textPlayerNum = obj[12].GetComponent<UIText>();
        imageCoin = obj[13];
        textCoinNum = obj[14].GetComponent<UIText>();

        botPanel = obj[15];
        btnMemberRank = obj[16];
        btnEnterRoom = obj[17];

        // The insertion order sets which slot RefreshRoomManagerInfo fills first.
        managerList.Add(roomManagerOne);
        managerList.Add(roomManagerTwo);
        managerList.Add(roomManagerThree);
    }

    private void InitUIEvent()
    {
        this.SetEvent(10, -1, new Action<int, object>(this.OnBtnCloseClick));
        this.SetEvent(10, 1200, new Action<int, object>(this.OnRoomManagerBtnClick));
        this.SetEvent(10, 1600, new Action<int, object>(OnMemberListBtnClick));
        this.SetEvent(10, 1700, new Action<int, object>(OnClickBtnEnterRoom));
        this.SetEvent(10, 1800, new Action<int, object>(OnClickBtnMemberRank));
    }

    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        managerList.Clear();
        playerNameDic.Clear();
        // Removes the subscription added in OnShow, so each show registers the handler only once.
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefreshMemberRedDot", new EventFunction(RefreshMemberRedDot));
    }

    public override void OnShow()
    {
        base.OnShow();
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefreshMemberRedDot", new EventFunction(RefreshMemberRedDot));

        SetBotInfo();

        // Must be cleared before the refill because RefreshRoomManagerInfo uses Add, which throws
        // on a key that is already present.
        playerNameDic.Clear();
        SetDeluxeRoomInfo();
    }

    private void SetBotInfo()
    {
        //是否是豪华房，或者排行房间，这两种房间底部信息不显示
        bool isNormal = !WolfKillGame.Instance.IsLuxury;
        // In a deluxe room the bottom panel appears only for power-rank views. The enter button
        // needs a non-deluxe room and the rank button needs the power-rank flag.
        bool isShowBot = isNormal || isPowerRank;
        this.botPanel.SetActive(isShowBot);
        this.btnEnterRoom.SetActive(isNormal);
        this.btnMemberRank.SetActive(this.isPowerRank);
    }

    private void RefreshMemberRedDot(object b = null)
    {
        this.memberRedDot.SetActive(IxsaRa.Singleton<RoomMod>.Inst.IsHasMemberRedDot);
    }

    private void SetDeluxeRoomInfo()
    {
        if(baseInfo == null)
        {
            return;
        }

        GameCode.Scripts.Manager.HttpLoad.inst.LoadGif(baseInfo.roomAvatar, imageHead);
        textRoomName.SetText(baseInfo.roomName);
        textOwner.SetText(baseInfo.ownerName);
        textRoomNum.SetText(baseInfo.roomId.ToString());
        // The chat name may hold a prefix and the topic, separated by '丨'. For "a丨b" the second
        // part "b" is shown; with no separator the whole string is shown.
        string[] chatNames = baseInfo.chatName.Split(new char[] { '丨' });
        if (chatNames.Length >= 2)
        {
            textRoomTing.SetText(chatNames[1]);
        }
        else
        {
            textRoomTing.SetText(baseInfo.chatName);
        }

        RefreshRoomManagerInfo();
        this.memberRedDot.SetActive(IxsaRa.Singleton<RoomMod>.Inst.IsHasMemberRedDot);
        BaseInfoGameInfo gameInfo = baseInfo.gameInfo;
        textBanName.SetText(gameInfo.gameTypeName);
        // A room with no total seats counts as free. Otherwise a positive roomStatus means a game
        // is in progress and zero means the room is preparing.
        if (gameInfo.roomTotalPlayers < 1)
        {
            imageState.SetSprite("ImgDeluxeRoom_Free");
        }
        else
        {
            imageState.SetSprite(gameInfo.roomStatus > 0 ? "ImgDeluxeRoom_Game" : "ImgDeluxeRoom_Prepare");
        }
        
        //显示人数需要的金币数量
        textPlayerNum.SetText(string.Format($"{gameInfo.roomPlayers}/{gameInfo.roomTotalPlayers}"));
        // The coin icon is shown only when coinsRoom is positive, but the needCoins figure is
        // written either way.
        Utils.SafeActive(imageCoin, gameInfo.coinsRoom > 0);
        textCoinNum.SetText(gameInfo.needCoins.ToString());
    }

    /// <summary>
    /// 刷新房间管理相关信息
    /// </summary>
    private void RefreshRoomManagerInfo()
    {
        // Fills the owner (roleType 0) and then the three slots in a fixed order: second owners
        // (roleType 5), managers (roleType 1), empty second-owner places, empty manager places,
        // and finally locked slots. infoIndex counts the slots already used, and the method stops
        // once it reaches 3.
        PermanentRoomRole roleInfo = baseInfo.permanentRoomRoles.Find(a => a.roleType == 0);
        if(roleInfo == null)
        {
            Debugger.LogError("=====房主信息不能为空======");
        }
        else
        {
            this.roomOwner.SetPlayerInfo(roleInfo);
            // A user who appears under two shown roles would make Add throw on the duplicate id.
            playerNameDic.Add(roleInfo.userId, roleInfo.userName);
        }

        int infoIndex = 0;
        // FindAll returns an empty list rather than null, so the null checks that follow always
        // pass.
        List<PermanentRoomRole> modList = baseInfo.permanentRoomRoles.FindAll(a => a.roleType == 5);
        int freeModSize = baseInfo.memberLimits.currentLevelSecondOwnerSize;
        int freeModCount = 0;
        if(modList != null)
        {
            // Free places are the level's allowance minus the people already holding that role.
            // For example, an allowance of 2 with 1 second owner leaves 1 free place.
            freeModCount = freeModSize - modList.Count;
            infoIndex += modList.Count;
            int showCount = Math.Min(modList.Count, 3);
            for (int i = 0; i < showCount; i++)
            {
                PermanentRoomRole perRole = modList[i];
                this.managerList[i].SetPlayerInfo(perRole);
                playerNameDic.Add(perRole.userId, perRole.userName);
            }
        }

        //管理员信息
        List<PermanentRoomRole> adminList = baseInfo.permanentRoomRoles.FindAll(a => a.roleType == 1);
        int adminSize = baseInfo.memberLimits.currentLevelManagerSize;
        int freeAdminCount = 0;
        if(adminList != null)
        {
            int showIndex = 0;
            // Managers continue from the first slot left by the second owners. For example, with 1
            // second owner, managers fill slots 1 and 2 at most, reading adminList from index 0
            // through showIndex.
            int showCount = Math.Min(adminList.Count + infoIndex, 3);
            for(int i = infoIndex; i < showCount; ++i)
            {
                PermanentRoomRole perRole = adminList[showIndex];
                this.managerList[i].SetPlayerInfo(perRole);
                playerNameDic.Add(perRole.userId, perRole.userName);
                ++showIndex;
            }
            infoIndex += adminList.Count;
            freeAdminCount = adminSize - adminList.Count;
        }

        if(infoIndex >= 3)
        {
            return;
        }

        //空闲的二级房主位置
        if(freeModCount > 0)
        {
            // Example: 1 second owner, 1 manager and 1 free second-owner place bring infoIndex to
            // 2. This loop then marks slot 2 as an empty second-owner place and the method
            // returns.
            int showCount = Math.Min(freeModCount + infoIndex, 3);
            for(int i = infoIndex; i < showCount; ++i)
            {
                this.managerList[i].SetDefaultInfo(5);
            }
            infoIndex += freeModCount;
        }

        if(infoIndex >= 3)
        {
            return;
        }

        //空闲的管理员位置
        if(freeAdminCount > 0)
        {
            int showCount = Math.Min(freeAdminCount + infoIndex, 3);
            for(int i = infoIndex; i < showCount; ++i)
            {
                this.managerList[i].SetDefaultInfo(1);
            }
            infoIndex += freeAdminCount;
        }

        if(infoIndex >= 3)
        {
            return;
        }

        for (int i = infoIndex; i < 3; ++i)
        {
            // Slots still unused after every free place is shown get the lock state, and each is
            // passed its own index.
            this.managerList[i].SetLockInfo(i);
        }
    }

    private void OnRoomManagerBtnClick(int a, object b)
    {
        CommonUIUtils.ShowToast(10190027);//暂时停用

    }

    private void RequestPlayerInfo(object b)
    {
        // Ignores a null argument and any id below 1. The nickname is added only when the id was
        // among the people shown in the management slots.
        if(b == null)
        {
            return;
        }
        int uid = Convert.ToInt32(b);
        if(uid < 1)    
        {
            return;
        }

        PersonalInfo info = new PersonalInfo();
        info.uid = uid;
        if(playerNameDic.TryGetValue(uid, out string nickName))
        {
            info.NickName = nickName;
        }
        //请求玩家信息
        IxsaRa.Singleton<RoomMod>.Inst.OpenPlayerInfo(info);
    }

    private void OnMemberListBtnClick(int a, object b)
    {
        EnterMemerPageData openParam = new EnterMemerPageData();
        // The member list is told not to show the top info when it is closed.
        openParam.IsShowTopInfoOnExit = false;
        openParam.RoomId = baseInfo.roomId;
        DlgMember._ins.Open(null, null, openParam);
    }

    private void OnClickBtnEnterRoom(int a, object b)
    {
        IxsaRa.Singleton<DeluxeRoomMod>.Inst.SendJumpToRoomReq(baseInfo.roomId);
    }

    private void OnClickBtnMemberRank(int a, object b)
    {
        // This dialog closes before the ranking dialog opens with the same room id.
        this.Close();
        DlgWKDeluxeMemberRank._ins.Open(null, null, baseInfo.roomId);
    }

    private void OnBtnCloseClick(int a, object b)
    {
        this.Close();
    }
}
