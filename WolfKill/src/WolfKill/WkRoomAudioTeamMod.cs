/*
 * Manages a voice team inside a room. Server messages start a team, deliver invites and destroy
 * it, while client calls send invites, answers and destroy requests over the web socket. Team
 * state (id, members, channel name and token) is held here and drives a secondary channel through
 * AgoraManager. Two flags decide muting: LocalSpeak is the player's own choice, and
 * IsTeamUserOnLine tracks the partner. Each setter reapplies the mute state, so the channel
 * follows whichever flag changed. Clear resets the team and leaves all sub-channels, and a
 * separate timer counts down the invite window.
 */
using Google.Protobuf;
using Const = Selrevio.Const;
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using LitJson;
using Selrevio;
using UnityEngine;
using IxsaRa;
using WolfKill;
using Newtonsoft.Json;
using Selrevio.Const;

namespace WolfKill
{
    /// <summary>
    /// 语音小队
    /// </summary>
    public class WkRoomAudioTeamMod : ModuleBase<WkRoomAudioTeamMod>
    {
        /// <summary>
        /// Switch read by IsTeamAudioOpen. It starts at 1, so the team features are on unless it is
        /// set to 0.
        /// </summary>
        private int _teamAudioOpen = 1;
        // 是否在语音小队
        public bool InAudioTeam = false;
        // 语音小队id
        public string AudioTeamId;

        // 语音小队成员
        public List<AudioTeamUser> TeamUsers;

        // 当前音频小队频道
        public string ChannelName;

        public string ChannelToken;

        private bool _isTeamUserOnLine = false;

        /// <summary>
        /// Setting this reapplies remote muting and then local muting even when the value is
        /// unchanged. ReJoinSubChannel relies on that to restore state after rejoining.
        /// </summary>
        public bool IsTeamUserOnLine
        {
            get => _isTeamUserOnLine;
            set
            {
                _isTeamUserOnLine = value;
                SetRemoteMuteStatus();
                SetMuteStatus();
            }
        }

        private bool _localSpeak = true; // 表示玩家不主动关闭说话选项的情况下，不论玩家是否管理员，都应该是能说话和听到对方说话的状态

        /// <summary>
        /// Each assignment reapplies local muting and raises OnVoiceChanged.
        /// </summary>
        public bool LocalSpeak
        {
            get => _localSpeak;
            set
            {
                _localSpeak = value;
                SetMuteStatus();
                Events.TeamAudio.OnVoiceChanged.SafeInvoke();
            }
        }

        private GmTimer endCountDown;
        private int leftTeamInviteTime;

        /// <summary>
        /// Exposes the integer countdown as a float.
        /// </summary>
        public float LeftTeamInviteTime
        {
            get { return leftTeamInviteTime; }
        }

        /// <summary>
        /// Does nothing outside a team or with the features off. With the partner online, the local
        /// stream is muted only when the player has turned speaking off; with the partner offline,
        /// it is muted regardless.
        /// </summary>
        private void SetMuteStatus()
        {
            if (!InAudioTeam || !IsTeamAudioOpen()) return;
            if (_isTeamUserOnLine)
            {
                AgoraManager.inst.MuteSubLocalAudioStream(ChannelName, !_localSpeak, 0);
            }
            else
            {
                AgoraManager.inst.MuteSubLocalAudioStream(ChannelName, true, 0);
            }
        }

        /// <summary>
        /// Mutes every remote stream in the team channel while the partner is offline, and unmutes
        /// them when the partner is online.
        /// </summary>
        private void SetRemoteMuteStatus()
        {
            if (!InAudioTeam || !IsTeamAudioOpen()) return;
            AgoraManager.inst.MuteSubAllRemoteAudioStreams(ChannelName, !_isTeamUserOnLine, 0);
        }

        public override void Init()
        {
            // Luxury rooms return before base.Init, and Dispose returns early the same way, so the
            // listeners are registered and removed under the same conditions.
            if (WolfKillGame.Instance.IsLuxury) return;
            if (IsTeamAudioOpen())
            {
                MsgHandler.RegisterListener(MsgId.ScwwroomAudioTeamStatus, OnScwwroomAudioTeamStatus);
                MsgHandler.RegisterListener(MsgId.ScwwroomAudioTeamInvite, OnSCWWRoomAudioTeamInvite);
                MsgHandler.RegisterListener(MsgId.ScwwroomAudioTeamDestroy, OnSCWWRoomAudioTeamDestroy);
            }

            base.Init();
        }

