/*
 * Runs the KTV singing room screen as a single shared dialog built on DlgSimpleRoom. OnInit binds
 * prefab objects by fixed index and maps the first six seat objects to seat positions 2 to 7.
 * OnShow subscribes to event-manager events and starts a one-second polling timer, and OnHide
 * removes the same subscriptions and timers, so the two must stay paired. Player-info events
 * refresh the seats, the stage role and the button states. Song-state and progress events drive
 * the lyric display, which fills a mask image in proportion to per-segment glyph widths measured
 * in SetCurLine. The leave paths close the dialog, disconnect, request the parent room's info and
 * pop the UI name stack.
 */
namespace Hall
{
    using System;
    using System.Collections.Generic;
    using Agora.Rtc;
    using Common;
    using DG.Tweening;
    using Newtonsoft.Json;
    using IxsaRa;
    using Selrevio;
    using Selrevio.Const;
    using UnityEngine;
    using UnityEngine.UI;

    public class DlgKTVRoom : DlgSimpleRoom
    {
        /// <summary>
        /// Shared instance that other code uses to reach this dialog; because it is static, its
        /// fields survive between opens and only what OnInit and OnShow reassign is reset.
        /// </summary>
        public static DlgKTVRoom _ins = new DlgKTVRoom();
        
        /// <summary>
        /// Prefab object at related index 0, also registered as the "Host" component; OnInit adds
        /// the singer's PlayerItem to it.
        /// </summary>
        GameObject _SingerWheatObj;
        PlayerItem _SingerPlayerItem;
        /// <summary>
        /// Offset applied up or down to the chat area and the floating widgets on each expand
        /// toggle; the same constant is used both ways, so toggling twice restores the layout.
        /// </summary>
        float EXPANEL_HEIGHT = 400f;
        /// <summary>
        /// Uid last handed to TW_KTVStageMod.ChangeRole; OnShow zeroes it so the first player-info
        /// refresh calls ChangeRole unless the chosen uid is itself 0.
        /// </summary>
        private int _RecordShowPlayerUid;
        /// <summary>
        /// Guards the getSongLrc request; it is set by the first song-state message or by the first
        /// player-info refresh, so at most one request is sent per show and none if a song-state
        /// message arrives first.
        /// </summary>
        private bool _HadGetSongLrc;

        private GameObject _TopRightZone;
        private GameObject _TeamBtnClose;
        private GameObject _TeamBtnQuit;
        private GameObject _TeamBtnVip;
        private GameObject _MusicLibraryBtn;
        private GameObject _CheckerBtn;
        private GameObject _OriginalSwitchBtn;
        private UIText _SwitchOriginalText;
        private UIItem _LyricItem;
        private RectTransform _LyricRect;
        public RectTransform LyricRect => _LyricRect;

        /// <summary>
        /// Cached anchored position of the lyric panel, captured in OnInit and captured again after
        /// the expand toggle moves the panel.
        /// </summary>
        private Vector2 _LyricAnPos;
        public Vector2 LyricAnPos => _LyricAnPos;
        private GameObject _TipObj;
        private GameObject _PrivateChatBtn;
        /// <summary>
        /// Repeating timer created in OnShow that polls the private chat message list; OnHide
        /// removes it.
        /// </summary>
        private GmTimer _GmTimer;

            

        private GameObject _MusicLibObj;
        private SubPanelSingArea _SubPanelSingArea;

        private const int SHOW_WHEAT_COUNT = 6; //逻辑只管显示6个位置

        /// <summary>
        /// Pushes this dialog's name onto UINameStack after loading the prefab; LeaveRoom pops it
        /// only while it is still on top.
        /// </summary>
        public override void Open(Action closeF, Transform trs, object param)
        {
            LoadPrefab("DlgKTVRoom", closeF, trs);
            UINameStack.Push(mz_Name);
            TopUIName = UINameStack.Peek();
        }

        /// <summary>
        /// CheckNeedBPM may set the remote BPM flag to true, so the explicit reset after it has to
        /// stay after that call.
        /// </summary>
        public override void Clear()
        {
            m_WheatMap.Clear();
            _Pos2PlayerItemDic.Clear();
            wheatPosDic.Clear();
            CheckNeedBPM();
            // 使用远端BGM检测实现的BPM检测需要在离开房间后关闭避免资源消耗
            AgoraManager.inst.NeedCalculateRemoteBPM = false; 
            base.Clear();
        }

