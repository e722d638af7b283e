/*
 * Drives a karaoke-style chat room dialog built on DlgSimpleRoom. OnInit binds the prefab's
 * objects and builds three dictionaries keyed by seat position starting at 2, with a different
 * layout for regular song rooms and for other rooms. OnShow registers room and music event
 * handlers, a one-second private-chat poll and the stage model; OnHide removes them in mirror
 * order. OnPlayerInfoChanged re-derives seat visibility, the singer slot, the buttons and the
 * displayed model whenever player data changes. Music progress events feed UpdateLyricProgress,
 * which picks the current lyric line and fills a mask image word by word from the playback
 * position.
 */
using System;
using System.Collections.Generic;
using Agora.Rtc;
using DG.Tweening;
using Game;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using IxsaRa;
using Component = UnityEngine.Component;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using Type = System.Type;
using Selrevio;
using Selrevio.Const;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// Room dialog for song rooms; a single shared instance is exposed through _ins.
/// </summary>
public class DlgSongRoom : DlgSimpleRoom
{
    /// <summary>
    /// Vertical offset applied by the expand toggle: added to the chat panel height and to several
    /// anchored y positions, then subtracted again on the next toggle.
    /// </summary>
    private float EXPANEL_HEIGHT = 400f;

    /// <summary>
    /// Prefab object at index 0. In a regular song room it is the separate singer slot; otherwise
    /// OnInit maps it as seat position 2.
    /// </summary>
    private GameObject _singerWheatObj;

    /// <summary>
    /// Assigned only in regular song rooms, so it stays null elsewhere; RefreshAgoraVolume uses ?.
    /// for that reason.
    /// </summary>
    private PlayerItem singerPlayerItem;

    /// <summary>
    /// Uid whose stage model is shown. OnShow resets it to 0, so the first OnPlayerInfoChanged
    /// always calls ChangeRole.
    /// </summary>
    private int recordShowPlayerUid = 0;

    /// <summary>
    /// Makes sure "getSongLrc" is emitted at most once per show. A received song state also sets
    /// it, which makes the request unnecessary.
    /// </summary>
    private bool hadGetSongLrc = false;

    private GameObject _topRightZone;

    private GameObject _teamBtnClose;
    private GameObject _teamBtnQuit;
    private GameObject _TeamBtnVip;
    private GameObject _musicLibraryBtn;
    private GameObject _checkerBtn;
    private GameObject _originalSwitchBtn;
    private UIText _switchOriginalText;

    /// <summary>
    /// Lyric panel; its four related objects are read by fixed index in OnInit.
    /// </summary>
    private UIItem lyricItem;
    public RectTransform LyricRect => _LyricRect;
    private RectTransform _LyricRect;

    /// <summary>
    /// Anchored position of the lyric panel, captured in OnInit and captured again after each
    /// expand toggle moves the panel.
    /// </summary>
    public Vector2 LyricAnPos => _LyricAnPos;
    private Vector2 _LyricAnPos;

    private GameObject tipObj;

    private GmTimer _gmTimer;

    private GameObject _MusicLibObj;

    /// <summary>
    /// Full related-object array of the dialog, indexed by Mod values in OnInit and in the expand
    /// handler.
    /// </summary>
    private GameObject[] _Objs;

    private GameObject _ClearArea;

    private bool _IsExpanded = false;

    /// <summary>
    /// Fill image laid over the current line; fillAmount from 0 to 1 marks how much of the line has
    /// been sung.
    /// </summary>
    private UIImage maskImage;
    /// <summary>
    /// Holds the current line and is used as the layout source when word widths are measured;
    /// lyricText1 shows the current line and lyricText2 the next one.
    /// </summary>
    private UIText lyricText;
    private UIText lyricText1;
    private UIText lyricText2;

    /// <summary>
    /// True when the last song state named this user as singer; LeaveRoom and CloseAgoraState use
    /// it to stop playback.
    /// </summary>
    private bool _IsSelfSinger;
    private bool _IsSingerMicOpening;

    public static DlgSongRoom _ins = new DlgSongRoom();
    
    /// <summary>
    /// Loads the prefab and pushes this dialog's name onto UINameStack; LeaveRoom pops the name
    /// only if it is still on top.
    /// </summary>
    public override void Open(Action closeF, Transform trs, object param)
    {
        base.LoadPrefab("DlgSongRoom", closeF, trs);
        UINameStack.Push(mz_Name);
        TopUIName = UINameStack.Peek();
    }

    /// <summary>
    /// Clears the seat dictionaries and turns the mic flag off. CheckNeedBPM then switches to
    /// remote BPM, and the next line turns that off too, so both BPM flags end up false after
    /// Clear.
    /// </summary>
    public override void Clear()
    {
        m_WheatMap.Clear();
        _Pos2PlayerItemDic.Clear();
        wheatPosDic.Clear();
        IsOpenMic = false;
        CheckNeedBPM();
        AgoraManager.inst.NeedCalculateRemoteBPM = false;
        base.Clear();
    }

