/*
 * Manages the local player's voice chat at the game table through AgoraManager. It joins the
 * normal channel and a side channel, chooses whose remote audio is heard, opens or closes the
 * local microphone, and reports speaking activity to the server. Table and server events set the
 * SelfOpenMicing state. Its setter raises OnReadySpeak, whose handler turns that state into
 * SelfCanOpenMic, and that setter goes through CheckLocalAudioOpen and MuteLocalAudio to mute or
 * unmute both channels. Turn timers end the player's own speech at the server's end time. A volume
 * callback sets flags that timers turn into activity and speak-time reports; Init must run first
 * and Dispose undoes it.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf.Collections;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio;
using Selrevio.Const;
using Selrevio.Rtc;
using Common;
using Google.Protobuf;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// A singleton-style module that keeps all voice state for the local player. Other modules
    /// change it through its public setters and the event and message listeners registered in
    /// AddEvent.
    /// </summary>
    public class WolfKillAgoraMod : ModuleBase<WolfKillAgoraMod>
    {
        /// <summary>
        /// The last normal channel name and token received on connect. IntoOtherMainSpeakChannel
        /// uses them to rejoin when it leaves a side channel. Clear resets both to empty.
        /// </summary>
        public string NormalChannelName;
        public string NormalChannelToken;

        /// <summary>
        /// Backing value for SelfOpenMicing. Values outside the commented 0 to 3 range are also
        /// stored: 4 whenever the side channel allows speaking, and -1 or -2 after leaving a side
        /// channel.
        /// </summary>
        private int _selfOpenMicing = 0;

        // 0：自己被关闭发言功能，不能上麦
        // 1：自己正在发言中，可上麦
        // 2：自己待发言中，可上麦
        // 3：副频道开始发言，可上麦
        private bool _selfCanOpenMic = false;

        /// <summary>
        /// Every assignment, even one that keeps the old value, raises SeverOpenMic and then
        /// OnReadySpeak. That second event makes OnReadySpeak re-evaluate the microphone, so
        /// setting this property is how the mic gets opened or closed.
        /// </summary>
        public int SelfOpenMicing
        {
            get => _selfOpenMicing;
            set
            {
                // While the side channel allows speaking, any assigned value is stored as 4. For
                // example, SelfOpenMicing = 1 stores 4. The event below still receives the
                // assigned value, so it gets true for 1 and false for 4.
                if (_channelExCanSpeak)
                {
                    _selfOpenMicing = 4;
                }
                else
                {
                    _selfOpenMicing = value;
                }

                Events.WkAgora.SeverOpenMic.SafeInvoke(value == 1);
                Events.TableBoard.OnReadySpeak.SafeInvoke();
            }
        }

        /// <summary>
        /// Whether the local mic should be live. Every assignment re-applies mute to the main
        /// stream and, if a side channel is set, to the side stream, even when the value is
        /// unchanged.
        /// </summary>
        public bool SelfCanOpenMic
        {
            get => _selfCanOpenMic;
            set
            {
                _selfCanOpenMic = value;
                CheckLocalAudioOpen();
            }
        }

        /// <summary>
        /// _timer ends the player's own turn. _skipMic is a 5-second one-shot started at turn start
        /// and used to detect early endings. _activeCheckTimer repeats every 60 seconds.
        /// _speakTimer repeats every 5 seconds while unmuted in a game.
        /// </summary>
        GmTimer _timer;
        GmTimer _skipMic;
        GmTimer _activeCheckTimer;
        GmTimer _speakTimer;
        /// <summary>
        /// Flags raised by OnRecvAgoraVolume when uid 0 shows up among speakers. UpdateTime
        /// consumes isUploadActive outside games, and CheckSendSpeak consumes isUploadSpeak during
        /// games. Each is reset when consumed, so one report or count covers a whole interval.
        /// </summary>
        bool isUploadActive = false;
        bool isUploadSpeak = false;
        /// <summary>
        /// speakNum counts 5-second intervals in which voice was flagged. lastSpeakTime is the
        /// server time of the last in-game unmute. SendSpeakTime reports both and then resets them.
        /// </summary>
        int speakNum = 0;
        double lastSpeakTime = 0;

        /// <summary>
        /// The turn kind (normal or last words) recorded when the player's own turn starts.
        /// OnClickEndSpeakBtn passes it on in OnEndOfSpeech.
        /// </summary>
        private PBSpeakTypeEnum _nowSpeakType;
        private int _nowSpeakSeat;

        /// <summary>
        /// Values of the add-time card, set by SetAddTimeValue or from a successful
        /// SCIncrTimeResponse for this player.
        /// </summary>
        public int CostType;
        public int CostNum;
        public int TimeCardCount;
        public int IncrTimes;

        public bool ClosePopUp; // 下次不再提醒弹框是否勾选

        /// <summary>
        /// Order matters: recording and the volume interval are set up first, then the 60-second
        /// activity timer, and then the listeners that feed it.
        /// </summary>
        public override void Init()
        {
            base.Init();
            RALBETOR_Common.InitRecord();
            AgoraManager.inst.SetVolumeInterval(300);
            CreateActiveTimer();
            AddEvent();
        }

        /// <summary>
        /// Every subscription here has a matching removal in ClearEvent, so any listener added here
        /// must also be removed there. The join-success listener uses AMessageProcess or
        /// AMessageEvent depending on AppConst.IsImport, and ClearEvent makes the same choice.
        /// </summary>
        public void AddEvent()
        {
            Events.WkAgora.ScOnConnect += OnIntoNormalChannel;
            Events.TableBoard.OnSpeakAgoraNotice += OnSpeakNotice;
            Events.TableBoard.OnLastWordAgoraNotice += OnLastWordNotice;
            Events.Net.OnDisconnected += OnDisconnected;
            Events.TableBoard.OnReadySpeak += OnReadySpeak;
            Events.TableBoard.OnNoticeStage += OnNoticeStage;
            Events.TableBoard.OnSnapDataChanged += OnSnapDatgaStartGame;
            Events.TableBoard.OnSpeakStartTotalAgoraNotice += OnSpeakStartTotalNotice;
            Events.TableBoard.OnSpeakEndTotalAgoraNotice += OnSpeakEndTotalNotice;

            if (AppConst.IsImport)
            {
                AMessageProcess.AddMessageListenerStr(1, OnJoinChannelSuccess);
            }
            else
            {
                AMessageEvent.AddMessageListenerStr(1, OnJoinChannelSuccess);
            }

            MsgHandler.RegisterListener(MsgId.ScincrTimeResponse, OnScincrTimeResponse);
            MsgHandler.RegisterListener(MsgId.ScspeakStartResp, OnScSpeakStart);
            MsgHandler.RegisterListener(MsgId.ScplayerAnim,OnScplayerAnim);
            MsgHandler.RegisterListener(MsgId.ScincrSpeakTimeResponse,OnScincrSpeakTimeResponse);

            LE_Single<LE_Event_Mgr>.Get().AddEvent("OnFocusOn", DoOnApplicationQuit);
            AMessageProcess.AddMessageListenerNet(-1000, OnRecvAgoraVolume);
        }

        /// <summary>
        /// Removes any existing activity timer before creating a new one, so repeated calls never
        /// leave two 60-second timers running.
        /// </summary>
        private void CreateActiveTimer()
        {
            TimerManager.Instance.RemoveTimer(_activeCheckTimer);
            _activeCheckTimer = null;
            _activeCheckTimer = TimerManager.Instance.CreateTimer(TimerType.CalRealTime, true, 60, UpdateTime);
        }

        /// <summary>
        /// Runs every 60 seconds. Outside a game it sends one activity report if voice was flagged
        /// since the last run, then clears the flag. Inside a game the flag is left untouched.
        /// </summary>
        void UpdateTime()
        {
            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                if (isUploadActive)
                {
                    isUploadActive = false;
                    UploadActive();
                }
            }
        }

        /// <summary>
        /// Clear runs before ClearEvent, so channels and timers are torn down while the listeners
        /// are still attached.
        /// </summary>
        public override void Dispose()
        {
            Clear();
            ClearEvent();
            base.Dispose();
        }

        public void ClearEvent()
        {
            Events.WkAgora.ScOnConnect -= OnIntoNormalChannel;
            Events.TableBoard.OnSpeakAgoraNotice -= OnSpeakNotice;
            Events.TableBoard.OnSpeakStartTotalAgoraNotice -= OnSpeakStartTotalNotice;
            Events.TableBoard.OnSpeakEndTotalAgoraNotice -= OnSpeakEndTotalNotice;
            Events.TableBoard.OnLastWordAgoraNotice -= OnLastWordNotice;
            Events.Net.OnDisconnected -= OnDisconnected;
            Events.TableBoard.OnReadySpeak -= OnReadySpeak;
            Events.TableBoard.OnNoticeStage -= OnNoticeStage;
            Events.TableBoard.OnSnapDataChanged -= OnSnapDatgaStartGame;

            if (AppConst.IsImport)
            {
                AMessageProcess.DelMessageListenerStr(1, OnJoinChannelSuccess);
            }
            else
            {
                AMessageEvent.DelMessageListenerStr(1, OnJoinChannelSuccess);
            }

            MsgHandler.UnRegisterListener(MsgId.ScincrTimeResponse, OnScincrTimeResponse);
            MsgHandler.UnRegisterListener(MsgId.ScspeakStartResp, OnScSpeakStart);
            MsgHandler.UnRegisterListener(MsgId.ScplayerAnim,OnScplayerAnim);
            MsgHandler.UnRegisterListener(MsgId.ScincrSpeakTimeResponse,OnScincrSpeakTimeResponse);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("OnFocusOn", DoOnApplicationQuit);
            AMessageProcess.DelMessageListenerNet(-1000, OnRecvAgoraVolume);
        }

        /// <summary>
        /// Handler for the "OnFocusOn" event. The argument goes through Convert.ToInt32, so null
        /// counts as 0. It only acts during a game. It tells the server Back = true for 0 and false
        /// otherwise, then adjusts which remote streams can be heard.
        /// </summary>
        public void DoOnApplicationQuit(object o)
        {
            // 排位匹配和排位练习无需操作
            if (Singleton<RoomMod>.Inst.RoomTableBoardId == 64 ||
                Singleton<RoomMod>.Inst.RoomTableBoardId == 72)
            {
                return;
            }

            int obj = Convert.ToInt32(o);
            if (GameState.CurrentState.State == EWKStates.GAME)
            {
                CSOnBackGround req = new CSOnBackGround()
                {
                    Back = obj == 0
                };
                Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsonBackGround, req.ToByteArray());
                // For 0, all remote audio is unmuted. OnRecvAgoraVolume then runs with null, which
                // it does not read, so uids that are not known players are muted again.
                if (obj == 0)
                {
                    AgoraManager.inst.MuteAllRemoteAudioStreams(false);
                    OnRecvAgoraVolume(null);
                }
                else
                {
                    // For any other value, remote audio is muted unless the player is the current
                    // speaker. ListenToSeatIdMic then mutes everyone and unmutes only the speaker.
                    // For example, with NowSpeakSeat -1 no seat matches, so all remote audio stays
                    // muted.
                    if (NowSpeakSeat != Singleton<RoomMod>.Inst.MySelfSeatInfo.SeatID)
                    {
                        AgoraManager.inst.MuteAllRemoteAudioStreams(true);
                    }

                    ListenToSeatIdMic(NowSpeakSeat);
                }
            }
        }

        /// <summary>
        /// The single path that mutes or unmutes the main local stream. DealSpeakTime and
        /// DealRecord run before and after IsOnMuteSpeak is updated. DealSpeakTime reads the
        /// previous value, so a report is sent only on a real unmuted-to-muted change.
        /// </summary>
        public void MuteLocalAudio(bool isMute)
        {
            DealSpeakTime(isMute);
            IsOnMuteSpeak = isMute;
            AgoraManager.inst.MuteLocalAudioStream(isMute, true);
            if (CheckRecord())
            {
                DealRecord(isMute);
            }
        }

        /// <summary>
        /// Recording runs only in a game, with room info loaded and an app version of at least 522.
        /// </summary>
        bool CheckRecord()
        {
            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                return false;
            }

            if (Singleton<RoomMod>.Inst.RoomInfo == null)
            {
                return false;
            }

            if (Common.CommonUtils.GetAppVersion() < 522)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unmuting starts a recording. Muting stops it and sends room and seat data only if the
        /// previous state was unmuted. Because IsOnMute starts true, a mute before any unmute stops
        /// nothing.
        /// </summary>
        void DealRecord(bool isMute)
        {
            if (!isMute)
            {
                RALBETOR_Common.StartRecord();
            }
            else
            {
                if (IsOnMute == false) //Mute后处理
                {
                    RALBETOR_Common.StopRecord(Singleton<RoomMod>.Inst.RoomInfo.Cid, Singleton<RoomMod>.Inst.MySelfSeatInfo.SeatID, Singleton<RoomMod>.Inst.RoomID, Singleton<TableBoardMod>.Inst.GameId, "");
                }
            }

            IsOnMute = isMute;
        }

        /// <summary>
        /// Only acts during a game. Muting stops the 5-second counter and reports time only on a
        /// transition from unmuted. Unmuting notifies the server, restarts the counter from zero
        /// and stamps lastSpeakTime.
        /// </summary>
        void DealSpeakTime(bool isMute)
        {
            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                return;
            }

            if (isMute)
            {
                RemoveSpeakTimer();
                if (IsOnMuteSpeak == false)
                {
                    SendSpeakTime();
                }
            }
            else
            {
                SCGameOpenMic req = new SCGameOpenMic();
                Singleton<WebSocketManager>.Inst.Send((int)MsgId.ScgameOpenMic, req.ToByteArray());
                CreateSpeakTimer();
                lastSpeakTime = TimerManager.ServerTime;
            }
        }

        void SendSpeakTime()
        {
            // ServerTime is treated as milliseconds. For example, 125400 minus 100000 is 25400 ms,
            // which becomes 25.4 and rounds to 25 seconds. EffectiveTime counts 5 seconds per
            // flagged interval, so speakNum 3 gives 15.
            int actualTime = Mathf.RoundToInt((float)((TimerManager.ServerTime - lastSpeakTime) / 1000));
            CSWWReportOpenVoice csSpeakTime = new CSWWReportOpenVoice()
            {
                EffectiveTime = speakNum * 5f,
                TotalTime = actualTime
            };
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CswwreportOpenVoice, csSpeakTime.ToByteArray());
            speakNum = 0;
            lastSpeakTime = 0;
        }

        /// <summary>
        /// Resets speakNum and starts a repeating 5-second timer. Any earlier speak timer is
        /// removed first, so only one counter runs at a time.
        /// </summary>
        void CreateSpeakTimer()
        {
            RemoveSpeakTimer();
            speakNum = 0;
            _speakTimer = TimerManager.Instance.CreateTimer(TimerType.CalRealTime, true, 5f, () =>
            {
                CheckSendSpeak();
            });
        }

        /// <summary>
        /// Counts at most one interval per tick, no matter how many volume callbacks set the flag
        /// in between.
        /// </summary>
        void CheckSendSpeak()
        {
            if (isUploadSpeak == true)
            {
                isUploadSpeak = false;
                speakNum++;
            }
        }

        void RemoveSpeakTimer()
        {
            if (_speakTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_speakTimer);
                _speakTimer = null;
            }
        }

        /// <summary>
        /// Runs when snapshot data changes. It mutes all remote audio and forgets the side-channel
        /// name, token and speak permission without leaving that channel.
        /// </summary>
        public void OnSnapDatgaStartGame()
        {
            //关闭频道内远端声音
            IntoGameCloseAllRemote();
            ClearChannelExData();
        }

        public void IntoGameCloseAllRemote()
        {
            AgoraManager.inst.MuteAllRemoteAudioStreams(true);
        }

        public void LeaveGameOpenAllRemote()
        {
            //开启频道内远端声音
            AgoraManager.inst.MuteAllRemoteAudioStreams(false);
        }

        /// <summary>
        /// Stores the channel name and token before joining, so IntoOtherMainSpeakChannel can
        /// rejoin later.
        /// </summary>
        private void OnIntoNormalChannel(string channelName, string token)
        {
            NormalChannelName = channelName;
            NormalChannelToken = token;
            Debugger.Log("Agora ChannelNam：" + NormalChannelName);
            AddRoomChannel(NormalChannelName, NormalChannelToken);
        }

        /// <summary>
        /// Setting 0 also raises OnReadySpeak, which closes the mic.
        /// </summary>
        private void OnDisconnected()
        {
            SelfOpenMicing = 0;
        }

        /// <summary>
        /// Remote audio is unmuted for every client. Only a seated, non-audience player moves to
        /// state 2; a missing self or an audience member stops before that.
        /// </summary>
        private void OnSpeakStartTotalNotice()
        {
            AgoraManager.inst.MuteAllRemoteAudioStreams(false);
            var self = Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self == null || self.IsAudience())
            {
                return;
            }
            SelfOpenMicing = 2;
        }

        private void OnSpeakEndTotalNotice()
        {
            SelfOpenMicing = 0;
            AgoraManager.inst.MuteAllRemoteAudioStreams(true);
        }

        /// <summary>
        /// In luxury games only the current speaker is tracked and heard, through LuxuryGameMod.
        /// Otherwise a seat mismatch between RoomMod and TablePlayerMod is reported as an exception
        /// event, and processing continues.
        /// </summary>
        private void OnSpeakNotice(int seatId, long endTime)
        {
            if (WolfKillGame.Instance.IsLuxury)
            {
                NowSpeakSeat = seatId;
                ListenToSeatIdMicLx(seatId);
                return;
            }
            TablePlayer self = Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self != null && Singleton<RoomMod>.Inst.MySelfSeatInfo != null &&
                Singleton<RoomMod>.Inst.MySelfSeatInfo.SeatID == seatId && self.SeatID != seatId)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException",
                    $"OnSpeakNotice2 err= PlayerUid:{Singleton<TablePlayerMod>.Inst.SelfUID} seatId:{seatId} RoomSeatId:{Singleton<RoomMod>.Inst.MySelfSeatInfo.SeatID} IsAudience:{Singleton<RoomMod>.Inst.MySelfSeatInfo.isAudience} selfSeatId:{self.SeatID}");
            }

            // If self is null, the comparison is false, so the else branch sets state 0.
            if (self?.SeatID == seatId)
            {
                long RealTime = TimerManager.ServerTime;
                // The remaining turn length in whole seconds, truncated. For example, an endTime
                // of 1,060,000 at server time 1,000,500 gives 59 seconds, after which the timer
                // ends the turn.
                long playTime = (endTime - RealTime) / 1000;
                SelfOpenMicing = 1;
                // Must follow the state change. If the side channel can speak and the mic is open,
                // it closes the mic and raises OnReadySpeak again.
                OnSpeakHandleSelfSpeakStatus();
                _nowSpeakType = PBSpeakTypeEnum.SpeakTypeNormal;
                _timer = TimerManager.Instance.CreateTimer(TimerType.CalRealTime, false, playTime, () =>
                {
                    OnClickEndSpeakBtn();
                });
                // Cleared so that CheckBlackAgora sends a speak-start request once voice is heard
                // during this turn, until the server's response sets it back.
                _hasGetSpeakStartReq = false;
                //检查发言是否顺畅
                _skipMic = TimerManager.Instance.CreateTimer(TimerType.CalRealTime, false, 5, () =>
                {
                    TimerManager.Instance.RemoveTimer(_skipMic);
                    _skipMic = null;
                });
            }
            else
            {
                SelfOpenMicing = 0;
            }

            // The speaker seat is set and the speaker's audio opened for every client, including
            // the speaker.
            NowSpeakSeat = seatId;
            ListenToSeatIdMic(seatId);
        }

        /// <summary>
        /// Same flow as OnSpeakNotice but marks the turn as last words. It does not call
        /// OnSpeakHandleSelfSpeakStatus. The uid argument is not used.
        /// </summary>
        private void OnLastWordNotice(int seatId, int uid, long endTime)
        {
            if (WolfKillGame.Instance.IsLuxury)
            {
                NowSpeakSeat = seatId;
                ListenToSeatIdMicLx(seatId);
                return;
            }
            TablePlayer self = Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self != null && Singleton<RoomMod>.Inst.MySelfSeatInfo != null &&
                Singleton<RoomMod>.Inst.MySelfSeatInfo.SeatID == seatId && self.SeatID != seatId)
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException",
                    $"OnLastWordNotice2 err== PlayerUid:{Singleton<TablePlayerMod>.Inst.SelfUID} seatId:{seatId} RoomSeatId:{Singleton<RoomMod>.Inst.MySelfSeatInfo.SeatID} IsAudience:{Singleton<RoomMod>.Inst.MySelfSeatInfo.isAudience} selfSeatId:{self.SeatID}");
            }

            if (self?.SeatID == seatId)
            {
                long RealTime = TimerManager.ServerTime;
                long playTime = (endTime - RealTime) / 1000;
                SelfOpenMicing = 1;
                _nowSpeakType = PBSpeakTypeEnum.SpeakTypeLastWord;
                _timer = TimerManager.Instance.CreateTimer(TimerType.CalRealTime, false, playTime, () =>
                {
                    OnClickEndSpeakBtn();
                });
                _hasGetSpeakStartReq = false;
                //检查发言是否顺畅
                _skipMic = TimerManager.Instance.CreateTimer(TimerType.CalRealTime, false, 5, () =>
                {
                    TimerManager.Instance.RemoveTimer(_skipMic);
                    _skipMic = null;
                });
            }
            else
            {
                SelfOpenMicing = 0;
            }

            NowSpeakSeat = seatId;
            ListenToSeatIdMic(seatId);
        }

        /// <summary>
        /// Ends the player's own turn, from the button or the end timer. It stops the timers, shows
        /// a toast if within the first 5 seconds, raises end-of-speech events with the own seat or
        /// -1, then resets state to 0 and the speaker to -1.
        /// </summary>
        public void OnClickEndSpeakBtn()
        {
            if (_timer != null)
            {
                TimerManager.Instance.RemoveTimer(_timer);
                _timer = null;
            }

            if (_skipMic != null)
            {
                CommonUIUtils.ShowToast(10190042);
                TimerManager.Instance.RemoveTimer(_skipMic);
                _skipMic = null;
            }

            Events.TableBoard.OnEndOfSpeech.SafeInvoke(_nowSpeakType);
            Events.TableBoard.OnOtherSpeechEnd.SafeInvoke(Singleton<TablePlayerMod>.Inst.GetSelf()?.SeatID ?? -1);
            SelfOpenMicing = 0;
            NowSpeakSeat = -1;
        }

        /// <summary>
        /// A server-driven end. Unlike OnClickEndSpeakBtn, it leaves _skipMic running, raises no
        /// end-of-speech events and mutes all remote audio. The state is reset only when the ended
        /// seat is the player's own.
        /// </summary>
        public void ServerEndSpeakStatus(int seatId)
        {
            if (_timer != null)
            {
                TimerManager.Instance.RemoveTimer(_timer);
                _timer = null;
            }

            var self = Singleton<TablePlayerMod>.Inst.GetSelf();
            if (self?.SeatID == seatId)
            {
                SelfOpenMicing = 0;
            }

            NowSpeakSeat = -1;
            EndSpeakToCloseAllMic();
        }

        /// <summary>
        /// Also stops the 60-second activity timer. Callers that still need activity reports must
        /// call CreateActiveTimer again.
        /// </summary>
        void RemoveAllTimer()
        {
            if (_timer != null)
            {
                TimerManager.Instance.RemoveTimer(_timer);
                _timer = null;
            }
            if (_skipMic != null)
            {
                TimerManager.Instance.RemoveTimer(_skipMic);
                _skipMic = null;
            }
            if (_activeCheckTimer != null)
            {
                TimerManager.Instance.RemoveTimer(_activeCheckTimer);
                _activeCheckTimer = null;
            }
            RemoveSpeakTimer();
        }

        /// <summary>
        /// Entering joins the given channel, unmutes remote audio, and sets state 3 if the player
        /// may speak, else 0. Leaving rejoins the stored normal channel and sets -2, or sets -1
        /// when no normal channel name is known. In both cases OnIntoWolfChannel is raised.
        /// </summary>
        public void IntoOtherMainSpeakChannel(bool into, string channelName, string token, List<int> seats, bool canSpeak)
        {
            if (into)
            {
                AddRoomChannel(channelName, token);
                AgoraManager.inst.MuteAllRemoteAudioStreams(false);
                if (canSpeak)
                {
                    SelfOpenMicing = 3;
                }
                else
                {
                    SelfOpenMicing = 0;
                }
                if (AppConst.IsImport)
                {
                    AgoraManager.inst.CheckPermissions();
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(NormalChannelName))
                {
                    OnIntoNormalChannel(NormalChannelName, NormalChannelToken);
                    SelfOpenMicing = -2;
                }
                else
                {
                    SelfOpenMicing = -1;
                }
            }

            Events.WkAgora.OnIntoWolfChannel.SafeInvoke(into, seats);
        }

        /// <summary>
        /// 重链快照消息处理频道发言状态
        /// </summary>
        public void HandleWolfChannelOnSnapData(List<SCSpeechChannel> channels)
        {
            // Replays each snapshot channel through TableBoardMod after a reconnect, in list
            // order.
            for (int i = 0; i < channels.Count; i++)
            {
                SCSpeechChannel channel = channels[i];
                // 重链的快照消息数据 
                Singleton<TableBoardMod>.Inst.OnScspeechChannel(channel);
            }
        }

        void AddRoomChannel(string channelName, string token)
        {
            AgoraManager.inst.JoinChannel(channelName, token, "");
        }

        /// <summary>
        /// A closed mic means mute on both streams. The side stream is touched only while
        /// ChannelExName is set.
        /// </summary>
        public void CheckLocalAudioOpen()
        {
            bool mute = !_selfCanOpenMic;
            MuteLocalAudio(mute);
            if (!string.IsNullOrEmpty(ChannelExName))
            {
                AgoraManager.inst.MuteSubLocalAudioStream(ChannelExName, mute, 0);
            }
        }

        /// <summary>
        /// Leaves the main channel and stops every timer, the activity timer included, so Init or
        /// CreateActiveTimer is needed before activity reports resume.
        /// </summary>
        public override void Clear()
        {
            AgoraManager.inst.LeaveChannel();
            NormalChannelName = string.Empty;
            NormalChannelToken = string.Empty;
            RemoveAllTimer();
            base.Clear();
        }

        /// <summary>
        /// Starts true, so no speak-start request is sent before the player's first turn. It is set
        /// false at turn start and true when SCSpeakStartResp arrives.
        /// </summary>
        private bool _hasGetSpeakStartReq = true;

        void OnScSpeakStart(object obj)
        {
            if (obj is SCSpeakStartResp scResp)
            {
                Debug.Log("XXXXGetSpeakStart");
                _hasGetSpeakStartReq = true;
            }
        }

        public void SendScSpeakStart()
        {
            Debug.Log("XXXXSendSpeakStart");

            CSSpeakStartReq request = new CSSpeakStartReq();
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsspeakStartReq, request.ToByteArray());
        }

        /// <summary>
        /// Called after every volume update. It repeats the request on each update while uid 0 has
        /// volume and no response has arrived.
        /// </summary>
        private void CheckBlackAgora()
        {
            if (AgoraManager.inst.GetVolumeByUid(0) && !_hasGetSpeakStartReq)
            {
                SendScSpeakStart();
            }
        }

        /// <summary>
        /// Both start as muted. IsOnMute follows recording and IsOnMuteSpeak follows speak-time
        /// reporting, so the first unmute starts both without sending a stop or a report.
        /// </summary>
        private bool IsOnMute = true;
        private bool IsOnMuteSpeak = true;

        /// <summary>
        /// Mutes everyone, then unmutes only the player in the seat. A seat with no player leaves
        /// all remote audio muted.
        /// </summary>
        private void ListenToSeatIdMic(int seatId)
        {
            AgoraManager.inst.MuteAllRemoteAudioStreams(true);
            TablePlayer player = Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(seatId);
            if (player != null)
            {
                AgoraManager.inst.MuteRemoteAudioByUid(player.PlayerUID, false);
            }
        }

        // 豪华局听发言
        private void ListenToSeatIdMicLx(int seatId)
        {
            AgoraManager.inst.MuteAllRemoteAudioStreams(true);
            SeatGameInfo player = Singleton<LuxuryGameMod>.Inst.GetPlayerBySeatID(seatId);
            if (player != null)
            {
                AgoraManager.inst.MuteRemoteAudioByUid(player.UserID, false);
            }
        }

        private void EndSpeakToCloseAllMic()
        {
            AgoraManager.inst.MuteAllRemoteAudioStreams(true);
        }


        /// <summary>
        /// Runs on each volume message; the response is not read. It raises the activity or speak
        /// flag when uid 0 is among speakers, mutes speakers whose uid is not a known player (uid 0
        /// is skipped), then checks whether a speak-start request is needed.
        /// </summary>
        private void OnRecvAgoraVolume(NetResponse resp)
        {
            List<int> uids = new List<int>();

            if (GameState.CurrentState.State != EWKStates.GAME)
            {
                if (AgoraManager.inst.m_SpeakersDic.ContainsKey(0))
                {
                    //进入房间--大厅上传活跃数据
                    if (isUploadActive == false)
                    {
                        isUploadActive = true;
                    }
                }
            }
            else
            {
                if (AgoraManager.inst.m_SpeakersDic.ContainsKey(0))
                {
                    //游戏内上传发言数据
                    if (isUploadSpeak == false)
                    {
                        isUploadSpeak = true;
                    }
                }
            }

            // Known players come from RoomMod outside games and in luxury games, and from
            // TablePlayerMod otherwise. When the lookup map is null, nobody is muted.
            foreach (var item in AgoraManager.inst.m_SpeakersDic)
            {
                if (GameState.CurrentState.State == EWKStates.GAME)
                {
                    // 检测豪华局情况 
                    if (WolfKillGame.Instance.IsLuxury)
                    {
                        if (Singleton<RoomMod>.Inst.UidForPlayer != null && !Singleton<RoomMod>.Inst.UidForPlayer.ContainsKey(item.Key))
                        {
                            uids.Add(item.Key);
                        }
                    }
                    else
                    {
                        if (Singleton<TablePlayerMod>.Inst.GetPlayersAll() != null && !Singleton<TablePlayerMod>.Inst.GetPlayersAll().ContainsKey(item.Key))
                        {
                            uids.Add(item.Key);
                        }
                    }
                }
                else
                {
                    if (Singleton<RoomMod>.Inst.UidForPlayer != null && !Singleton<RoomMod>.Inst.UidForPlayer.ContainsKey(item.Key))
                    {
                        uids.Add(item.Key);
                    }
                }
            }

            for (int i = 0; i < uids.Count; i++)
            {
                if (uids[i] != 0)
                {
                    AgoraManager.inst.MuteRemoteAudioByUid(uids[i], true);
                }
            }

            CheckBlackAgora();
        }

        /// <summary>
        /// Change events fire only when the value differs and carry the new and old seats.
        /// NowPlayerSpeakAddTime fires on every assignment. Some handlers write _nowSpeakSeat
        /// directly, which skips the change events.
        /// </summary>
        public int NowSpeakSeat
        {
            set
            {
                bool isChange = false;
                if (_nowSpeakSeat != value)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("NowSpeakSeatChange", new object[] { value, _nowSpeakSeat });
                    Debugger.Log($"NowSpeakSeatChange cur:{_nowSpeakSeat}, to:{value}");
                    isChange = true;
                }
                _nowSpeakSeat = value;
                Events.TablePlayer.NowPlayerSpeakAddTime.SafeInvoke(_nowSpeakSeat);
                if (isChange)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("NowSpeakSeatChangeAfter", null);
                }
            }
            get => _nowSpeakSeat;
        }

        /// <summary>
        /// Side-channel name and token, stored when the delayed join in AddChannelEx runs and
        /// cleared on leave or snapshot. ReJoinChannelEx needs both to be non-empty.
        /// </summary>
        public string ChannelExName;
        public string ChannelToken;
        /// <summary>
        /// While true, SelfOpenMicing stores 4 for any assignment.
        /// </summary>
        bool _channelExCanSpeak = false;

        /// <summary>
        /// Stores the add-time card values. UseAddTimeCard later sends the stored ClosePopUp.
        /// </summary>
        public void SetAddTimeValue(int costType, int costNum, int timeCardCount, int incrTimes, bool closePopUp)
        {
            CostType = costType;
            CostNum = costNum;
            TimeCardCount = timeCardCount;
            IncrTimes = incrTimes;
            ClosePopUp = closePopUp;

            Debugger.Log($"#ClosePopUp# SetAddTimeValue ClosePopUp:{ClosePopUp}");
        }

        // 发送使用加时卡协议
        public void UseAddTimeCard(int targetSeatId)
        {
            CSIncrTimeRequest req = new CSIncrTimeRequest();
            req.TargetSeatId = targetSeatId;
            req.ClosePopUp = ClosePopUp;
            Debugger.Log($"#ClosePopUp# UseAddTimeCard ClosePopUp:{ClosePopUp}");
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsincrTimeRequest, req.ToByteArray());
        }

        // 发送使用加时卡协议
        public void UseAddTimeCardInPopUp(int targetSeatId, bool closePopUp)
        {
            CSIncrTimeRequest req = new CSIncrTimeRequest();
            req.TargetSeatId = targetSeatId;
            req.ClosePopUp = closePopUp;
            Debugger.Log($"#ClosePopUp# UseAddTimeCardInPopUp ClosePopUp:{closePopUp}");
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsincrTimeRequest, req.ToByteArray());
        }

        /// <summary>
        /// Sends an empty activity report. UpdateTime calls it once for each 60-second window with
        /// flagged voice.
        /// </summary>
        public void UploadActive()
        {
            CSWWReportVoice req = new CSWWReportVoice();
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CswwreportVoice, req.ToByteArray());
        }

        /// <summary>
        /// The toasts and card values apply only when this player made the request. Result 0 is
        /// success and 100 gets its own toast. On success every client moves the speaker to the
        /// target seat without raising change events.
        /// </summary>
        private void OnScincrTimeResponse(object obj)
        {
            SCIncrTimeResponse scresp = obj as SCIncrTimeResponse;
            if (scresp != null)
            {
                TablePlayer player = Singleton<TablePlayerMod>.Inst.GetSelf();
                int result = scresp.Result;
                int seatId = scresp.SeatId;
                int targetSeatId = scresp.TargetSeatId;
                long endTime = scresp.Timestamp;
                if(player?.SeatID == seatId)
                {
                    ClosePopUp = scresp.ClosePopUp;
                    Debugger.Log($"#ClosePopUp# OnScincrTimeResponse and self ClosePopUp:{ClosePopUp}");

                    if (result == 0)
                    {
                        TimeCardCount = scresp.TimeCardCount;
                        IncrTimes = scresp.IncrTimes;
                        CostType = scresp.CostType;
                        CostNum = scresp.CostNum;
                        CommonUIUtils.ShowToast(10190045);
                    }
                    else
                    {
                        if (result == 100)
                        {
                            CommonUIUtils.ShowToast(10190046);
                        }
                        else
                        {
                            CommonUIUtils.ShowToast(10190044);
                        }
                        
                    }
                }
                
                if (result == 0)
                {
                    _nowSpeakSeat = targetSeatId;
                    Events.TablePlayer.NowPlayerSpeakAddTime.SafeInvoke(_nowSpeakSeat);
                    
                    // Only the target player resets its own turn timer to the new end time.
                    if(player?.SeatID == targetSeatId)
                    {
                        AddTimeResetSelfSpeakTime(endTime);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by both add-time responses. It restarts the turn's end timer from the server's
        /// new end time and puts the player back in state 1.
        /// </summary>
        private void AddTimeResetSelfSpeakTime(long endTime)
        {
            // This also removes _skipMic, the speak-count timer and the activity-check timer. The
            // activity timer is recreated right away. The speak timer is recreated on the next unmute
            // in a game.
            RemoveAllTimer();
            CreateActiveTimer();
            long RealTime = TimerManager.ServerTime;
            // For example, an endTime of 2,090,000 at server time 2,000,000 gives 90 seconds.
            long playTime = (endTime - RealTime) / 1000; 
            SelfOpenMicing = 1;
            _timer = TimerManager.Instance.CreateTimer(TimerType.CalRealTime, false, playTime, () =>
            {
                OnClickEndSpeakBtn();
            });
        }

        /// <summary>
        /// When the stage names this player's seat as the speaker, state 2 is set, and its setter
        /// then re-evaluates the mic.
        /// </summary>
        void OnNoticeStage(SCNoticeStageInfo notice)
        {
            var self = Singleton<TablePlayerMod>.Inst.GetSelf();
            var speakId = notice.SpeakSeatId;
            if (self?.SeatID == speakId)
            {
                SelfOpenMicing = 2;
            }
        }

        /// <summary>
        /// Raised by every SelfOpenMicing assignment. In auto-speak games the state drives the mic
        /// directly. Otherwise only state 0 closes the mic and -1 leaves the channel; other states
        /// keep the current mic setting.
        /// </summary>
        void OnReadySpeak()
        {
            if (Singleton<TableBoardMod>.Inst.IsGameSpeakAuto())
            {
                HandleOpenAgoraMic();
                return;
            }
            if (SelfOpenMicing == 0)
            {
                SelfCanOpenMic = false;
            }
            else if (SelfOpenMicing == -1)
            {
                AgoraManager.inst.LeaveChannel();
            }
        }

        // 发言阶段打开mic
        public void HandleOpenAgoraMic()
        {
            // States 1, 2 and 4 open the mic through SelfCanOpenMic, which affects both streams.
            // State 3 unmutes only the main stream and leaves SelfCanOpenMic unchanged. -2 mutes
            // the main stream and -1 leaves the channel.
            switch (SelfOpenMicing)
            {
                case -2:
                    MuteLocalAudio(true);
                    break;
                
                case -1:
                    AgoraManager.inst.LeaveChannel();
                    break;
                
                case 0:
                    SelfCanOpenMic = false;
                    break;
                
                case 1:
                    SelfCanOpenMic = true;
                    break;
                
                case 2:
                    SelfCanOpenMic = true;
                    break;
                
                case 3:
                    MuteLocalAudio(false);
                    break;
                
                case 4:
                    SelfCanOpenMic = true; // 一起生效，如果是4语音，肯定是发言了
                    break;
                
                default:
                    break;
            }
        }

        // 发言阶段关闭mic
        public void HandleCloseAgoraMic()
        {
            // States 0, -1 and -2 change nothing. State 3 mutes only the main stream; the others
            // close through SelfCanOpenMic.
            switch (SelfOpenMicing)
            {
                case 0:
                    break;
                
                case 1:
                    SelfCanOpenMic = false;
                    break;
                
                case 2:
                    SelfCanOpenMic = false;
                    break;
                
                case 3:
                    MuteLocalAudio(true);
                    break;
                
                case 4:
                    SelfCanOpenMic = false;
                    break;
                
                default:
                    break;
            }
        }

        /// <summary>
        /// The JSON payload is filtered by subType. An empty channelName means the main channel
        /// joined, so the team sub channel and the side channel are rejoined. A named channel gets
        /// sub role 1.
        /// </summary>
        private void OnJoinChannelSuccess(string param)
        {
            WolfKillAgoraBackData backData = JsonConvert.DeserializeObject<WolfKillAgoraBackData>(param);
            if (backData.subType == (int)PBAgoraAmuseConstant.AgoraBquantifierConfusionWkmod)
            {
                Debugger.Log("JoinChannelSuccess =" + backData.channelName);
                if (string.IsNullOrEmpty(backData.channelName)) //没有名字的话 说明是主频道
                {
                    Singleton<WkRoomAudioTeamMod>.Inst.ReJoinSubChannel();
                    //主频道 游戏中  生成副频道
                    ReJoinChannelEx();
                }
                else
                {
                    SetChannelExSubRole(backData.channelName);
                }
            }
        }

        void SetChannelExSubRole(string channelName)
        {
            AgoraManager.inst.SetSubRole(channelName, 1);
        }
        
        /// <summary>
        /// Re-applies the side channel after a reconnect: joins it, unmutes its remote audio and
        /// raises its recording volume. If the player may speak, SelfOpenMicing is reassigned,
        /// which stores 4 and raises OnReadySpeak to reopen the mic. Otherwise the side stream is
        /// kept muted.
        /// </summary>
        void ReJoinChannelEx()
        {
            //断线重连
            if (!string.IsNullOrEmpty(ChannelExName) && !string.IsNullOrEmpty(ChannelToken))
            {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Agora_SubChannel_SetChannelId",ChannelExName);
                OnJoinMultiChannel(ChannelToken, ChannelExName, Store.userData.uid);
                AgoraManager.inst.MuteSubAllRemoteAudioStreams(ChannelExName, false);
                AgoraManager.inst.AdjustMultiRecordingSignalVolume(ChannelExName, 200);
                if (_channelExCanSpeak)
                {
                    SelfOpenMicing = _selfOpenMicing;
                }
                else
                {
                    AgoraManager.inst.MuteSubLocalAudioStream(ChannelExName,true);
                }
            }
        }
        
        public void AddChannelEx(bool into, string channelName, string token, bool canSpeak)
        {
            // The join runs 0.1 seconds later on a game-time timer that is not stored, so
            // RemoveAllTimer does not cancel it. The side stream starts muted, and only canSpeak
            // sets state 4 and the speak flag.
            if (into)
            {
                TimerManager.Instance.CreateTimer(TimerType.CalGameTime, false, 0.1f,(() =>{

                    ChannelExName = channelName;
                    ChannelToken = token;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Agora_SubChannel_SetChannelId",ChannelExName);
                    OnJoinMultiChannel(token, channelName, Store.userData.uid);
                    AgoraManager.inst.MuteSubAllRemoteAudioStreams(channelName, false);
                    AgoraManager.inst.AdjustMultiRecordingSignalVolume(channelName, 200);
                    AgoraManager.inst.MuteSubLocalAudioStream(channelName,true);
                    _channelExCanSpeak = false;
                    if (canSpeak)
                    {
                        SelfOpenMicing = 4;
                        _channelExCanSpeak = true;
                    }
                }));
            }
            else
            {
                AgoraManager.inst.LeaveMultiChannel(channelName);
                // The speak flag is cleared before state 0 is set; otherwise the setter would
                // store 4. With ChannelExName null, later mute changes no longer touch the side
                // stream.
                _channelExCanSpeak = false;
                ChannelExName = null;
                ChannelToken = null;
                SelfOpenMicing = 0;
            }
        }

        void ClearChannelExData()
        {
            _channelExCanSpeak = false;
            ChannelExName = null;
            ChannelToken = null;
        }
        
        private void OnJoinMultiChannel(string token, string channelName, int optionalUid)
        {
            AgoraManager.inst.JoinMultiChannel(token, channelName, optionalUid, null);
        }

        /// <summary>
        /// Used at the start of a normal turn. When the side channel may speak and the mic is open,
        /// it closes the mic and raises OnReadySpeak, so the mic is re-evaluated for the new state.
        /// </summary>
        private void OnSpeakHandleSelfSpeakStatus()
        {
            if (_channelExCanSpeak && SelfCanOpenMic)
            {
                SelfCanOpenMic = false;
                Events.TableBoard.OnReadySpeak.SafeInvoke();
            }
        }

        /// <summary>
        /// Plays the face animation on the player at the message's seat, if that seat has a player.
        /// </summary>
        private void OnScplayerAnim(object obj)
        {
            if (obj is SCPlayerAnim msg)
            {
                TablePlayer player = Singleton<TablePlayerMod>.Inst.GetPlayerBySeatID(msg.SeatId);
                if (player != null)
                {
                    player.PlayAvatarFaceAni(msg.AnimId);
                }
            }
        }

        public void CSPlayerAnim(int animId)
        {
            CSPlayerAnim req = new CSPlayerAnim()
            {
                AnimId = animId,
            };
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsplayerAnim, req.ToByteArray());
        }

        /// <summary>
        /// Unlike SCIncrTimeResponse, it has no result check and no toasts. It always moves the
        /// speaker to the target seat without raising change events, and resets the timer only for
        /// the target player.
        /// </summary>
        private void OnScincrSpeakTimeResponse(object obj)
        {
            if (obj is SCIncrSpeakTimeResponse scresp)
            {
                TablePlayer player = Singleton<TablePlayerMod>.Inst.GetSelf();
                int targetSeatId = scresp.TargetSeatId;
                long endTime = scresp.Timestamp;
                _nowSpeakSeat = targetSeatId;
                if (player?.SeatID == targetSeatId)
                {
                    AddTimeResetSelfSpeakTime(endTime);
                }
            }
        }
    }
}