        /// <summary>
        /// Every lookup below uses a fixed index into the prefab's relatedGameObject array, so
        /// reordering that array in the prefab changes which object each field receives.
        /// </summary>
        public override void OnInit(GameObject Go)
        {
            m_WheatMap.Clear();
            _Pos2PlayerItemDic.Clear();
            var objs = m_Dlg.relatedGameObject;
            this._Objs = objs;
            // The VIP button is found by name under objs[8], while the three team buttons are
            // taken as children 0, 1 and 2 of the same object.
            vipBtn  = objs[8].transform.Find("T_Btn_Vip").gameObject;
            _SingerWheatObj = objs[0];
            var wheatsObjs = objs[1].GetComponent<UIItem>().relatedGameObject;

            m_Cmp["Host"] = objs[0].transform;
            micTimeLabel = objs[2].GetComponent<UIText>();
            manageMicBtn = objs[4];
            micManageLabel = objs[6].GetComponent<UIText>();
            msgInputField = objs[7].GetComponent<UIInputField>();
            _TeamBtnQuit = objs[8].transform.GetChild(0).gameObject;
            _TeamBtnClose = objs[8].transform.GetChild(1).gameObject;
            _TeamBtnVip = objs[8].transform.GetChild(2).gameObject;
            // With chatArea left null, the expand toggle always reaches the chatWindow scroll
            // branch.
            chatArea = null;
            chatWindow = objs[9].GetComponent<ChatWindow>();
            roomNameT = objs[10].GetComponent<UIMarqueeText>();
            rankItem = objs[12];
            m_Cmp["MidTrf"] = objs[14].transform;
            bgImage = objs[17].GetComponent<UIImage>();
            BottomTip = objs[19];
            
            m_Cmp["singer_icon"] = objs[20];
            _TopRightZone = objs[22];
            _MusicLibraryBtn = objs[23];
            _CheckerBtn = objs[24];
            _chooseSongBtn = objs[25];
            _OriginalSwitchBtn = objs[26];
            _SwitchOriginalText = objs[27].GetComponent<UIText>();
            _LyricItem = objs[29].GetComponent<UIItem>();
            _LyricRect = _LyricItem.gameObject.GetComponent<RectTransform>();
            _LyricAnPos = _LyricRect.anchoredPosition;
            _TipObj = objs[30];
            _PrivateChatBtn = objs[31];
            _BeginSingBtn = objs[37];
            _ClearArea = objs[38];

            bottomMenu = objs[42].GetComponent<ChatRoomBottomMenu>();
            _MusicLibObj = m_Dlg.transform.Find("Root/ClearArea/UIButton_Lib").gameObject;

            // The singer slot gets its own PlayerItem outside the seat maps; RefreshAgoraVolume
            // and SetSingerInfo reach it through this field.
            _SingerPlayerItem = _SingerWheatObj.AddComponent<PlayerItem>();
            _SingerPlayerItem.InitSongRoom();
            //逻辑只管显示6个位置

            objs[1].GetComponent<HorizontalLayoutGroup>().spacing = 42;

            // Seat objects past the sixth are hidden and never registered. The first six get
            // position i + 2, so i = 0 becomes seat 2 and i = 5 becomes seat 7, and the same key
            // is used in all three seat maps.
            for (var i = 0; i < wheatsObjs.Length; ++i)
            {
                var playerItem = wheatsObjs[i].AddComponent<PlayerItem>();
                playerItem.InitSongRoom();
                var needShowPlayer = i < SHOW_WHEAT_COUNT;
                wheatsObjs[i].gameObject.SetActive(needShowPlayer);
                if (!needShowPlayer) continue;
                var pos = i + 2;
                m_WheatMap.Add(pos, wheatsObjs[i]);
                _Pos2PlayerItemDic.Add(pos, playerItem);
                wheatPosDic[pos] = wheatsObjs[i].transform;
            }

            // The lyric item's children at indices 0 to 3 are the current-line text, the next-line
            // text, the fill mask and the text used to measure glyph widths in SetCurLine.
            lyricText1 = _LyricItem.relatedGameObject[0].gameObject.GetComponent<UIText>();
            lyricText2 = _LyricItem.relatedGameObject[1].gameObject.GetComponent<UIText>();
            maskImage = _LyricItem.relatedGameObject[2].gameObject.GetComponent<UIImage>();
            lyricText = _LyricItem.relatedGameObject[3].gameObject.GetComponent<UIText>();
            
            // The base hook runs only after the fields above are assigned, since it may read them.
            DoOnInit();

            // OnPlayerLiveRecBtnClick forwards to OnLiveRecBtnClick and passes the same id that
            // OnLiveRecBtnClick is bound to.
            SetEvent((int)EUIEventID.UIEvent, 4002, OnLiveRecBtnClick);
            SetEvent((int)EUIEventID.UIEvent, 4001, OnPlayerLiveRecBtnClick);
            SetEvent((int)EUIEventID.UIEvent, 7779, _OnClickConsoleEvt);
            SetEvent((int)EUIEventID.UIEvent, 10000, _OnClickBeginSingEvt);
            SetEvent((int)EUIEventID.UIEvent, 10001, _OnOpenOrderMusicEvt);
            SetEvent((int)EUIEventID.UIEvent, 7777, _OnClickQuitUIClearEvt);
            SetEvent((int)EUIEventID.UIEvent, 7778, _OnClickExpandEvt);

            // Every team button starts hidden; OnPlayerInfoChanged later shows the quit button.
            _TeamBtnClose.SetActive(false);
            _TeamBtnQuit.SetActive(false);
            _TeamBtnVip.SetActive(false);

            vipBtn.SetActive(false);
            _MusicLibraryBtn.SetActive(false);
            _OriginalSwitchBtn.SetActive(false);
            // The label is set now even though the switch button is hidden, so it is already
            // correct if the button is shown later.
            RefreshOriginalSwitchText();
            Tp<GameObject>.Get(m_Cmp["singer_icon"]).SetActive(true);

            _TipObj.transform.Find("Tips").GetComponent<UIText>().text = "唱歌请戴耳机避免回音";

            _chooseSongBtn.gameObject.SetActive(true);

            // The sing-area panel wraps objs[34]. Most handlers call it without a null check, so
            // it must exist before any subscribed event fires.
            _SubPanelSingArea = new SubPanelSingArea(objs[34]);
            _SubPanelSingArea.SetActive(true);
        }

