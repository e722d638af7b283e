/*
 * Shows the luxury-room game table. On show it rebuilds one player item per seat from the room's
 * seat list and sets the room name, and if the game is already running it calls the game module's
 * snapshot handler. While shown, it reacts to room and table-board events: seat changes refill one
 * item, day and stage events redraw the day or night label, phase events drive a countdown and a
 * carousel hint, and deaths swap head icons. A voice-volume network message lights the microphone
 * indicators. Handlers index mPlayerItemList by seat number minus one, so SetPlayerList must build
 * it first; OnHide removes the same listeners, and game stop or Clear removes the phase timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Text;
using DG.Tweening;
using Game;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using WolfKill.Config;
using Color = UnityEngine.Color;

namespace WolfKill
{
    /// <summary>
    /// Dialog controller for the luxury game table; all UI references are bound once in OnInit,
    /// while per-show state is rebuilt in OnShow.
    /// </summary>
    public class DlgWkLuxuryGaming : DlgBase
    {
        /// <summary>
        /// Single shared instance; GetProcessTextParent checks this instance's open flag rather
        /// than the caller's.
        /// </summary>
        public static readonly DlgWkLuxuryGaming _ins = new DlgWkLuxuryGaming();

        private const string UIName = "DlgWkLuxuryGaming";

        /// <summary>
        /// Cast straight from Open's param, so a param of another type throws InvalidCastException,
        /// while null is stored as null.
        /// </summary>
        private BaseInfo baseInfo;

        /// <summary>
        /// One item per created seat slot in seat order, so seat N is at index N - 1; it is
        /// recreated in OnShow and refilled by SetPlayerList.
        /// </summary>
        private List<GameObject> mPlayerItemList = null; // 玩家信息Item容器,6、9、12人容器

        /// <summary>
        /// Only one of the three roots is filled at a time; GetAndSetListRoot picks it from the
        /// board's seat count, and SetPlayerList empties all three first.
        /// </summary>
        private Transform mListRoot6; // 玩家头像容器 6人桌
        private Transform mListRoot9; // 玩家头像容器 9人桌
        private Transform mListRoot12; // 玩家头像容器 12人桌
        /// <summary>
        /// Template cloned once per seat slot; each clone is activated after instantiation.
        /// </summary>
        private GameObject playerItem;
        private Transform recordTrans;
        private GameObject mTipsContent; // 提示语容器
        private GameObject mTimeContent; // 时间信息Content
        private UIText mTimeText; // 白天/黑夜 N
        private UIText mTipsText; // 世界阶段提示语
        private UIImage tipsBg;
        private UITimeCountDown mTipsTime; // 世界阶段倒计时
        private UICarouselText rectCarouseText;
        /// <summary>
        /// Countdown for the current phase. It is replaced whenever a phase arrives with a positive
        /// end time, and removed on game stop, on Clear, or by its own expiry callback.
        /// </summary>
        private GmTimer mTimer = null;
        /// <summary>
        /// Per-tick callback handed to the UI countdown; it is set only when the audio module
        /// accepts the current phase's parameters.
        /// </summary>
        private Action<float> m_audioAction = null;
        /// <summary>
        /// Decides whether the next DisplayPhase shows the numeric countdown.
        /// </summary>
        private bool m_isCutdownTimeVisible = false;
        /// <summary>
        /// Latest phase text, waiting for DisplayPhase.
        /// </summary>
        private string m_newPhaseShowText;
        /// <summary>
        /// OnPhaseParamInfo calls DisplayPhase only while this is false.
        /// </summary>
        private bool m_isHintDisplaying = false;
        /// <summary>
        /// Text last pushed to the carousel by DisplayPhase.
        /// </summary>
        private string m_lastPhaseShowText;

        #region UI Open  Destroy Show Hide Clear
        public override void Open(Action closeF, Transform trs, object param)
        {
            // The param is stored before the prefab loads, so it is available by the time the
            // dialog initializes.
            baseInfo = (BaseInfo)param;
            LoadPrefab(UIName, closeF, trs);
        }

        public override void OnInit(GameObject go)
        {
            base.OnInit(go);
            InitUIEvent();
            InitUIObjs();
        }

        /// <summary>
        /// Binds widgets by fixed position in the prefab's related-object array, so entries 0 to 11
        /// must keep this order in the prefab. Both info containers start hidden until a time or
        /// phase event shows them.
        /// </summary>
        void InitUIObjs()
        {
            var relatedChildPanelRoots = m_Dlg.relatedChildPanelRoots;
            recordTrans                = relatedChildPanelRoots[0].transform;
            var game                   = m_Dlg.relatedGameObject;
            mListRoot6                 = game[0].transform;
            mListRoot9                 = game[1].transform;
            mListRoot12                = game[2].transform;
            playerItem                 = game[3];
            m_Cmp["RoomName"]          = game[4].GetComponent<UIText>();
            mTipsContent               = game[5];
            mTimeContent               = game[6];
            mTipsText                  = game[7].GetComponent<UIText>();
            mTimeText                  = game[8].GetComponent<UIText>();
            tipsBg                     = game[9].GetComponent<UIImage>();
            mTipsTime                  = game[10].GetComponent<UITimeCountDown>();
            rectCarouseText            = game[11].GetComponent<UICarouselText>();
            mTimeContent.gameObject.SetActive(false);
            mTipsContent.SetActive(false);
        }

        private void InitUIEvent()
        {
            // Button id 800 is the re-enter-game button.
            SetEvent((int)WidgetType.Button, 800, OnEnterRoomBtnClick);
        }

        /// <summary>
        /// 点击重进游戏
        /// </summary>
        private void OnEnterRoomBtnClick(int a, object b)
        {
            // Asks the room module whether the current room can be joined. On success it stops the
            // luxury room before connecting to the game server; on failure it shows the returned
            // text as a toast.
            Singleton<RoomMod>.Inst.GetWKCanJoinRoom(Singleton<RoomMod>.Inst.RoomID, 0, () =>
            {
                Singleton<LuxuryGameMod>.Inst.StopLuxuryRoom();
                Singleton<NetMod>.Inst.ConnectGame();
            }, result => { CommonUIUtils.ShowToast(result); });
        }

        public override void OnShow()
        {
            // A fresh list is required here because SetPlayerList calls Clear on it and would fail
            // on null.
            mPlayerItemList = new List<GameObject>();
            Singleton<LuxuryGameMod>.Inst.RoomId = 0;
            base.OnShow();
            InitEventListener();
            SetPlayerList();
            SetRoomInfo();
            
            // Only when the state is already GAME does the snapshot handler run, so a dialog
            // opened mid-game catches up on the current game.
            if (GameState.CurrentState.State == EWKStates.GAME)
            {
                Singleton<LuxuryGameMod>.Inst.HandleGameSnapShot();
            }
        }

        /// <summary>
        /// room 信息
        /// </summary>
        private void SetRoomInfo()
        {
            var roomName = Singleton<RoomMod>.Inst.GetRoomType();
            // A null or empty room type falls back to the fixed six-player label.
            m_Cmp["RoomName"].SetText(string.IsNullOrEmpty(roomName) ? "6人狼人杀" : roomName);
        }

        /// <summary>
        /// 初始化事件监听
        /// </summary>
        private void InitEventListener()
        {
            // Every subscription here is undone in DelEventListener; showing again without a hide
            // in between would attach each handler twice.
            Events.Room.OnRoomSeatInfoChanged += OnRoomSeatInfoChanged;
            Events.Room.OnRoomGameStart       += OnRoomGameStart;
            Events.Room.OnRoomGameStop        += OnRoomGameStop;

            Events.TableBoard.OnDaysChangedLx      += OnDaysChanged;
            Events.TableBoard.OnTimeStageChangedLx += OnTimeStageChanged;
            Events.TableBoard.OnPhaseParamInfoLx   += OnPhaseParamInfo;
            Events.TableBoard.OnRoleDeathLx        += OnRoleDeath;
            Events.TableBoard.OnNoticeStageLx      += OnNoticeStage;
            // On reconnect, OpenWolfGame rebuilds the seat items and the room name.
            LE_Single<LE_Event_Mgr>.Get().AddEvent("Wolf_OnRecvConnect", OpenWolfGame);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("ShowRecordDlg", ShowRecordDlg);

            AMessageProcess.AddMessageListenerNet((int)MainId.Emotion, AgoraVolume);
        }

        /// <summary>
        /// Both calls read fresh module data, so this also serves as a full refresh after
        /// reconnecting.
        /// </summary>
        private void OpenWolfGame(object b = null)
        {
            SetPlayerList();
            SetRoomInfo();
        }
        
        /// <summary>
        /// 删除事件监听
        /// </summary>
        private void DelEventListener()
        {
            Events.Room.OnRoomSeatInfoChanged -= OnRoomSeatInfoChanged;
            Events.Room.OnRoomGameStart       -= OnRoomGameStart;
            Events.Room.OnRoomGameStop        -= OnRoomGameStop;

            Events.TableBoard.OnDaysChangedLx      -= OnDaysChanged;
            Events.TableBoard.OnTimeStageChangedLx -= OnTimeStageChanged;
            Events.TableBoard.OnPhaseParamInfoLx   -= OnPhaseParamInfo;
            Events.TableBoard.OnRoleDeathLx        -= OnRoleDeath;
            Events.TableBoard.OnNoticeStageLx      -= OnNoticeStage;

            AMessageProcess.DelMessageListenerNet((int)MainId.Emotion, AgoraVolume);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("ShowRecordDlg", ShowRecordDlg);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("Wolf_OnRecvConnect", OpenWolfGame);
        }

        /// <summary>
        /// 能量砖
        /// </summary>
        /// <param name="response"></param>
        private void AgoraVolume(NetResponse response)
        {
            // Volume messages can arrive while the dialog is closed; they are dropped then,
            // because the items may not exist.
            if (!m_OnOpen)
            {
                return;
            }
            if (GameState.CurrentState.State == EWKStates.GAME)
            {
                // In game, speaker entries are first re-keyed via PossessSeatID. For example, a
                // pair {5: 9} moves the volume data stored under 5 to key 9, overwriting any entry
                // there, and removes key 5.
                foreach (var seat in Singleton<TablePlayerMod>.Inst.PossessSeatID)
                {
                    if (AgoraManager.inst.m_SpeakersDic.ContainsKey(seat.Key))
                    {
                        Selrevio.Rtc.AudioVolumeData tempData = AgoraManager.inst.m_SpeakersDic[seat.Key];
                        if (AgoraManager.inst.m_SpeakersDic.ContainsKey(seat.Value))
                        {
                            AgoraManager.inst.m_SpeakersDic[seat.Value] = tempData;
                        }
                        else
                        {
                            AgoraManager.inst.m_SpeakersDic.TryAdd(seat.Value, tempData);
                        }
                        AgoraManager.inst.m_SpeakersDic.Remove(seat.Key);
                    }
                }
                
                foreach (var item in Singleton<LuxuryGameMod>.Inst.mSeatGameInfoDic.Values)
                {
                    int userID = item.UserID;
                    // SeatID is 1-based; a value of 0 or below is clamped to index 0.
                    int index = item.SeatID - 1;
                    if (index < 0)
                    {
                        index = 0;
                    }
                    if (userID != 0)
                    {
                        // The local user's volume is looked up under uid 0 rather than under their
                        // own uid.
                        if (userID == Selrevio.Const.Store.userData.uid)
                        {
                            if (AgoraManager.inst.GetVolumeByUid(0))
                            {
                                mPlayerItemList[index].GetComponent<GamePlayerUIData>().CheckAndActiveMic(true, AgoraManager.inst.GetVolumeValueByUid(0));
                            }
                            else
                            {
                                mPlayerItemList[index].GetComponent<GamePlayerUIData>().CheckAndActiveMic(false, 0);
                            }
                        }
                        else
                        {
                            if (AgoraManager.inst.GetVolumeByUid(userID))
                            {
                                mPlayerItemList[index].GetComponent<GamePlayerUIData>().CheckAndActiveMic(true, AgoraManager.inst.GetVolumeValueByUid(userID));
                            }
                            else
                            {
                                mPlayerItemList[index].GetComponent<GamePlayerUIData>().CheckAndActiveMic(false, 0);
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside the game, seats are taken from the room's seat list, and list position i
                // maps directly to item i.
                if (Singleton<RoomMod>.Inst.SeatInfoList == null || !m_OnOpen)
                {
                    return;
                }

                var seatInfoList = Singleton<RoomMod>.Inst.SeatInfoList;
                for (var i = 0; i < seatInfoList.Count; i++)
                {
                    var userID = seatInfoList[i].UserID;
                    if (userID != 0)
                    {
                        if (userID == Selrevio.Const.Store.userData.uid)
                        {
                            var isMicOn = AgoraManager.inst.GetVolumeByUid(0);
                            mPlayerItemList[i].GetComponent<GamePlayerUIData>()
                                .CheckAndActiveMic(isMicOn, isMicOn ? AgoraManager.inst.GetVolumeValueByUid(0) : 0);
                        }
                        else
                        {
                            var isMicOn = AgoraManager.inst.GetVolumeByUid(userID);
                            mPlayerItemList[i].GetComponent<GamePlayerUIData>()
                                .CheckAndActiveMic(isMicOn, isMicOn ? AgoraManager.inst.GetVolumeValueByUid(userID) : 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 死亡玩家
        /// </summary>
        /// <param name="seatId"></param>
        private void OnRoleDeath(int seatId)
        {
            // The seat id is not used; every seat is refreshed, so each death updates all icons.
            SetPlayerData();
        }

        /// <summary>
        /// 死亡字样
        /// </summary>
        private void SetPlayerData()
        {
            foreach (var keyValuePair in Singleton<LuxuryGameMod>.Inst.mSeatGameInfoDic)
            {
                // Seats whose index falls outside the created items are skipped. For example,
                // seatId 7 with 6 items gives index 6, which is skipped.
                int index = keyValuePair.Value.seatId - 1;
                if (mPlayerItemList.Count > 0 && index >= 0 && index < mPlayerItemList.Count)
                {
                    SetHeadIcon(mPlayerItemList[index].GetComponent<GamePlayerUIData>(), keyValuePair.Value.isDead, keyValuePair.Value);
                }
            }
        }

        /// <summary>
        /// 设置头像
        /// </summary>
        /// <param name="uiData"></param>
        /// <param name="isDead"></param>
        /// <param name="tablePlayer"></param>
        private void SetHeadIcon(GamePlayerUIData uiData, bool isDead, SeatGameInfo tablePlayer)
        {
            // Dead players get an icon chosen by death reason: skill deaths ask the skill module,
            // and vote deaths read config parameter 72. Any other reason passes an empty string
            // with the dead flag set.
            if (isDead)
            {
                string deathIcon = "";
                if (tablePlayer.DeathReason == PBDeathReasonEnum.Skill)
                {
                    deathIcon = Singleton<SkillMod>.Inst.GetDeathReasonIcon(tablePlayer);
                }
                else if (tablePlayer.DeathReason == PBDeathReasonEnum.Vote)
                {
                    deathIcon =  ConfParam.Get(72).value;
                }
                
                uiData.SetIcon(deathIcon, true);
            }
            else
            {
                uiData.SetIcon(tablePlayer.headIcon);
            }
        }
        
        /// <summary>
        /// 什么阶段
        /// </summary>
        private void OnTimeStageChanged()
        {
            SetTimeInfo();
        }

        /// <summary>
        /// 天数
        /// </summary>
        private void OnDaysChanged()
        {
            SetTimeInfo();
        }

        /// <summary>
        /// Returns the tips container only while the shared instance is open; otherwise it returns
        /// null, so callers must check for null.
        /// </summary>
        public GameObject GetProcessTextParent()
        {
            if (_ins.m_OnOpen == false)
            {
                return null;
            }

            return mTipsContent;
        }

        private void OnNoticeStage(SCNoticeStageInfo info)
        {
            long endTime = info.EndTime;

            // Stale notices are ignored. For example, with EndTime 1000 and ServerTime 1200 the
            // method returns; an EndTime of 0 or below never counts as expired.
            if (TimerManager.ServerTime > endTime && endTime > 0)
                return;

            // -1 means the notice named no role; otherwise the first role's seat is used.
            int seatId = -1;
            if (info.RoleInfo.Count > 0)
                seatId = info.RoleInfo[0].SeatID;

            var config = ConfTableTimeConfig.Get(info.Id);
            // A configured sound takes priority; only when it is empty does a type 3 stage play
            // the speaker audio for the seat.
            if (!string.IsNullOrEmpty(config.sound))
            {
                Singleton<WkAudioMod>.Inst.CheckAndPlayWkAudio(config.sound);
            }
            else
            {
                if (config.type == 3) 
                    Singleton<WkAudioMod>.Inst.PlayerSpeakAudioPlay(seatId);
            }
        }
        
        /// <summary>
        /// Converts the module's stored phase info into PhaseParamInfo and sends it down the same
        /// path as a live phase event; the repeated fields are copied into new lists with ToList.
        /// </summary>
        private void SetPhaseInfoStr()
        {
            var info = Singleton<LuxuryGameMod>.Inst.CurPhaseStrInfo;
            if (info != null)
            {
                PhaseParamInfo paramInfo = new PhaseParamInfo();

                var sDicInfo = info.Info;
                paramInfo.ActSeatID    = sDicInfo.ActSeatId;
                paramInfo.ActorName    = sDicInfo.ActorName;
                paramInfo.AimSeatID    = sDicInfo.AimSeatId;
                paramInfo.AimCamp      = sDicInfo.AimCamp;
                paramInfo.EndTime      = sDicInfo.EndTime;
                paramInfo.OutSeatIDs   = sDicInfo.OutSeatID.ToList();
                paramInfo.ActRoleName  = sDicInfo.ActorRoleName.ToList();
                paramInfo.ShowRoleName = sDicInfo.ShowRoleName.ToList();

                OnPhaseParamInfo(sDicInfo.ShowTime, sDicInfo.StrSn, paramInfo);
            }
        }

        /// <summary>
        /// A phase with no positive end time, or whose timer yields a non-positive second value,
        /// only hides the countdown and centers the text; the tips container and its text are left
        /// as they were.
        /// </summary>
        private void OnPhaseParamInfo(int showTime, int strSN, PhaseParamInfo paramInfo)
        {
            long endTime = paramInfo.EndTime;
            if (endTime > 0)
            {
                // The old timer is removed before a new one is created, so at most one phase timer
                // runs; its expiry callback also removes itself and clears the field.
                TimerManager.Instance.RemoveTimer(mTimer);
                (var item1, var item2) = Singleton<RoomMod>.Inst.CreateTimerByTimeStampUseServerTime(false, endTime, () =>
                {
                    TimerManager.Instance.RemoveTimer(mTimer);
                    mTimer = null;
                });
                mTimer = item1;
                if (item2 > 0)
                {
                    if (showTime == 1)
                    {
                        m_isCutdownTimeVisible = true;
                        // Cleared first so a previous phase's audio callback is not carried into a
                        // phase that the audio module rejects.
                        m_audioAction = null;
                        if (Singleton<WkAudioMod>.Inst.CheckParamIfPlayAudio(strSN, paramInfo))
                        {
                            m_audioAction = Singleton<WkAudioMod>.Inst.CheckCountDownAudioAction;
                        }
                    }
                    else
                    {
                        m_isCutdownTimeVisible = false;
                        mTipsTime.gameObject.SetActive(false);
                        mTipsText.alignment = TextAnchor.MiddleCenter;
                    }
                    // The hint container is shown and the text is built only when the timer
                    // reports a positive value.
                    mTipsContent.SetActive(true);
                    string showStr = WkStrHelper.GetStrDictionary(strSN, paramInfo);
                    m_newPhaseShowText = showStr;
                    if (!m_isHintDisplaying)
                    {
                        DisplayPhase();
                    }
                }
                else
                {
                    m_isCutdownTimeVisible = false;
                    mTipsTime.gameObject.SetActive(false);
                    mTipsText.alignment = TextAnchor.MiddleCenter;
                }
            }
            else
            {
                m_isCutdownTimeVisible = false;
                mTipsTime.gameObject.SetActive(false);
                mTipsText.alignment = TextAnchor.MiddleCenter;
            }
        }

        private void DisplayPhase()
        {
            // The countdown appears only if the phase asked for it and the timer still exists. It
            // starts from the timer's remaining time, re-centers the text when it ends, and calls
            // m_audioAction on each tick.
            if (m_isCutdownTimeVisible && mTimer != null)
            {
                mTipsTime.gameObject.SetActive(true);
                mTipsTime.SetTimer(mTimer.GetLeaveTimee(), () =>
                {
                    mTipsText.alignment = TextAnchor.MiddleCenter;
                }, m_audioAction);
            }
            else
            {
                mTipsTime.gameObject.SetActive(false);
            }
            rectCarouseText.SetTextStr(m_newPhaseShowText);
            m_lastPhaseShowText = m_newPhaseShowText;
            mTipsText.alignment = TextAnchor.MiddleCenter;
        }

        /// <summary>
        /// 设置时间信息
        /// </summary>
        private void SetTimeInfo()
        {
            // 具体信息
            int days = Singleton<LuxuryGameMod>.Inst.Days;
            var timeStage = Singleton<LuxuryGameMod>.Inst.TimeStage;
            var isDay = timeStage == PBTimeStageEnum.Day;
            var isNight = timeStage == PBTimeStageEnum.Night;
            if (isDay || isNight)
            {
                mTimeContent.SetActive(true);
                mTimeText.gameObject.SetActive(true);
                switch (timeStage)
                {
                    case PBTimeStageEnum.Night: // 夜
                        mTimeText.text = string.Format(WkStrHelper.GetSafeStr(10190037), days);
                        mTimeText.color = new Color32(254, 233, 199, 255);
                        tipsBg.SetSprite("gameRoomTimeBg_night");
                        break;
                    case PBTimeStageEnum.Day: // 白天
                        mTimeText.text = string.Format(WkStrHelper.GetSafeStr(10190036), days);
                        tipsBg.SetSprite("gameRoomTimeBg_day");
                        mTimeText.color = new Color32(199, 244, 254, 255);

                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else if (timeStage == PBTimeStageEnum.Heart)
            {
                mTimeContent.SetActive(true);
                mTimeText.gameObject.SetActive(true);
                mTimeText.text = string.Format(WkStrHelper.GetSafeStr(10160200));
            }
        }

        /// <summary>
        /// The record root is activated before the record dialog opens inside it.
        /// </summary>
        private void ShowRecordDlg(object b = null)
        {
            recordTrans.gameObject.SetActive(true);
            DlgWKLxRecord._ins.Open(null, recordTrans);
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void OnHide(int Code)
        {
            // The base hide runs first, then the listeners are detached, so no table events reach
            // a hidden dialog.
            base.OnHide(Code);
            DelEventListener();
        }

        /// <summary>
        /// 狼游戏开始
        /// </summary>
        private void OnRoomGameStart()
        {
            // Clears the speaking flag on every seat item when a game begins.
            foreach (var playerItem in mPlayerItemList)
            {
                playerItem.GetComponent<GamePlayerUIData>().SetSpeak(false);
            }
        }

        /// <summary>
        /// 狼游戏结束
        /// </summary>
        private void OnRoomGameStop()
        {
            // Hides the record, time and tips areas and drops the phase timer. It then redraws
            // head icons from the final seat data and closes the record dialog.
            recordTrans.gameObject.SetActive(false);
            mTimeContent.gameObject.SetActive(false);
            mTipsContent.SetActive(false);
            if (mTimer != null)
            {
                TimerManager.Instance.RemoveTimer(mTimer);
                mTimer = null;
            }
            SetPlayerData();

            DlgWKLxRecord._ins.Close();
        }

        /// <summary>
        /// 玩家进入房间
        /// </summary>
        private void OnRoomSeatInfoChanged(int seatId, SeatInfo _info)
        {
            // seatId is 1-based and indexes the item list directly; a null info is ignored and
            // leaves the item unchanged.
            if (_info != null)
            {
                mPlayerItemList[seatId - 1].GetComponent<GamePlayerUIData>().SetData_Ready(_info);
            }
        }

        /// <summary>
        /// 当 GameObject 被 Destroy 销毁前
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// 当 GameObject Active = false -> Hide
        /// 清数据，清状态
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            // Only the references are dropped here; the item objects are removed from the roots on
            // the next SetPlayerList.
            mPlayerItemList?.Clear();
            
            if (mTimer != null)
            {
                TimerManager.Instance.RemoveTimer(mTimer);
                mTimer = null;
            }
        }
        #endregion
        
        /// <summary>
        /// 获取玩家存放的容器（6人或是9人桌）
        /// </summary>
        /// <param name="count">生成的数量</param>
        private Transform GetAndSetListRoot(out int count)
        {
            var tableBoardId = Singleton<RoomMod>.Inst.RoomTableBoardId;
            var config = ConfTableBoardBase.Get(tableBoardId);
            if (config == null)
            {
                Debugger.LogError("板子ID错误" + tableBoardId);
                count = 6;
                return mListRoot6;
            }
            
            var seatCount = config.number;
            switch (seatCount)
            {
                case 4:
                    count = seatCount;
                    return mListRoot6;

                case 6:
                    count = seatCount;
                    return mListRoot6;

                case 9:
                    count = seatCount + 3;
                    return mListRoot9;
                
                case 12 :
                    count = 12;
                    return mListRoot12;

                case 10:
                    count = 12;
                    return mListRoot9;

                default:
                    Debugger.LogError("桌人数错误：" + seatCount);
                    count = 6;
                    return mListRoot6;
            }
        }

        /// <summary>
        /// 设置玩家列表
        /// </summary>
        private void SetPlayerList()
        {
            // Old items are dropped from the list and from all three roots before the new ones are
            // built; a null seat list leaves the list empty.
            mPlayerItemList.Clear();
            Utils.ClearChild(mListRoot6);
            Utils.ClearChild(mListRoot9);
            Utils.ClearChild(mListRoot12);
            var seatInfoList = Singleton<RoomMod>.Inst.SeatInfoList;
            if(seatInfoList == null)
            {
                Debugger.LogError("==========SetPlayerList()==========座位列表为空=========");
                return;
            }

            var trans = GetAndSetListRoot(out var needCreate);

            for (int i = 0; i < needCreate; i++)
            {
                GameObject itemListObj = GameObject.Instantiate(playerItem, trans);
                itemListObj.SetActive(true);
                // Slots beyond the seat list are filled with null data. For example, a 9-seat
                // board with 9 seats creates 12 items, and the last 3 get null.
                if (seatInfoList.Count > i)
                {
                    itemListObj.GetComponent<GamePlayerUIData>().SetData_Ready(seatInfoList[i]);
                }
                else
                {
                    itemListObj.GetComponent<GamePlayerUIData>().SetData_Ready(null);
                }

                mPlayerItemList.Add(itemListObj);
            }
        }
    }
}
