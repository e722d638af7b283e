/*
 * Runs the voice chat room dialog, a single shared instance reached through _ins. OnInit binds
 * prefab objects by fixed index and calls InitPlayer, which maps seat positions to PlayerItems in
 * m_WheatMap, wheatPosDic and _Pos2PlayerItemDic according to the room's Typeid (51 H5, 58 PK,
 * otherwise default). OnShow subscribes to room events, starts polling timers and requests room
 * data, and OnHide removes each of those subscriptions and timers. SetPlayerInfo refreshes the
 * seats and picks the layout once per show. The team handlers fill a grid of team slots and show
 * or hide it, shifting the chat area to make room.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.Utilities;
using Cysharp.Threading.Tasks;
using GameCode.Scripts.Manager;
using Newtonsoft.Json;
using SimpleJSON;
using Selrevio;
using Selrevio.Const;
using Selrevio.Proto;
using Selrevio.Rtc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public partial class DlgChatRoom : DlgSimpleRoom
{
    /// <summary>
    /// Created once when the type loads; every caller works with this one instance.
    /// </summary>
    public static DlgChatRoom _ins = new DlgChatRoom();

    #region 可重写属性/方法

    /// <summary>
    /// The PlayerPrefs key includes the uid, so each account keeps its own flag; a missing key
    /// reads as false.
    /// </summary>
    protected bool UsedKaiHeiBtn
    {
        get
        {
            var key = $"__USED_KAI_HEI_BTN__{Store.userData.uid}";
            return PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 1;
        }
        set
        {
            var key = $"__USED_KAI_HEI_BTN__{Store.userData.uid}";
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }

    #endregion

    /// <summary>
    /// param, when given, becomes BackToGameType through Convert.ToInt32, which throws on
    /// non-numeric values. The dialog name goes on the UI stack so TopUIName reflects it.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        if (param != null)
        {
            BackToGameType = Convert.ToInt32(param);
        }
        LoadPrefab("DlgChatRoom", closeF, trs, "");

        DlgBase.UINameStack.Push(mz_Name);
        DlgBase.TopUIName = DlgBase.UINameStack.Peek();
    }
    /// <summary>
    /// Empties the seat maps, team lists and the room module's seat and team collections before the
    /// base class clears its own state.
    /// </summary>
    public override void Clear()
    {
        _inviteCdTime = 0;
        BackToGameType = 0;
        m_WheatMap.Clear();
        _Pos2PlayerItemDic.Clear();
        wheatPosDic.Clear();
        teamPosList.Clear();
        TW_RoomMod.Inst.m_WheatList.Clear();
        TW_RoomMod.Inst.m_TeamUserList.Clear();
        TW_RoomMod.Inst.m_TeamUserDic.Clear();
        m_teamUsersUIItemList?.Clear();
        _TeamUserPlayerItemList.Clear();
        m_ChatEnterMsgResponseDataList.Clear();
        base.Clear();
    }
    /// <summary>
    /// Objects are taken from relatedGameObject by fixed index, so reordering the prefab's list
    /// breaks these bindings. _isfirst is reset so the next OnShow treats its first seat fill as
    /// the initial one.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        _isfirst = true;
        GameObject[] relatedGameObject = this.m_Dlg.relatedGameObject;

        micTimeLabel = relatedGameObject[2].GetComponent<UIText>();
        micManageLabel = relatedGameObject[6].GetComponent<UIText>();
        msgInputField = relatedGameObject[7].GetComponent<UIInputField>();
        teamBtn0 = relatedGameObject[8].transform.Find("T_Btn_0").gameObject;
        kaiHeiGifImg = teamBtn0.transform.Find("Gif").GetComponent<UIImage>();
        teamListBtnAttention = teamBtn0.transform.Find("UIAttentionAnim");
        teamBtn1 = relatedGameObject[8].transform.Find("T_Btn_1").gameObject;
        teamBtn2 = relatedGameObject[8].transform.Find("T_Btn_2").gameObject;
        teamBtn3 = relatedGameObject[8].transform.Find("T_Btn_3").gameObject;
        roomNameT = relatedGameObject[10].GetComponent<UIMarqueeText>();
        roomIdT = relatedGameObject[11].GetComponent<UIText>();
        rankItem = relatedGameObject[12];
        BottomTip = relatedGameObject[19];
        battleTeamBtn = relatedGameObject[37];
        battleTeamH5Window = relatedGameObject[38].GetComponent<FixedH5Window>();
        miniGameH5 = this.m_Dlg.relatedGameObject[39].GetComponent<FixedH5Window>();
        answer = this.m_Dlg.relatedGameObject[40];
        h5Game = this.m_Dlg.relatedGameObject[41].GetComponent<FixedH5Window>();
        h5Loading = h5Game.transform.Find("H5Loading").gameObject;
        player = this.m_Dlg.relatedGameObject[42].transform;
        h5Player = this.m_Dlg.relatedGameObject[43].transform;
        pkController = this.m_Dlg.relatedGameObject[44].GetOrAddComponent<ChatPKController>();
        bottomMenu = this.m_Dlg.relatedGameObject[45].GetComponent<ChatRoomBottomMenu>();
        // Must run after player, h5Player and pkController are assigned, since InitPlayer toggles
        // them.
        InitPlayer();
        #region 底部缤纷岛按钮

        {
            // When IsArraign is off, the button is hidden only for Gameid 21. When it is on, the
            // button is hidden for 15, 23 and 21.
            var btn = relatedGameObject[20];
            if (!AppConst.IsArraign)
            {
                if (TW_RoomMod.Inst.RoomInfo.Gameid == 21)
                {
                    btn.SetActive(false);
                }
                else
                {
                    btn.SetActive(true);
                }
            }
            else if (!(TW_RoomMod.Inst.RoomInfo.Gameid == 15 ||
                         TW_RoomMod.Inst.RoomInfo.Gameid == 23 ||
                         TW_RoomMod.Inst.RoomInfo.Gameid == 21))
            {
                btn.SetActive(true);
            }
            else
            {
                btn.SetActive(false);
            }
        }
        #endregion

        #region 主播队伍
        teamContainer = relatedGameObject[13];

        teamContainerRectTransform = teamContainer.transform as RectTransform;
        // Each team slot gets a PlayerTeamItem and its slot index as the button value.
        // UpdataTeamPlayers later replaces that value with the occupant's uid, or 0 for an empty
        // slot.
        UIItem teamContainerItem = relatedGameObject[13].transform.GetChild(0).GetComponent<UIItem>();
        teamLayoutGroup = teamContainerItem.GetComponent<GridLayoutGroup>();
        int teamPlayerIdx = 0;
        foreach (GameObject item in teamContainerItem.relatedGameObject)
        {
            item.AddComponent<PlayerTeamItem>();
            item.GetComponent<UIButton>().value = teamPlayerIdx;
            m_teamUsersUIItemList.Add(item.GetComponent<UIItem>());

            PlayerTeamItem pti = item.GetComponent<PlayerTeamItem>();
            _TeamUserPlayerItemList.Add(pti);
            teamPlayerIdx++;
        }

        #endregion

        dynamicChatArea = relatedGameObject[14].transform.rectTransform();
        teamFlagT = relatedGameObject[15].GetComponent<UIText>();
        m_Cmp["Root"] = relatedGameObject[16].transform;
        Root = relatedGameObject[16].transform as RectTransform;
        bgImage = relatedGameObject[17].GetComponent<UIImage>();
        chatArea = null;
        chatWindow = relatedGameObject[9].GetComponent<ChatWindow>();
        teamInviteBtn = relatedGameObject[21];
        svgaContainer = relatedGameObject[22].transform;
        svgaPrefab = relatedGameObject[23];
        _topRightZone = relatedGameObject[24];
        teamLabel0 = relatedGameObject[25].GetComponent<UIText>();
        teamCaptainTaskBtn = relatedGameObject[26];
        teamCaptainTaskBtn.SetActive(false);
        _privateChatBtn = relatedGameObject[27];
        _chooseSongBtn = relatedGameObject[28];
        _petVideo = relatedGameObject[29].GetComponent<PlayVapVideo>();
        _petSvgaPrefab = relatedGameObject[30];
        _pet = relatedGameObject[31].transform;
        _petStar = relatedGameObject[32].transform;
        _starPrefab = relatedGameObject[33];
        _bgmBtn = relatedGameObject[34];
        _confessionBtn = relatedGameObject[35];
        teamWelcomeLabel = relatedGameObject[36];
        // Baseline for RefreshMidPos and for the 10-unit checks in ShowTeamUsersPanel and
        // HideTeamUsersPanel. It is captured after dynamicChatArea is bound and before any layout
        // change.
        _MidTrfOffSetMax = dynamicChatArea.offsetMax;
        DoOnInit();
    }
    
    /// <summary>
    /// Rebuilds the seat maps from scratch, which is why they are cleared first and Add cannot hit
    /// a duplicate. Typeid 51 uses h5Player's children: child 0 becomes position 2 (the singer) and
    /// child i becomes position i+2. Typeid 58 takes the host from pkController and seats 3 to
    /// Seats+1, so Seats 8 gives positions 3..9. Any other Typeid uses relatedGameObject[0] as
    /// position 2 and child i as position i+3. The singer item never goes into _Pos2PlayerItemDic.
    /// </summary>
    protected virtual void InitPlayer()
    {
        m_WheatMap.Clear();
        _Pos2PlayerItemDic.Clear();
        
        Debugger.Log($"InitPlayer  TypeId:{TW_RoomMod.Inst.RoomInfo.Typeid}");
        if (TW_RoomMod.Inst.RoomInfo.Typeid == 51)
        {
            Utils.SafeActive(pkController, false);
            Utils.SafeActive(player, false);
            Utils.SafeActive(h5Player, true);
            for (int i = 0; i < h5Player.childCount; i++)
            {
                var pi = h5Player.GetChild(i).GetOrAddComponent<PlayerItem>();
                int position = 0;
                if (i == 0)
                {
                    position = 2;
                    singerPlayerItem = pi;
                }
                else
                {
                    position = i + 2;
                    _Pos2PlayerItemDic.Add(position, pi);
                }

                m_WheatMap[position] = pi.gameObject;
                wheatPosDic[position] = pi.transform;
                pi.InitRoom();
            }
        }
        else if (TW_RoomMod.Inst.RoomInfo.Typeid == 58)
        {
            Utils.SafeActive(pkController, true);
            Utils.SafeActive(player, false);
            Utils.SafeActive(h5Player, false);
            singerPlayerItem = pkController.GetHostPlayer();
            m_WheatMap[2] = singerPlayerItem.gameObject;
            wheatPosDic[2] = singerPlayerItem.transform;
            singerPlayerItem.InitRoom();
            pkController.Init();
            for (int i = 3; i < TW_RoomMod.Inst.RoomInfo.Seats + 2; i++)
            {
                var item = pkController.GetPlayerItem(i);
                m_WheatMap[i] = item.gameObject;
                wheatPosDic[i] = item.transform;
                _Pos2PlayerItemDic.Add(i, item);
            }
        }
        else
        {
            Utils.SafeActive(player, true);
            Utils.SafeActive(pkController, false);
            Utils.SafeActive(h5Player, false);
            m_WheatMap[2] = m_Dlg.relatedGameObject[0];
            wheatPosDic[2] = m_Dlg.relatedGameObject[0].transform;
            var pi = m_WheatMap[2].GetOrAddComponent<PlayerItem>();
            singerPlayerItem = pi;
            pi.InitRoom();

            GameObject[] childList = m_Dlg.relatedGameObject[1].GetComponent<UIItem>().relatedGameObject;

            for (int i = 0; i < childList.Length; i++)
            {
                var item = childList[i].GetOrAddComponent<PlayerItem>();
                item.InitRoom();
                int key = i + 2 + 1;

                m_WheatMap.Add(key, childList[i]);
                wheatPosDic[key] = childList[i].transform;
                _Pos2PlayerItemDic.Add(key, item);
            }
        }
    }

    /// <summary>
    /// Called when the room template changes; rebinding alone is enough because InitPlayer clears
    /// its maps.
    /// </summary>
    public void ChangeRoomTemplate()
    {
        Debugger.Log("切换厅模板");
        InitPlayer();
    }

    /// <summary>
    /// Undoes OnShow: each event subscribed there, plus the AGORA_VOLUME listener, is removed here.
    /// m_Timer is nulled because OnShow creates it only when null, while _gmTimer and
    /// _VolumeGgoraTimer are created anew on every show. Both H5 windows are closed last.
    /// </summary>
    public override void OnHide(int Code)
    {
        crazyParrotMsg?.Close();
        TimerManager.Instance.RemoveTimer(m_Timer);
        m_Timer = null;
        base.OnHide(Code);
        DoOnHide();
        pkController?.OnHide();
        
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CreateTeam", CreateTeam);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_UPDATE_TEAM_USERS", OnUpdateTeamUsers);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHATE_TEAM_USERS_CHANGE", OnTeamUsersChange);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHATE_DESTORY_OR_LEAVE_TEAM",
            OnDestoryOrLeaveTeam);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_RefreshChatRoomPetInfo", RefreshPet);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_PetShowRoomStar", ShowRoomPetStar);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHAT_UPDATE_TEAMLIST", OnTeamListChanged);
        AMessageProcess.DelMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
        // Removing the answer timer here stops its callback from running after the dialog hides.
        if (answerTimer != null)
        {
            TimerManager.Instance.RemoveTimer(answerTimer);
            answerTimer = null;
        }

        LE_Single<LE_Event_Mgr>.Get().DelEvent("CreateMiniGame", OnCreateMiniGame);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("QuitMiniGame", OnQuitMiniGame);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("OverMiniGame", OnOverMiniGame);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("MiniGameStatusChanged", OnMiniGameStatusChanged);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("OnSelfFleetData", OnSelfFleetData);

        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        DlgFloatActivity._ins.Close();
        DlgShowGift._ins.Close();
        DlgShowFullGift._ins.Close();
        DlgShowGiftBarrage._ins.Close();
        DlgShowGiftDress.Ins.Close();
        DlgShowGiveDressAvatar._ins.Close();

        if (TeamTimer != null)
        {
            TimerManager.Instance.RemoveTimer(TeamTimer);
        }

        DlgTeamList._ins.Close(false);

        _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);

        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }

        if (_VolumeGgoraTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_VolumeGgoraTimer);
        }

        h5Game?.Close();
        miniGameH5?.Close();
    }
    /// <summary>
    /// The item at seat position 2, which RefreshAgoraVolume handles separately from the numbered
    /// seats.
    /// </summary>
    protected PlayerItem singerPlayerItem;
    protected Vector2 _MidTrfOffSetMax;
    public RoomCurrentHidePage RoomHidePage;
    /// <summary>
    /// gameRefreshed is reset so this show picks a layout again. On the first show SetPlayerInfo
    /// gets a non-null argument: the PlayerItems are told it is the first fill, and layout
    /// selection waits for a later call with null. Later shows pass null and choose the layout at
    /// once.
    /// </summary>
    public override void OnShow()
    {
        StatusBarController.Inst.ShowGray();
        AgoraManager.inst.CheckPermissions();
        gameRefreshed = false;
        TextureLoader.Inst.CleanLoadList();
        base.OnShow();
        Debugger.Log(
            $"DlgOnShow TypeId:{TW_RoomMod.Inst.RoomInfo.Typeid}  pkController:{pkController}");
        if (TW_RoomMod.Inst.RoomInfo.Typeid == 58)
        {
            pkController?.OnShow();
        }
        DoOnShow();

        #region 获取本人队伍信息
        TW_RoomMod.Inst.GetSelfFleetData();
        #endregion

        teamCaptainTaskBtn.SetActive(TW_RoomMod.Inst.IsHallCaptain);

        #region 加载背景图片

        HttpLoad.inst.LoadGif(TW_RoomMod.Inst.RoomInfo.ImgCoverApp, bgImage, () => { bgImage.color = Color.white; },
            false);

        #endregion

        #region 监听后台返回的房间信息
        TW_RoomMod.Inst.GetWKRoomInfo(false);
        #endregion

        m_ApplayTime = 0;
        micTimeLabel.SetText("上麦");

        #region 监听ApplyCallBack

        UIHallUtils.HideMask();

        #endregion

        #region 监听申请麦位返回

        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", SetPlayerInfo);
        LE_Single<LE_Event_Mgr>.Get()
            .AddEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CreateTeam", CreateTeam);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_UPDATE_TEAM_USERS", OnUpdateTeamUsers);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHATE_TEAM_USERS_CHANGE", OnTeamUsersChange);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHATE_DESTORY_OR_LEAVE_TEAM",
            OnDestoryOrLeaveTeam);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_RefreshChatRoomPetInfo", RefreshPet);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_PetShowRoomStar", ShowRoomPetStar);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHAT_UPDATE_TEAMLIST", OnTeamListChanged);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CreateMiniGame", OnCreateMiniGame);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("QuitMiniGame", OnQuitMiniGame);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("OverMiniGame", OnOverMiniGame);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("MiniGameStatusChanged", OnMiniGameStatusChanged);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("OnSelfFleetData", OnSelfFleetData);


        #endregion
        Utils.SafeActive(answer, false);
        #region 更新麦位时间
        // Calls UpdateTime every 0.25 seconds and survives hide and show until OnHide nulls it.
        if (m_Timer == null)
        {
            m_Timer = TimerManager.Instance.CreateTimer(TimerType.Forever, true, 0.25f, UpdateTime);
        }
        #endregion

        #region 获取是否在K歌中
        if (!AppConst.IsArraign)
        {
            TW_RoomMod.Inst.GetReconnectState();
        }
        #endregion

        #region 开黑队伍标记
        // Applies only while teamBtn0 is visible and IsArraign is on. Certain game rooms and song
        // rooms just relabel the button. A new user who has never used it gets the button and
        // label faded to alpha 0 with the gif shown instead. If the gif loads without a sprite,
        // CloseKaiHeiBtnGif restores the plain button.
        if (teamBtn0.activeSelf)
        {
            if (AppConst.IsArraign)
            {
                if (TW_RoomMod.Inst.RoomInfo.Gameid == (int)GameID.Bairen3D ||
                    TW_RoomMod.Inst.RoomInfo.Gameid == (int)GameID.DnfPubg)
                {
                    teamLabel0?.SetText("房间");
                }
                else if (TW_RoomMod.Inst.IsSongRoom())
                {
                    teamLabel0?.SetText("歌房");
                }
                else if (TW_PlayerMod.Inst.isNewUser && !UsedKaiHeiBtn)
                {
                    kaiHeiSvgaEnable = true;

                    Expand.SetAlpha(teamBtn0.GetComponent<UIImage>(), 0);
                    if (teamLabel0 != null)
                    {
                        Expand.SetAlpha(teamLabel0, 0);
                    }
                    Utils.SafeActive(kaiHeiGifImg, true);

                    HttpLoad.inst.LoadGif(kaiHeiBtnGifUrl, kaiHeiGifImg, () =>
                    {
                        if (kaiHeiGifImg.sprite == null)
                        {
                            CloseKaiHeiBtnGif();
                        }
                    }, false);
                }
                else
                {
                    CloseKaiHeiBtnGif();
                }
            }
        }
        #endregion

        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.AGORA_VOLUME, OnRecvAgoraVolume);
        TW_RoomMod.Inst.GetOrderList();
        
        #region 房间信息需要实时获取的先刷新

        ShowRoomInfo();

        #endregion

        // A non-null argument only on the first show after OnInit, as described for OnShow.
        SetPlayerInfo(_isfirst ? (object)1 : null);
        _isfirst = false;
        SetRankInfo();
        SetMangerBtnState();

        DlgFloatActivity._ins.Open(null, m_Cmp["Root"] as Transform,
            new object[] { "https://activity-static.example/static/png/202403/30/98b508b26cdd79c3931160243e3fe718.png","" });
        GoToComplaint = false;


        // Polls the private chat message list once a second while the dialog is shown.
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.Forever, true, 1f, () =>
        {
            TW_RoomMod.Inst.GetPrivateChatMessageList();
        });
        if (TW_RoomMod.Inst.IsHallCaptain)
        {
            // For hall captains, the task window opens automatically when the CD check reports
            // true.
            TW_RoomMod.Inst.CheckCaptainTasKWindowsCD((b) =>
            {
                if (b)
                {
                    OnTaskClick(0, null);
                }
            });
        }
        ShowChatRoomPet(TW_RoomMod.Inst.RoomInfo.RoomPet);
        TW_PetMod.Inst.PetChatRoomStar();
        RefreshMuteIcon();
        
        Utils.SafeActive(teamInviteBtn,false);

        // Refreshes speaking indicators every 0.2 seconds through RefreshAgoraVolume.
        _VolumeGgoraTimer = TimerManager.Instance.CreateTimer(TimerType.Forever, true, 0.2f, () => { RefreshAgoraVolume(); });

        // Each show starts with the mini-game overlays hidden; status messages turn them back on.
        CloseAllMiniGameEffect();
        TryOpenTeamBtn2();
        bottomMenu.Show(ChatRoomMenuType.InputField,true);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Raised after the base teardown so listeners can drop cached data.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnMemClear", null);
    }

    /// <summary>
    /// A cid of 0 means the user has no fleet, and nothing opens. Otherwise the fleet's id, name
    /// and icon fill the float dialog.
    /// </summary>
    protected virtual void OnSelfFleetData(object obj)
    {
        var node = obj as JSONNode;
        Debugger.Log("SelfFleetData:"+node.ToString());
        if (node["cid"] == 0)
        {
            return;
        }
        DlgFloat._ins.floatdata = new DlgFloatData
        {
            m_Cid =  (int)node["cid"],
            m_Desc = (string)node["room_name"],
            m_LoadUrl = (string)node["room_icon"]
        };
        DlgFloat._ins.Open();
    }

    /// <summary>
    /// A null or empty animateFlow leaves the current pet as it is. Any earlier SVGA instance is
    /// destroyed first, in both branches. The first URL decides the player: .svga URLs get a new
    /// instance from the prefab, and anything else plays through the VAP video with vapConfig.
    /// Several SVGA URLs cycle endlessly; a single one plays through LoopPlaySvgaAnimOnce at index
    /// 0.
    /// </summary>
    private void ShowChatRoomPet(Selrevio.Proto.RoomPet petInfo)
    {
        var animateFlow = petInfo.animateFlow;
        if (animateFlow != null && animateFlow.Count > 0)
        {
            var urls = petInfo.animateFlow;
            if (_currentSvgaGo != null)
            {
                GameObject.Destroy(_currentSvgaGo);
                _currentSvgaGo = null;
            }

            if (urls[0].EndsWith(".svga"))
            {
                _petVideo.gameObject.SetActive(false);

                _currentSvgaGo = GameObject.Instantiate(_petSvgaPrefab, _pet, false);
                _currentSvgaGo.gameObject.SetActive(true);
                _playSvgaIndex = 0;
                if (urls.Count > 1)
                {
                    LoopPlaySvgaAnimArray(urls, _currentSvgaGo);
                }
                else
                {
                    LoopPlaySvgaAnimOnce(urls, _currentSvgaGo);
                }
            }
            else
            {
                var url = urls[0];
                Debugger.Log("ShowChatRoomPet url:" + url);
                _petVideo.gameObject.SetActive(true);
                _petVideo.Play(url, petInfo.vapConfig);
            }
        }
    }

    /// <summary>
    /// Plays the URL at _playSvgaIndex (0 when called from ShowChatRoomPet) once, with no
    /// completion callback.
    /// </summary>
    private void LoopPlaySvgaAnimOnce(List<string> animUrls, GameObject svga)
    {
        Debugger.Log("LoopPlaySvgaAnimArray:" + _playSvgaIndex);
        if (!svga.SafeIsUnityNull())
        {
            var svgaComp = svga.GetComponent<SvgaComponent>();
            svgaComp.PlaySvga(animUrls[_playSvgaIndex]);
        }
    }
    /// <summary>
    /// Each finished play starts the next URL, wrapping to the first. With 3 URLs at index 2, (2+1)
    /// % 3 == 0 resets the index to 0. The SafeIsUnityNull check ends the chain once the instance
    /// has been destroyed.
    /// </summary>
    protected void LoopPlaySvgaAnimArray(List<string> animUrls, GameObject svga)
    {
        Debugger.Log("LoopPlaySvgaAnimArray:" + _playSvgaIndex);
        if (!svga.SafeIsUnityNull())
        {
            var svgaComp = svga.GetComponent<SvgaComponent>();
            if (_playSvgaIndex < animUrls.Count)
            {
                svgaComp.PlaySvga(animUrls[_playSvgaIndex], null, 1, () =>
                {
                    if ((_playSvgaIndex + 1) % animUrls.Count == 0)
                    {
                        _playSvgaIndex = 0;
                        LoopPlaySvgaAnimArray(animUrls, svga);
                    }
                    else
                    {
                        _playSvgaIndex++;
                        LoopPlaySvgaAnimArray(animUrls, svga);
                    }
                });
            }
        }
    }

    private Transform teamListBtnAttention;
    private PlayVapVideo _petVideo;
    private GameObject _petSvgaPrefab;
    private int _playSvgaIndex;
    private Transform _pet;
    private GameObject _currentSvgaGo;
    private Transform _petStar;
    private GameObject _starPrefab;

    /// <summary>
    /// A null payload is ignored; anything that is not a RoomPet reaches ShowChatRoomPet as null.
    /// </summary>
    private void RefreshPet(object b = null)
    {
        if (b == null) return;
        var petInfo = b as Selrevio.Proto.RoomPet;
        ShowChatRoomPet(petInfo);
    }

    /// <summary>
    /// Rebuilds max_star empty stars, then fills the first star of them. For example, max 5 with
    /// star 3 shows 5 stars with 3 filled. When star exceeds max_star, all stars stay empty.
    /// </summary>
    private void ShowRoomPetStar(object b=null)
    {
        if (_petStar == null||_starPrefab==null)
        {
            return;
        }
        var roomStarData = b as RoomStarData;
        if (roomStarData == null)
        {
            return;
        }
        Utils.ClearChild(_petStar);
        for (int i = 0; i < roomStarData.max_star; i++)
        {
            GameObject.Instantiate(_starPrefab,_petStar,false).SetActive(true);
        }

        if (roomStarData.star > roomStarData.max_star)
        {
            return;
        }
        for (int i = 0; i < roomStarData.star; i++)
        {
            _petStar.GetChild(i).GetComponent<UIImage>().SetSprite("pet_chat_room_fill");
        }
    }

    protected virtual void OnTeamListChanged(object obj)
    {
        // Any change to the team list re-applies muting of the other teams' audio.
        TW_RoomMod.Inst.MuteOtherTeam();
    }


    /// <summary>
    /// Mutes each speaker in the Agora speaker map who holds no seat and is not in the user's team.
    /// </summary>
    private void OnRecvAgoraVolume(NetResponse resp)
    {
        foreach (KeyValuePair<int, Selrevio.Rtc.AudioVolumeData> item in AgoraManager.inst.m_SpeakersDic)
        {
            if (!TW_RoomMod.Inst.IsUidHadWheatPos(item.Key) && !TW_RoomMod.Inst.JudgeSameTeam(item.Key))
            {
                AgoraManager.inst.MuteRemoteAudioByUid(item.Key, true);
            }
        }
    }

    /// <summary>
    /// SetItem receives whether this is the first fill (b non-null). Getting on a seat cancels a
    /// pending mic request and its timer. When off-seat, the mic label is reset only if no request
    /// countdown is running.
    /// </summary>
    protected virtual void SetPlayerInfo(object b = null)
    {
        _bgmBtn.SetActive(false);
        foreach (KeyValuePair<int, GameObject> item in m_WheatMap)
        {
            item.Value.GetComponent<PlayerItem>().SetItem(item.Key, b != null);
        }

        if (TW_PlayerMod.Inst.JudgeSelfOnWheat())
        {
            if (m_ApplayTime > 0)
            {
                m_ApplayTime = 0;
                TimerManager.Instance.RemoveTimer(m_ApplayTimer);
            }

            micTimeLabel.SetText("下麦");
        }
        else if (m_ApplayTime <= 0)
        {
            micTimeLabel.SetText("上麦");
        }

        SetMangerBtnState();

        // The layout is picked once per show and only on a null-argument call. A stored mini-game
        // URL wins, then Typeid 51, then 58, then Normal; fast=true snaps the seats.
        if (gameRefreshed || b != null)
        {
            return;
        }

        gameRefreshed = true;

        if (!string.IsNullOrEmpty(TW_RoomMod.Inst.RoomInfo.miniGameWinUrl))
        {
            ChangeLayout(LayoutType.MiniGame, true);
            // Fetches the current seat effects so overlays reappear on entering mid-game. A failed
            // request or a non-zero error shows a toast and leaves the overlays hidden.
            TW_RoomMod.Inst.GetOnWheatPendant(TW_RoomMod.Inst.Cid, (success, node) =>
            {
                if (!success)
                {
                    UIHallUtils.ShowToast("网络异常");
                    return;
                }

                if (node["error"] != 0)
                {
                    UIHallUtils.ShowToast((string)node["error_msg"]);
                    return;
                }

                RefreshMiniGameEffect(node["data"]);
            });
        }
        else if (TW_RoomMod.Inst.RoomInfo.Typeid == 51)
        {
            ChangeLayout(LayoutType.H5Game, true, TW_RoomMod.Inst.RoomInfo.game_info);
        }
        else if (TW_RoomMod.Inst.RoomInfo.Typeid == 58)
        {
            ChangeLayout(LayoutType.PK, true);
        }
        else
        {
            ChangeLayout(LayoutType.Normal, true);
        }
    }

    private void SetApplyWheatListInfo(object b = null)
    {
        SetApplyListInfo();
    }

    private void CreateTeam(object b = null)
    {
        OnCreateTeamClik(803, 0);
    }

    private void SetApplyListInfo()
    {
        int count = TW_RoomMod.Inst.m_ApplyList.Count;
        // Shows the placeholder label when the queue is empty and the queue length otherwise.
        micManageLabel.SetText(count == 0 ? "排麦" : count.ToString());
    }

    /// <summary>
    /// Hosts get the mic manager menu. The top-right all-seat icon shows only when an icon URL
    /// exists and the user is host; the single &amp; evaluates both sides. In PK rooms the CD
    /// control follows host status too.
    /// </summary>
    private void SetMangerBtnState()
    {
        var manager = TW_PlayerMod.Inst.JudgeSelfHoster();

        if (manager)
        {
            bottomMenu.Show(ChatRoomMenuType.MicManager);
        }
        else
        {
            bottomMenu.Close(ChatRoomMenuType.MicManager);
        }
        SetOpenMicState();
        if (!string.IsNullOrEmpty(TW_RoomMod.Inst.RoomInfo.AllWheatIcon) & manager)
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(true);
            HttpLoad.inst.LoadGif(TW_RoomMod.Inst.RoomInfo.AllWheatIcon, _topRightZone.GetComponent<UIItem>().relatedGameObject[0].GetComponent<UIImage>());
        }
        else
        {
            _topRightZone.GetComponent<UIItem>().relatedGameObject[0].SetActive(false);
        }

        if (TW_RoomMod.Inst.RoomInfo.Typeid == 58)
        {
            pkController.SetCDEnable(manager);
        }
    }

    /// <summary>
    /// The mic toggle shows for users on a seat or in a team, with its child chosen by IsOpenMic.
    /// Anyone with neither loses the toggle, has IsOpenMic forced off, and has the local audio
    /// stream muted.
    /// </summary>
    private void SetOpenMicState()
    {
        var onWheat = TW_PlayerMod.Inst.JudgeSelfOnWheat();
        var inTeam = TW_PlayerMod.Inst.JudgeSelfIsInTeam();
        // 自己是否上麦
        if (onWheat || inTeam)
        {
            var item = bottomMenu.Show(ChatRoomMenuType.OpenOrCloseMic, true);
            var openWheat = item.GetChild("OpenWheat");
            var downWheat = item.GetChild("DownWheat");
            if (IsOpenMic)
            {
                Utils.SafeActive(downWheat, true);
                Utils.SafeActive(openWheat, false);
            }
            else
            {
                Utils.SafeActive(downWheat, false);
                Utils.SafeActive(openWheat, true);
            }
        }
        else
        {
            bottomMenu.Close(ChatRoomMenuType.OpenOrCloseMic);
            IsOpenMic = false;
            AgoraManager.inst.MuteLocalAudioStream(true);
        }
    }

    /// <summary>
    /// The stream is muted when the new IsOpenMic is false. The menu is then redrawn to match.
    /// </summary>
    protected override void OnTurnMicClick(int a, object b)
    {
        IsOpenMic = !IsOpenMic;
        AgoraManager.inst.MuteLocalAudioStream(!IsOpenMic);
        Debugger.Log("开麦状态：" + IsOpenMic);
        SetOpenMicState();
    }

    protected override void ApplyWheat()
    {
        // PK rooms skip the request queue and place the user straight at position 3.
        if (TW_RoomMod.Inst.RoomInfo.Typeid == 58)
        {
            TW_RoomMod.Inst.SetWheat(Store.userData.uid, 3);
        }
        else
        {
            base.ApplyWheat();
        }
    }

    /// <summary>
    /// In PK rooms a negative button value carries a uid as its negation, so -12345 opens the
    /// profile of uid 12345 unless it is the user's own. Clicking another occupant opens their
    /// profile. Off-seat users may be offered the empty host seat, move straight in (PK, not seat
    /// 2), or join the queue. On-seat PK users clicking another seat move there, and seat 2 needs
    /// host rights. Any other case offers getting off the seat.
    /// </summary>
    protected override void OnPlayerClick(int a, object b)
    {
        var position = Convert.ToInt32(b);

        if (TW_RoomMod.Inst.RoomInfo.Typeid == 58 && position < 0)
        {
            var uid = Mathf.Abs(position);
            if (uid != Store.userData.uid)
            {
                DlgPlayerInfo._ins.Open(null, null, uid);
                return;
            }
        }

        if (TW_RoomMod.Inst.m_WheatList.ContainsKey(position) &&
            TW_RoomMod.Inst.m_WheatList[position].uid != Store.userData.uid)
        {
            // 点击的是对方头像
            DlgPlayerInfo._ins.Open(null, null, TW_RoomMod.Inst.m_WheatList[position].uid);
        }
        else if (!TW_PlayerMod.Inst.JudgeSelfOnWheat())
        {
            if (TW_PlayerMod.Inst.JudgeHasHosterLimit() && position == 2)
            {
                UIHallUtils.ShowDynamicMessageBox("提示", "暂无主持\n您是否要上主持麦位", () =>
                {
                    TW_RoomMod.Inst.AgreeWheat(Store.userData.uid, 2);
                }, "确定", null, "取消");
            }
            else if (TW_RoomMod.Inst.RoomInfo.Typeid == 58)
            {
                if (position == 2)
                {
                    UIHallUtils.ShowToast("没有主持权限");
                    return;
                }
                SetWheat(position, Store.userData.uid);
            }
            else
            {
                ApplyWheat();
            }
        }
        else if (TW_RoomMod.Inst.RoomInfo.Typeid ==58 && position != TW_PlayerMod.Inst.GetSelfPosition())
        {
            if (position == 2)
            {
                if (TW_PlayerMod.Inst.JudgeHasHosterLimit())
                {
                    SetWheat(position, Store.userData.uid);
                }
                else
                {
                    UIHallUtils.ShowToast("没有主持权限");
                }
            }
            else
            {
                SetWheat(position, Store.userData.uid);
            }
        }
        else
        {
            var title = "";
            Action<int> fun = (id) =>
            {
                switch (id)
                {
                    case 0:
                        TW_RoomMod.Inst.DownWheat();
                        break;
                }
            };
            var content = new List<string>() { "下麦" };
            var dif = new List<bool>();
            dif.Add(true);
            UIHallUtils.ShowBottomMessageBox(title, fun, content, dif);
        }
    }

    /// <summary>
    /// Shows the remaining time as mm:ss, e.g. 125 becomes 02:05. The tick decrements the field
    /// _inviteCdTime rather than the argument, so the field must hold the value passed in. Any
    /// value of 0 or less restores the invite label.
    /// </summary>
    private void UpdateInviteCdTime(int cdTime)
    {
        var text = teamInviteBtn.transform.GetComponentInChildren<UIText>();
        if (cdTime > 0)
        {
            text.SetText($"{cdTime / 60:D2}:{cdTime % 60:D2}");
            TimerManager.Instance.CreateTimer(TimerType.Forever, false, 1f, () =>
            {
                _inviteCdTime--;
                UpdateInviteCdTime(_inviteCdTime);
            });
        }
        else
        {
            text.SetText("邀请");
        }
    }

    /// <summary>
    /// Reverses the new-user fade from OnShow and marks the gif as inactive.
    /// </summary>
    protected virtual void CloseKaiHeiBtnGif()
    {
        Expand.SetAlpha(teamBtn0.GetComponent<UIImage>(), 1);
        if (teamLabel0 != null)
        {
            Expand.SetAlpha(teamLabel0, 1);
        }
        Utils.SafeActive(kaiHeiGifImg, false);
        kaiHeiSvgaEnable = false;
    }

    /// <summary>
    /// The first click while the gif is showing records UsedKaiHeiBtn, so the gif is not offered
    /// again. Every click records the NewUserClickedTeamBtn preference and hides the attention
    /// animation.
    /// </summary>
    protected override void OnTeamListClick(int a, object b)
    {
        if (kaiHeiSvgaEnable)
        {
            UsedKaiHeiBtn = true;
            CloseKaiHeiBtnGif();
        }
        PlayerPrefs.SetInt(NewUserClickedTeamBtn, 1);
        teamListBtnAttention.gameObject.SetActive(false);

        DlgTeamList._ins.Open();
    }

    protected override void OnGoTeamClik(int a, object b)
    {
        // The panel hides only in RunFleet's callback, using the room's enterRoomType.
        TW_RoomMod.Inst.RunFleet(() =>
        {
            HideTeamUsersPanel();
        },TW_RoomMod.Inst.enterRoomType);
    }

    /// <summary>
    /// Only the first response is used. curTeamData is set before ShowTeamUsersPanel, which reads
    /// its mode. The spacing is set after that call so it overrides SetTeamPanelMode's value:
    /// narrower above 8 slots. An empty list clears the team state and hides the panel.
    /// </summary>
    private void OnUpdateTeamUsers(object b)
    {
        var datas = b as List<TeamUsersResponse>;

        if (datas.Count > 0)
        {
            var fleetInfo = datas[0];
            curTeamData = fleetInfo;
            teamFlagT.SetText(fleetInfo.title);

            int lineCount = fleetInfo.fleetnum;
            ShowTeamUsersPanel(lineCount);

            for (int i = 0; i < m_teamUsersUIItemList.Count; i++)
            {
                m_teamUsersUIItemList[i].gameObject.SetActive(i < lineCount);
            }

            if (lineCount <= 8)
            {
                teamLayoutGroup.spacing = new Vector2(80, 60);
            }
            else
            {
                teamLayoutGroup.spacing = new Vector2(42, 60);
            }

            UpdataTeamPlayers(fleetInfo.data);
        }
        else
        {
            curTeamData = null;
            TW_RoomMod.Inst.m_TeamUserList.Clear();
            TW_RoomMod.Inst.m_TeamUserDic.Clear();
            HideTeamUsersPanel();
        }
    }

    private void OnTeamUsersChange(object b)
    {
        var datas = b as List<TeamUserData>;
        UpdataTeamPlayers(datas);
    }

    private void OnDestoryOrLeaveTeam(object b)
    {
        HideTeamUsersPanel();
    }

    /// <summary>
    /// In Normal, fleetnum 4 or less gives one row and more gives two. The other layouts always use
    /// two rows, and MiniGame sits lower, at -920.
    /// </summary>
    protected virtual void ShowTeamUsersPanel(int fleetnum)
    {
        switch (layoutType)
        {
            case LayoutType.Normal:
                var lineCount = fleetnum <= 4 ? 1 : 2;
                ShowTeamUsersPanel(new Vector2(0, -620), lineCount);
                break;

            case LayoutType.H5Game:
                ShowTeamUsersPanel(new Vector2(0, -620), 2);
                break;

            case LayoutType.MiniGame:
                ShowTeamUsersPanel(new Vector2(0, -920), 2);
                break;
            case LayoutType.PK:
                ShowTeamUsersPanel(new Vector2(0, -620), 2);
                break;
        }
    }

    private int _inviteCdTime = 0;

    protected UIText teamFlagT;
    protected GameObject teamContainer;
    protected RectTransform teamContainerRectTransform;
    protected GridLayoutGroup teamLayoutGroup;
    private GameObject teamInviteBtn;
    private GameObject teamWelcomeLabel;
    protected RectTransform dynamicChatArea;
    private GmTimer TeamTimer;
    private GmTimer _VolumeGgoraTimer;
    /// <summary>
    /// The active layout; set by the To*Layout methods and read by GetPlayerAnp, RefreshMidPos and
    /// the team panel code.
    /// </summary>
    protected LayoutType layoutType;
    private TeamUsersResponse curTeamData;
    /// <summary>
    /// Guards curTeamData.data between UpdataTeamPlayers and GetTeamPlayerPos.
    /// </summary>
    private object teamDataLocker = new object();

    /// <summary>
    /// The chat area shifts only when its top is within 10 units of the baseline, so showing twice
    /// does not shift it twice. It drops its top edge by 290 and its position by 160, and
    /// HideTeamUsersPanel reverses this. The captain (m_TeamPos 1) sees the dismiss label and
    /// teamBtn3; others see the leave label. Invite appears only for a captain who is also hall
    /// captain.
    /// </summary>
    protected virtual void ShowTeamUsersPanel(Vector2 anp, int lineCount)
    {
        _inviteCdTime = 0;
        SetTeamPanelMode(anp, lineCount);

        teamContainer.SetActive(true);
        Vector2 midOffsetMax = dynamicChatArea.offsetMax;

        if (Math.Abs(midOffsetMax.y - _MidTrfOffSetMax.y) < 10)
        {
            midOffsetMax -= new Vector2(0, 290);
            Vector2 tmp = dynamicChatArea.anchoredPosition - new Vector2(0, 160);
            dynamicChatArea.offsetMax = midOffsetMax;
            dynamicChatArea.anchoredPosition = tmp;
        }

        teamBtn2.SetActive(false);
        teamBtn1.SetActive(true);
        teamBtn3.SetActive(TW_PlayerMod.Inst.m_TeamPos == 1);
        teamBtn1.transform.GetChild(0).gameObject.SetActive(!(TW_PlayerMod.Inst.m_TeamPos == 1));
        teamBtn1.transform.GetChild(1).GetComponent<UIText>()
            .SetText(TW_PlayerMod.Inst.m_TeamPos == 1 ? "解散" : "离开");
        Debugger.Log($"m_TeamPos:{TW_PlayerMod.Inst.m_TeamPos} IsHallCaptain:{TW_RoomMod.Inst.RoomInfo.IsHallCaptain}");
        teamInviteBtn.SetActive(TW_PlayerMod.Inst.m_TeamPos==1&&TW_RoomMod.Inst.RoomInfo.IsHallCaptain==1);

        teamWelcomeLabel.SetActive(curTeamData.mode > 0);
        RefreshMidPos();
    }

    /// <summary>
    /// H5 and PK rooms never show the create button. The listed Pgameids use the local permission
    /// check; the rest wait for CheckPublish and show it on code 0.
    /// </summary>
    protected virtual void TryOpenTeamBtn2()
    {
        if (TW_RoomMod.Inst.RoomInfo.Typeid == 51 || TW_RoomMod.Inst.RoomInfo.Typeid == 58)
        {
            teamBtn2.SetActive(false);
        }
        else
        {
            switch (TW_RoomMod.Inst.RoomInfo.Pgameid)
            {
                case 15:
                case 19:
                case 21:
                case 24:
                    teamBtn2.SetActive(HaveCreateTeamPermission());
                    break;
                default:
                    TW_RoomMod.Inst.CheckPublish((code, error) => { teamBtn2.SetActive(code == 0); });
                    break;
            }
        }
    }

    /// <summary>
    /// Reverses ShowTeamUsersPanel's shift only when the chat area is more than 10 units from the
    /// baseline. The mic toggle is then redrawn, since leaving a team can remove it.
    /// </summary>
    protected virtual void HideTeamUsersPanel()
    {
        _inviteCdTime = 0;
        teamContainer.SetActive(false);

        Vector2 midOffsetMax = dynamicChatArea.offsetMax;

        if (Math.Abs(midOffsetMax.y - _MidTrfOffSetMax.y) > 10)
        {
            midOffsetMax += new Vector2(0, 290);
            Vector2 tmp = dynamicChatArea.anchoredPosition + new Vector2(0, 160);
            dynamicChatArea.offsetMax = midOffsetMax;
            dynamicChatArea.anchoredPosition = tmp;
        }

        TryOpenTeamBtn2();
        teamBtn1.SetActive(false);
        teamBtn3.SetActive(false);

        chatArea?.ForceUpdateData();
        SetOpenMicState();

        RefreshMidPos();
    }
    private List<int> teamPosList = new List<int>();

    /// <summary>
    /// The list replaces the room module's team data. Positions are unique because Dictionary.Add
    /// throws on a repeated key. Position p fills slot p-1, and position 1 is the captain. Filled
    /// slots store the member's uid as their button value for OnTeamPlayerClick. New non-captain
    /// members get a pulsing scale animation, and the user's own new entry also gets a looping
    /// marker.
    /// </summary>
    private void UpdataTeamPlayers(List<TeamUserData> dataList)
    {
        lock (teamDataLocker)
        {
            if (curTeamData != null)
            {
                curTeamData.data = dataList;
            }
        }

        TW_RoomMod.Inst.m_TeamUserDic.Clear();
        //刷新上车观众
        for (int i = 0; i < dataList.Count; i++)
        {
            TW_RoomMod.Inst.m_TeamUserDic.Add(dataList[i].position, dataList[i]);
        }

        //刷新上车观众
        TW_RoomMod.Inst.m_TeamUserList = dataList;

        TW_RoomMod.Inst.ListenerTeamAudio();
        SetOpenMicState();

        teamPosList.Clear();

        foreach (TeamUserData item in dataList)
        {
            var position = item.position;
            string nickname = item.nickname;
            string avatarUrl = item.avatar;

            teamPosList.Add(position);

            UIItem teamItem = m_teamUsersUIItemList[position - 1];
            teamItem.GetComponent<UIButton>().value = item.uid;
            UIImage img = teamItem.relatedGameObject[0].GetComponent<UIImage>();
            UIText nameT = teamItem.relatedGameObject[1].GetComponent<UIText>();
            GameObject captain = teamItem.relatedGameObject[2];
            GameObject teamBack = teamItem.relatedGameObject[3];
            UIImage defaultImg = teamItem.relatedGameObject[4].GetComponent<UIImage>();
            SvgaComponent avatarFrame = teamItem.relatedGameObject[6].GetComponent<SvgaComponent>();
            var aniObj = teamItem.relatedGameObject[7];

            SvgaParentScaleAni svgaParentScaleAni =
                teamItem.transform.Find("GameObject").GetComponent<UIAniComponent>()
                    .AddAni<SvgaParentScaleAni>(UIAniComponent.AniPlayMode.YoYo, 3);
            var isNewPlayAni = item.isnew == 1 && item.position != 1;
            Debugger.Log($"IsPlayAni: nickName:{item.nickname} isNew:{item.isnew} position:{item.position}");
            if (isNewPlayAni)
            {
                svgaParentScaleAni.SetData(0.9f, 1.1f);
                svgaParentScaleAni.Play();
            }
            else
            {
                svgaParentScaleAni.Stop();
            }

            var pti = teamItem.GetComponent<PlayerTeamItem>();
            if (pti)
            {
                pti.SetItem(position);
            }

            if (item.uid == Store.userData.uid && item.isnew == 1)
            {
                var anim = aniObj.GetComponent<UIAniComponent>();
                var ani = anim.AddAni<ChatMeIconAni>(UIAniComponent.AniPlayMode.Loop, 0.1f);
                if (isNewPlayAni)
                {
                    ani.Play();
                }
                else
                {
                    ani.Stop();
                }

                Utils.SafeActive(aniObj, true);
            }
            else
            {
                Utils.SafeActive(aniObj, false);
            }

            Utils.SafeActive(avatarFrame.gameObject, !string.IsNullOrEmpty(item.heads));
            avatarFrame.PlaySvga(item.heads);

            Utils.SafeActive(defaultImg.gameObject, false);
            Utils.SafeActive(teamBack, true);
            nameT.SetText(nickname);
            nameT.color = Color.white;
            captain.SetActive(item.position == 1);

            HttpLoad.inst.LoadGif(avatarUrl, img, null, false);
        }

        // Slots with no member get button value 0, a dimmed name, the default image and
        // placeholder text.
        for (int i = 0; i < m_teamUsersUIItemList.Count; i++)
        {
            if (!teamPosList.Contains(i + 1))
            {
                UIItem teamItem = m_teamUsersUIItemList[i];
                teamItem.GetComponent<UIButton>().value = 0;
                UIText nameT = teamItem.relatedGameObject[1].GetComponent<UIText>();
                nameT.color = new Color(1, 1, 1, 0.5f);
                GameObject captain = teamItem.relatedGameObject[2];
                GameObject teamBack = teamItem.relatedGameObject[3];
                UIImage defaultImg = teamItem.relatedGameObject[4].GetComponent<UIImage>();
                var avatarFrame = teamItem.relatedGameObject[6].GetComponent<SvgaComponent>();
                var aniObj = teamItem.relatedGameObject[7];

                Utils.SafeActive(avatarFrame.gameObject, false);
                Utils.SafeActive(defaultImg.gameObject, true);
                Utils.SafeActive(teamBack, false);
                Utils.SafeActive(aniObj, false);
                captain.SetActive(false);

                nameT.SetText("点击上车");
            }
        }
    }


    /// <summary>
    /// The button value is the slot member's uid. Clicking one's own slot stops its pulse and
    /// marker animations.
    /// </summary>
    public override void OnTeamPlayerClick(int a, object b)
    {
        base.OnTeamPlayerClick(a, b);
        var uid = Convert.ToInt32(b);

        if (uid == Store.userData.uid)
        {
            //点击自己,停止抖动
            foreach (UIItem teamItem in m_teamUsersUIItemList)
            {
                if (teamItem.GetComponent<UIButton>().value == uid)
                {
                    teamItem.transform.Find("GameObject").GetComponent<UIAniComponent>().StopAll();
                    var aniObj = teamItem.relatedGameObject[7];
                    aniObj.GetComponent<UIAniComponent>().StopAll();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns false with teamPos -1 unless the dialog is open, team data exists and the user is
    /// the captain. Otherwise it scans the team for the uid under the lock.
    /// </summary>
    public bool GetTeamPlayerPos(int uid, out int teamPos)
    {
        teamPos = -1;

        if (!m_OnOpen)
        {
            return false;
        }

        if (curTeamData == null)
        {
            return false;
        }

        if (TW_PlayerMod.Inst.m_TeamPos != 1)
        {
            return false;
        }

        lock (teamDataLocker)
        {
            if (curTeamData.data == null)
            {
                return false;
            }

            for (int i = 0; i < curTeamData.data.Count; i++)
            {
                if (curTeamData.data[i] != null && curTeamData.data[i].uid == uid)
                {
                    teamPos = curTeamData.data[i].position;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Ticks UpdateTime every 0.25 seconds; created in OnShow only when null.
    /// </summary>
    private GmTimer m_Timer;

    private UnityEngine.GameObject _topRightZone;

    private GmTimer _gmTimer;

    /// <summary>
    /// PlayerPrefs key set to 1 on every click of the team list button.
    /// </summary>
    private const string NewUserClickedTeamBtn = "NewUserClickedTeamBtn";

#region 特习开始
    /// <summary>
    /// True once SetPlayerInfo has chosen a layout for the current show.
    /// </summary>
    private bool gameRefreshed;
    private Transform player;
    private Transform h5Player;
    private ChatPKController pkController;

    private List<UIItem> m_teamUsersUIItemList = new List<UIItem>();
    private List<PlayerTeamItem> _TeamUserPlayerItemList = new List<PlayerTeamItem>();

    protected enum LayoutType
    {
        Normal,
        MiniGame,
        H5Game,
        PK
    }

    private CrazyParrotMsg crazyParrotMsg;
    private UIImage kaiHeiGifImg;
    private bool kaiHeiSvgaEnable;
    private RectTransform Root;
    private bool _isfirst = true;
    /// <summary>
    /// Duration in seconds of the DOTween seat moves in the layout changes.
    /// </summary>
    private float layoutChangeTime = 0.3f;
    private string kaiHeiBtnGifUrl = "https://assets.example/Videos/Gif/kaiheiGif.gif";
#endregion
    
    /// <summary>
    /// Checks the singer seat, the numbered seats and the team slots in turn; the 0.2-second timer
    /// from OnShow drives it.
    /// </summary>
    public void RefreshAgoraVolume()
    {
        singerPlayerItem?.CheckAgoraVolume();
        foreach (var item in _Pos2PlayerItemDic)
        {
            item.Value.CheckAgoraVolume();
        }

        foreach (var item in _TeamUserPlayerItemList)
        {
            item.CheckAgoraVolume();
        }
    }
}