        public override void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury) return;
            if (IsTeamAudioOpen())
            {
                MsgHandler.UnRegisterListener(MsgId.ScwwroomAudioTeamStatus, OnScwwroomAudioTeamStatus);
                MsgHandler.UnRegisterListener(MsgId.ScwwroomAudioTeamInvite, OnSCWWRoomAudioTeamInvite);
                MsgHandler.UnRegisterListener(MsgId.ScwwroomAudioTeamDestroy, OnSCWWRoomAudioTeamDestroy);
            }

            // Team fields are nulled here, while the destroy handler sets them to empty. The
            // IsNullOrEmpty checks treat both the same.
            AudioTeamId = null;
            ChannelName = null;
            ChannelToken = null;
            base.Dispose();
        }

        public override void Clear()
        {
            InAudioTeam = false;
            AudioTeamId = null;
            ChannelName = null;
            ChannelToken = null;
            TeamUsers?.Clear();
            // Stops a running invite countdown so its callback cannot fire after the reset.
            if (endCountDown!=null)
            {
                TimerManager.Instance.RemoveTimer(endCountDown);
                endCountDown = null;
            }
            if (IsTeamAudioOpen() ==true)
            {
                AgoraManager.inst.LeaveAllMultiChannel();
            }
                
            base.Clear();
        }

        #region 接受服务器发来的队伍信息

        private void OnScwwroomAudioTeamStatus(object obj)
        {
            if (!IsTeamAudioOpen()) return;
            var msg = obj as SCWWRoomAudioTeamStatus;
            if (msg == null) return;

            InAudioTeam = true;
            AudioTeamId = msg.AudioTeamId;
            TeamUsers = msg.TeamUsers.ToList();
            ChannelName = msg.ChannelName;
            ChannelToken = msg.ChannelToken;
            // Resets to offline first. Because InAudioTeam is already true, the setter mutes both
            // directions until the partner's status is read.
            IsTeamUserOnLine = false;
            if (!String.IsNullOrEmpty(AudioTeamId) && TeamUsers.Count > 0)
            {
                // The partner is the first member whose uid differs from the local player's. If
                // only the local player is listed, no channel is joined and no float window opens.
                var index = TeamUsers.FindIndex(o => o.UserInfo.UserId != Const.Store.userData.uid);

                if (index != -1)
                {
                    var data = new DlgWkAudioTeamFloatData();
                    data.audioTeamUser = TeamUsers[index];
                    data.audioTeamId = AudioTeamId;
                    // A nonzero Online marks the partner as present; assigning it reapplies the
                    // mute state.
                    IsTeamUserOnLine = TeamUsers[index].Online != 0;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Agora_SubChannel_SetChannelId", ChannelName);
                    OnJoinMultiChannel(ChannelToken, ChannelName, Const.Store.userData.uid);
                    AgoraManager.inst.AdjustMultiRecordingSignalVolume(ChannelName, 200, 0);
                    // Assigning the field back through the property runs the setter. This
                    // reapplies the stored choice on the newly joined channel and notifies
                    // listeners.
                    LocalSpeak = _localSpeak;
                    DlgWkAudioTeamFloat._ins.Open(default, default, data);
                }
            }
        }

        public void ReJoinSubChannel()
        {
            // Rejoins only while in a team and when both the channel name and token are non-empty.
            if (!String.IsNullOrEmpty(ChannelName) && !String.IsNullOrEmpty(ChannelToken) && InAudioTeam)
            {
                Debugger.Log("ReJoin ChannelEx ChannelName：" + ChannelName);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Agora_SubChannel_SetChannelId", ChannelName);
                OnJoinMultiChannel(ChannelToken, ChannelName, Const.Store.userData.uid);
                AgoraManager.inst.AdjustMultiRecordingSignalVolume(ChannelName, 200, 0);
                AgoraManager.inst.MuteSubLocalAudioStream(ChannelName, !_localSpeak, 0);
                // Self-assignment reruns the setter, restoring remote and local muting from the
                // last known partner status.
                IsTeamUserOnLine = _isTeamUserOnLine;
            }
        }

        public void OnJoinMultiChannel(string token, string channelName, int optionalUid)
        {
            AgoraManager.inst.JoinMultiChannel(token, channelName, optionalUid, null);
        }
        #endregion

        #region 操作
        public void CSWWRoomAudioTeamInvite(int userId, string RoomId)
        {
            CSWWRoomAudioTeamInvite mCsWwRoomInitGame = new CSWWRoomAudioTeamInvite();
            // GameType 1 is also sent with the answer and destroy messages.
            mCsWwRoomInitGame.GameType = 1;
            mCsWwRoomInitGame.InviteToUserId = userId;//int
            mCsWwRoomInitGame.RoomNum = RoomId;
            IxsaRa.Singleton<WebSocketManager>.Inst.Send(30000, mCsWwRoomInitGame.ToByteArray(), -100);
        }

        #endregion

        #region 邀请

        private void OnSCWWRoomAudioTeamInvite(object obj)
        {
            if (!IsTeamAudioOpen()) return;
            var msg = obj as SCWWRoomAudioTeamInvite;
            if (msg == null) return;
            var data = new DlgWkAudioTeamInviteData()
            {
                inviteUser = msg.InviteFromUserInfo,
                cutdown = msg.Cd,
            };
            DlgWkAudioTeamInvite._ins.Open(default, default, data);
        }

        public void CswwroomAudioTeamInviteAnswer(bool answer, int fromUserId, string roomNum)
        {
            CSWWRoomAudioTeamInviteAnswer mCsWwRoomInitGame = new CSWWRoomAudioTeamInviteAnswer();
            // The bool is sent as 1 for accept and 0 for decline.
            mCsWwRoomInitGame.Answer = answer ? 1 : 0;
            mCsWwRoomInitGame.InviteFromUserId = fromUserId; //int
            mCsWwRoomInitGame.RoomNum = roomNum;
            mCsWwRoomInitGame.GameType = 1;
            IxsaRa.Singleton<WebSocketManager>.Inst.Send(30002, mCsWwRoomInitGame.ToByteArray(), -100);
            
        }
        #endregion

        #region 取消接口
        /// <summary>
        /// 通知房主取消成功
        /// </summary>
        /// <param name="teamId"></param>
        /// <param name="userId"></param>
        /// <param name="roomNum"></param>
        public void CswwroomAudioTeamDestroy(string teamId, int userId, string roomNum)
        {
            CSWWRoomAudioTeamDestroy csWwRoomInitGame = new CSWWRoomAudioTeamDestroy();
            csWwRoomInitGame.AudioTeamId = teamId;
            csWwRoomInitGame.UserId = userId;
            csWwRoomInitGame.RoomNum = roomNum;
            csWwRoomInitGame.GameType = 1;
            IxsaRa.Singleton<WebSocketManager>.Inst.Send(30004, csWwRoomInitGame.ToByteArray(), -100);
        }

        #endregion

        #region 响应

        private void OnSCWWRoomAudioTeamDestroy(object obj)
        {
            if (!IsTeamAudioOpen()) return;
            var msg = obj as SCWWRoomAudioTeamDestroy;
            // Destroy messages for any other team id are ignored.
            if (msg != null && msg.AudioTeamId == AudioTeamId)
            {
                InAudioTeam = false;
                DlgWkAudioTeamFloat._ins.Close();

                AgoraManager.inst.LeaveMultiChannel(ChannelName, 0);
                // The field is reset directly, bypassing the LocalSpeak setter, so no mute call or
                // OnVoiceChanged event happens here.
                _localSpeak = true;
                TeamUsers?.Clear();   
                AudioTeamId = string.Empty;
                ChannelName = string.Empty;
                ChannelToken = string.Empty;
            }
        }

        #endregion

        public bool IsTeamAudioOpen()
        {
            return !(_teamAudioOpen == 0);
        }

        /// <summary>
        /// Replaces any running countdown. Each tick of the interval-1 loop decrements the value
        /// and raises UI_InviteCutdownTimeChange; once the value drops below 0 it is clamped and
        /// the timer is removed. With cd 3, listeners see 2, 1, 0 and then -1, after which the
        /// value stays at 0.
        /// </summary>
        public void OpenCutdownTime(int cd)
        {
            if (endCountDown != null)
                TimerManager.Instance.RemoveTimer(endCountDown);
            leftTeamInviteTime = cd ;
            endCountDown = TimerManager.Instance.CreateTimer(TimerType.Loop, true, 1, () =>
            {
                leftTeamInviteTime--;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_InviteCutdownTimeChange", null);
                if (leftTeamInviteTime < 0)
                {
                    leftTeamInviteTime = 0;
                    TimerManager.Instance.RemoveTimer(endCountDown);
                    endCountDown = null;
                }
            });
        }
    }
}