    /// <summary>
    /// Binds prefab objects and builds the seat maps. Seat keys start at 2. In a regular song room
    /// the singer slot stays outside the maps and the seat objects get keys i+2; in other rooms
    /// object 0 becomes key 2 and the seats get i+3. For example, with 8 seat objects the keys are
    /// 2..9 in a regular room and 2..10 otherwise.
    /// </summary>
    public override void OnInit(GameObject Go)
    {
        m_WheatMap.Clear();
        _Pos2PlayerItemDic.Clear();
        GameObject[] _gameObjects = m_Dlg.relatedGameObject;
        _Objs = _gameObjects;

        // The VIP button is found as a named child of related object 8 rather than through a Mod
        // index.
        vipBtn = _gameObjects[8].transform.Find("T_Btn_Vip").gameObject;
        
        _singerWheatObj = _gameObjects[0];
        _ClearArea = m_Dlg.transform.Find("Root/ClearArea").gameObject;
        GameObject[] arrWheatObj = _gameObjects[(int)Mod.Root_Pos_Btn].GetComponent<UIItem>().relatedGameObject;
        m_Cmp["Host"] = _gameObjects[(int)Mod.Host].transform;
        micTimeLabel = _gameObjects[(int)Mod.MicTime].GetComponent<UIText>();
        openMicBtn = _gameObjects[(int)Mod.OpenMicBtn];
        manageMicBtn = _gameObjects[(int)Mod.ManageMicBtn];
        micManageLabel = _gameObjects[(int)Mod.MicManage].GetComponent<UIText>();
        msgInputField = _gameObjects[(int)Mod.InputFileld].GetComponent<UIInputField>();
        _teamBtnQuit = _gameObjects[(int)Mod.TeamBtnExit].transform.GetChild(0).gameObject;
        _teamBtnClose = _gameObjects[(int)Mod.TeamBtnExit].transform.GetChild(1).gameObject;
        _TeamBtnVip = _gameObjects[(int)Mod.TeamBtnExit].transform.GetChild(2).gameObject;
        chatArea = null;
        chatWindow = _gameObjects[(int)Mod.ChatWindow].GetComponent<ChatWindow>();
        roomNameT = _gameObjects[(int)Mod.TeamClearTitle].GetComponent<UIMarqueeText>();
        rankItem = _gameObjects[(int)Mod.MainGrid_1];
        m_Cmp["MidTrf"] = _gameObjects[(int)Mod.Chat_Pos].transform;
        bgImage = _gameObjects[(int)Mod.Bg_Image].GetComponent<UIImage>();
        BottomTip = _gameObjects[(int)Mod.BottomTip];
        m_Cmp["singer_icon"] = _gameObjects[(int)Mod.singer_icon];
        _topRightZone = _gameObjects[(int)Mod.TopRightZone];
        _musicLibraryBtn = _gameObjects[(int)Mod.musicLibraryBtn];
        _checkerBtn = _gameObjects[(int)Mod.checkerBtn];
        _chooseSongBtn = _gameObjects[(int)Mod.chooseSongBtn];
        _originalSwitchBtn = _gameObjects[(int)Mod.originalSwitchBtn];
        _switchOriginalText = _gameObjects[(int)Mod.switchOriginalText].GetComponent<UIText>();
        lyricItem = _gameObjects[(int)Mod.SongLyricItem].GetComponent<UIItem>();
        _LyricRect = lyricItem.gameObject.GetComponent<RectTransform>();
        _LyricAnPos = _LyricRect.anchoredPosition;
        tipObj = _gameObjects[(int)Mod.NotMusicTip];
        _privateChatBtn = _gameObjects[(int)Mod.PrivateBtn];
        bottomMenu = _gameObjects[(int)Mod.ChatRoomBottomMenu].GetComponent<ChatRoomBottomMenu>();
        _MusicLibObj = _gameObjects[(int)Mod.musicLibraryBtn];
        // Each seat gets its own PlayerItem; m_WheatMap, _Pos2PlayerItemDic and wheatPosDic must
        // share the same keys, because later code looks up one map by a key taken from another.
        if (TW_RoomMod.Inst.IsRegularSongRoom())
        {
            this.singerPlayerItem = this._singerWheatObj.AddComponent<PlayerItem>();
            this.singerPlayerItem.InitSongRoom();
            for (int i = 0; i < arrWheatObj.Length; i++)
            {
                PlayerItem playerItem = arrWheatObj[i].AddComponent<PlayerItem>();
                playerItem.InitSongRoom();
                int key = i + 2;
                this.m_WheatMap.Add(key, arrWheatObj[i]);
                this._Pos2PlayerItemDic.Add(key, playerItem);
                this.wheatPosDic[key] = arrWheatObj[i].transform;
            }
        }
        else
        {
            this.m_WheatMap[2] = _gameObjects[0];
            this.wheatPosDic[2] = _gameObjects[0].transform;
            PlayerItem playerItem = m_WheatMap[2].AddComponent<PlayerItem>();
            this._Pos2PlayerItemDic[2] = playerItem;
            playerItem.InitSongRoom();
            for (int i = 0; i < arrWheatObj.Length; i++)
            {
                PlayerItem temp_playerItem = arrWheatObj[i].AddComponent<PlayerItem>();
                temp_playerItem.InitSongRoom();
                int key = i + 2 + 1;
                this.m_WheatMap.Add(key, arrWheatObj[i]);
                this._Pos2PlayerItemDic.Add(key, temp_playerItem);
                this.wheatPosDic[key] = arrWheatObj[i].transform;
            }
        }

        // Fixed child order inside the lyric panel: current line, next line, fill mask, measuring
        // text.
        lyricText1 = lyricItem.relatedGameObject[0].gameObject.GetComponent<UIText>();
        lyricText2 = lyricItem.relatedGameObject[1].gameObject.GetComponent<UIText>();
        maskImage = lyricItem.relatedGameObject[2].gameObject.GetComponent<UIImage>();
        lyricText = lyricItem.relatedGameObject[3].gameObject.GetComponent<UIText>();

        // Shared setup runs first, then the song-room-specific click events are bound to their
        // handlers.
        DoOnInit();
        SetEvent((int)CellEvent.DlgSimpleRoom, (int)EventIndex.Live_Rec_Click, OnLiveRecBtnClick);
        SetEvent((int)CellEvent.DlgSimpleRoom, (int)EventIndex.PlayerLive_Rec_Click, OnPlayerLiveRecBtnClick);
        SetEvent((int)CellEvent.DlgSimpleRoom, (int)EventIndex.QuitClearArea, _OnClickQuitUIClearEvt);
        SetEvent((int)CellEvent.DlgSimpleRoom, (int)EventIndex.Expand, _OnClickExpandEvt);

        // Team exit variants and VIP start hidden; OnPlayerInfoChanged and RefreshVipActive show
        // the right ones once seat data arrives.
        _teamBtnClose.SetActive(false);
        _teamBtnQuit.SetActive(false);
        _TeamBtnVip.SetActive(false);
        vipBtn.SetActive(false);
        _musicLibraryBtn.SetActive(true);
        // Initial rule only; OnPlayerInfoChanged later replaces it with a check based on the
        // position-2 host and the singer.
        _checkerBtn.SetActive(TW_RoomMod.Inst.IsHallCaptain && TW_RoomMod.Inst.IsRegularSongRoom());
        _originalSwitchBtn.SetActive(false);
        RefreshOriginalSwitchText();
        Tp<GameObject>.Get(m_Cmp["singer_icon"]).SetActive(TW_RoomMod.Inst.IsRegularSongRoom());
        // The tip asks singers to wear headphones to avoid echo.
        tipObj.transform.Find("Tips").GetComponent<UIText>().text = "唱歌请戴耳机避免回音";
    }