        /// <summary>
        /// Undoes OnShow. It removes each of the seven event subscriptions OnShow added, removes
        /// the apply and polling timers, closes the gift and activity overlays, and leaves the KTV
        /// module. Clearing _IsInit makes the next show fetch the ordered songs again.
        /// </summary>
        public override void OnHide(int Code)
        {
            base.OnHide(Code);
            _IsInit = false;
            DoOnHide();
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshPlayerInfo", OnPlayerInfoChanged);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("LeaveTeamRoom", LeaveTeamRoom);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_CHATE_DESTORY_OR_LEAVE_TEAM", OnDestoryOrLeaveTeam);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_SR_SongState", OnReceiveSongState);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_UpdateMusicProgress", UpdatePlayProgress);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("UI_UpdateMusicLibrary", _UpdateOrderSongInfo);
            TimerManager.Instance.RemoveTimer(m_ApplayTimer);
            DlgFloatActivity._ins.Close();
            DlgShowGift._ins.Close();
            DlgShowFullGift._ins.Close();
            DlgShowGiftBarrage._ins.Close();
            DlgShowGiftDress.Ins.Close();
            DlgShowGiveDressAvatar._ins.Close();
            // Pairs with TW_KTVMod.Enter in OnShow.
            TW_KTVMod.Inst.Leave();
            if (_GmTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_GmTimer);
            }

            // Turns off the regular-frame mode that OnShow turns on, using the same value of 30.
            FrameListener.inst.SetRegularFrame(false, 30);
        }

        public override void OnShow()
        {
            base.OnShow();
            DoOnShow();
            FrameListener.inst.SetRegularFrame(true, 30);
            // Per-show state is reset before any event is subscribed, so the first events of this
            // show see fresh values.
            _RecordShowPlayerUid = 0;
            _HadGetSongLrc = false;
            TW_KTVMod.Inst.Enter();
            bgImage.gameObject.SetActive(false);

            UIRoot.instance.ShowBg(false);
            RALBETOR.CloseSvga();
            // Local audio is unmuted on every show; whether the microphone track is actually
            // published is decided later in OnReportWheatCallBack.
            AgoraManager.inst.MuteLocalAudioStream(false);

            CheckNeedBPM();
            Debugger.Log("我的身份：" + (TW_PlayerMod.Inst.m_TeamPos == 1 ? "管理者" : "队员"));
            vipBtn?.SetActive(false);
            ShowRoomInfo();
            SetRankInfo();
            // Opens the floating activity panel with a fixed image address; OnHide closes it.
            DlgFloatActivity._ins.Open(null, null, new object[] { "https://static.example/static/png/202403/30/98b508b26cdd79c3931160243e3fe718.png", "" });

            TW_RoomMod.Inst.CheckClockIn();
            GoToComplaint = false;

            // Each name added here is removed in OnHide, and every handler added here returns
            // early or stays harmless once the dialog is no longer open.
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshPlayerInfo", OnPlayerInfoChanged);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("LeaveTeamRoom", LeaveTeamRoom);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("RefrenshWheatApplyList", SetApplyWheatListInfo);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_CHATE_DESTORY_OR_LEAVE_TEAM", OnDestoryOrLeaveTeam);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_SR_SongState", OnReceiveSongState);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_UpdateMusicProgress", UpdatePlayProgress);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("UI_UpdateMusicLibrary", _UpdateOrderSongInfo);
            // The polling runs for as long as the dialog is shown, once per second, through
            // TimerManager.
            _GmTimer = TimerManager.Instance.CreateTimer(TimerType.UnScale, true, 1f, () =>
            {
                TW_RoomMod.Inst.GetPrivateChatMessageList();
            });

            // _ProcessKTVUIState shows the mic up/down menu first, and the input-field menu is
            // shown after it.
            _ProcessKTVUIState();
            bottomMenu.Show(ChatRoomMenuType.InputField);
        }

        /// <summary>
        /// Asks the singer item and every registered seat item to re-check their Agora volume;
        /// hidden seats past the sixth are not included.
        /// </summary>
        public void RefreshAgoraVolume()
        {
            _SingerPlayerItem?.CheckAgoraVolume();
            foreach (var item in _Pos2PlayerItemDic)
            {
                item.Value.CheckAgoraVolume();
            }
        }

        /// <summary>
        /// Resets the visible widgets for KTV mode: the library entry and the original-vocal switch
        /// are hidden, and the lyric panel and the headphone tip are shown.
        /// </summary>
        private void _ProcessKTVUIState()
        {
            _MusicLibObj.SetActive(false);
            _LyricItem.gameObject.SetActive(true);
            _OriginalSwitchBtn.SetActive(false);
            bottomMenu.Show(ChatRoomMenuType.DownOrUpMic);

            _TipObj.SetActive(true);
        }
        
        /// <summary>
        /// Set only by OnReceiveSongState; LeaveRoom stops local song playback only when this is
        /// true.
        /// </summary>
        private bool _IsSelfSinger = false;
        private bool _IsSingerMicOpening;
        
        /// <summary>
        /// Handles a song-state message cast to Msg80, and int.Parse throws if singer_uid is not
        /// numeric. When the singer is the local user, it marks that and returns without touching
        /// lyric playback. Otherwise lyrics start for song_code only when play is 1 and a current
        /// song is known, and every other case stops them. Both branches dispatch
        /// UI_UpdateMusicLibrary, which this dialog handles in _UpdateOrderSongInfo.
        /// </summary>
        private void OnReceiveSongState(object list)
        {
            var msg = (Msg80) list;
            // Setting this first stops a later player-info refresh from sending its own lyric
            // request.
            _HadGetSongLrc = true;
            var uid = int.Parse(msg.singer_uid);
            Debugger.LogError($"OnReceiveSongState Store.userData.uid={Store.userData.uid} 播放状态 {JsonConvert.SerializeObject(msg)}");
            _IsSelfSinger = false;
            if (uid == Store.userData.uid)
            {
                _IsSelfSinger = true;
                return;
            }

            if (msg.play == 1 && TW_KTVMod.Inst.CurSongInfo != null)
            {
                Debugger.Log($"OnReceiveSongState 播放");
                TW_MusicPlayerMod.Inst.StartPlaySongLyric(msg.song_code);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary", null);
            }
            else
            {
                Debugger.Log($"OnReceiveSongState 未播放");
                TW_MusicPlayerMod.Inst.StopPlaySongLyric();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateMusicLibrary", null);
            }
        }

        /// <summary>
        /// Ignored while the dialog is closed. Convert.ToInt32 turns a null payload into 0, and
        /// because 0 is not negative, LeaveRoom then uses cid 0 and not the parent room id.
        /// </summary>
        private void LeaveTeamRoom(object b = null)
        {
            if (!m_OnOpen)
            {
                return;
            }
            
            LeaveRoom(Convert.ToInt32(b));
        }

        /// <summary>
        /// Main refresh after a player-info change. If the room owner uid is -1 the user leaves the
        /// seat and the room. Otherwise it requests lyrics once, updates player state, menus and
        /// seat items, picks whose role the stage shows, and fetches the ordered songs once per
        /// show.
        /// </summary>
        private void OnPlayerInfoChanged(object b = null)
        {
            if (!m_OnOpen)
            {
                return;
            }

            if (TW_RoomMod.Inst.GetRoomOwnerUid() == -1)
            {
                if (!m_OnOpen)
                {
                    return;
                }

                DownWheatAndLeaveTeamRoom();
                return;
            }

            if (!_HadGetSongLrc)
            {
                _HadGetSongLrc = true;
                // The request carries the user's uid, the room's Cid and the platform name.
                NetManager.Inst.Emit("getSongLrc", new SongLyricRequest<int, int, string>(Store.userData.uid, TW_RoomMod.Inst.Cid, AppConst.platform.ToString()));
            }
            
            TW_KTVMod.Inst.OnUpdatePlayerState();
            SetMangerBtnState();

            _TeamBtnClose.SetActive(false);
            _TeamBtnQuit.SetActive(true);
            vipBtn?.SetActive(false);

            // Once the user holds a seat, any pending apply countdown is cancelled so its timer
            // stops.
            var isOnWheat = TW_PlayerMod.Inst.JudgeSelfOnWheat();
            if (isOnWheat)
            {
                if (m_ApplayTime > 0)
                {
                    m_ApplayTime = 0;
                    TimerManager.Instance.RemoveTimer(m_ApplayTimer);
                }
            }

            // The mic button label follows seat state, toggling between the down-seat and up-seat
            // texts.
            micTimeLabel.SetText(isOnWheat ? "下麦" : "上麦");
            var showUid = Store.userData.uid;
            var singerUid = TW_KTVMod.Inst.GetSingerUid();

            var isOfficialSong = TW_RoomMod.Inst.IsOfficialSmallSongRoomOwner();
            TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out var roomUid, out var roomPos);
            Debugger.LogError($"主唱uid={singerUid} 房主uid={roomUid} 自己uid={Store.userData.uid}");
            // With no singer, lyric playback stops and the sing area gets BGM state 2; the choice
            // of shown uid below then falls to the room owner.
            if (singerUid == -1)
            {
                TW_MusicPlayerMod.Inst.StopPlaySongLyric();
                SetBGMState(2);
            }

            // The stage shows the singer first, then the room owner, then the local user. For
            // example, singer -1 with owner 1001 shows 1001.
            if (singerUid > 0)
            {
                showUid = singerUid;
            }
            else if (roomUid > 0)
            {
                showUid = roomUid;
            }
            else
            {
                Debugger.LogWarning("本房间找不到歌手和主持，默认设定本人角色");
            }

            // Every visible seat item is reset to its position before the singer is chosen again.
            foreach (var pair in m_WheatMap)
            {
                pair.Value.GetComponent<PlayerItem>().SetKTVSongRoomItem(pair.Key, false);
            }

            if (isOfficialSong)
            {
                var roomPosByUid = TW_RoomMod.Inst.GetSingerPlayerWheatPos();
                TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out var roomEuid, out var roomEpos);
            }

            // The checker button is shown only when the local user's uid equals the room owner
            // uid.
            var hostUid = TW_RoomMod.Inst.GetRoomOwnerUid();
            var enabled = Store.userData.uid == hostUid;
            _CheckerBtn.SetActive(enabled);

            // ChangeRole is called only when the chosen uid differs from the last one, so repeated
            // refreshes for the same singer do not reset the stage.
            if (_RecordShowPlayerUid != showUid)
            {
                _RecordShowPlayerUid = showUid;
                TW_KTVStageMod.Inst.ChangeRole(showUid);
            }

            CheckNeedBPM();
            // The ordered-song fetch below runs only on the first refresh after a show, because
            // OnHide clears _IsInit.
            if (_IsInit)
            {
                return;
            }
            _IsInit = true;

            // After the module stores the result, the sing area is given the current song, which
            // may be null.
            TW_KTVMod.Inst.GetOrderSongs((ret) =>
            {
                TW_KTVMod.Inst.OnGetOrderSongsCallBack(ret);
                _SubPanelSingArea.SetSongInfo(TW_KTVMod.Inst.CurSongInfo);
            });

        }

        private void SetApplyWheatListInfo(object b = null)
        {
            if (!m_OnOpen)
            {
                return;
            }

            SetApplyListInfo();
        }

        /// <summary>
        /// Shows the apply-list count, or the fixed queue label when the count is 0.
        /// </summary>
        private void SetApplyListInfo()
        {
            var count = TW_RoomMod.Inst.m_ApplyList.Count;
            micManageLabel.SetText(count == 0 ? "排麦" : count.ToString());
        }

        /// <summary>
        /// The payload is a seat position. The live state toggles: state 1 sends 0 and any other
        /// state sends 1. Player uid -1 means the seat is empty, and then nothing is sent.
        /// </summary>
        public void OnLiveRecBtnClick(int a, object b)
        {
            var pos = Convert.ToInt32(b);
            TW_RoomMod.Inst.GetPlayUidAndLiveRecByWheatPos(pos, out int playerUid, out int liveState);//state 1开启 2关闭
            if (playerUid != -1)
            {
                TW_RoomMod.Inst.SendSetLiveMsg(playerUid, liveState == 1 ? 0 : 1);
            }
        }

        /// <summary>
        /// Toggles live state for the singer's seat through OnLiveRecBtnClick, then, if that seat
        /// is occupied, also sends live state 1 for the room owner's uid.
        /// </summary>
        private void OnPlayerLiveRecBtnClick(int arg1, object arg2)
        {
            var roomPosByUid = TW_RoomMod.Inst.GetSingerPlayerWheatPos();
            OnLiveRecBtnClick(4002, roomPosByUid);

            TW_RoomMod.Inst.GetPlayUidAndLiveRecByWheatPos(roomPosByUid, out int playerUid, out int liveState);//state 1开启 2关闭
            if (playerUid != -1)
            {
                TW_RoomMod.Inst.GetSongRoomOwnerUidAndPos(out var roomUid, out var roomPos);
                TW_RoomMod.Inst.SendSetLiveMsg(roomUid, 1);
            }
        }

        /// <summary>
        /// Forwards to the sing area with a null check, so it is harmless before OnInit.
        /// </summary>
        public void SetBGMState(int origin)
        {
            _SubPanelSingArea?.UpdateBGMState(origin);
        }

        /// <summary>
        /// Shows or hides the singer slot for the singer uid that TW_KTVMod currently reports.
        /// </summary>
        public void SetSingerInfo(bool show)
        {
            var singerUid = TW_KTVMod.Inst.GetSingerUid();
            _SingerPlayerItem?.SetKTVSingerItem(singerUid, show);
        }

        /// <summary>
        /// Pushes the next song to both the tips dialog and the sing area.
        /// </summary>
        public void OnNextSong(SongInfo songInfo)
        {
            DlgKTVTips._ins.SetSongData(songInfo);
            _SubPanelSingArea.SetSongInfo(songInfo);
        }

        /// <summary>
        /// Stage 1 clears the sing area and stage 2 shows the incoming song; any other stage leaves
        /// the panel unchanged.
        /// </summary>
        public void SetSingAreaInfo(Msg117Stage msg)
        {
            switch (msg.stage)
            {
                case 1: //空闲中
                    _SubPanelSingArea.SetSongInfo(null);
                    break;
                case 2: //切歌中
                    _SubPanelSingArea.SetSongInfo(msg.song_info);
                    break;
            }
        }

        private void _OnClickConsoleEvt(int arg1, object arg2)
        {
            DlgKTVConsole._ins.Open();
        }

        /// <summary>
        /// Both library entry points hide the begin-sing button first; _UpdateOrderSongInfo does
        /// not show it again while the library is open.
        /// </summary>
        private void _OnClickBeginSingEvt(int arg1, object arg2)
        {
            _BeginSingBtn.SetActive(false);
            DlgKTVMusicLibrary._ins.Open();
        }

        private void _OnOpenOrderMusicEvt(int arg1, object arg2)
        {
            _BeginSingBtn.SetActive(false);
            // Opens the same library with parameter 1, while the begin-sing entry passes no
            // parameter.
            DlgKTVMusicLibrary._ins.Open(null, null, 1);
        }

        /// <summary>
        /// Moves the object's anchored Y by the given amount without changing its size, and returns
        /// the RectTransform.
        /// </summary>
        private RectTransform _ResetHeight(GameObject obj, float height)
        {
            var rectTransform = obj.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y + height);
            return rectTransform;
        }
        
        private void _OnClickQuitUIClearEvt(int arg1, object arg2)
        {
            _QuitClearArea();
        }

        /// <summary>
        /// Flips the expanded state and shifts the layout by ±EXPANEL_HEIGHT. Expanding grows the
        /// chat area by 400 and raises the seat row, the song buttons, the lyrics and the tip by
        /// 400, and collapsing reverses each of these exactly.
        /// </summary>
        private void _OnClickExpandEvt(int arg1, object arg2)
        {
            _IsExpanded = !_IsExpanded;
            var rise = _IsExpanded ? EXPANEL_HEIGHT : -EXPANEL_HEIGHT;
            // 聊天区域的高度
            var rectTransform = _Objs[14].GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, rectTransform.sizeDelta.y + rise);
            // 聊天区域的底部Y轴
            _ResetHeight(_Objs[1].transform.parent.gameObject, rise);
            // 点唱和原唱
            _ResetHeight(_Objs[25], rise);
            _ResetHeight(_Objs[26], rise);
            // 歌词
            _ResetHeight(_Objs[29], rise);
            // The lyric panel has just moved, so its cached position is captured again for callers
            // of LyricAnPos.
            _LyricAnPos = _LyricRect.anchoredPosition;
            // 提示
            _ResetHeight(_Objs[30], rise);
            
            // objs[40] holds two state children, "0" and "1", and a label that switch with the
            // expanded flag.
            _Objs[40].transform.Find("0").gameObject.SetActive(!_IsExpanded);
            _Objs[40].transform.Find("1").gameObject.SetActive(_IsExpanded);
            var str = _IsExpanded ? "收起" : "展开";
            _Objs[40].transform.Find("UIText_0").gameObject.GetComponent<UIText>().SetText(str);
            // 这里没有setdirty，需要指定更新updatelist
            if (chatArea != null)
            {
                chatArea.ForceUpdateData();
                chatArea.GetComponent<DlgRoomChatMsgPanel>().ScrollToBottom();
                return;
            }
            
            chatWindow.ScrollToBottom();
        }
        
        /// <summary>
        /// Position -1 is the singer slot and opens the current singer's info if a singer exists.
        /// An occupied seat opens another player's info, or the down-seat dialog when it is the
        /// user's own seat. An empty seat is requested for the user only when they hold no seat;
        /// otherwise a toast is shown whose text depends on whether they are host.
        /// </summary>
        protected override void OnPlayerClick(int a, object b)
        {
            var pos = Convert.ToInt32(b);
            if (pos == -1)
            {
                var uid = TW_KTVMod.Inst.GetSingerUid();
                if (uid != -1)
                {
                    DlgPlayerInfo._ins.Open(null, null, uid);
                }
                return;
            }

            if (TW_RoomMod.Inst.m_WheatList.ContainsKey(pos))
            {
                if (TW_RoomMod.Inst.m_WheatList[pos].uid != Store.userData.uid)
                {
                    DlgPlayerInfo._ins.Open(null, null, TW_RoomMod.Inst.m_WheatList[pos].uid);
                }
                else
                {
                    DlgPlayerDownWheat._ins.Open(null, null, TW_RoomMod.Inst.m_WheatList[pos].uid);
                }

                return;
            }

            if (TW_PlayerMod.Inst.JudgeSelfOnWheat() == false)
            {
                if (TW_PlayerMod.Inst.JudgeHasHosterLimit() && pos == 2)
                {
                    TW_RoomMod.Inst.AgreeWheat(Store.userData.uid, 2);
                    return;
                }

                TW_RoomMod.Inst.AgreeWheat(Store.userData.uid, pos);
            }
            else
            {
                UIHallUtils.ShowToast(TW_RoomMod.Inst.IsHost() ? "您已经在主持位" : "您已在麦位~");
            }
        }

        /// <summary>
        /// With no seat, it requests the position two above the current occupied-seat count; for
        /// example, 3 entries in m_WheatList give position 5. With a seat, it leaves the seat.
        /// </summary>
        public override void OnApplyClick(int a,object b)
        {
            var isWheat = TW_PlayerMod.Inst.JudgeSelfOnWheat();

            // KTV 用内部接口做处理
            
            if (!isWheat)
            {
                var logPos = TW_RoomMod.Inst.m_WheatList.Count;
                ++logPos;
                logPos += 1;
                TW_RoomMod.Inst.AgreeWheat(Store.userData.uid, logPos);
            }
            else
            {
                TW_RoomMod.Inst.DownWheat();
            }
        }

        /// <summary>
        /// Shows the mic menu and lets exactly one of its two children be visible according to
        /// IsPublishMic, then publishes or unpublishes the Agora microphone track to match that
        /// flag.
        /// </summary>
        public void OnReportWheatCallBack()
        {
            // KTV
            var btnItem = bottomMenu.Show(ChatRoomMenuType.OpenOrCloseMic);
            var btn = btnItem.GetChild("OpenWheat");
            var btn2 = btnItem.GetChild("DownWheat");
            if (TW_KTVMod.Inst.IsPublishMic)
            {
                Utils.SafeActive(btn2, true);
                Utils.SafeActive(btn, false);
            }
            else
            {
                Utils.SafeActive(btn2, false);
                Utils.SafeActive(btn, true);
            }

            AgoraManager.inst.PublishMicrophoneTrack(TW_KTVMod.Inst.IsPublishMic);
        }

        /// <summary>
        /// The library entry and the mic-manager menu are always hidden here; the mic on/off menu
        /// is shown only while the user holds a seat.
        /// </summary>
        private void SetMangerBtnState()
        {
            // KTV
            var enableAudio = TW_PlayerMod.Inst.JudgeSelfOnWheat();
            
            Utils.SafeActive(_MusicLibObj, false);
            bottomMenu.Close(ChatRoomMenuType.MicManager);
            if (enableAudio)
            {
                bottomMenu.Show(ChatRoomMenuType.OpenOrCloseMic);
            }
            else
            {
                bottomMenu.Close(ChatRoomMenuType.OpenOrCloseMic);
            }
        }

        /// <summary>
        /// Reports type 2 when currently publishing and 1 otherwise. The flag flips and the UI
        /// updates only when the callback reports success, so a failed report leaves the mic state
        /// unchanged.
        /// </summary>
        protected override void OnTurnMicClick(int a, object b)
        {
            var type = TW_KTVMod.Inst.IsPublishMic ? 2 : 1;
            TW_KTVMod.Inst.C2SReportWheat(type, (ret) =>
            {
                if (ret)
                {
                    TW_KTVMod.Inst.IsPublishMic = !TW_KTVMod.Inst.IsPublishMic;
                    OnReportWheatCallBack();
                }
                
            });
        }

        /// <summary>
        /// After each call exactly one of the local and remote BPM flags is true: local only when
        /// the mic is published and music is playable, remote in every other case.
        /// </summary>
        private void CheckNeedBPM()
        {
            // 只有在麦上且在播放音乐的情况下可以开启本地bpm检测
            // 在麦上但不在播放音乐的情况下还是使用网络拉远端实现bpm检测
            if (TW_KTVMod.Inst.IsPublishMic && TW_RoomMod.Inst.CheckMusicPlayable())
            {
                AgoraManager.inst.NeedCalculateLocalBPM = true;
                AgoraManager.inst.NeedCalculateRemoteBPM = false;
                return;
            }

            AgoraManager.inst.NeedCalculateLocalBPM = false;
            AgoraManager.inst.NeedCalculateRemoteBPM = true;
        }

        protected override void OnCloseButtonClick(int a,object b)
        {
            LeaveRoom();
        }

        protected override void OnDownWheatSuccess(object obj)
        {
        }

        /// <summary>
        /// A negative cid means the parent room id. The dialog and its child dialogs close, local
        /// song playback stops only for the singer, playback data resets, the connection drops and
        /// the seat list clears before the parent room's info is requested.
        /// </summary>
        private void LeaveRoom(int cid = -1)
        {
            if (cid < 0)
            {
                cid = TW_RoomMod.Inst.RoomInfo.Pcid;
            }
            Close();
            DlgKTVMusicLibrary._ins.Close();
            DlgSingerAndSong._ins.Close();
            if (_IsSelfSinger)
            {
                TW_MusicPlayerMod.Inst.StopSong();
            }
            TW_MusicPlayerMod.Inst.ResetPlayData();
            NetManager.Inst.DisConnect();

            TW_RoomMod.Inst.m_WheatList.Clear();
            TW_RoomMod.Inst.GetRoomInfo(cid, true);

            // The stack is popped only when this dialog's name is on top, so a dialog pushed above
            // it is left in place.
            if (UINameStack.Count > 0 && UINameStack.Peek() == mz_Name)
            {
                UINameStack.Pop();
                if (UINameStack.Count > 0)
                {
                    TopUIName = UINameStack.Peek();
                }
            }
        }

        /// <summary>
        /// Leaving happens only after the user confirms in the dialog; cancel does nothing.
        /// </summary>
        protected override void OnTeamListClick(int a,object b)
        {
            var title = "提示";
            var tip = "确认离开吗？";
            UIHallUtils.ShowDynamicMessageBox(title, tip, () =>
            {
                OnDownWheatAndLeaveClick(a,b);
            }, "确认", null, "取消");
        }

        private void OnDownWheatAndLeaveClick(int a,object b)
        {
            DownWheatAndLeaveTeamRoom();
        }

        protected override void OnDestroyTeamClick(int a, object b)
        {
            OnDismissSamllRoomBtnClick(a, b);
        }

        /// <summary>
        /// Leaves the seat first when the user holds one, then runs the normal leave path with the
        /// parent room id.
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
        /// Leaves the seat if one is held, closes the dialog and returns to the parent room. Unlike
        /// LeaveRoom, it does not close the child dialogs, stop the song, clear the seat list or
        /// pop the name stack.
        /// </summary>
        private void OnDestoryOrLeaveTeam(object b)
        {
            Debugger.Log("[alex] ### Song Room OnDestoryOrLeaveTeam.");

            if (TW_PlayerMod.Inst.JudgeSelfOnWheat())
            {
                TW_RoomMod.Inst.DownWheat();
            }
            Close();

            NetManager.Inst.DisConnect();
            TW_RoomMod.Inst.GetRoomInfo(TW_RoomMod.Inst.RoomInfo.Pcid, true);
        }
        
        /// <summary>
        /// The leave action is handed to the complaint dialog, so leaving happens only when that
        /// dialog invokes it.
        /// </summary>
        protected override void OnGoComplaintPage(int a, object b)
        {
            GoToComplaint = true;
            var act = new Action(() =>
            {
                if (TW_PlayerMod.Inst.JudgeSelfOnWheat())
                {
                    TW_RoomMod.Inst.DownWheat();
                }
                
                LeaveRoom();
            });
            
            DlgMessageComplaint._ins.Open(null, null, act);
        }

        protected override void OnOriginalSwitchClick(int arg1, object arg2)
        {
            TW_MusicPlayerMod.Inst.SwitchMusicPlayMode();
            RefreshOriginalSwitchText();
        }

        /// <summary>
        /// The label reads the player module's current mode, so it is refreshed after every switch.
        /// </summary>
        private void RefreshOriginalSwitchText()
        {
            _SwitchOriginalText.text = "原唱: " + (TW_MusicPlayerMod.Inst.curMusicPlayMode == MusicPlayMode.kMusicPlayModeOriginal ? "开" : "关");
        }

        /// <summary>
        /// A change of song code clears all per-line lyric state first, so widths from the previous
        /// song are never used.
        /// </summary>
        private void UpdatePlayProgress(object list)
        {
            if (recordSongCode != TW_MusicPlayerMod.Inst.curSongCode)
            {
                ResetPlayData();
                recordSongCode = TW_MusicPlayerMod.Inst.curSongCode;
            }
            
            UpdateLyricProgress();
        }
        private UIImage maskImage;
        private UIText lyricText;
        private UIText lyricText1;
        private UIText lyricText2;
        private long recordSongCode = 0;
        private TW_MusicPlayerMod.LyricLine curLine = null;
        private int curLineIndex = 0;
        /// <summary>
        /// Widths of each timed segment of curLine, in segment order, with curLineFullWidth as
        /// their sum; both are rebuilt in SetCurLine and read when the fill mask is computed.
        /// </summary>
        private List<float> characterWidthList = new List<float>();
        private float curLineFullWidth = 0;

        /// <summary>
        /// Clears the lyric texts and per-line state; the next UpdateLyricProgress call then finds
        /// the line from scratch because curLine is null.
        /// </summary>
        private void ResetPlayData()
        {
            curLine = null;
            lyricText.text = string.Empty;
            lyricText1.text = string.Empty;
            lyricText2.text = string.Empty;
            curLineIndex = 0;
            curLineStr = string.Empty;
            characterWidthList = new List<float>();
            curLineFullWidth = 0;
        }
        
        /// <summary>
        /// Per-tick lyric update driven by the player's position in milliseconds. It hides the
        /// lyrics and zeroes the song time when there is no lyric data. When no line is current or
        /// the position has passed the current line's end, it looks for the matching line; it then
        /// sets the mask fill for the active line.
        /// </summary>
        private void UpdateLyricProgress()
        {
            var curPositionMs = TW_MusicPlayerMod.Inst.curPlayPosition;

            if (TW_MusicPlayerMod.Inst.curLyricData == null)
            {
                ResetPlayData();
                if (_LyricItem.gameObject.activeSelf)
                {
                    _LyricItem.gameObject.SetActive(false);
                }
                _SubPanelSingArea.UpdateSongTime(0);
                return;
            }
            //显示时间是歌曲时间减去切歌时间
            _SubPanelSingArea.UpdateSongTime(curPositionMs);
            // The headphone tip is replaced by the lyrics the first time a tick arrives with lyric
            // data.
            if (_TipObj.activeSelf)
            {
                _TipObj.SetActive(false);
                _LyricItem.gameObject.SetActive(true);
            }

            if (_LyricItem.gameObject.activeSelf == false)
            {
                _LyricItem.gameObject.SetActive(true);
            }
            // The search resumes from the previous line's index and defaults to the last line. A
            // line matches when the position lies between its start and the next line's start, or
            // when it is the first line that starts later. With lines starting at 0, 5000 and 9000
            // ms, a position of 6200 picks index 1.
            if (curLine == null || curLine.StartTime + curLine.TotalTime < curPositionMs)
            {
                var startIndex = 0;
                if (curLine != null)
                {
                    startIndex = curLineIndex;
                }

                curLine = null;
                var tmpLyricData = TW_MusicPlayerMod.Inst.curLyricData;
                curLineIndex = tmpLyricData.Lines.Count - 1;
                for (var i = startIndex; i < tmpLyricData.Lines.Count; i++)
                {
                    var curLine = tmpLyricData.Lines[i];
                    var nextLine = i + 1 < tmpLyricData.Lines.Count ? tmpLyricData.Lines[i + 1] : null;
                    var curLineStartTime = curLine.StartTime;
                    var curLineEndTime = nextLine != null ? nextLine.StartTime : curLine.StartTime + curLine.TotalTime;
                    if (curLineStartTime <= curPositionMs && curLineEndTime >= curPositionMs)
                    {
                        curLineIndex = i;
                        break;
                    }

                    if (curLine.StartTime > curPositionMs)
                    {
                        curLineIndex = i;
                        break;
                    }
                }

                SetCurLine(tmpLyricData.Lines[curLineIndex]);

                // On the last line the second text is emptied; in both branches the mask is placed
                // on the first text.
                if (curLineIndex == tmpLyricData.Lines.Count - 1)
                {
                    lyricText1.text = curLineStr;
                    lyricText2.text = ""; //最后一行数据，第二行文本数据设为空。
                    maskImage.transform.position = lyricText1.transform.position;
                }
                else
                {
                    lyricText1.text = curLineStr;
                    lyricText2.text = TW_MusicPlayerMod.Inst.GetOneLineLyric(tmpLyricData.Lines[curLineIndex + 1]);
                    maskImage.transform.position = lyricText1.transform.position;
                }
            }
            else
            {
                lyricText.text = curLineStr;
            }

            if (curLine == null)
            {
                return;
            }

            // Before the line starts the fill is 0 and after its total time it is 1. In between,
            // finished segments add their full width share and the active segment adds a partial
            // share. For example, widths 20, 30 and 50 with the second segment starting at 400 ms
            // for 200 ms give 0.2 + 0.3 × 0.5 = 0.35 at 500 ms.
            var posInCurLine = curPositionMs - curLine.StartTime;
            if (posInCurLine <= 0)
            {
                maskImage.fillAmount = 0;
            }
            else if (posInCurLine >= curLine.TotalTime)
            {
                maskImage.fillAmount = 1;
            }
            else
            {
                var sumWidth = 0f;
                for (var i = 0; i < curLine.TimedLyrics.Count; i++)
                {
                    if (curLine.TimedLyrics[i].StartTime < posInCurLine &&
                        curLine.TimedLyrics[i].StartTime + curLine.TimedLyrics[i].TotalTime > posInCurLine)
                    {
                        sumWidth += (characterWidthList[i] * 1.0f / curLineFullWidth) *
                                    ((float)(posInCurLine - curLine.TimedLyrics[i].StartTime) /
                                     curLine.TimedLyrics[i].TotalTime);
                        break;
                    }

                    if (curLine.TimedLyrics[i].StartTime + curLine.TimedLyrics[i].TotalTime < posInCurLine)
                    {
                        sumWidth += (characterWidthList[i] * 1.0f / curLineFullWidth);
                    }
                }

                maskImage.fillAmount = sumWidth;
            }
        }

        /// <summary>
        /// Measures glyph widths with a fresh TextGenerator that uses lyricText's own settings at
        /// its current size, after invalidating its cached layout generator. Each timed segment
        /// then takes the next Lyric.Length glyph widths in sequence, which assumes one generated
        /// glyph per character.
        /// </summary>
        private void SetCurLine(TW_MusicPlayerMod.LyricLine line)
        {
            curLine = line;
            curLineStr = TW_MusicPlayerMod.Inst.GetOneLineLyric(curLine);
            lyricText.text = curLineStr;
            //计算每个字的宽度
            lyricText.cachedTextGeneratorForLayout.Invalidate();
            var setting = lyricText.GetGenerationSettings(lyricText.rectTransform.sizeDelta);
            var generator = new TextGenerator();
            generator.Populate(lyricText.text, setting);
            var chars = new List<UICharInfo>();
            generator.GetCharacters(chars);
            
            characterWidthList = new List<float>();
            curLineFullWidth = 0f;
            var charIndex = 0;
            for (var i = 0; i < curLine.TimedLyrics.Count; i++)
            {
                var words = curLine.TimedLyrics[i].Lyric.Length;
                var widthSum = 0f;
                for (var j = 0; j < words; j++)
                {
                    // Characters beyond the generated glyph list add no width, and the whole glyph
                    // string is logged.
                    if (charIndex + j >= chars.Count)
                    {
                        var str = "";
                        charIndex = 0;
                        for (; charIndex < chars.Count; charIndex++)
                        {
                            str += chars[charIndex].ToString();
                        }
                        
                        Debugger.LogError($"{lyricText.text}=数组越界 {chars.Count} -> {charIndex + j}  {curLine.TimedLyrics[i].Lyric} = {str}" );
                        
                    }
                    else
                    {
                        widthSum += chars[charIndex + j].charWidth;
                    }
                }
                
                curLineFullWidth += widthSum;
                characterWidthList.Add(widthSum);
                charIndex += words;
            }
        }
        /// <summary>
        /// The music-library and choose-song clicks open the library with no parameter.
        /// </summary>
        protected override void OnMusicLibraryClick(int arg1, object arg2)
        {
            DlgKTVMusicLibrary._ins.Open();
        }
        
        
        protected override void OnChooseSongClick(int arg1, object arg2)
        {
            DlgKTVMusicLibrary._ins.Open();
        }

        private string curLineStr = "";

        GameObject _BeginSingBtn;
        GameObject _ClearArea;

        GameObject[] _Objs;
        bool _IsExpanded = false;

        private bool _IsInit = false;
        /// <summary>
        /// The sing area gets the queue size; the begin-sing button shows only when the queue is
        /// empty and the library dialog is not open.
        /// </summary>
        private void _UpdateOrderSongInfo(object data)
        {
            var topOrderSongItem = TW_KTVMod.Inst.OrderSongInfos;
            var isActive = topOrderSongItem.Count <= 0 && !DlgKTVMusicLibrary._ins.m_OnOpen;
            _SubPanelSingArea.SetSongListInfo(topOrderSongItem.Count);
            _BeginSingBtn.SetActive(isActive);
        }


        public void SetTipsActive()
        {
            _TipObj.SetActive(true);
        }

        public void OnSwipeLeft()
        {
            _QuitClearArea();
        }
        /// <summary>
        /// Both the quit-clear click and a left swipe play "fade_in" on the animator of the clear
        /// area's parent; a right swipe plays "fade_out".
        /// </summary>
        private void _QuitClearArea()
        {
            _ClearArea.transform.parent.gameObject.GetComponent<Animator>().Play("fade_in");
        }
        public void OnSwipeRight()
        {
            _ClearArea.transform.parent.gameObject.GetComponent<Animator>().Play("fade_out");
        }

        /// <summary>
        /// Shows or hides the guide object at related index 41.
        /// </summary>
        public void ActiveGuide(bool active)
        {
            _Objs[41].gameObject.SetActive(active);
        }
        
    }
}