    /// <summary>
    /// Undoes what OnShow set up: event handlers, the apply timer, floating gift and activity
    /// dialogs, the song stage and the private-chat poll timer.
    /// </summary>
    public override void OnHide(int Code)
    {
        base.OnHide(Code);
        DoOnHide();
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", OnPlayerInfoChanged);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("LeaveTeamRoom", LeaveTeamRoom);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHATE_DESTORY_OR_LEAVE_TEAM", OnDestoryOrLeaveTeam);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_UpdateMusicLibrary", UpdatePlayState);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_SR_SongState", OnReceiveSongState);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_UpdateMusicProgress", UpdatePlayProgress);

        TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        DlgFloatActivity._ins.Close();
        DlgShowGift._ins.Close();
        DlgShowFullGift._ins.Close();
        DlgShowGiftBarrage._ins.Close();
        DlgShowGiftDress.Ins.Close();
        DlgShowGiveDressAvatar._ins.Close();
        
        // Pairs with EnterStage in OnShow.
        IxsaRa.Singleton<TW_SongStageMod>.Inst.LeaveStage();

        if (_gmTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_gmTimer);
        }
        
        // Pairs with SetRegularFrame(true, 30) in OnShow.
        FrameListener.inst.SetRegularFrame(false, 30);
    }

    /// <summary>
    /// VIP is always hidden in regular song rooms; elsewhere it is shown unless the player's team
    /// position is 1.
    /// </summary>
    private void RefreshVipActive()
    {
        if (TW_RoomMod.Inst.IsRegularSongRoom())
        {
            vipBtn.SetActive(false);
            return;
        }
        bool active = TW_PlayerMod.Inst.m_TeamPos != 1;
        vipBtn?.SetActive(active);
    }

    /// <summary>
    /// Resets per-show state, sets the initial mic state, registers handlers and, when no singer is
    /// set, requests live status for this user.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        DoOnShow();
        FrameListener.inst.SetRegularFrame(true, 30);
        recordShowPlayerUid = 0;
        hadGetSongLrc = false;
        IxsaRa.Singleton<TW_SongStageMod>.Inst.EnterStage();
        bgImage.gameObject.SetActive(false);
        UIRoot.instance.ShowBg(false);
        RALBETOR.CloseSvga();
        // 闲聊模式房间都不用防误触 20240527
        if (TW_RoomMod.Inst.IsSelfCreateSongOrGameRoom() && !TW_RoomMod.Inst.IsSelfCreateSongRoom())
        {
            IsOpenMic = true;
            AgoraManager.inst.MuteLocalAudioStream(false);
        }
        else
        {
            IsOpenMic = false;
            AgoraManager.inst.MuteLocalAudioStream(true);
        }
        // Must follow the IsOpenMic change, because CheckNeedBPM reads it to choose local or
        // remote BPM.
        CheckNeedBPM();
        
        RefreshVipActive();
        ShowRoomInfo();
        SetRankInfo();
        SetMangerBtnState();
        // Opens the floating activity dialog with an image address and an empty second parameter.
        DlgFloatActivity._ins.Open(null, null, new object[] { "https://activity-static.example/static/png/float_activity.png", string.Empty });
        TW_RoomMod.Inst.CheckClockIn();
        this.GoToComplaint = false;
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", OnPlayerInfoChanged);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("LeaveTeamRoom", LeaveTeamRoom);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHATE_DESTORY_OR_LEAVE_TEAM", OnDestoryOrLeaveTeam);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_SR_SongState", OnReceiveSongState);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_UpdateMusicProgress", UpdatePlayProgress);
        // 刷新私聊消息
        _gmTimer = TimerManager.Instance.CreateTimer(TimerType.UpdateSecond, true, 1, () =>
        {
            TW_RoomMod.Inst.GetPrivateChatMessageList();
        });

        // Applies the regular or non-regular song room visibility before seat data arrives.
        _ProcessNotRegularSongRoomUIState();
        // A negative singer uid means no singer is set, so this user asks to be set live with
        // state 1.
        if (TW_RoomMod.Inst.GetSingerUid() < 0)
        {
            TW_RoomMod.Inst.SendSetLiveMsg(Store.userData.uid, 1);
        }
        bottomMenu.Show(ChatRoomMenuType.InputField);
    }

    /// <summary>
    /// Overridden with an empty body, so the base class's handling of a successful down-wheat does
    /// not run for this dialog.
    /// </summary>
    protected override void OnDownWheatSuccess(object obj)
    {
    }

    /// <summary>
    /// Asks the singer slot, when present, and every mapped seat to refresh their Agora volume
    /// display.
    /// </summary>
    public void RefreshAgoraVolume()
    {
        this.singerPlayerItem?.CheckAgoraVolume();
        foreach (KeyValuePair<int, PlayerItem> keyValuePair in this._Pos2PlayerItemDic)
        {
            keyValuePair.Value.CheckAgoraVolume();
        }
    }

    /// <summary>
    /// The music library, lyric panel, original-vocal switch, mic up/down menu entry and headphone
    /// tip are all shown only in regular song rooms.
    /// </summary>
    private void _ProcessNotRegularSongRoomUIState()
    {
        var isRegularSong = TW_RoomMod.Inst.IsRegularSongRoom();
        _MusicLibObj.SetActive(isRegularSong);
        lyricItem.gameObject.SetActive(isRegularSong);
        _originalSwitchBtn.SetActive(isRegularSong);
        
        // 底部选项按钮逻辑
        if (isRegularSong)
        {
            bottomMenu.Show(ChatRoomMenuType.DownOrUpMic);
        }
        else
        {
            bottomMenu.Close(ChatRoomMenuType.DownOrUpMic);
        }
        tipObj.SetActive(isRegularSong);
    }
    
    /// <summary>
    /// 送音乐状态
    /// </summary>
    /// <param name="list"></param>
    private void OnReceiveSongState(object list)
    {
        var msg = (Selrevio.Msg80)list; 
        Debugger.Log("OnReceiveSongState 播放状态 " + JsonConvert.SerializeObject(msg));
        hadGetSongLrc = true;
        _IsSelfSinger = false;
        // Compares as strings, because the message carries the singer uid as text.
        if (msg.singer_uid == Store.userData.uid.ToString())
        {
            _IsSelfSinger = true;
        }
        else
        {
            if (msg.play == 1)
            {
                Debugger.Log("OnReceiveSongState 播放");
                TW_MusicPlayerMod.Inst.StartPlaySongLyric(msg.song_code);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary");
            }
            else
            {
                Debugger.Log("OnReceiveSongState 未播放");
                TW_MusicPlayerMod.Inst.StopPlaySongLyric();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary");
            }
        }
    }

    /// <summary>
    /// Ignored while the dialog is closed. The argument becomes the target room id; a null argument
    /// converts to 0, which LeaveRoom keeps because only negative values fall back to Pcid.
    /// </summary>
    private void LeaveTeamRoom(object b = null)
    {
        if (m_OnOpen == false)
        {
            return;
        }
        LeaveRoom(Convert.ToInt32(b));
    }

    /// <summary>
    /// Rebuilds the whole room view from the current seat data. If position 2 is empty the user
    /// leaves. Otherwise it updates exit buttons, mic label and menu, per-seat items, the singer
    /// slot, the live-record buttons, the checker button and the original-vocal switch, then swaps
    /// the stage model when the uid to show changes.
    /// </summary>
    private void OnPlayerInfoChanged(object b = null)
    {
        if (m_OnOpen == false)
        {
            return;
        }
        // Position 2 missing from the wheat list triggers an automatic down-wheat and leave.
        if (TW_RoomMod.Inst.m_WheatList.ContainsKey(2) == false)
        {
            if (m_OnOpen == false)
            {
                return;
            }
            DownWheatAndLeaveTeamRoom();
            return;
        }
        
        // 获取歌手UID，及 当前播放歌信息
        if (hadGetSongLrc == false)
        {
            hadGetSongLrc = true;
            NetManager.Inst.Emit("getSongLrc", new Selrevio.BP_int_int_string(Selrevio.Const.Store.userData.uid, TW_RoomMod.Inst.Cid, AppConst.platform.ToString()));
        }
        
        // Runs before the seat refresh so a user who lost the singer role stops the song first.
        this._StopSongWhenSelftByDownLiveRec();

        bool isCreater = TW_RoomMod.Inst.IsSmallRoomCreater();

        _teamBtnClose.SetActive(isCreater);
        _teamBtnQuit.SetActive(!isCreater);
        TW_RoomMod.Inst.GetWheatPosition();
        RefreshVipActive();
        bool onwheat = TW_PlayerMod.Inst.JudgeSelfOnWheat();

        // Being seated cancels a pending mic application countdown.
        if (onwheat && m_ApplayTime > 0)
        {
            m_ApplayTime = 0;
            TimerManager.Instance.RemoveTimer(m_ApplayTimer);
        }
        // The label reads down-mic when seated and up-mic otherwise.
        micTimeLabel.SetText(onwheat ? "下麦" : "上麦");

        // Off the seats, the mic is forced closed; a singer also stops their song.
        if (!onwheat)
        {
            CloseAgoraState();
        }
        
        SetMangerBtnState();

        // Uid whose model the stage shows; defaults to this user and is replaced below by the
        // singer or host.
        int temp_uid = Store.userData.uid;
        if (TW_RoomMod.Inst.IsRegularSongRoom())
        {
            int singer_uid = TW_RoomMod.Inst.GetSingerUid();
            bool isHostCreater = TW_RoomMod.Inst.IsOfficialSmallSongRoomOwner();
            TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out int _ownerUid, out int _ownerPos);
            // With a singer, only the singer gets the original-vocal switch; without one, the
            // official room owner gets it and lyric playback stops.
            if (singer_uid != -1)
            {
                _SetOriginalSwitchBtnState(singer_uid == Store.userData.uid);
            }
            else
            {
                _SetOriginalSwitchBtnState(isHostCreater);
                TW_MusicPlayerMod.Inst.StopPlaySongLyric();                
            }
            
            // Priority for the stage model: singer, then room owner, then this user with a
            // warning.
            if (singer_uid > 0)
            {
                temp_uid = singer_uid;
            }
            else if (_ownerUid > 0)
            {
                temp_uid = _ownerUid;
            }
            else
            {
                Debugger.LogWarning("本房间找不到歌手和主持，默认设定本人角色");
            }
            // The seat of the singer, or the owner when there is no singer, is hidden because that
            // player appears in the singer slot. On -1 the fallback is Count-1+2, the last key of
            // the regular layout; with 8 seats that is 9.
            int notShowPos = TW_RoomMod.Inst.GetSingerPlayerWheatPos();
            if (notShowPos == -1)
            {
                Debugger.LogWarning("notShowPos = -1，没找到歌手和房主");
                notShowPos = this.m_WheatMap.Count - 1 + 2;
            }

            foreach (var item in this.m_WheatMap)
            {
                item.Value.SetActive(!(item.Key == notShowPos));
                item.Value.GetComponent<PlayerItem>().SetRegularSongRoomItem(item.Key);

                if (isHostCreater)
                {
                    item.Value.GetComponent<PlayerItem>().SetLiveRecState();
                }
            }
              
            this._singerWheatObj.GetComponent<PlayerItem>().SetSingerItem();

            // Owner-hosts get the singer slot's live-record button only when the singer is on a
            // different seat from their own; other users see it only while they are the singer.
            if (isHostCreater)
            {
                int singerPos = TW_RoomMod.Inst.GetSingerPlayerWheatPos();
                TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out int hostOwnerUid, out int hostOwnerPos);
                this.singerPlayerItem.SetLiveRecButton(isHostCreater && singerPos != hostOwnerPos);
            }
            else
            {
                if (singer_uid == Store.userData.uid) this.singerPlayerItem.SetLiveRecButton(true);
                else this.singerPlayerItem.SetLiveRecButton(false);
            }

            // The checker button needs this user at position 2, with position 2 being the singer
            // or no singer set.
            int hostUid = TW_RoomMod.Inst.GetWheatUid(2);
            bool isCheckByHost = Store.userData.uid == hostUid && (hostUid == singer_uid || singer_uid == -1);
            _checkerBtn.SetActive(isCheckByHost);
        }
        else
        {
            // Non-regular layout: every entry except the last one enumerated is shown; key 2 uses
            // SetItem with 0 and the others with 8, and entries from the Fleetnum-th on are
            // locked. For example, Fleetnum 4 locks entries with i = 4 and above.
            int i = 0;
            foreach (var item in this.m_WheatMap)
            {
                item.Value.SetActive(i < m_WheatMap.Count - 1);
                if (item.Key == 2)
                {
                    item.Value.GetComponent<PlayerItem>().SetItem(item.Key, false, 0);
                }
                else
                {
                    item.Value.GetComponent<PlayerItem>().SetItem(item.Key, false, 8);
                }
                if (i >= TW_RoomMod.Inst.RoomInfo.Fleetnum)
                {
                    item.Value.GetComponent<PlayerItem>().SetLockInfo();
                }
                ++i;
            }

            // The stage shows the position-2 host when one is seated; the original-vocal switch
            // goes to that host only.
            int hostUid = TW_RoomMod.Inst.GetWheatUid(2);
            if (hostUid > 0)
            {
                temp_uid = hostUid;
            }

            _SetOriginalSwitchBtnState(hostUid == Store.userData.uid);
        }
        // 新加载的与当前记录的不同，说明进入了新的上麦模式，重新取模型
        if (recordShowPlayerUid != temp_uid)
        {
            recordShowPlayerUid = temp_uid;
            TW_SongStageMod.Inst.ChangeRole(temp_uid);
        }
        
        // Seat changes may have changed IsOpenMic, so the BPM source is chosen again.
        CheckNeedBPM();
    }

    /// <summary>
    /// Stops playback when this user still thinks it is singing a song (non-zero code) but the
    /// room's singer uid is no longer this user's.
    /// </summary>
    private void _StopSongWhenSelftByDownLiveRec()
    {
        // 歌手停止播放 20240614
        if (_IsSelfSinger && TW_MusicPlayerMod.Inst.curSongCode != 0)
        {
            int singerUid = TW_RoomMod.Inst.GetSingerUid();
            Debugger.LogError($"Store.userData.uid={Store.userData.uid} TW_RoomMod.Inst.GetSingerUid()={singerUid}");
            if (Store.userData.uid != TW_RoomMod.Inst.GetSingerUid())
            {
                _IsSelfSinger = false;
                TW_MusicPlayerMod.Inst.StopSong();
            }
        }
    }

    /// <summary>
    /// Outside regular song rooms the switch stays hidden whatever the caller passes.
    /// </summary>
    private void _SetOriginalSwitchBtnState(bool isActive)
    {
        
        if (!TW_RoomMod.Inst.IsRegularSongRoom())
        {
            _originalSwitchBtn.SetActive(false);
            return;
        }
        
        _originalSwitchBtn.SetActive(isActive);
    }

    /// <summary>
    /// Applies the apply-list change only while the dialog is open.
    /// </summary>
    private void SetApplyWheatListInfo(object b = null)
    {
        if (m_OnOpen == false)
        {
            return;
        }
        SetApplyListInfo();
    }

    /// <summary>
    /// Shows the queue word when nobody is applying, otherwise the number of applicants.
    /// </summary>
    private void SetApplyListInfo()
    {
        int listCount = TW_RoomMod.Inst.m_ApplyList.Count;
        micManageLabel.SetText(listCount == 0 ? "排麦" : listCount.ToString());
    }

    /// <summary>
    /// The music library needs both a seat and a regular song room; the manage-mic button is always
    /// hidden. When seated, the mic menu shows the close entry while the mic is open and the open
    /// entry while it is closed; off the seats the menu entry is removed.
    /// </summary>
    private void SetMangerBtnState()
    {
        bool isOnWheat = TW_PlayerMod.Inst.JudgeSelfOnWheat();
        var isRegularSong = TW_RoomMod.Inst.IsRegularSongRoom();
        Utils.SafeActive(_MusicLibObj, isOnWheat && isRegularSong);
        Utils.SafeActive(manageMicBtn, false);
        if (isOnWheat)
        {
            var menuItem = bottomMenu.Show(ChatRoomMenuType.OpenOrCloseMic);
            RectTransform menuOpen = menuItem.GetChild("OpenWheat");
            RectTransform menuClose = menuItem.GetChild("DownWheat");
            if (IsOpenMic)
            {
                Utils.SafeActive(menuClose, true);
                Utils.SafeActive(menuOpen, false);
            }
            else
            {
                Utils.SafeActive(menuClose, false);
                Utils.SafeActive(menuOpen, true);
            }
        }
        else
        {
            bottomMenu.Close(ChatRoomMenuType.OpenOrCloseMic);
        }
    }

    /// <summary>
    /// Flips the mic, recomputes the BPM source, sets the Agora mute to the inverse of the flag,
    /// then redraws the menu; the flag must change first because the next three steps read it.
    /// </summary>
    protected override void OnTurnMicClick(int a, object b)
    {
        IsOpenMic = !IsOpenMic;
        CheckNeedBPM();
        AgoraManager.inst.MuteLocalAudioStream(!IsOpenMic);
        SetMangerBtnState();
    }

    /// <summary>
    /// Forces the mic closed and muted. If this user is the room's singer it also clears the singer
    /// flag and stops the song.
    /// </summary>
    private void CloseAgoraState()
    {
        IsOpenMic = false;
        CheckNeedBPM();
        AgoraManager.inst.MuteLocalAudioStream(true);
        if (Selrevio.Const.Store.userData.uid == TW_RoomMod.Inst.GetSingerUid())
        {
            _IsSelfSinger = false;
            TW_MusicPlayerMod.Inst.StopSong();
        }
    }

    /// <summary>
    /// The argument is a seat position. The player's live-record state is toggled: 1 sends 0 and
    /// any other value sends 1. Empty seats (uid -1) send nothing.
    /// </summary>
    public void OnLiveRecBtnClick(int a, object b)
    {
        int wheatPos = System.Convert.ToInt32(b);
        TW_RoomMod.Inst.GetPlayUidAndLiveRecByWheatPos(wheatPos, out int playerUid, out int liveRecState);
        if (playerUid != -1)
        {
            TW_RoomMod.Inst.SendSetLiveMsg(playerUid, liveRecState == 1 ? 0 : 1);
        }
    }

    /// <summary>
    /// Toggles live record for the singer's seat, then, if that seat has a player, sets the room
    /// owner live with 1.
    /// </summary>
    private void OnPlayerLiveRecBtnClick(int arg1, object arg2)
    {
        int singerWheatPos = TW_RoomMod.Inst.GetSingerPlayerWheatPos();
        OnLiveRecBtnClick((int)EventIndex.Live_Rec_Click, singerWheatPos);
        TW_RoomMod.Inst.GetPlayUidAndLiveRecByWheatPos(singerWheatPos, out int playerUid, out int liveRecState);
        if (playerUid != -1)
        {
            TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out int _ownerUid, out int _ownerPos);
            TW_RoomMod.Inst.SendSetLiveMsg(_ownerUid, 1);
        }
    }
    
    private void _OnClickQuitUIClearEvt(int arg1, object arg2)
    {
        _QuitClearArea();
    }

    /// <summary>
    /// Toggles the expanded layout. On expand the offset is +400: the chat panel grows 400 in
    /// height and the seat area, song buttons, lyric panel and tip move 400 up in anchored y;
    /// collapsing applies -400 to undo it.
    /// </summary>
    private void _OnClickExpandEvt(int arg1, object arg2)
    {
        _IsExpanded = !_IsExpanded;
        
        var offset = _IsExpanded ? EXPANEL_HEIGHT : -EXPANEL_HEIGHT;
        
        // 聊天区, 消息区
        var chatPanel = _Objs[(int)Mod.Chat_Pos].GetComponent<RectTransform>();
        chatPanel.sizeDelta = new Vector2(chatPanel.sizeDelta.x, chatPanel.sizeDelta.y + offset);
        
        _ResetHeight(_Objs[(int)Mod.Wheat_Area].transform.parent.gameObject, offset);
        _ResetHeight(_Objs[(int)Mod.chooseSongBtn], offset);
        _ResetHeight(_Objs[(int)Mod.originalSwitchBtn], offset);
        _ResetHeight(_Objs[(int)Mod.switchOriginalText], offset);
        _ResetHeight(_Objs[(int)Mod.SongLyricItem], offset);
        _ResetHeight(_Objs[(int)Mod.NotMusicTip], offset);

        // The lyric panel just moved, so its public anchored position is read again.
        _LyricAnPos = _LyricRect.anchoredPosition;// SongLyricItem
        
        // Tab children "0" and "1" mark collapsed and expanded; the label switches between
        // collapse and expand.
        _Objs[(int)Mod.TabRoot].transform.Find("0").gameObject.SetActive(!_IsExpanded);
        _Objs[(int)Mod.TabRoot].transform.Find("1").gameObject.SetActive(_IsExpanded);
        string str = _IsExpanded ? "收起" : "展开";
        _Objs[(int)Mod.TabRoot].transform.Find("UIText_0").gameObject.GetComponent<UIText>().SetText(str);
        // 消息区
        chatArea?.ForceUpdateData();
        chatArea?.GetComponent<DlgRoomChatMsgPanel>().ScrollToBottom();
        
    }

    /// <summary>
    /// Despite the name, only anchoredPosition.y changes, by the given amount; the size is
    /// untouched.
    /// </summary>
    private RectTransform _ResetHeight(GameObject obj, float height)
    {
        var _panel = obj.GetComponent<RectTransform>();
        _panel.anchoredPosition = new Vector2(_panel.anchoredPosition.x, _panel.anchoredPosition.y + height);
        return _panel;
    }
    
    /// <summary>
    /// 点击麦位的玩家
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    protected override void OnPlayerClick(int a, object b)
    {
        int wheatPos = System.Convert.ToInt32(b);
        // 歌手麦位为-1
        if (wheatPos == -1)
        {
            int singerUid = TW_RoomMod.Inst.GetSingerUid();
            if (singerUid != -1)
            {
                if (singerUid == Store.userData.uid)
                {
                    DlgPlayerDownWheat._ins.Open(null, null, Store.userData.uid);
                    return;
                }
                DlgPlayerInfo._ins.Open(null, null, singerUid);
                return;
            }
            TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out int _ownerUid, out int _ownerPos);
            if(Selrevio.Const.Store.userData.uid == _ownerUid)
            {
                DlgPlayerDownWheat._ins.Open(null, null, Store.userData.uid);
                return;
            }
            DlgPlayerInfo._ins.Open(null, null, _ownerUid);
            return;
        }
        
        if (TW_RoomMod.Inst.m_WheatList.TryGetValue(wheatPos, out var wheat))
        {
            if (wheat.uid != Store.userData.uid)
            {
                DlgPlayerInfo._ins.Open(null, null, TW_RoomMod.Inst.m_WheatList[wheatPos].uid);
                return;
            }
            DlgPlayerDownWheat._ins.Open(null, null, TW_RoomMod.Inst.m_WheatList[wheatPos].uid);
        }
        else
        {
            if (TW_PlayerMod.Inst.JudgeSelfOnWheat())
            {
                // The toast says the user is already at the host seat or already on a seat,
                // depending on IsHost.
                UIHallUtils.ShowToast(TW_RoomMod.Inst.IsHost() ? "您已经在主持位" : "您已在麦位~");
                return;
            }
            if(TW_PlayerMod.Inst.JudgeHasHosterLimit() && wheatPos == 2)
            {
                TW_RoomMod.Inst.AgreeWheat(Store.userData.uid, 2);
                return;
            }
            TW_RoomMod.Inst.AgreeWheat(Store.userData.uid, wheatPos);
        }
    }

    /// <summary>
    /// Exactly one BPM source is on: local while the mic is open and music can play, remote
    /// otherwise.
    /// </summary>
    private void CheckNeedBPM()
    {
        if (IsOpenMic && TW_RoomMod.Inst.CheckMusicPlayable())
        {
            AgoraManager.inst.NeedCalculateLocalBPM = true;
            AgoraManager.inst.NeedCalculateRemoteBPM = false;
        }
        else
        {
            AgoraManager.inst.NeedCalculateLocalBPM = false;
            AgoraManager.inst.NeedCalculateRemoteBPM = true;
        }
    }
    
    protected override void OnCloseButtonClick(int a, object b)
    {
        LeaveRoom();
    }

    /// <summary>
    /// A negative cid means the parent room Pcid. The dialog and music dialogs close; a singer
    /// stops and sends setSongPlay with 0 before NetManager disconnects. Player data and the wheat
    /// list are cleared, the target room is fetched with the same enter type, and the name stack is
    /// popped only if this dialog is on top.
    /// </summary>
    private void LeaveRoom(int cid = -1)
    {
        if (cid < 0)
        {
            cid = TW_RoomMod.Inst.RoomInfo.Pcid;
        }
        Close();
        DlgMusicLibrary._ins.Close();
        DlgSingerAndSong._ins.Close();
        if (_IsSelfSinger)
        {
            TW_MusicPlayerMod.Inst.StopSong();
            NetManager.Inst.Emit("setSongPlay", new Selrevio.BP_long_int_int_string_int(TW_MusicPlayerMod.Inst.curSongCode, Selrevio.Const.Store.userData.uid, TW_RoomMod.Inst.Cid, AppConst.platform.ToString(), 0));
        }
        TW_MusicPlayerMod.Inst.ResetPlayData();
        NetManager.Inst.DisConnect();
        TW_RoomMod.Inst.m_WheatList.Clear();
        TW_RoomMod.Inst.GetRoomInfo(cid, true, enterRoomType: TW_RoomMod.Inst.enterRoomType);
        if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
        {
            UINameStack.Pop();
            if (UINameStack.Count > 0)
                TopUIName = UINameStack.Peek();
        }
    }

    /// <summary>
    /// Marks the complaint flow; the complaint dialog gets a callback that leaves the room like the
    /// close button.
    /// </summary>
    protected override void OnGoComplaintPage(int a, object b)
    {
        this.GoToComplaint = true;
        Action fallback = () => { OnCloseButtonClick(a, b); };
        DlgMessageComplaint._ins.Open(null, null, fallback);
    }

    /// <summary>
    /// Asks for confirmation before stepping down and leaving.
    /// </summary>
    protected override void OnTeamListClick(int a, object b)
    {
        UIHallUtils.ShowDynamicMessageBox("提示", "确认离开吗？", () => { OnDownWheatAndLeaveClick(a, b); });
    }

    private void OnDownWheatAndLeaveClick(int a, object b)
    {
        DownWheatAndLeaveTeamRoom();
    }

    protected override void OnDestroyTeamClick(int a, object b)
    {
        OnDismissSamllRoomBtnClick(a, b);
    }
    
    /// <summary>
    /// Steps down first only when seated, then leaves to the parent room.
    /// </summary>
    private void DownWheatAndLeaveTeamRoom()
    {
        if (TW_PlayerMod.Inst.JudgeSelfOnWheat())
        {
            TW_RoomMod.Inst.DownWheat();
        }
        LeaveRoom();
    }

    /// <summary>
    /// Goes straight to the parent room Pcid; the song, wheat list and UINameStack steps of
    /// LeaveRoom are not part of this path.
    /// </summary>
    private void OnDestoryOrLeaveTeam(object b)
    {
        Debugger.Log("[dev] ### Song Room OnDestoryOrLeaveTeam.");
        if (TW_PlayerMod.Inst.JudgeSelfOnWheat())
        {
            TW_RoomMod.Inst.DownWheat();
        }
        Close();
        NetManager.Inst.DisConnect();
        TW_RoomMod.Inst.GetRoomInfo(TW_RoomMod.Inst.RoomInfo.Pcid,true);
    }

    /// <summary>
    /// Switches the play mode first so the label reads the new mode.
    /// </summary>
    protected override void OnOriginalSwitchClick(int arg1, object arg2)
    {
        TW_MusicPlayerMod.Inst.SwitchMusicPlayMode();
        RefreshOriginalSwitchText();
    }

    private void RefreshOriginalSwitchText()
    {
        // Shows original vocal on or off according to the current play mode.
        _switchOriginalText.text = "原唱: " + (TW_MusicPlayerMod.Inst.curMusicPlayMode == MusicPlayMode.kMusicPlayModeOriginal ? "开" : "关");
    }
    
    private void UpdatePlayState(object list)
    {
        
    }

    /// <summary>
    /// Song code seen by the last progress update; a different code resets the lyric state.
    /// </summary>
    private long recordSongCode = 0;

    /// <summary>
    /// Progress event handler for regular song rooms; lyric state is reset on a song change before
    /// the display is updated.
    /// </summary>
    private void UpdatePlayProgress(object list)
    {
        if (!TW_RoomMod.Inst.IsRegularSongRoom()) return;
        if (recordSongCode != TW_MusicPlayerMod.Inst.curSongCode)
        {
            ResetPlayData();
            recordSongCode = TW_MusicPlayerMod.Inst.curSongCode;
        }
        UpdateLyricProgress();
    }


    /// <summary>
    /// Current line state; SetCurLine fills it and ResetPlayData clears it.
    /// </summary>
    private TW_MusicPlayerMod.LyricLine curLine;
    private int curLineIndex;
    private string curLineStr = "";
    private long curLineStartTime = 0;
    private long curLineTotalTime = 0;
    
    // 每个子句子单元的长度
    private List<float> characterWidthList;
    // 整句表示长度
    private float curLineFullWidth = 0;

    /// <summary>
    /// Clears texts and line state; the next update searches lines from index 0.
    /// </summary>
    private void ResetPlayData()
    {
        this.curLine = null;
        lyricText.text = string.Empty;
        lyricText1.text = string.Empty;
        lyricText2.text = string.Empty;
        curLineIndex = 0;
        curLineStr = string.Empty;
        curLineStartTime = 0;
        curLineTotalTime = 0;
        characterWidthList = new List<float>();
        curLineFullWidth = 0;
    }

    /// <summary>
    /// 更新歌词进度
    /// </summary>
    private void UpdateLyricProgress()
    {
        long curPlayPosition = TW_MusicPlayerMod.Inst.curPlayPosition;
        if (TW_MusicPlayerMod.Inst.curLyricData == null)
        {
            ResetPlayData();
            if (tipObj.activeSelf == false) tipObj.SetActive(TW_RoomMod.Inst.IsRegularSongRoom());
            if (lyricItem.gameObject.activeSelf == true) lyricItem.gameObject.SetActive(false);
            return;
        }

        if (TW_RoomMod.Inst.IsRegularSongRoom())
        {
            if (tipObj.activeSelf == true)
            {
                tipObj.SetActive(false);
                lyricItem.gameObject.SetActive(true);
            }

            if (lyricItem.gameObject.activeSelf == false)
            {
                lyricItem.gameObject.SetActive(true);
            }
        }

        // End is inclusive: a line ending at exactly the position still counts as current.
        if (curLine != null && curLine.StartTime + curLine.TotalTime >= curPlayPosition)
        {
            lyricText.text = curLineStr;
        }
        else
        {
            int lineIndex = 0;
            if (curLine != null)
            {
                lineIndex = curLineIndex;
            }
            
            this.curLine = null;
            TW_MusicPlayerMod.LyricData data = TW_MusicPlayerMod.Inst.curLyricData;
            this.curLineIndex = data.Lines.Count - 1;
            for (int i = lineIndex; i < data.Lines.Count; i++)
            {
                TW_MusicPlayerMod.LyricLine cur = data.Lines[i];
                TW_MusicPlayerMod.LyricLine next = i + 1 < data.Lines.Count ? data.Lines[i + 1] : null;

                long cBegin = cur.StartTime;
                // A line's range runs to the next line's start; the last line ends at start plus
                // total.
                long cEnd = next != null ? next.StartTime : cur.StartTime + cur.TotalTime;
                
                if (cBegin <= curPlayPosition && cEnd >= curPlayPosition)
                {
                    this.curLineIndex = i;
                    break;
                }
                else if (cur.StartTime > curPlayPosition)
                {
                    this.curLineIndex = i;
                    break;
                }
            }
            // The current line goes to lyricText1 and the next line to lyricText2, which is empty
            // on the last line; the mask is placed over lyricText1.
            SetCurLine(data.Lines[this.curLineIndex]);
            if (this.curLineIndex == data.Lines.Count - 1)
            {
                this.lyricText1.text = this.curLineStr;
                this.lyricText2.text = "";
                this.maskImage.transform.position = lyricText1.transform.position;
            }
            else
            {
                this.lyricText1.text = this.curLineStr;
                var line = data.Lines[this.curLineIndex + 1];
                this.lyricText2.text = TW_MusicPlayerMod.Inst.GetOneLineLyric(line);
                this.maskImage.transform.position = lyricText1.transform.position;
            }
        }

        if (curLine == null)
        {
            return;
        }

        // Time into the line: at or before its start the fill is 0, at or past its total the fill
        // is 1.
        long curTime = curPlayPosition - curLine.StartTime;
        if (curTime <= 0)
        {
            maskImage.fillAmount = 0;
            return;
        }

        if (curTime >= curLine.TotalTime)
        {
            maskImage.fillAmount = 1;
            return;
        }
        
        // Fill equals the widths of finished words over the full width, plus the running word's
        // width share scaled by its elapsed fraction. With widths 20, 30 and 50, words at 0, 400
        // and 800 each lasting 400, and time 600: 0.2 + 0.3 × 200/400 = 0.35.
        float persent = 0;
        for (int i = 0; i < curLine.TimedLyrics.Count; i++)
        {
            // 在其中才根据该单个单词的长度表示
            if (curLine.TimedLyrics[i].StartTime < curTime && (curLine.TimedLyrics[i].StartTime + curLine.TimedLyrics[i].TotalTime > curTime))
            {
                persent += (characterWidthList[i] * 1.0f / curLineFullWidth) * ((curTime - curLine.TimedLyrics[i].StartTime) * 1.0f / curLine.TimedLyrics[i].TotalTime);
                break;
            }
            // 已经超过的话
            else if ((curLine.TimedLyrics[i].StartTime + curLine.TimedLyrics[i].TotalTime < curTime))
            {
                persent += characterWidthList[i] * 1.0f / curLineFullWidth;
            }
        }
        maskImage.fillAmount = persent;

    }

    /// <summary>
    /// Sets the current line and measures each timed lyric unit's width from Unity's text layout,
    /// so the fill follows visible glyph widths and not character counts.
    /// </summary>
    private void SetCurLine(TW_MusicPlayerMod.LyricLine line)
    {
        curLineStartTime = line.StartTime;
        curLineTotalTime = line.TotalTime;
        this.curLine = line;
        // 根据当前歌词，计算出歌词矩阵，有多少个子矩阵，每个是多少个长度
        curLineStr = TW_MusicPlayerMod.Inst.GetOneLineLyric(this.curLine);
        // 更新文本矩阵
        lyricText.text = curLineStr;
        // The text just changed, so the cached layout is marked invalid before new settings are
        // read.
        lyricText.cachedTextGeneratorForLayout.Invalidate();
        // 文本矩阵由 文本字符，字体形状，总长，总宽组成
        // 文本框的矩阵
        TextGenerationSettings settings = lyricText.GetGenerationSettings(lyricText.rectTransform.sizeDelta);
        // 根据 文本，字体形状，总长，总宽 返回一个总矩阵
        TextGenerator localTextObj = new TextGenerator();
        // Populates a separate TextGenerator with the same settings to get character info for the
        // line.
        localTextObj.Populate(lyricText.text, settings);
        // 每个字体单元长度
        List<UICharInfo> charInfoList = new List<UICharInfo>();
        // 总矩阵返回字体单元长度
        localTextObj.GetCharacters(charInfoList);
        // 每行的所有文字
        characterWidthList = new List<float>();
        curLineFullWidth = 0;
        // Units take consecutive characters: for units "ab" and "cde", the first sums characters
        // 0-1 and the second sums 2-4.
        int pos = 0;
        for (int i = 0; i < curLine.TimedLyrics.Count; i++)
        {
            // 截取长度
            int gap = curLine.TimedLyrics[i].Lyric.Length;
            float gapWidth = 0;
            for (int j = 0; j < gap; j++)
            {
                // Characters beyond the generated list add no width; each such miss is logged with
                // the full generated text.
                if (pos + j >= charInfoList.Count)
                {
                    string str = "";
                    pos = 0;
                    for (; pos < charInfoList.Count; pos++)
                    {
                        str += charInfoList[pos].ToString();
                    }
                    Debugger.LogError($"{lyricText.text}=数组越界 {charInfoList.Count} -> {pos + j}  {curLine.TimedLyrics[i].Lyric} = {str}");
                    continue;
                }
                // 翻过来就是取这个字符段占据的长度
                gapWidth += charInfoList[pos + j].charWidth;
            }
            curLineFullWidth += gapWidth;
            characterWidthList.Add(gapWidth);
            pos += gap;
        }
    }
    
    /// <summary>
    /// A left swipe plays "fade_in" on the clear area's parent animator, the same as the quit-clear
    /// event.
    /// </summary>
    public void OnSwipeLeft()
    {
        _QuitClearArea();
    }
    
    private void _QuitClearArea()
    {
        _ClearArea.transform.parent.gameObject.GetComponent<Animator>().Play("fade_in");
    }
    
    /// <summary>
    /// A right swipe plays "fade_out" on the same animator.
    /// </summary>
    public void OnSwipeRight()
    {
        _ClearArea.transform.parent.gameObject.GetComponent<Animator>().Play("fade_out");
    }

    /// <summary>
    /// Shows or hides related object 34 of the dialog.
    /// </summary>
    public void ActiveGuide(bool active)
    {
        _Objs[34].gameObject.SetActive(active);
    }
}
